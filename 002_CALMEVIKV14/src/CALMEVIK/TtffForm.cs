using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Threading;
using System.IO.Ports;

namespace CALMEVIK
{
    public partial class TtffForm : Form
    {
        public TtffForm()
        {
            portName = GetString(5458);
            commandText = GetString(5470);
            dataFile = GetString(5518);
            InitializeComponent();
        }

        MyEnum.GPSPlatform platform = MyEnum.GPSPlatform.UDF;
        string PendingCommand = string.Empty;
        int AttemptCount = 0;
        int warmCount = 0;
        int LoopCount = 0;
        double elevationAngle = 0;
        List<string> satelliteIds = new List<string>();
        List<int> cnoValues = new List<int>();
        List<int> cnoL5Values = new List<int>();
        List<string> knownSatelliteIds = new List<string>();
        List<int> TimeToFirstFixCS = new List<int>();
        List<double> SampleValues = new List<double>();
        public static Boolean is_location = false;
        Thread NMEA_Thread;
        Boolean IsRestarting = false;
        int MaxAttempts = 0;
        Location_Info LocationInfo;
        Sattlelite_Info satelliteInfo;
        public Boolean is_start_time = false;
        double MaxValue = 0.0;
        double MinValue = 0;
        double AverageValue = 0.0;
        DateTime StartTime = new DateTime();
        DateTime CurrentTime = new DateTime();
        TimeSpan Elapsed = new TimeSpan();
        double CurrentTtff = 0.0;
        int bufferSize = 200;
        int TimeoutLimit = 200;
        int SampleLimit = 20;
        MySerialPort myserialport;
        Main main = new Main();
        Signal signal;
        NMEA_Analysis nmeaAnalysis;
        int StatusFlag = 0;
        int[] channelValues = new int[6];
        string nmeaFileName = string.Empty;
        public static string NMEA_Info;
        public static string endAnalyInfo;
        private string sentenceBuffer = string.Empty;
        public static string TTFFRunFileName;
        string commandLinePi = string.Empty;
        string portName;
        int baudRate = 0;
        string commandText;
        string dataFile;

        private System.ComponentModel.IContainer components = null;
        private Button startButton;
        private RadioButton radioCold;
        private RadioButton radioWarm;
        private RadioButton radioHot;
        private GroupBox groupRestartMode;
        private GroupBox groupRunCount;
        private RadioButton radioRuns50;
        private RadioButton radioRuns10;
        private RadioButton radioRuns20;
        private Button stopButton;
        private RadioButton radioRuns1000;
        private RadioButton radioRuns100;
        private TextBox runCountTextBox;
        private GroupBox groupLogFile;
        private TextBox fileTextBox;
        private Button browseButton;
        private GroupBox groupResults;
        private Label AverageLabel;
        private Label averageCaptionLabel;
        private Label MaxLabel;
        private Label maxCaptionLabel;
        private Label MinLabel;
        private Label minCaptionLabel;
        private Label CurrentTtffLabel;
        private Label currentTtffCaptionLabel;
        private Label SuccessRateLabel;
        private Label successRateCaptionLabel;
        private Label FailureCountLabel;
        private Label failureCountCaptionLabel;
        private Label SuccessCountLabel;
        private Label successCountCaptionLabel;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel RunNumberLabel;
        private ToolStripStatusLabel statusSeparatorLabel;
        private ToolStripProgressBar progressBar;
        private System.Windows.Forms.Timer clearMemoryTimer;

        /// <param name="timeout">
        /// 超时时间
        /// </param>
        public void GetTimeout(int timeout)
        {
            this.TimeoutLimit = timeout;
        }

        public void setValue(string portName, int baudRate)
        {
            this.portName = portName;
            this.baudRate = baudRate;
        }

        private void LoadPlatformSelection(object sender, EventArgs e)
        {
            platform = Main.platForm;
            stopButton.Enabled = false;
            radioWarm.Checked = true;
            radioRuns10.Checked = true;
        }

        private void UpdatePlatformStatus()
        {
            if (platform == MyEnum.GPSPlatform.BROADCOM)
            {
                if (radioCold.Checked)
                {
                    PendingCommand = GetString(5564);
                }
                else if (radioWarm.Checked)
                {
                    PendingCommand = GetString(5582);
                }
                else if (radioHot.Checked)
                {
                    PendingCommand = GetString(5600);
                }
                else
                {
                    PendingCommand = "";
                }
            }
            if (platform == MyEnum.GPSPlatform.ST)
            {
                if (radioCold.Checked)
                {
                    PendingCommand = GetString(5616);
                }
                else if (radioWarm.Checked)
                {
                    PendingCommand = GetString(5638);
                }
                else if (radioHot.Checked)
                {
                    PendingCommand = GetString(5660);
                }
                else
                {
                    PendingCommand = "";
                }
            }
        }

