/*
 * Runs repeated time-to-first-fix tests on a GPS receiver through the serial port held by Main.
 * The start handler checks that the port is open, clears earlier results, picks a restart command
 * for the platform and restart mode, and reads the run count. It then sets Main.threadflag to 2
 * and starts RunTtffTest on a background thread. Each run sends the restart command, then polls
 * and parses the incoming NMEA text until the RMC status shows a fix or the timeout passes, and
 * tallies the outcome. Main.threadflag is the shared run switch: any value other than 2 ends the
 * loops, and the test sets it back to 1 when it finishes.
 */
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
            // Defaults are set before InitializeComponent; setValue can later replace the port
            // name.
            portName = GetString(5458);
            sentencePattern = GetString(5470);
            rmcPattern = GetString(5518);
            InitializeComponent();
        }

        /// <summary>
        /// This holds UDF until OnFormLoad copies Main.platForm.
        /// </summary>
        MyEnum.GPSPlatform platform = MyEnum.GPSPlatform.UDF;
        string restartCommand = string.Empty;
        int runNumber = 0;
        int successCount = 0;
        int failureCount = 0;
        double elevationAngle = 0;
        List<string> satelliteIds = new List<string>();
        List<int> cnoValues = new List<int>();
        List<int> cnoL5Values = new List<int>();
        List<string> usedSatelliteIds = new List<string>();
        List<int> usedSatelliteIndexes = new List<int>();
        /// <summary>
        /// Only successful runs add a value here.
        /// </summary>
        List<double> ttffValues = new List<double>();
        public static Boolean is_location = false;
        Thread NMEA_Thread;
        Boolean IsRestarting = false;
        int runCount = 0;
        Location_Info LocationInfo;
        Sattlelite_Info satelliteInfo;
        public Boolean is_start_time = false;
        double maxTtff = 0.0;
        double minTtff = 0;
        double averageTtff = 0.0;
        DateTime StartTime = new DateTime();
        DateTime CurrentTime = new DateTime();
        TimeSpan Elapsed = new TimeSpan();
        double CurrentTtff = 0.0;
        /// <summary>
        /// TimeoutLimit is in seconds per run, 200 by default. restartDelay is the pause in seconds
        /// after a failed run: 20 gives 200 sleeps of 100 ms.
        /// </summary>
        int bufferSize = 200;
        int TimeoutLimit = 200;
        int restartDelay = 20;
        MySerialPort myserialport;
        Main main = new Main();
        Signal signal;
        NMEA_Analysis nmeaAnalysis;
        int rmcCount = 0;
        int[] visibleSatelliteCounts = new int[6];
        string sentenceLog = string.Empty;
        public static string NMEA_Info;
        /// <summary>
        /// This is leftover text put in front of the next serial chunk. RunTtffTest clears it at
        /// the start of each run and after each concatenation.
        /// </summary>
        public static string endAnalyInfo;
        private string logDirectory = string.Empty;
        /// <summary>
        /// This names the raw NMEA log for the current test and is cleared by ResetResults.
        /// </summary>
        public static string TTFFRunFileName;
        string resultFileName = string.Empty;
        string portName;
        int baudRate = 0;
        string sentencePattern;
        string rmcPattern;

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
        public void SetTimeout(int timeout)
        {
            // RunTtffTest compares this limit with the elapsed seconds in its wait loop.
            this.TimeoutLimit = timeout;
        }

        public void setValue(string portName, int baudRate)
        {
            // These are only stored here; the test loop reads and writes through
            // Main.myserialport.
            this.portName = portName;
            this.baudRate = baudRate;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // The form opens with warm restart and 10 runs selected, and Stop stays disabled until
            // a test starts.
            platform = Main.platForm;
            stopButton.Enabled = false;
            radioWarm.Checked = true;
            radioRuns10.Checked = true;
        }

        /// <summary>
        /// Only BROADCOM and ST are handled. On any other platform restartCommand keeps its earlier
        /// value, which starts out empty.
        /// </summary>
        private void SelectRestartCommand()
        {
            if (platform == MyEnum.GPSPlatform.BROADCOM)
            {
                if (radioCold.Checked)
                {
                    restartCommand = GetString(5564);
                }
                else if (radioWarm.Checked)
                {
                    restartCommand = GetString(5582);
                }
                else if (radioHot.Checked)
                {
                    restartCommand = GetString(5600);
                }
                else
                {
                    restartCommand = "";
                }
            }
            if (platform == MyEnum.GPSPlatform.ST)
            {
                if (radioCold.Checked)
                {
                    restartCommand = GetString(5616);
                }
                else if (radioWarm.Checked)
                {
                    restartCommand = GetString(5638);
                }
                else if (radioHot.Checked)
                {
                    restartCommand = GetString(5660);
                }
                else
                {
                    restartCommand = "";
                }
            }
        }

        /// <summary>
        /// A preset radio button gives a fixed count; otherwise the text box is parsed. Text that
        /// is empty, non-numeric or too large makes Convert.ToInt32 throw, which is logged and
        /// shown, and the method returns false. Zero or a negative number is accepted, and the test
        /// loop then runs no times.
        /// </summary>
        private Boolean ReadRunCount()
        {
            if (radioRuns10.Checked)
            {
                runCount = 10;
            }
            else if (radioRuns20.Checked)
            {
                runCount = 20;
            }
            else if (radioRuns50.Checked)
            {
                runCount = 50;
            }
            else if (radioRuns100.Checked)
            {
                runCount = 100;
            }
            else if (radioRuns1000.Checked)
            {
                runCount = 1000;
            }
            else
            {
                try
                {
                    runCount = Convert.ToInt32(runCountTextBox.Text);
                }
                catch (System.Exception ex)
                {
                    Main.WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                    MessageBox.Show(ex.ToString());
                    return false;
                }
            }

            return true;
        }

        private void OnStartClicked(object sender, EventArgs e)
        {
            try
            {
                // A missing port and a closed port show the same message, and no test starts in
                // either case.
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
                    // ResetResults sets runCount to 0, so ReadRunCount has to run after it to load
                    // the real count.
                    ResetResults();
                    SelectRestartCommand();
                    if (!ReadRunCount())
                    {
                        SetOptionsEnabled(true);
                        return;
                    }
                    Thread.Sleep(1000);
                    // The flag must be 2 before the thread starts, because both loops in
                    // RunTtffTest test it right away.
                    Main.threadflag = 2;
                    NMEA_Thread = new Thread(new ThreadStart(RunTtffTest));
                    // As a background thread, it does not keep the process alive after the
                    // application's forms close.
                    NMEA_Thread.IsBackground = true;
                    NMEA_Thread.Start();
                }
            }
            catch (System.Exception t)
            {
                // The flag goes back to 1 so that a failed start is not treated as a running test.
                Main.WriteLog(Main.errInfoFileName, t.ToString(), 3);
                MessageBox.Show(t.ToString());
                Main.threadflag = 1;
            }
        }

        /// <summary>
        /// runNumber goes back to 0 so the next test counts from the first run, and every result
        /// label shows the same placeholder resource text.
        /// </summary>
        private void ResetResults()
        {
            runCount = 0;
            successCount = 0;
            failureCount = 0;
            elevationAngle = 0;
            ttffValues.Clear();
            SetButtonEnabled(stopButton, true);
            SetOptionsEnabled(false);
            SuccessCountLabel.Text = GetString(2808);
            FailureCountLabel.Text = GetString(2808);
            SuccessRateLabel.Text = GetString(2808);
            AverageLabel.Text = GetString(2808);
            MinLabel.Text = GetString(2808);
            MaxLabel.Text = GetString(2808);
            CurrentTtffLabel.Text = GetString(2808);
            resultFileName = string.Empty;
            TTFFRunFileName = string.Empty;
            runNumber = 0;
            CurrentTtff = 0;
        }

        /// <summary>
        /// TTFF测试：每次发送重启命令，读取并解析NMEA直到定位或超时，记录并统计
        /// </summary>
        private void RunTtffTest()
        {
            try
            {
                // Each test starts with a fresh location object and an empty satellite dictionary.
                LocationInfo = new Location_Info();
                LocationInfo.satelliteSCID = new Dictionary<string, Sattlelite_Info>();
                // Log file names must exist before the loop, since every run writes to
                // TTFFRunFileName and resultFileName.
                BuildLogFileName();
                SetButtonEnabled(startButton, false);
                while (runNumber < runCount && Main.threadflag == 2)
                {
                    runNumber++;
                    // Invoke is synchronous, so the progress bar shows the current run before it
                    // starts; for run 3 of 10, Maximum is 10 and Value is 3. Maximum is set first
                    // because a Value above Maximum throws.
                    Invoke(new MethodInvoker(() =>
                    {
                        UpdateStatus();
                        progressBar.Maximum = runCount;
                        progressBar.Value = runNumber;
                    }));
                    ResetLocationInfo();
                    // Per-run counters and leftover text are cleared so the previous run's data
                    // cannot affect this one.
                    rmcCount = 0;
                    endAnalyInfo = string.Empty;
                    string reply = string.Empty;
                    Main.myserialport.ExecuteCommand(restartCommand, "", ref reply, 4);
                    // Text received before or during the restart is thrown away, and StartTime is
                    // taken after the command is sent.
                    Main.myserialport.content_data = string.Empty;
                    StartTime = GetNow();
                    bool isFixed = false;
                    // The loop ends on a fix, a flag change, or once TimeoutLimit seconds have
                    // passed. At the 200-second default that is about 2000 polls of 100 ms.
                    while (!isFixed && Main.threadflag == 2 && SubtractTimes(GetNow(), StartTime).TotalSeconds < TimeoutLimit)
                    {
                        SleepThread(100);
                        // This unlocked check only skips idle polls; the data is actually taken
                        // inside the lock.
                        if (Main.myserialport.content_data == string.Empty)
                        {
                            continue;
                        }
                        // Logging, copying and clearing content_data all happen under syncObject,
                        // so each chunk is handled once.
                        lock (Main.myserialport.syncObject)
                        {
                            WriteLog(TTFFRunFileName, Main.myserialport.content_data, 4);
                            NMEA_Info = ConcatStrings(endAnalyInfo, Main.myserialport.content_data);
                            Main.myserialport.content_data = string.Empty;
                        }
                        endAnalyInfo = string.Empty;
                        // Parsing starts at the first occurrence of the marker string, and any
                        // text before it is dropped.
                        if (StringContains(NMEA_Info, GetString(5732)))
                        {
                            ParseNmeaLog(NMEA_Info.Substring(StringIndexOf(NMEA_Info, GetString(5732))));
                        }
                        // A run counts as fixed only when the RMC status equals the resource
                        // value.
                        isFixed = StringEquals(LocationInfo.RMC_Location_Status, GetString(5426));
                    }
                    // A stopped run breaks out before the tally, so it counts as neither a success
                    // nor a failure.
                    if (Main.threadflag != 2)
                    {
                        break;
                    }
                    if (isFixed)
                    {
                        successCount++;
                        ttffValues.Add(CurrentTtff);
                        WriteLog(resultFileName, string.Format("第{0}次：定位成功，TTFF {1}秒", runNumber, CurrentTtff), 3);
                    }
                    else
                    {
                        failureCount++;
                        WriteLog(resultFileName, string.Format("第{0}次：定位超时", runNumber), 3);
                    }
                    UpdateUiSafely();
                    // The pause follows only a failed run that is not the last one. It is split
                    // into 100 ms sleeps so that a flag change takes effect within about 100 ms.
                    if (!isFixed && runNumber < runCount)
                    {
                        for (int i = 0; i < restartDelay * 10 && Main.threadflag == 2; i++)
                        {
                            SleepThread(100);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole test, but the cleanup below still runs.
                WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                ShowMessage(ex.Message);
            }
            // The flag returns to 1 and the buttons and options are restored, whether the test
            // ended normally, was stopped or failed.
            Main.threadflag = 1;
            SetButtonEnabled(startButton, true);
            SetButtonEnabled(stopButton, false);
            SetOptionsEnabled(true);
        }
    }
}
