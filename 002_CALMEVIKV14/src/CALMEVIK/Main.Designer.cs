using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
namespace CALMEVIK
{
    public partial class Main : System.Windows.Forms.Form
    {//定义一个Main类

        //成员变量
        private System.ComponentModel.IContainer components;

        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem portInfoMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem connectMenuItem;
        private ToolStripMenuItem disconnectMenuItem;
        private ToolStripMenuItem languageMenuItem;
        private ToolStripMenuItem viewMenuItem;
        private ToolStripMenuItem nmeaAnalysisMenuItem;
        private ToolStripMenuItem saveLogMenuItem;
        private PictureBox logoBox;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStrip toolStrip;
        private ToolStripButton openButton;
        private ToolStripButton connectButton;
        private ToolStripButton stopButton;
        private ToolStripProgressBar progressBar;
        private ToolStripButton saveButton;
        private ToolStripButton clearButton;
        private ToolStripButton helpButton;
        private ToolStripSeparator separator1;
        private ToolStripSeparator separator2;
        private ToolStripMenuItem settingsWindowMenuItem;
        private ToolStripMenuItem settingsMenuItem;
        private ToolStripMenuItem toolsMenuItem;
        private Panel chartPanel;
        private ToolStripComboBox portComboBox;
        private ToolStripComboBox baudRateComboBox;
        private ToolStripSeparator separator3;
        private ToolStripSeparator separator4;
        #region 声明组件

        private System.Windows.Forms.Timer refreshTimer;

        private int childWidth;
        private int childHeight;

        public static bool isExit;//退出标志

        #endregion

        #region 成员变量

        private SetInfo currentSettings;

        public static NMEA_Analysis nmea_analysis;

        public static Signal signal;

        private Track track;

        private PortInfo portInfo;

        private TtffForm ttffInfo;

        private Download download;

        private BIAS biasInfo;
        #endregion


        public static string portname;
        public static int baudrate;
        public static MyEnum.GPSPlatform platForm;
        private string scriptName;

        public static MySerialPort myserialport;

        public RichTextBox runlog;

        private List<string> satelliteIds;
        private List<int> cnoValues;
        private List<int> cnoL5Values;
        private List<string> signalNames;
        private List<int> usedSatelliteIndexes;
        private List<int> frequencyList;
        private List<string> usedSatelliteIds = new List<string>();
        private Dictionary<int, string> utcHistory;
        private Dictionary<int, double> altitudeHistory;
        private Dictionary<int, double> speedHistory;
        private Dictionary<int, double> pdopHistory;
        private Dictionary<int, double> hdopHistory;
        private Dictionary<int, double> vdopHistory;
        private Dictionary<int, double> satellitesInViewHistory;
        private Dictionary<int, double> satellitesUsedHistory;
        private Dictionary<int, string> sampledUtc;
        private Dictionary<int, double> sampledAltitude;
        private Dictionary<int, double> sampledSpeed;
        private Dictionary<int, double> sampledPdop;
        private Dictionary<int, double> sampledHdop;
        private Dictionary<int, double> sampledVdop;
        private Dictionary<int, double> sampledSatellitesInView;
        private Dictionary<int, double> sampledSatellitesUsed;

        private int rmcCount;
        private int ttffTimeout;

        private int[] satellitesInViewBySystem;
        public static Thread LocationThread;
        public static Thread WorkerThread;

        public static bool is_location;
        public static int threadflag;
        private Location_Info locationInfo;
        private Sattlelite_Info satelliteInfo;
        public static string NMEA_Info;
        public static string endAnalyInfo;

        private string nmeaAnalysisLog;
        private string portInfoParseLog;

        private bool autoReconnect;

        public static string errInfoFileName;

        private string dataDirectory;
        private string LogFileName;
        private string sentencePattern;
        private string rmcPattern;
        private bool isPortOpen;
        private static Main.MyValueChanged myValueChanged;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.connectMenuItem = new ToolStripMenuItem(GetString(10544), null, this.OnConnectMenuItemClicked);
            this.settingsMenuItem = new ToolStripMenuItem("设置", null, this.OnSettingsClicked);
            this.settingsWindowMenuItem = new ToolStripMenuItem("串口设置窗口", null, this.OnSettingsWindowClicked);
            this.languageMenuItem = new ToolStripMenuItem("语言", null, this.OnPlaceholderClick);
            this.exitMenuItem = new ToolStripMenuItem("退出", null, (sender, e) => this.Close());
            this.fileMenuItem = new ToolStripMenuItem("文件", null, new ToolStripItem[] { this.connectMenuItem, this.settingsMenuItem, this.settingsWindowMenuItem, this.languageMenuItem, this.exitMenuItem });
            this.portInfoMenuItem = new ToolStripMenuItem("串口信息", null, this.OnPortInfoClicked);
            this.nmeaAnalysisMenuItem = new ToolStripMenuItem("NMEA解析", null, this.SetNmeaAnalysisStartPosition);
            this.nmeaAnalysisMenuItem.Click += this.OnNmeaAnalysisClicked;
            this.viewMenuItem = new ToolStripMenuItem("视图", null, new ToolStripItem[] { this.portInfoMenuItem,
                new ToolStripMenuItem("信号", null, this.OnSignalClicked), new ToolStripMenuItem("轨迹", null, this.OnTrackClicked),
                this.nmeaAnalysisMenuItem, new ToolStripMenuItem("排列窗口", null, this.OnArrangeWindowsClicked) });
            this.toolsMenuItem = new ToolStripMenuItem("工具", null, new ToolStripItem[] {
                new ToolStripMenuItem("BIAS", null, this.OnBiasClicked), new ToolStripMenuItem("TTFF", null, this.OnTtffClicked),
                new ToolStripMenuItem("TTFF设置", null, this.OnTtffSettingsClicked), new ToolStripMenuItem("固件下载", null, this.OnDownloadClicked),
                new ToolStripMenuItem("信号测试", null, this.OnSignalTestClicked), new ToolStripMenuItem("释放内存", null, this.OnFreeMemoryClicked) });
            this.aboutMenuItem = new ToolStripMenuItem("关于", null, this.ShowAboutDialog);
            this.helpMenuItem = new ToolStripMenuItem("帮助", null, new ToolStripItem[] { this.aboutMenuItem });
            this.menuStrip = new MenuStrip();
            this.menuStrip.Items.AddRange(new ToolStripItem[] { this.fileMenuItem, this.viewMenuItem, this.toolsMenuItem, this.helpMenuItem });
            this.connectButton = new ToolStripButton("串口连接", null, this.OnConnectButtonClicked);
            this.stopButton = new ToolStripButton("停止", null, this.OnStopClicked);
            this.toolStrip = new ToolStrip();
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.connectButton, this.stopButton });
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.refreshTimer.Tick += this.OnRefreshTimerTick;
            // 
            // Main
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Main";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += this.OnFormClosing;
            this.Load += this.MainForm_Load;
            this.Resize += this.ResizeChildWindows;
            this.Shown += this.ResizeChildWindows;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