        private Boolean ValidateTimeoutInput()
        {
            Boolean result = false;
            if (radioRuns10.Checked)
            {
                MaxAttempts = 10;
            }
            else if (radioRuns20.Checked)
            {
                MaxAttempts = 20;
            }
            else if (radioRuns50.Checked)
            {
                MaxAttempts = 50;
            }
            else if (radioRuns100.Checked)
            {
                MaxAttempts = 100;
            }
            else if (radioRuns1000.Checked)
            {
                MaxAttempts = 1000;
            }
            else
            {
                try
                {
                    MaxAttempts = Convert.ToInt32(runCountTextBox.Text);
                }
                catch (System.Exception ex)
                {
                    Main.WriteErrorLog(Main.errInfoFileName, ex.ToString(), 3);
                    MessageBox.Show(ex.ToString());
                    result = false;
                    return result;
                }
            }

            result = true;
            return result;
        }

        private void OnStartClicked2(object sender, EventArgs e)
        {
            try
            {
                if (Main.myserialport == null)
                {
                    MessageBox.Show(GetString(1344));
                }
                else if (!Main.myserialport.Port_IsOpen)
                {
                    MessageBox.Show(GetString(1344));
                }
                else
                {
                    ResetDisplay();
                    UpdatePlatformStatus();
                    if (!ValidateTimeoutInput())
                    {
                        SetRunningState(true);
                        return;
                    }
                    Thread.Sleep(1000);
                    Main.threadflag = 2;
                    NMEA_Thread = new Thread(new ThreadStart(RunTtffTest));
                    NMEA_Thread.IsBackground = true;
                    NMEA_Thread.Start();
                }
            }
            catch (System.Exception t)
            {
                Main.WriteErrorLog(Main.errInfoFileName, t.ToString(), 3);
                MessageBox.Show(t.ToString());
                Main.threadflag = 1;
            }
        }

        private void ResetDisplay()
        {
            MaxAttempts = 0;
            warmCount = 0;
            LoopCount = 0;
            elevationAngle = 0;
            SampleValues.Clear();
            SetButtonEnabled(stopButton, true);
            SetRunningState(false);
            SuccessCountLabel.Text = GetString(2808);
            FailureCountLabel.Text = GetString(2808);
            SuccessRateLabel.Text = GetString(2808);
            AverageLabel.Text = GetString(2808);
            MinLabel.Text = GetString(2808);
            MaxLabel.Text = GetString(2808);
            CurrentTtffLabel.Text = GetString(2808);
            commandLinePi = string.Empty;
            TTFFRunFileName = string.Empty;
            AttemptCount = 0;
            CurrentTtff = 0;
        }

        /// <summary>
        /// TTFF测试：每次发送重启命令，读取并解析NMEA直到定位或超时，记录并统计
        /// </summary>
        private void RunTtffTest()
        {
            try
            {
                LocationInfo = new Location_Info();
                LocationInfo.satelliteSCID = new Dictionary<string, Sattlelite_Info>();
                BuildLogFileName();
                SetButtonEnabled(startButton, false);
                while (AttemptCount < MaxAttempts && Main.threadflag == 2)
                {
                    AttemptCount++;
                    Invoke(new MethodInvoker(() =>
                    {
                        UpdateStatus();
                        progressBar.Maximum = MaxAttempts;
                        progressBar.Value = AttemptCount;
                    }));
                    ResetLocationInfo();
                    StatusFlag = 0;
                    endAnalyInfo = string.Empty;
                    string reply = string.Empty;
                    Main.myserialport.ExecuteCommand(PendingCommand, "", ref reply, 4);
                    Main.myserialport.content_data = string.Empty;
                    StartTime = GetNow();
                    bool isFixed = false;
                    while (!isFixed && Main.threadflag == 2 && SubtractTimes(GetNow(), StartTime).TotalSeconds < TimeoutLimit)
                    {
                        SleepThread(100);
                        if (Main.myserialport.content_data == string.Empty)
                        {
                            continue;
                        }
                        lock (Main.myserialport.syncObject)
                        {
                            CompareAt(TTFFRunFileName, Main.myserialport.content_data, 4);
                            NMEA_Info = (string)ConcatStrings(endAnalyInfo, Main.myserialport.content_data);
                            Main.myserialport.content_data = string.Empty;
                        }
                        endAnalyInfo = string.Empty;
                        if (StringContains(NMEA_Info, GetString(5732)))
                        {
                            ParseNmeaLog(NMEA_Info.Substring(StringIndexOf(NMEA_Info, GetString(5732))));
                        }
                        isFixed = StringMatches(LocationInfo.RMC_Location_Status, GetString(5426));
                    }
                    if (Main.threadflag != 2)
                    {
                        break;
                    }
                    if (isFixed)
                    {
                        warmCount++;
                        SampleValues.Add(CurrentTtff);
                        CompareAt(commandLinePi, string.Format("第{0}次：定位成功，TTFF {1}秒", AttemptCount, CurrentTtff), 3);
                    }
                    else
                    {
                        LoopCount++;
                        CompareAt(commandLinePi, string.Format("第{0}次：定位超时", AttemptCount), 3);
                    }
                    UpdateUiSafely();
                    if (!isFixed && AttemptCount < MaxAttempts)
                    {
                        for (int i = 0; i < SampleLimit * 10 && Main.threadflag == 2; i++)
                        {
                            SleepThread(100);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CompareAt(Main.errInfoFileName, ex.ToString(), 3);
                ShowMessage(ex.Message);
            }
            Main.threadflag = 1;
            SetButtonEnabled(startButton, true);
            SetButtonEnabled(stopButton, false);
            SetRunningState(true);
        }
    }
}
