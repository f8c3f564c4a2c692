/*
 * Lets the user get a firmware file, either from disk through a dialog or by HTTP download into a
 * folder under the current directory, and sends it over the serial port held by Main. Choosing a
 * file opens it, rejects an empty one, and stores its length and CRC in frameInfo. Starting a
 * transfer runs a fixed sequence inside the click handler: a text command through the serial
 * wrapper, an 8-byte info frame with length and CRC, a wait for the device to be ready, then the
 * file in 16 KB blocks, each needing a one-byte acknowledgement. Status text and a progress bar
 * from 0 to 20 follow each step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CALMEVIK {
    /// <summary>
    /// Form that keeps the selected file's path, length and CRC between the selection handlers and
    /// startButton_Click, and shares the serial port with Main.
    /// </summary>
    public class Download : Form {
        private string portName = string.Empty;
        private int baudRate = 0;
        private string downloadDirectory = string.Empty;
        private string firmwarePath = string.Empty;
        /// <summary>
        /// CRC of the selected file, valid only after CalculateChecksum has run for the current
        /// selection.
        /// </summary>
        private uint crc = 0u;
        private int fileLength = 0;
        private BinaryWriter serialWriter;
        private BinaryReader serialReader;
        private Stream firmwareStream;
        private PacketHeader packetHeader = default(PacketHeader);
        private FrameInfo frameInfo = default(FrameInfo);
        private bool isSending = false;
        private bool isBusy = false;
        private IContainer components = null;
        private Button openFileButton;
        private TextBox filePathTextBox;
        private Button startButton;
        private TextBox fileSizeTextBox;
        private TextBox checksumTextBox;
        private Label fileSizeCaptionLabel;
        private Label checksumCaptionLabel;
        private Label baudRateCaptionLabel;
        private Label portCaptionLabel;
        private GroupBox modeGroupBox;
        private RadioButton modeRadioButton;
        private Button downloadButton;
        private Label baudRateLabel;
        private Label portLabel;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ToolStripStatusLabel statusSeparatorLabel;
        private ToolStripStatusLabel statusImageLabel;
        private ToolStripProgressBar progressBar;
        private OpenFileDialog openFileDialog;
        private FileSystemWatcher fileWatcher;

        public Download() {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the form loads, since Download_Load copies these values into the
        /// labels only once.
        /// </summary>
        public void setValue(string portname, int baudrate) {
            portName = portname;
            baudRate = baudrate;
        }

        private static string GetString(int id) {
            return ResourceHost.ResourceLookup.GetString(id);
        }

        /// <summary>
        /// Streams the response to firmwarePath in 1 KB chunks, then checks the saved file the same
        /// way as a file picked from disk. Any failure in the request, the write or the check shows
        /// its message, and the button is enabled again either way because that line sits after the
        /// catch.
        /// </summary>
        private void downloadButton_Click(object sender, EventArgs e) {
            try {
                downloadButton.Enabled = false;
                PrepareDownloadPath();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(GetString(896));
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream responseStream = response.GetResponseStream();
                Stream fileStream = new FileStream(firmwarePath, FileMode.Create);
                byte[] buffer = new byte[1024];
                int read = responseStream.Read(buffer, 0, buffer.Length);
                while (read > 0) {
                    fileStream.Write(buffer, 0, read);
                    read = responseStream.Read(buffer, 0, buffer.Length);
                }
                fileStream.Close();
                responseStream.Close();
                filePathTextBox.Text = firmwarePath;
                string path = firmwarePath;
                // A saved file that is empty or cannot be opened clears the fields and keeps Start
                // disabled.
                if (!OpenFirmwareFile(path)) {
                    fileSizeTextBox.Clear();
                    checksumTextBox.Clear();
                    filePathTextBox.Clear();
                    firmwarePath = "";
                    startButton.Enabled = false;
                } else {
                    // Points the watcher at the directory and exact file name of the accepted
                    // file.
                    fileWatcher.Path = Path.GetDirectoryName(path);
                    fileWatcher.Filter = Path.GetFileName(path);
                    filePathTextBox.Text = path;
                    firmwarePath = path;
                    startButton.Enabled = true;
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
            downloadButton.Enabled = true;
        }

        private void Download_Load(object sender, EventArgs e) {
            portLabel.Text = portName;
            baudRateLabel.Text = baudRate.ToString();
        }

        /// <summary>
        /// Builds the download folder from the current directory plus a resource string. If the
        /// folder is missing it is created; if it exists, any file left from an earlier download is
        /// deleted first. It returns false after showing the error, with firmwarePath left empty.
        /// </summary>
        private bool PrepareDownloadDirectory() {
            downloadDirectory = string.Empty;
            firmwarePath = string.Empty;
            downloadDirectory = Directory.GetCurrentDirectory() + GetString(994);
            try {
                if (!Directory.Exists(downloadDirectory)) {
                    new DirectoryInfo(downloadDirectory).Create();
                } else {
                    try {
                        FileInfo file = new FileInfo(downloadDirectory + GetString(1026));
                        if (file != null && file.Exists) {
                            File.Delete(downloadDirectory + GetString(1026));
                        }
                    } catch (Exception ex) {
                        MessageBox.Show(ex.Message);
                        return false;
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets firmwarePath only when the folder step succeeds.
        /// </summary>
        private void PrepareDownloadPath() {
            if (!PrepareDownloadDirectory()) {
                return;
            }
            firmwarePath = downloadDirectory + GetString(1026);
        }

        private void openFileButton_Click(object sender, EventArgs e) {
            openFileDialog.Title = GetString(1104);
            openFileDialog.Filter = GetString(1160);
            openFileDialog.FileName = "";
            if (openFileDialog.ShowDialog() != DialogResult.OK) {
                return;
            }
            string path = openFileDialog.FileName;
            // Remembers the chosen folder so the next dialog opens there.
            openFileDialog.InitialDirectory = Path.GetDirectoryName(path);
            if (!OpenFirmwareFile(path)) {
                fileSizeTextBox.Clear();
                checksumTextBox.Clear();
                filePathTextBox.Clear();
                firmwarePath = "";
                startButton.Enabled = false;
            } else {
                fileWatcher.Path = Path.GetDirectoryName(path);
                fileWatcher.Filter = Path.GetFileName(path);
                filePathTextBox.Text = path;
                firmwarePath = path;
                startButton.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the file read-only while allowing other readers. An empty file is rejected with a
        /// message. The stream is closed before returning, so SendFirmware has to reopen the file
        /// by path.
        /// </summary>
        private bool OpenFirmwareFile(string path) {
            try {
                firmwareStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            } catch (Exception ex) {
                MessageBox.Show(this, ex.Message, GetString(1250), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (firmwareStream.Length != 0L) {
                CalculateChecksum();
                firmwareStream.Close();
                return true;
            }
            firmwareStream.Close();
            MessageBox.Show(this, GetString(1264), GetString(1250), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }

        /// <summary>
        /// Reads the whole stream from offset 0, so it must run while firmwareStream is open. The
        /// CRC is chained: the call on the length, seeded with 0, produces the starting value for
        /// the call over the file bytes. The results go into both structs, but only frameInfo is
        /// serialized by SendFrameInfo.
        /// </summary>
        private void CalculateChecksum() {
            fileLength = (int)firmwareStream.Length;
            firmwareStream.Seek(0L, SeekOrigin.Begin);
            crc = CRC32.calculate_ether_crc32(0u, (uint)fileLength);
            crc = CRC32.calculate_ether_crc32(crc, firmwareStream);
            checksumTextBox.Text = string.Format(GetString(1330), (int)crc);
            packetHeader.Length = fileLength;
            frameInfo.Size = fileLength;
            fileSizeTextBox.Text = fileLength.ToString();
            packetHeader.Crc32 = crc;
            frameInfo.Checksum = crc;
        }

        /// <summary>
        /// Runs the whole transfer on the UI thread, so the form does not respond until it ends.
        /// Main.threadflag is 3 during the transfer and is set back to 1 at the end of a successful
        /// one.
        /// </summary>
        private void startButton_Click(object sender, EventArgs e) {
            string reply = null;
            try {
                if (Main.myserialport == null) {
                    MessageBox.Show(GetString(1344));
                    return;
                }
                if (!Main.myserialport.Port_IsOpen) {
                    MessageBox.Show(GetString(1344));
                    return;
                }
                SetControlsEnabled(false);
                Main.threadflag = 3;
                reply = string.Empty;
                // Discards stale bytes so the replies read later belong to this exchange.
                Main.myserialport.ComPort.DiscardInBuffer();
                Main.myserialport.ComPort.DiscardOutBuffer();
                // Reader and writer wrap the port's base stream directly, so frames and blocks are
                // sent as raw bytes.
                serialWriter = new BinaryWriter(Main.myserialport.ComPort.BaseStream);
                serialReader = new BinaryReader(Main.myserialport.ComPort.BaseStream);
                isSending = false;
                isBusy = false;
                Cursor = Cursors.WaitCursor;
                UpdateStatus(GetString(1382), 2);
                // If the command fails, the reply selects the message: reply text containing a
                // known resource string gets a fixed message, any other non-empty reply is shown
                // as is, and an empty reply gets a generic failure message.
                if (!Main.myserialport.ExecuteCommand(GetString(1448), GetString(1484), ref reply, 4)) {
                    if (reply.Contains(GetString(1526))) {
                        Cursor = Cursors.Default;
                        MessageBox.Show(GetString(1568));
                        UpdateStatus(GetString(1568), 20);
                        SetControlsEnabled(true);
                        return;
                    }
                    if (!reply.Equals(string.Empty)) {
                        Cursor = Cursors.Default;
                        MessageBox.Show(reply);
                        UpdateStatus(reply, 20);
                        SetControlsEnabled(true);
                        return;
                    }
                    Cursor = Cursors.Default;
                    MessageBox.Show(GetString(1660));
                    UpdateStatus(GetString(1660), 20);
                    SetControlsEnabled(true);
                    return;
                }
                UpdateStatus(GetString(1716), 3);
                Main.myserialport.ComPort.DiscardInBuffer();
                Main.myserialport.ComPort.DiscardOutBuffer();
                UpdateStatus(GetString(1746), 4);
                // Order matters: the info frame is acknowledged first, then the device has up to
                // 60 s to signal it is ready, and only then are the blocks sent.
                SendFrameInfo();
                UpdateStatus(GetString(1790), 5);
                WaitForReady();
                UpdateStatus(GetString(1844), 6);
                SendFirmware(20);
                UpdateStatus(GetString(1890), 20);
                Cursor = Cursors.Default;
                MessageBox.Show(GetString(1890), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                SetControlsEnabled(true);
                Main.threadflag = 1;
            } catch (Exception ex) {
                MessageBox.Show(ex.ToString());
                Cursor = Cursors.Default;
                SetControlsEnabled(true);
            }
        }

        /// <summary>
        /// Builds a 14-byte frame: 170, 1, 1, the payload length 8, the 8 bytes of frameInfo, an
        /// XOR check byte, then 85. The check covers indexes 3 to 11, that is the length byte and
        /// the payload. Example: length 40000 (0x9C40) with CRC 0 gives payload 40 9C 00 00 00 00
        /// 00 00, so the check is 08 ^ 40 ^ 9C = D4.
        /// </summary>
        private void SendFrameInfo() {
            int size = Marshal.SizeOf(frameInfo);
            byte[] frame = new byte[14];
            byte[] frameInfoBytes = ObjectToByteArray(frameInfo, size);
            frame[0] = 170;
            frame[1] = 1;
            frame[2] = 1;
            frame[3] = 8;
            frame[4] = frameInfoBytes[0];
            frame[5] = frameInfoBytes[1];
            frame[6] = frameInfoBytes[2];
            frame[7] = frameInfoBytes[3];
            frame[8] = frameInfoBytes[4];
            frame[9] = frameInfoBytes[5];
            frame[10] = frameInfoBytes[6];
            frame[11] = frameInfoBytes[7];
            for (int i = 0; i < 9; i++) {
                frame[12] ^= frame[3 + i];
            }
            frame[13] = 85;
            serialWriter.Write(frame);
            WaitForAck(3000, GetString(1950));
        }

        /// <summary>
        /// Copies a struct into a byte array through unmanaged memory. size must be at least the
        /// struct's marshaled size, or StructureToPtr writes past the buffer.
        /// </summary>
        public byte[] ObjectToByteArray(object structure, int size) {
            if (structure == null) {
                return null;
            }
            byte[] bytes = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(structure, buffer, false);
            Marshal.Copy(buffer, bytes, 0, size);
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }

        /// <summary>
        /// Sets the shared port's read timeout in milliseconds, and that value stays set for later
        /// reads. Only byte 204 is accepted; any other byte throws with the given message, and if
        /// no byte arrives in time the read throws.
        /// </summary>
        private void WaitForAck(int timeout, string errorMessage) {
            Main.myserialport.ComPort.ReadTimeout = timeout;
            byte response = serialReader.ReadByte();
            if (response != 204) {
                throw new ApplicationException(errorMessage);
            }
        }

        private void WaitForReady() {
            WaitForAck(60000, GetString(2024));
        }

        /// <summary>
        /// Reopens the file by path and sends it in blocks of 16384 bytes, waiting up to 2 s for an
        /// acknowledgement after each one. Example: 40000 bytes gives ceil(2.44) = 3 blocks of
        /// 16384, 16384 and 7232. Progress shows 6 plus the block number, capped at maxProgress
        /// because values above the bar's Maximum of 20 would throw. A final acknowledgement within
        /// 5 s confirms the whole file.
        /// </summary>
        private void SendFirmware(int maxProgress) {
            int read = 0;
            int blockCount = 0;
            byte[] buffer = new byte[16384];
            firmwareStream = new FileStream(firmwarePath, FileMode.Open, FileAccess.Read);
            try {
                blockCount = (int)Math.Ceiling(firmwareStream.Length / 16384d);
                for (int block = 1; block <= blockCount; block++) {
                    UpdateStatus(GetString(2190), Math.Min(6 + block, maxProgress));
                    read = firmwareStream.Read(buffer, 0, 16384);
                    serialWriter.Write(buffer, 0, read);
                    WaitForAck(2000, GetString(2076));
                }
                isSending = true;
                UpdateStatus(GetString(2240), Math.Min(6 + blockCount, maxProgress));
                WaitForAck(5000, GetString(2140));
            } finally {
                firmwareStream.Close();
            }
        }

        /// <summary>
        /// Invoke runs the update on the UI thread. Because callers are already on that thread, it
        /// runs immediately.
        /// </summary>
        private void UpdateStatus(string status, int progress) {
            Invoke(new MethodInvoker(() => {
                statusLabel.Text = status;
                progressBar.Value = progress;
            }));
        }

        /// <summary>
        /// Also sets the status text back to the idle string, which replaces any status shown just
        /// before it.
        /// </summary>
        private void SetControlsEnabled(bool enabled) {
            Invoke(new MethodInvoker(() => {
                statusLabel.Text = GetString(2918);
                downloadButton.Enabled = enabled;
                modeGroupBox.Enabled = enabled;
                checksumTextBox.Enabled = enabled;
                fileSizeTextBox.Enabled = enabled;
                openFileButton.Enabled = enabled;
                filePathTextBox.Enabled = enabled;
                startButton.Enabled = enabled;
            }));
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls. The progress bar's Maximum of 20 is the ceiling that
        /// UpdateStatus callers respect, and the watcher reports events on this form's thread.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Download));
            filePathTextBox = new TextBox();
            startButton = new Button();
            fileSizeTextBox = new TextBox();
            checksumTextBox = new TextBox();
            fileSizeCaptionLabel = new Label();
            checksumCaptionLabel = new Label();
            baudRateCaptionLabel = new Label();
            portCaptionLabel = new Label();
            modeGroupBox = new GroupBox();
            modeRadioButton = new RadioButton();
            downloadButton = new Button();
            baudRateLabel = new Label();
            portLabel = new Label();
            statusStrip = new StatusStrip();
            statusLabel = new ToolStripStatusLabel();
            statusSeparatorLabel = new ToolStripStatusLabel();
            statusImageLabel = new ToolStripStatusLabel();
            progressBar = new ToolStripProgressBar();
            openFileButton = new Button();
            openFileDialog = new OpenFileDialog();
            fileWatcher = new FileSystemWatcher();
            modeGroupBox.SuspendLayout();
            statusStrip.SuspendLayout();
            ((ISupportInitialize)fileWatcher).BeginInit();
            SuspendLayout();
            filePathTextBox.BackColor = SystemColors.MenuBar;
            filePathTextBox.Font = new Font(GetString(2276), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            filePathTextBox.Location = new Point(89, 210);
            filePathTextBox.Name = GetString(2320);
            filePathTextBox.Size = new Size(316, 23);
            filePathTextBox.TabIndex = 1;
            startButton.Font = new Font(GetString(2276), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            startButton.Location = new Point(409, 207);
            startButton.Margin = new Padding(0);
            startButton.Name = GetString(2372);
            startButton.Size = new Size(56, 28);
            startButton.TabIndex = 3;
            startButton.Text = GetString(2414);
            startButton.TextAlign = ContentAlignment.TopCenter;
            startButton.UseVisualStyleBackColor = true;
            startButton.Click += new EventHandler(startButton_Click);
            fileSizeTextBox.BackColor = SystemColors.MenuBar;
            fileSizeTextBox.Location = new Point(345, 112);
            fileSizeTextBox.Name = GetString(2428);
            fileSizeTextBox.Size = new Size(120, 20);
            fileSizeTextBox.TabIndex = 4;
            checksumTextBox.BackColor = SystemColors.MenuBar;
            checksumTextBox.Location = new Point(345, 150);
            checksumTextBox.Name = GetString(2460);
            checksumTextBox.Size = new Size(120, 20);
            checksumTextBox.TabIndex = 5;
            fileSizeCaptionLabel.AutoSize = true;
            fileSizeCaptionLabel.Location = new Point(305, 115);
            fileSizeCaptionLabel.Name = GetString(2490);
            fileSizeCaptionLabel.Size = new Size(30, 13);
            fileSizeCaptionLabel.TabIndex = 6;
            fileSizeCaptionLabel.Text = GetString(2506);
            checksumCaptionLabel.AutoSize = true;
            checksumCaptionLabel.Location = new Point(305, 153);
            checksumCaptionLabel.Name = GetString(2520);
            checksumCaptionLabel.Size = new Size(32, 13);
            checksumCaptionLabel.TabIndex = 7;
            checksumCaptionLabel.Text = GetString(2536);
            baudRateCaptionLabel.AutoSize = true;
            baudRateCaptionLabel.Location = new Point(24, 153);
            baudRateCaptionLabel.Name = GetString(2548);
            baudRateCaptionLabel.Size = new Size(53, 13);
            baudRateCaptionLabel.TabIndex = 11;
            baudRateCaptionLabel.Text = GetString(2564);
            portCaptionLabel.AutoSize = true;
            portCaptionLabel.Location = new Point(24, 115);
            portCaptionLabel.Name = GetString(2586);
            portCaptionLabel.Size = new Size(29, 13);
            portCaptionLabel.TabIndex = 10;
            portCaptionLabel.Text = GetString(2602);
            modeGroupBox.Controls.Add(modeRadioButton);
            modeGroupBox.Location = new Point(27, 12);
            modeGroupBox.Name = GetString(2616);
            modeGroupBox.Size = new Size(438, 41);
            modeGroupBox.TabIndex = 12;
            modeGroupBox.TabStop = false;
            modeGroupBox.Text = GetString(2638);
            modeRadioButton.AutoSize = true;
            modeRadioButton.Checked = true;
            modeRadioButton.Location = new Point(49, 16);
            modeRadioButton.Name = GetString(2660);
            modeRadioButton.Size = new Size(56, 17);
            modeRadioButton.TabIndex = 0;
            modeRadioButton.TabStop = true;
            modeRadioButton.Text = GetString(2696);
            modeRadioButton.UseVisualStyleBackColor = true;
            downloadButton.Font = new Font(GetString(2276), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            downloadButton.Location = new Point(345, 65);
            downloadButton.Margin = new Padding(0);
            downloadButton.Name = GetString(2712);
            downloadButton.Size = new Size(120, 28);
            downloadButton.TabIndex = 13;
            downloadButton.Text = GetString(2750);
            downloadButton.TextAlign = ContentAlignment.TopCenter;
            downloadButton.UseVisualStyleBackColor = true;
            downloadButton.Click += new EventHandler(downloadButton_Click);
            baudRateLabel.AutoSize = true;
            baudRateLabel.Location = new Point(93, 153);
            baudRateLabel.Name = GetString(2778);
            baudRateLabel.Size = new Size(10, 13);
            baudRateLabel.TabIndex = 15;
            baudRateLabel.Text = GetString(2808);
            portLabel.AutoSize = true;
            portLabel.Location = new Point(93, 115);
            portLabel.Name = GetString(2814);
            portLabel.Size = new Size(10, 13);
            portLabel.TabIndex = 14;
            portLabel.Text = GetString(2808);
            statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel, statusSeparatorLabel, statusImageLabel, progressBar });
            statusStrip.Location = new Point(0, 261);
            statusStrip.Name = GetString(2844);
            statusStrip.Size = new Size(487, 22);
            statusStrip.TabIndex = 16;
            statusStrip.Text = GetString(2844);
            statusLabel.AutoSize = false;
            statusLabel.Name = GetString(2872);
            statusLabel.Size = new Size(260, 17);
            statusLabel.Text = GetString(2918);
            statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            statusSeparatorLabel.Name = GetString(2934);
            statusSeparatorLabel.Size = new Size(19, 17);
            statusSeparatorLabel.Text = GetString(2980);
            statusImageLabel.DisplayStyle = ToolStripItemDisplayStyle.None;
            statusImageLabel.Image = (Image)resources.GetObject(GetString(2990));
            statusImageLabel.ImageTransparentColor = Color.Magenta;
            statusImageLabel.Name = GetString(3048);
            statusImageLabel.Size = new Size(0, 17);
            statusImageLabel.Text = GetString(3048);
            progressBar.Alignment = ToolStripItemAlignment.Right;
            progressBar.Maximum = 20;
            progressBar.Name = GetString(3094);
            progressBar.Size = new Size(160, 16);
            openFileButton.Font = new Font(GetString(2276), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            openFileButton.Image = Properties.Resources.GetOpenBitmap();
            openFileButton.ImageAlign = ContentAlignment.MiddleLeft;
            openFileButton.Location = new Point(3, 207);
            openFileButton.Margin = new Padding(0);
            openFileButton.Name = GetString(3138);
            openFileButton.Size = new Size(80, 28);
            openFileButton.TabIndex = 0;
            openFileButton.Text = GetString(3170);
            openFileButton.TextAlign = ContentAlignment.MiddleRight;
            openFileButton.UseVisualStyleBackColor = true;
            openFileButton.Click += new EventHandler(openFileButton_Click);
            openFileDialog.FileName = GetString(3182);
            fileWatcher.EnableRaisingEvents = true;
            fileWatcher.SynchronizingObject = this;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(487, 283);
            Controls.Add(statusStrip);
            Controls.Add(baudRateLabel);
            Controls.Add(portLabel);
            Controls.Add(downloadButton);
            Controls.Add(modeGroupBox);
            Controls.Add(baudRateCaptionLabel);
            Controls.Add(portCaptionLabel);
            Controls.Add(checksumCaptionLabel);
            Controls.Add(fileSizeCaptionLabel);
            Controls.Add(checksumTextBox);
            Controls.Add(fileSizeTextBox);
            Controls.Add(startButton);
            Controls.Add(filePathTextBox);
            Controls.Add(openFileButton);
            Icon = (Icon)resources.GetObject(GetString(812));
            Name = GetString(3214);
            Text = GetString(3214);
            Load += new EventHandler(Download_Load);
            modeGroupBox.ResumeLayout(false);
            modeGroupBox.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ((ISupportInitialize)fileWatcher).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Serialized in sequential layout as 8 bytes, Size first and then Checksum, in the
        /// platform's byte order, to form the info-frame payload.
        /// </summary>
        private struct FrameInfo {
            internal int Size;
            internal uint Checksum;
        }

        /// <summary>
        /// Packed with no padding: four single bytes at offsets 0 to 3, then Length at 4, Crc32 at
        /// 8, Address at 12 and Count at 16, for exactly 20 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 20)]
        private struct PacketHeader {
            internal byte Sync;
            internal byte Command;
            internal byte Flags;
            internal byte Reserved;
            internal int Length;
            internal uint Crc32;
            internal int Address;
            internal int Count;
        }
    }
}
