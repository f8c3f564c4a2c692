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
        static Main()
        {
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
                timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
                //记录错误信息
                errInfoFileName = String.Concat(errorDirectoryPath, "/", portname, @"-", timestamp, @"-errInfo.txt");
            }
            catch (Exception exception)
            {
                ShowMessageBox(GetExceptionMessage(exception));
            }
        }

        private void OnStopClicked(object sender, EventArgs e)
        {
            threadflag = 1;
        }

        private void OnBiasClicked(object sender, EventArgs e)
        {
            threadflag = 4;
            if (myserialport != null && IsSerialPortOpen(myserialport.ComPort))
            {
                if (CloseSerialPort(myserialport))
                {
                    threadflag = 1;
                }
            }
            if (biasInfo == null || IsControlDisposed(biasInfo))
            {
                biasInfo = new BIAS();
            }
            ApplyPortSettings(biasInfo, myserialport, portname, baudrate);//开始BIAS测试
            SetFormMdiParent(biasInfo, this);
            ShowControl(biasInfo);
        }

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
            TTFFSetting timeoutSetting = new TTFFSetting();
            ShowFormDialog(timeoutSetting);
            if (GetFormDialogResult(timeoutSetting) == DialogResult.OK)
            {
                this.ttffTimeout = timeoutSetting.timeOut;
                ApplyTimeout(this.ttffInfo, ttffTimeout);
            }
            DisposeObject(timeoutSetting);
        }

        private void OnFreeMemoryClicked(object sender, EventArgs e)
        {
            ReleaseMemory();
        }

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

        private void BuildOutputFileName()
        {
            if (!EnsureDataDirectory())
            {
                return;
            }
            string timestamp = DateTime.Now.ToString(GetString(1046));
            this.LogFileName = String.Concat(this.dataDirectory, GetString(6472), portname, GetString(5376), timestamp, GetString(6478));
        }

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

        internal static void DisposeObject(object e)
        {
            ((IDisposable)e).Dispose();
        }

        internal static void DisposeForm(object e, bool o)
        {
            ((Main)e).DisposeBase(o);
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

        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return TokenSupport.MetadataTokenResolver.ResolveTypeHandle(token);
        }

        internal static Type GetTypeFromHandle(RuntimeTypeHandle e)
        {
            return Type.GetTypeFromHandle(e);
        }

        internal static void SuspendControlLayout(object e)
        {
            ((Control)e).SuspendLayout();
        }

        internal static void BeginInitialize(object e)
        {
            ((ISupportInitialize)e).BeginInit();
        }

        internal static void SetControlFont(object e, object o)
        {
            ((Control)e).Font = (Font)o;
        }

        internal static object GetToolStripItems(object e)
        {
            return ((ToolStrip)e).Items;
        }

        internal static void AddToolStripItems(object e, object o)
        {
            ((ToolStripItemCollection)e).AddRange((ToolStripItem[])o);
        }

        internal static void SetControlLocation(object e, Point o)
        {
            ((Control)e).Location = o;
        }

        internal static void SetControlName(object e, object o)
        {
            ((Control)e).Name = (string)o;
        }

        internal static void SetControlSize(object e, Size o)
        {
            ((Control)e).Size = o;
        }

        internal static void SetControlTabIndex(object e, int o)
        {
            ((Control)e).TabIndex = o;
        }

        internal static void SetControlText(object e, object o)
        {
            ((Control)e).Text = (string)o;
        }

        internal static object GetDropDownItems(object e)
        {
            return ((ToolStripDropDownItem)e).DropDownItems;
        }

        internal static void SetToolStripItemName(object e, object o)
        {
            ((ToolStripItem)e).Name = (string)o;
        }

        internal static void SetToolStripItemSize(object e, Size o)
        {
            ((ToolStripItem)e).Size = o;
        }

        internal static void SetToolStripItemText(object e, object o)
        {
            ((ToolStripItem)e).Text = (string)o;
        }

        internal static void AddToolStripItemClick(object e, object o)
        {
            ((ToolStripItem)e).Click += (EventHandler)o;
        }

        internal static void SetToolStripItemVisible(object e, bool o)
        {
            ((ToolStripItem)e).Visible = o;
        }

        internal static void SetControlAutoSize(object e, bool o)
        {
            ((Control)e).AutoSize = o;
        }

        internal static void SetToolStripGripMargin(object e, Padding o)
        {
            ((ToolStrip)e).GripMargin = o;
        }

        internal static void SetToolStripImageScalingSize(object e, Size o)
        {
            ((ToolStrip)e).ImageScalingSize = o;
        }

        internal static void SetControlPadding(object e, Padding o)
        {
            ((Control)e).Padding = o;
        }

        internal static void SetToolStripItemFont(object e, object o)
        {
            ((ToolStripItem)e).Font = (Font)o;
        }

        internal static object GetResourceObject(object e, object o)
        {
            return ((ResourceManager)e).GetObject((string)o);
        }

        internal static void SetToolStripItemImage(object e, object o)
        {
            ((ToolStripItem)e).Image = (Image)o;
        }

        internal static Color GetMagentaColor()
        {
            return Color.Magenta;
        }

        internal static void SetToolStripItemImageTransparentColor(object e, Color o)
        {
            ((ToolStripItem)e).ImageTransparentColor = o;
        }

        internal static void SetToolStripItemMargin(object e, Padding o)
        {
            ((ToolStripItem)e).Margin = o;
        }

        internal static void SetToolStripItemAutoSize(object e, bool o)
        {
            ((ToolStripItem)e).AutoSize = o;
        }

        internal static Color GetWhiteSmokeColor()
        {
            return Color.WhiteSmoke;
        }

        internal static void SetToolStripItemBackColor(object e, Color o)
        {
            ((ToolStripItem)e).BackColor = o;
        }

        internal static void SetToolStripComboBoxDropDownStyle(object e, ComboBoxStyle o)
        {
            ((ToolStripComboBox)e).DropDownStyle = o;
        }

        internal static void RunInitialization()
        {
            InitSupport.ModuleInitializer.Initialize();
        }

        internal static string GetString(int e)
        {
            return ResourceHost.ResourceLookup.GetString(e);
        }

        internal static bool WriteLog(object e, object o, int s)
        {
            return RunLogging.RunLogger.TryWriteLog(e, o, s);
        }

        internal static bool OpenSerialPort(object e)
        {
            return ((MySerialPort)e).ComPort_Open();
        }

        internal static bool CloseSerialPort(object e)
        {
            return ((MySerialPort)e).ComPort_Close();
        }

        internal static void ClearIntDoubleDictionary(object e)
        {
            ((Dictionary<int, double>)e).Clear();
        }

        internal static void ClearIntStringDictionary(object e)
        {
            ((Dictionary<int, string>)e).Clear();
        }

        internal static object ConcatStrings(object e, object o)
        {
            return (string)e + (string)o;
        }

        internal static void SleepThread(int e)
        {
            System.Threading.Thread.Sleep(e);
        }

        internal static void StartThread(object e)
        {
            ((System.Threading.Thread)e).Start();
        }

        internal static void SetThreadName(object e, object o)
        {
            ((System.Threading.Thread)e).Name = (string)o;
        }

        internal static void SetThreadIsBackground(object e, bool o)
        {
            ((System.Threading.Thread)e).IsBackground = o;
        }

        internal static bool StringContains(object e, object o)
        {
            return ((string)e).Contains((string)o);
        }

        internal static bool StringEquals(object e, object o)
        {
            return (string)e == (string)o;
        }

        internal static bool IsStringNotEqual(object e, object o)
        {
            return (string)e != (string)o;
        }

        internal static int GetStringIndexOf(object e, object o)
        {
            return ((string)e).IndexOf((string)o);
        }

        internal static int GetStringLength(object e)
        {
            return ((string)e).Length;
        }

        internal static object GetSubstring(object e, int o, int s)
        {
            return ((string)e).Substring(o, s);
        }

        internal static object GetExceptionMessage(object e)
        {
            return ((Exception)e).Message;
        }

        internal static DialogResult ShowMessageBox(object e)
        {
            return MessageBox.Show((string)e);
        }

        internal static DialogResult ShowFormDialog(object e)
        {
            return ((Form)e).ShowDialog();
        }

        internal static DialogResult GetFormDialogResult(object e)
        {
            return ((Form)e).DialogResult;
        }

        internal static void ShowControl(object e)
        {
            ((Control)e).Show();
        }

        internal static void SetFormMdiParent(object e, object o)
        {
            ((Form)e).MdiParent = (Form)o;
        }

        internal static object GetFormMdiParent(object e)
        {
            return ((Form)e).MdiParent;
        }

        internal static bool IsControlDisposed(object e)
        {
            return ((Control)e).IsDisposed;
        }

        internal static int GetControlWidth(object e)
        {
            return ((Control)e).Width;
        }

        internal static int GetControlHeight(object e)
        {
            return ((Control)e).Height;
        }

        internal static object GetToolStripItemText(object e)
        {
            return ((ToolStripItem)e).Text;
        }

        internal static object GetCurrentDirectoryPath()
        {
            return Directory.GetCurrentDirectory();
        }

        internal static bool DirectoryExists(object e)
        {
            return Directory.Exists((string)e);
        }

        internal static void CreateDirectoryInfo(object e)
        {
            ((DirectoryInfo)e).Create();
        }

        internal static void SetPortInfoConnection(object e, object o, int s, MyEnum.GPSPlatform p, object d)
        {
            ((PortInfo)e).newuartconnection((string)o, s, p, (string)d);
        }

        internal static void SetPortInfoParseLog(object e, object o)
        {
            ((PortInfo)e).setValue((string)o);
        }

        internal static void SetNmeaAnalysisValue(object e, object o, object s)
        {
            ((NMEA_Analysis)e).setValue((string)o, (Location_Info)s);
        }

        internal static void SetDownloadValues(object e, object o, int s)
        {
            ((Download)e).setValue((string)o, s);
        }

        internal static object GetSetInfoPortName(object e)
        {
            return SetInfo.portname;
        }

        internal static int GetSetInfoBaudRate(object e)
        {
            return SetInfo.baudrate;
        }

        internal static MyEnum.GPSPlatform GetSetInfoPlatform(object e)
        {
            return SetInfo.m_GPSPlatForm;
        }

        internal static object GetSetInfoScriptName(object e)
        {
            return SetInfo.scriptname;
        }
    }
}
