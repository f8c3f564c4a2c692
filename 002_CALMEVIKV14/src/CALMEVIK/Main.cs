/*
 * Hosts the main MDI window of a serial-port tool, creating its child forms and tiling them into
 * quadrants of the main window, and keeping the Connect/Disconnect menu text in step with the
 * serial port. Polling through MonitorPortStatus feeds the IsPortOpen property, whose setter
 * raises the static OnMyValueChanged event only when the open state actually changes. The form
 * load subscribes RefreshPortConnection to that event, so each state change updates the menu text
 * and may release the port. Toolbar handlers either rebuild a closed child form or reuse the live
 * one, and reapply its quadrant geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace CALMEVIK
{
    public partial class Main : Form
    {
        #region<监听串口状态>
        /// <summary>
        /// The setter returns early when the value is unchanged, so listeners hear only real
        /// open/closed transitions rather than every poll.
        /// </summary>
        private bool IsPortOpen//串口事件接口
        {
            get { return isPortOpen; }
            set
            {
                if (value == isPortOpen) return;
                isPortOpen = value;

                WhenMyValueChange();
            }
        }
        /// <summary>
        /// Does nothing while no port object exists, so no transition is reported until one is
        /// created.
        /// </summary>
        public void MonitorPortStatus()
        {
            if (myserialport != null)
            {
                IsPortOpen = myserialport.Port_IsOpen;
            }
        }
        #endregion

        #region<自定义事件模型>
        /// <summary>
        /// Static event backed by a static delegate field, so subscribers are shared across every
        /// instance of the form and stay attached until removed.
        /// </summary>
        public static event MyValueChanged OnMyValueChanged
        {
            add { myValueChanged += value; }
            remove { myValueChanged -= value; }
        }
        public static void WhenMyValueChange()
        {
            // Raised with null sender and args, so handlers must not rely on either.
            if (myValueChanged != null)
                myValueChanged(null, null);
        }
        #endregion
        public Main()
        {
            components = null;
            scriptName = string.Empty;
            satelliteIds = new List<string>();
            cnoValues = new List<int>();
            cnoL5Values = new List<int>();
            signalNames = new List<string>();
            usedSatelliteIndexes = new List<int>();
            frequencyList = new List<int>();
            utcHistory = new Dictionary<int, string>();
            altitudeHistory = new Dictionary<int, double>();
            satellitesInViewHistory = new Dictionary<int, double>();
            sampledHdop = new Dictionary<int, double>();
            speedHistory = new Dictionary<int, double>();
            pdopHistory = new Dictionary<int, double>();
            vdopHistory = new Dictionary<int, double>();
            hdopHistory = new Dictionary<int, double>();
            sampledSpeed = new Dictionary<int, double>();
            satellitesUsedHistory = new Dictionary<int, double>();
            sampledAltitude = new Dictionary<int, double>();
            sampledPdop = new Dictionary<int, double>();
            sampledVdop = new Dictionary<int, double>();
            sampledUtc = new Dictionary<int, string>();
            sampledSatellitesInView = new Dictionary<int, double>();
            sampledSatellitesUsed = new Dictionary<int, double>();
            childHeight = 0;
            childWidth = 0;
            satellitesInViewBySystem = new int[6];
            autoReconnect = true;
            ttffTimeout = 200;
            rmcCount = 0;
            sentencePattern = MyEnums.GetEnumDescription(MyEnum.GPGLL.Sentence);
            portInfoParseLog = string.Empty;
            nmeaAnalysisLog = string.Empty;
            rmcPattern = MyEnums.GetEnumDescription(MyEnum.GPGLL.RMC);
            LogFileName = string.Empty;
            dataDirectory = string.Empty;
            // Starting as closed means the first poll that finds an open port raises a change.
            isPortOpen = false;
            // Called after the fields are set, so designer code and handlers it wires up see
            // initialized collections.
            InitializeComponent();
        }

        #region<窗体初始化函数>
        private void RefreshPortConnection(object sender, EventArgs e)
        {
            try
            {
                if (myserialport == null)
                {
                    connectMenuItem.Text = "Connect";
                    return;
                }

                string[] portNames = SerialPort.GetPortNames();
                // A port missing from the system list is torn down only if it no longer reports
                // open; an open port is left as is.
                if (!portNames.Contains(portname))
                {
                    if (myserialport.Port_IsOpen) return;

                    // Clearing the thread flag, the port reference and the location flag together
                    // returns the form to its unconnected state, so the next Connect starts fresh.
                    CloseSerialPort(myserialport);
                    threadflag = 0;
                    myserialport = null;
                    connectMenuItem.Text = "Connect";
                    is_location = false;
                }
                else if (myserialport.Port_IsOpen)
                {
                    connectMenuItem.Text = "Disconnect";
                }
                else
                {
                    // Port still listed but closed: release it and offer Connect again.
                    CloseSerialPort(myserialport);
                    connectMenuItem.Text = "Connect";
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at level 3 and also shown, rather than escaping the event
                // handler.
                WriteLog(errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.Message);
            }
        }

        private void ShowAboutDialog(object sender, EventArgs e)
        {
            About f_About = new About();
            try
            {
                f_About.ShowDialog();
            }
            finally
            {
                // A form shown with ShowDialog is not disposed when closed, so it is disposed here
                // even if showing throws.
                if (f_About != null) f_About.Dispose();
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = About.version;
                BuildErrorLogFileName();
                currentSettings = new SetInfo();//配置页面实例化
                portInfo = new PortInfo();//串口列表下拉菜单窗体实例化
                signal = new Signal();//实时抓取搜星页面
                track = new Track();
                nmea_analysis = new NMEA_Analysis();//NMEA文件解析
                ttffInfo = new TtffForm();//首次定位分析窗口
                download = new Download();

                signal.MdiParent = this;
                portInfo.MdiParent = this;//给端口列表页面一个父级
                track.MdiParent = this;
                nmea_analysis.MdiParent = this;//让NEMA文件解析的窗体变成主窗的子窗体
                ttffInfo.MdiParent = this;//给TTFF页面一个父级
                download.MdiParent = this;

                // Each child takes a quarter of the main window less margins; e.g. a 1024x768
                // parent gives 1024/2-12 = 500 wide and 768/2-49 = 335 high.
                childWidth = (portInfo.MdiParent.Width) / 2 - 12;
                childHeight = (portInfo.MdiParent.Height) / 2 - 49;

                // Subscribed only after the child forms exist, so a port-state change cannot reach
                // a half-built form.
                OnMyValueChanged += new MyValueChanged(RefreshPortConnection);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                WriteLog(errInfoFileName, ex.ToString(), 3);
            }
        }

        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
        }

        #endregion

        #region<工具栏按钮事件模型>

        private void OnPortInfoClicked(object sender, EventArgs e)
        {
            // A closed MDI child is disposed, so it has to be rebuilt and re-parented instead of
            // shown again.
            if (portInfo == null || portInfo.IsDisposed)
            {
                portInfo = new PortInfo();
                portInfo.MdiParent = this;
                portInfo.Location = new Point(0, 0);
                portInfo.Width = childWidth;
                portInfo.Height = childHeight;
                portInfo.Show();
                // Pushes the current port name, baud rate, platform and script into the new
                // window.
                SetPortInfoConnection(portInfo, portname, baudrate, platForm, scriptName);
            }
            else
            {
                portInfo.Location = new Point(0, 0);
                portInfo.Width = childWidth;
                portInfo.Height = childHeight;
                portInfo.Show();
                portInfo.Activate();
                // Restores the window if it was minimized or maximized, so the quadrant size set
                // above takes effect.
                portInfo.WindowState = FormWindowState.Normal;
                SetPortInfoConnection(portInfo, portname, baudrate, platForm, scriptName);
            }
        }


        private void OnNmeaAnalysisClicked(object sender, EventArgs e)
        {
            if (nmea_analysis == null || nmea_analysis.IsDisposed)
            {
                nmea_analysis = new NMEA_Analysis();
                nmea_analysis.MdiParent = this;
                // Placed one pixel past the child size on both axes, which puts it in the
                // lower-right quadrant, diagonal to the port list at the origin.
                nmea_analysis.Location = new Point(childWidth + 1, childHeight + 1);
                nmea_analysis.Width = childWidth;
                nmea_analysis.Height = childHeight;
                nmea_analysis.Show();
            }
            else
            {
                nmea_analysis.Location = new Point(childWidth + 1, childHeight + 1);
                nmea_analysis.Width = childWidth;
                nmea_analysis.Height = childHeight;
                nmea_analysis.Show();
                nmea_analysis.Activate();
                // Reactivating a live instance keeps its loaded state instead of building a new
                // form.
                nmea_analysis.WindowState = FormWindowState.Normal;
            }
        }
        #endregion
    }
}
