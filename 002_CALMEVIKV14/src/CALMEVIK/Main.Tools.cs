/*
 * Sets up the main form's shared static settings and handles the menu actions that set a shared
 * thread flag and open the BIAS and TTFF child windows. It also builds timestamped error and data
 * file names under the working directory. The rest is a long run of static one-line helpers: each
 * takes plain object arguments, casts them to a Windows Forms, string, thread, file or project
 * type, and makes a single call or property set. The static constructor must finish module
 * initialization before any resource string is looked up. The handlers read the static portname
 * and baudrate that the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;

namespace CALMEVIK
{
    public partial class Main : Form
    {
        /// <summary>
        /// Runs once, before Main is first used, and sets shared static defaults: 9600 baud, the
        /// UDF platform, location on, flag 0, and empty text buffers and error file name.
        /// </summary>
        static Main()
        {
            // Module initialization comes first, so the resource lookup for the default port name
            // on the next line runs after it.
            RunInitialization();
            isExit = false;
            portname = GetString(5458);
            baudrate = 9600;
            platForm = MyEnum.GPSPlatform.UDF;
            is_location = true;
            threadflag = 0;
            NMEA_Info = string.Empty;
            endAnalyInfo = string.Empty;
            errInfoFileName = string.Empty;
        }

        /// <summary>
        /// Builds errInfoFileName as the working directory plus a resource subpath, then "/", the
        /// port name, "-", a timestamp and "-errInfo.txt". It creates the directory when it is
        /// missing. For port COM3 the name ends "/COM3-", then 14 timestamp digits, then
        /// "-errInfo.txt". On failure the message is shown in a box and errInfoFileName keeps its
        /// previous value.
        /// </summary>
        private void BuildErrorLogFileName()
        {
            string timestamp;
            string errorDirectoryPath = (string)ConcatStrings(GetCurrentDirectoryPath(), GetString(11380));
            try
            {
                DirectoryInfo directoryInfoPath = new DirectoryInfo(errorDirectoryPath);
                if (!directoryInfoPath.Exists)
                {
                    CreateDirectoryInfo(directoryInfoPath);
                }
                // The timestamp has one-second precision, so two calls within the same second for
                // the same port give the same file name.
                timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
                //记录错误信息
                errInfoFileName = String.Concat(errorDirectoryPath, "/", portname, @"-", timestamp, @"-errInfo.txt");
            }
            catch (Exception exception)
            {
                ShowMessageBox(GetExceptionMessage(exception));
            }
        }

        /// <summary>
        /// Only sets the shared flag to 1; the handler neither waits nor closes the port, so
        /// whatever watches threadflag has to act on it.
        /// </summary>
        private void OnStopClicked(object sender, EventArgs e)
        {
            threadflag = 1;
        }

        private void OnBiasClicked(object sender, EventArgs e)
        {
            // 4 marks BIAS mode. It becomes 1 only if an open port was found and closed
            // successfully, so a failed close leaves the flag at 4.
            threadflag = 4;
            if (myserialport != null && IsSerialPortOpen(myserialport.ComPort))
            {
                if (CloseSerialPort(myserialport))
                {
                    threadflag = 1;
                }
            }
            // Reuses the existing BIAS window unless it was never created or has been closed and
            // disposed, so repeated clicks show a single window.
            if (biasInfo == null || IsControlDisposed(biasInfo))
            {
                biasInfo = new BIAS();
            }
            // The BIAS window receives the current port object even if it was just closed above,
            // together with the static port name and baud rate.
            ApplyPortSettings(biasInfo, myserialport, portname, baudrate);//开始BIAS测试
            SetFormMdiParent(biasInfo, this);
            ShowControl(biasInfo);
        }

        /// <summary>
        /// Same reuse-or-recreate rule as the BIAS handler, but the serial port is left untouched;
        /// only the static port name and baud rate are passed.
        /// </summary>
        private void OnTtffClicked(object sender, EventArgs e)
        {
            if (this.ttffInfo == null || IsControlDisposed(this.ttffInfo))
            {
                this.ttffInfo = new TtffForm();
            }
            SetFormMdiParent(this.ttffInfo, this);
            SetTtffValues(this.ttffInfo, portname, baudrate);
            ShowControl(this.ttffInfo);
        }

        private void OnTtffSettingsClicked(object sender, EventArgs e)  //TTFF Set--TTFF
        {
            // A new dialog is made on every click. ShowDialog blocks until it closes, and its
            // result then decides whether the timeout is taken.
            TTFFSetting timeoutSetting = new TTFFSetting();
            ShowFormDialog(timeoutSetting);
            if (GetFormDialogResult(timeoutSetting) == DialogResult.OK)
            {
                this.ttffTimeout = timeoutSetting.timeOut;
                // The timeout is kept in ttffTimeout and also pushed to the TTFF window as it
                // currently stands, which may be one that was never opened.
                ApplyTimeout(this.ttffInfo, ttffTimeout);
            }
            // Disposed after both OK and cancel, since a form shown with ShowDialog is hidden, not
            // disposed, when it closes.
            DisposeObject(timeoutSetting);
        }

        private void OnFreeMemoryClicked(object sender, EventArgs e)
        {
            ReleaseMemory();
        }

        /// <summary>
        /// Asks for confirmation. Yes sets isExit and ends the application with code 0; any other
        /// answer cancels the close so the form stays open.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (ShowMessageBox(GetString(11430), GetString(11516),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                isExit = true;
                ExitApplication(0);
                return;
            }
            SetCancelFlag(e, true);
        }

        /// <summary>
        /// Sets LogFileName from dataDirectory, resource text pieces, the port name and a timestamp
        /// whose format also comes from resources. If the directory can't be ensured, LogFileName
        /// stays null.
        /// </summary>
        private void BuildOutputFileName()
        {
            if (!EnsureDataDirectory())
            {
                return;
            }
            string timestamp = DateTime.Now.ToString(GetString(1046));
            this.LogFileName = String.Concat(this.dataDirectory, GetString(6472), portname, GetString(5376), timestamp, GetString(6478));
        }

        /// <summary>
        /// Resets dataDirectory and LogFileName first, then recomputes the directory from the
        /// working directory and creates it if absent. On an exception it logs the exception at
        /// level 3 to errInfoFileName, shows its message and returns false. It returns true
        /// otherwise, including when the directory already existed.
        /// </summary>
        private bool EnsureDataDirectory()
        {
            dataDirectory = null;
            LogFileName = null;
            dataDirectory = (string)ConcatStrings(GetCurrentDirectoryPath(), GetString(11358));
            try
            {
                if (!DirectoryExists(dataDirectory))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(dataDirectory);
                    CreateDirectoryInfo(directoryInfo);
                }
            }
            catch (Exception ex)
            {
                WriteLog(errInfoFileName, ex.ToString(), 3);
                ShowMessageBox(GetExceptionMessage(ex));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Throws InvalidCastException for an object that does not implement IDisposable.
        /// </summary>
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        /// <summary>
        /// Lets static callers reach Form's protected Dispose(bool) on a Main instance, through
        /// DisposeBase.
        /// </summary>
        internal static void DisposeForm(object form, bool disposing)
        {
            ((Main)form).DisposeBase(disposing);
        }

        private void DisposeBase(bool disposing)
        {
            base.Dispose(disposing);
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Resolves a metadata token to a type handle through TokenSupport; GetTypeFromHandle turns
        /// such a handle into a Type.
        /// </summary>
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return TokenSupport.MetadataTokenResolver.ResolveTypeHandle(token);
        }

        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Each helper from here casts its object arguments to the named Windows Forms type and
        /// makes one call or property set. A wrong type throws InvalidCastException, and a null
        /// target throws NullReferenceException.
        /// </summary>
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        internal static void BeginInitialize(object component)
        {
            ((ISupportInitialize)component).BeginInit();
        }

        internal static void SetControlFont(object control, object font)
        {
            ((Control)control).Font = (Font)font;
        }

        internal static object GetToolStripItems(object toolStrip)
        {
            return ((ToolStrip)toolStrip).Items;
        }

        /// <summary>
        /// AddRange needs a ToolStripItem array and appends the items after the existing ones, in
        /// array order.
        /// </summary>
        internal static void AddToolStripItems(object collection, object items)
        {
            ((ToolStripItemCollection)collection).AddRange((ToolStripItem[])items);
        }

        internal static void SetControlLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        internal static void SetControlSize(object control, Size size)
        {
            ((Control)control).Size = size;
        }

        internal static void SetControlTabIndex(object control, int tabIndex)
        {
            ((Control)control).TabIndex = tabIndex;
        }

        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        internal static object GetDropDownItems(object dropDownItem)
        {
            return ((ToolStripDropDownItem)dropDownItem).DropDownItems;
        }

        internal static void SetToolStripItemName(object toolStripItem, object name)
        {
            ((ToolStripItem)toolStripItem).Name = (string)name;
        }

        internal static void SetToolStripItemSize(object toolStripItem, Size size)
        {
            ((ToolStripItem)toolStripItem).Size = size;
        }

        internal static void SetToolStripItemText(object toolStripItem, object text)
        {
            ((ToolStripItem)toolStripItem).Text = (string)text;
        }

        /// <summary>
        /// Adds a Click handler rather than replacing one, so adding the same handler twice runs it
        /// twice per click.
        /// </summary>
        internal static void AddToolStripItemClick(object toolStripItem, object handler)
        {
            ((ToolStripItem)toolStripItem).Click += (EventHandler)handler;
        }

        internal static void SetToolStripItemVisible(object toolStripItem, bool value)
        {
            ((ToolStripItem)toolStripItem).Visible = value;
        }

        internal static void SetControlAutoSize(object control, bool value)
        {
            ((Control)control).AutoSize = value;
        }

        internal static void SetToolStripGripMargin(object toolStrip, Padding padding)
        {
            ((ToolStrip)toolStrip).GripMargin = padding;
        }

        internal static void SetToolStripImageScalingSize(object toolStrip, Size size)
        {
            ((ToolStrip)toolStrip).ImageScalingSize = size;
        }

        internal static void SetControlPadding(object control, Padding padding)
        {
            ((Control)control).Padding = padding;
        }

        internal static void SetToolStripItemFont(object toolStripItem, object font)
        {
            ((ToolStripItem)toolStripItem).Font = (Font)font;
        }

        /// <summary>
        /// Returns null when the resource manager has no object with that name.
        /// </summary>
        internal static object GetResourceObject(object resourceManager, object name)
        {
            return ((ResourceManager)resourceManager).GetObject((string)name);
        }

        internal static void SetToolStripItemImage(object toolStripItem, object image)
        {
            ((ToolStripItem)toolStripItem).Image = (Image)image;
        }

        /// <summary>
        /// Pairs with ImageTransparentColor below: pixels of this color in a tool strip image are
        /// drawn transparent.
        /// </summary>
        internal static Color GetMagentaColor()
        {
            return Color.Magenta;
        }

        internal static void SetToolStripItemImageTransparentColor(object toolStripItem, Color color)
        {
            ((ToolStripItem)toolStripItem).ImageTransparentColor = color;
        }

        internal static void SetToolStripItemMargin(object toolStripItem, Padding padding)
        {
            ((ToolStripItem)toolStripItem).Margin = padding;
        }

        internal static void SetToolStripItemAutoSize(object toolStripItem, bool value)
        {
            ((ToolStripItem)toolStripItem).AutoSize = value;
        }

        internal static Color GetWhiteSmokeColor()
        {
            return Color.WhiteSmoke;
        }

        internal static void SetToolStripItemBackColor(object toolStripItem, Color color)
        {
            ((ToolStripItem)toolStripItem).BackColor = color;
        }

        internal static void SetToolStripComboBoxDropDownStyle(object toolStripComboBox, ComboBoxStyle style)
        {
            ((ToolStripComboBox)toolStripComboBox).DropDownStyle = style;
        }

        /// <summary>
        /// Must run before GetString is used; the static constructor calls it first.
        /// </summary>
        internal static void RunInitialization()
        {
            InitSupport.ModuleInitializer.Initialize();
        }

        internal static string GetString(int id)
        {
            return ResourceHost.ResourceLookup.GetString(id);
        }

        /// <summary>
        /// Returns the logger's success value instead of throwing; the level is passed through
        /// unchanged.
        /// </summary>
        internal static bool WriteLog(object fileName, object content, int level)
        {
            return RunLogging.RunLogger.TryWriteLog(fileName, content, level);
        }

        /// <summary>
        /// Both port helpers return the MySerialPort result; OnBiasClicked resets the thread flag
        /// only when closing returns true.
        /// </summary>
        internal static bool OpenSerialPort(object serialPort)
        {
            return ((MySerialPort)serialPort).ComPort_Open();
        }

        internal static bool CloseSerialPort(object serialPort)
        {
            return ((MySerialPort)serialPort).ComPort_Close();
        }

        internal static void ClearIntDoubleDictionary(object dictionary)
        {
            ((Dictionary<int, double>)dictionary).Clear();
        }

        internal static void ClearIntStringDictionary(object dictionary)
        {
            ((Dictionary<int, string>)dictionary).Clear();
        }

        /// <summary>
        /// A null argument counts as empty text, so only an argument that is not a string throws.
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return (string)first + (string)second;
        }

        internal static void SleepThread(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }

        internal static void StartThread(object thread)
        {
            ((System.Threading.Thread)thread).Start();
        }

        /// <summary>
        /// A thread's Name can be set only once; setting it a second time throws
        /// InvalidOperationException.
        /// </summary>
        internal static void SetThreadName(object thread, object name)
        {
            ((System.Threading.Thread)thread).Name = (string)name;
        }

        /// <summary>
        /// A background thread does not keep the process running after all foreground threads end.
        /// </summary>
        internal static void SetThreadIsBackground(object thread, bool isBackground)
        {
            ((System.Threading.Thread)thread).IsBackground = isBackground;
        }

        /// <summary>
        /// Throws ArgumentNullException when the value searched for is null.
        /// </summary>
        internal static bool StringContains(object text, object value)
        {
            return ((string)text).Contains((string)value);
        }

        /// <summary>
        /// Compares strings by value with ordinal comparison, and two nulls count as equal.
        /// </summary>
        internal static bool StringEquals(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static bool IsStringNotEqual(object first, object second)
        {
            return (string)first != (string)second;
        }

        /// <summary>
        /// Returns -1 when the value is absent, and 0 for an empty value.
        /// </summary>
        internal static int GetStringIndexOf(object text, object value)
        {
            return ((string)text).IndexOf((string)value);
        }

        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when startIndex plus length runs past the end of the
        /// text.
        /// </summary>
        internal static object GetSubstring(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }

        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }

        internal static DialogResult ShowMessageBox(object text)
        {
            return MessageBox.Show((string)text);
        }

        /// <summary>
        /// Blocks until the form closes and returns its result; GetFormDialogResult reads the same
        /// result from the form afterwards.
        /// </summary>
        internal static DialogResult ShowFormDialog(object form)
        {
            return ((Form)form).ShowDialog();
        }

        internal static DialogResult GetFormDialogResult(object form)
        {
            return ((Form)form).DialogResult;
        }

        internal static void ShowControl(object control)
        {
            ((Control)control).Show();
        }

        /// <summary>
        /// The parent has to be an MDI container or the setter throws; this is how the BIAS and
        /// TTFF windows open inside the main form.
        /// </summary>
        internal static void SetFormMdiParent(object form, object parent)
        {
            ((Form)form).MdiParent = (Form)parent;
        }

        internal static object GetFormMdiParent(object form)
        {
            return ((Form)form).MdiParent;
        }

        internal static bool IsControlDisposed(object control)
        {
            return ((Control)control).IsDisposed;
        }

        internal static int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        internal static int GetControlHeight(object control)
        {
            return ((Control)control).Height;
        }

        internal static object GetToolStripItemText(object toolStripItem)
        {
            return ((ToolStripItem)toolStripItem).Text;
        }

        /// <summary>
        /// The process working directory, not necessarily the executable's folder, is the base for
        /// both the error and data directories.
        /// </summary>
        internal static object GetCurrentDirectoryPath()
        {
            return Directory.GetCurrentDirectory();
        }

        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        internal static void CreateDirectoryInfo(object directory)
        {
            ((DirectoryInfo)directory).Create();
        }

        /// <summary>
        /// Passes the connection settings to PortInfo.newuartconnection after casting the name and
        /// script to strings.
        /// </summary>
        internal static void SetPortInfoConnection(object portInfo, object portName, int baudRate, MyEnum.GPSPlatform platform, object scriptName)
        {
            ((PortInfo)portInfo).newuartconnection((string)portName, baudRate, platform, (string)scriptName);
        }

        internal static void SetPortInfoParseLog(object portInfo, object text)
        {
            ((PortInfo)portInfo).setValue((string)text);
        }

        internal static void SetNmeaAnalysisValue(object analysis, object text, object locationInfo)
        {
            ((NMEA_Analysis)analysis).setValue((string)text, (Location_Info)locationInfo);
        }

        internal static void SetDownloadValues(object download, object portName, int baudRate)
        {
            ((Download)download).setValue((string)portName, baudRate);
        }

        /// <summary>
        /// These four read static SetInfo fields, so the result is the same whichever object is
        /// passed.
        /// </summary>
        internal static object GetSetInfoPortName(object setInfo)
        {
            return SetInfo.portname;
        }

        internal static int GetSetInfoBaudRate(object setInfo)
        {
            return SetInfo.baudrate;
        }

        internal static MyEnum.GPSPlatform GetSetInfoPlatform(object setInfo)
        {
            return SetInfo.m_GPSPlatForm;
        }

        internal static object GetSetInfoScriptName(object setInfo)
        {
            return SetInfo.scriptname;
        }
    }
}
