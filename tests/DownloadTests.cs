extern alias Calmevik;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Calmevik::CALMEVIK;
using Xunit;
using ResourceLookup = Calmevik::ResourceHost.ResourceLookup;

/// <summary>The Download window's own buttons on a connected receiver stand-in.</summary>
[Collection("forms")]
public class DownloadTests
{
    private readonly Ui ui;

    public DownloadTests(Ui ui)
    {
        this.ui = ui;
    }

    private Download Open(Main main, string port) => ui.Run(() =>
    {
        Download form = new Download();
        form.setValue(port, 9600);
        form.MdiParent = main;
        form.Show();
        return form;
    });

    [Fact]
    public void FirmwareFromTheUrlIsSentToTheReceiver()
    {
        // more than 14 blocks of 16 KB: more blocks than the progress bar has steps
        byte[] image = Enumerable.Range(0, 250000).Select(i => (byte)(i * 31 + i / 256)).ToArray();
        string folder = Path.Combine(ui.Folder, "web");
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "firmware.bin"), image);
        // the firmware URL (string 896) is on port 8000 of this machine
        Process web = Process.Start(new ProcessStartInfo("python3", "-m http.server 8000 --bind 127.0.0.1 --directory " + folder)
            { UseShellExecute = false });
        using (Receiver receiver = new Receiver(40))
        {
            Main main = Live.Connect(ui, receiver.Port);
            try
            {
                Download download = Open(main, receiver.Port);
                Ui.WaitFor(() =>
                {
                    try { new TcpClient("127.0.0.1", 8000).Close(); return true; }
                    catch (SocketException) { return false; }
                });
                ui.Run(() => Nmea.Call(download, "downloadButton_Click", null, EventArgs.Empty));
                Assert.Equal("250000", ui.Run(() => Nmea.Field<TextBox>(download, "fileSizeTextBox").Text));
                string crc = ui.Run(() => Nmea.Field<TextBox>(download, "checksumTextBox").Text);
                Assert.Equal(File.ReadAllBytes(Path.Combine(ui.Folder, "Download", "Firm.bin")), image);
                ui.Post(() => Nmea.Call(download, "startButton_Click", null, EventArgs.Empty));
                Assert.Equal(ResourceLookup.GetString(1890), ui.CloseMessageBox());
                Assert.Contains("DOWNLOAD size=250000 crc=0x" + crc + " ok", receiver.Lines);
                ui.Run(download.Dispose);
            }
            finally
            {
                web.Kill();
                Live.Disconnect(ui, main);
            }
        }
    }

    [Fact]
    public void ReceiverThatNeverAcknowledgesEndsInTheTimeout()
    {
        string path = Path.Combine(ui.Folder, "small.bin");
        File.WriteAllBytes(path, new byte[5000]);
        using (Receiver receiver = new Receiver(41, "--no-ack"))
        {
            Main main = Live.Connect(ui, receiver.Port);
            try
            {
                Download download = Open(main, receiver.Port);
                ui.Run(() =>
                {
                    Assert.True((bool)download.GetType().GetMethod("OpenFirmwareFile", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(download, new object[] { path }));
                    Nmea.SetField(download, "firmwarePath", path);
                });
                ui.Post(() => Nmea.Call(download, "startButton_Click", null, EventArgs.Empty));
                Assert.Contains("TimeoutException", ui.CloseMessageBox());
                Ui.WaitFor(() => receiver.Lines.Contains("DOWNLOAD not answered (--no-ack)"));
                ui.Run(download.Dispose);
            }
            finally
            {
                Live.Disconnect(ui, main);
            }
        }
    }
}
