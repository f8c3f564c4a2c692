/*
 * Wraps a System.IO.Ports.SerialPort that talks to a device sending NMEA-style $GPGGA and $GPGSV
 * sentences and accepting text commands. Opening the port attaches a receive handler, or a polling
 * thread where the runtime lacks DataReceived, which appends incoming text to content_data under
 * syncObject. The command methods set the static waitingForReply flag so that handler stops
 * reading. They then write a command and poll ReadExisting until an expected reply, an error
 * marker or a timeout. The debug loop drains content_data, logs it and passes blocks holding both
 * sentence types to PlotSignalChart, which pairs GGA times with a GSV field and binds them to a
 * chart series on the chart's thread. A one-second timer polls IsOpen and raises a private status
 * event that calls Main.MonitorPortStatus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO.Ports;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.Text;

namespace CALMEVIK
{
    public class MySerialPort
    {
        #region 变量设置
        /// <summary>
        /// Lock shared by DataReceived, which appends to content_data, and the debug loop, which
        /// takes and clears it.
        /// </summary>
        public object syncObject;
        /// <summary>
        /// Created only by the parameterized constructors; the parameterless one leaves it null, so
        /// open, close and command calls need one of the others.
        /// </summary>
        public SerialPort ComPort;
        /// <summary>
        /// Set only by the four-argument constructor that takes a RichTextBox; the start/end
        /// ExecuteCommand and ExecuteCommand_HEX write sent and received text to it.
        /// </summary>
        public RichTextBox Rich_RunLog;
        /// <summary>
        /// Target of WriteLog at level 4 for raw device replies and debug data; empty unless the
        /// filename constructor was used.
        /// </summary>
        public string fileName;
        public string ComPort_name;
        public int ComPort_BR;
        public int ComPort_DB;
        /// <summary>
        /// Backing field of PortStatus; ExecuteCommand_HEX writes it directly, which raises no
        /// change event.
        /// </summary>
        public bool Port_IsOpen;
        /// <summary>
        /// Text gathered across polls inside ExecuteDebugCommand; emptied after a successful match
        /// and, when a command is given, before sending.
        /// </summary>
        string debugReply;
        /// <summary>
        /// Receive buffer filled by DataReceived and emptied by the debug loop; ExecuteCommand also
        /// resets it and seeds it with the outgoing command.
        /// </summary>
        public string content_data;
        /// <summary>
        /// Static, so one flag spans every instance; true while DataReceived is reading, and
        /// ComPort_Close and ExecuteCommand wait for it to clear.
        /// </summary>
        public static bool listening = false;
        /// <summary>
        /// Static; while true, DataReceived skips reading so the bytes stay in the port for the
        /// command method's own ReadExisting calls.
        /// </summary>
        public static bool waitingForReply = false;
        #endregion
        /// <summary>
        /// Snapshot of content_data taken under the lock, so parsing runs on text that the receive
        /// handler cannot change.
        /// </summary>
        string debugData;
        /// <summary>
        /// Running count of GSV lines in one debug session, used as the dictionary key; only
        /// OpenDebugModeandGetLoseValue resets it.
        /// </summary>
        private int gsvCount;
        /// <summary>
        /// X values (GGA times) for the chart, keyed by gsvCount and always added together with
        /// chartClockErrors under the same key.
        /// </summary>
        private Dictionary<int, string> chartTimes;
        private Dictionary<int, string> chartClockErrors;
        #region 变量设置
        /// <summary>
        /// Field 1 of the latest GGA line; a GSV line is kept for the chart only when its field 3
        /// equals this text.
        /// </summary>
        private string ggaTime;
        /// <summary>
        /// Field 20 of the latest GSV line, used as the chart's Y value.
        /// </summary>
        string clockError;
        private string lastClockError;
        public string fixedResult;
        /// <summary>
        /// Counts consecutive kept GSV lines whose non-empty field 20 repeats the previous kept
        /// value; any other kept line resets it to 0.
        /// </summary>
        private int sameClockErrorCount;
        private bool IsConsistent1;
        //两个正则匹配的语句
        Regex regGPGGA;
        /// <summary>
        /// Both patterns match the tag, then any run of characters other than '*' or '$', then '*'
        /// and two hex digits; IgnoreCase lets the checksum use A-F as well as a-f.
        /// </summary>
        Regex regGPGSV;
        /// <summary>
        /// Regex text loaded from the resource table; it is used only in the stop test at the end
        /// of PlotSignalChart's loop.
        /// </summary>
        private string ggaPattern;

        /// <summary>
        /// Condition of the debug loop; setting it false makes OpenDebugModeandGetLoseValue leave
        /// its loop and close the port.
        /// </summary>
        public bool isRun;
        /// <summary>
        /// A Main instance created by this object; status changes call MonitorPortStatus on it.
        /// </summary>
        private Main mainForm;
        private delegate void PortStatusHandler(object sender, EventArgs e);

        private PortStatusHandler portStatusChanged;
        private System.Windows.Forms.Timer statusTimer;

        /// <summary>
        /// The setter raises the event only when the value actually changes, so timer ticks that
        /// see the same IsOpen stay silent.
        /// </summary>
        private bool PortStatus
        {
            get { return Port_IsOpen; }
            set
            {
                if (value != Port_IsOpen)
                {
                    Port_IsOpen = value;
                    OnPortStatusChanged();
                }
            }
        }
        /// <summary>
        /// Subscription swaps the delegate with CompareExchange and retries when another thread
        /// changed the field between the read and the swap, so concurrent add or remove calls are
        /// not lost.
        /// </summary>
        private event PortStatusHandler PortStatusChanged
        {
            add
            {
                PortStatusHandler current = portStatusChanged;
                PortStatusHandler previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange<PortStatusHandler>(ref portStatusChanged, (PortStatusHandler)Delegate.Combine(previous, value), previous);
                }
                while (current != previous);
            }
            remove
            {
                PortStatusHandler current = portStatusChanged;
                PortStatusHandler previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange<PortStatusHandler>(ref portStatusChanged, (PortStatusHandler)Delegate.Remove(previous, value), previous);
                }
                while (current != previous);
            }
        }
        /// <summary>
        /// Removing before adding keeps a single Tick subscription even when the port is opened
        /// several times; ticks then come every 1000 ms.
        /// </summary>
        private void StartStatusTimer()
        {
            statusTimer.Tick -= new EventHandler(StatusTimer_Tick);
            statusTimer.Tick += new EventHandler(StatusTimer_Tick);
            statusTimer.Enabled = true;
            statusTimer.Interval = 1000;
        }
        /// <summary>
        /// Raises with null EventArgs; the only subscriber shown ignores its arguments.
        /// </summary>
        private void OnPortStatusChanged()
        {
            if (portStatusChanged != null)
            {
                portStatusChanged(this, null);
            }
        }


        #endregion
        #region 构造函数
        /// <summary>
        /// Leaves ComPort, Rich_RunLog and the status subscription unset, so only field defaults
        /// are usable from this instance.
        /// </summary>
        public MySerialPort()
        {
            syncObject = new object();
            fileName = string.Empty;
            ComPort_name = "";
            ComPort_BR = 0;
            ComPort_DB = 8;
            Port_IsOpen = false;
            debugReply = string.Empty;
            content_data = string.Empty;
            debugData = string.Empty;
            gsvCount = 0;
            chartClockErrors = new Dictionary<int, string>();
            chartTimes = new Dictionary<int, string>();
            ggaTime = string.Empty;
            clockError = string.Empty;
            lastClockError = string.Empty;
            fixedResult = string.Empty;
            sameClockErrorCount = 0;
            IsConsistent1 = false;
            regGPGGA = new Regex("\\$GPGGA(?:[^*\\$]?)*(?:\\*[0-9a-f]{2})", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            regGPGSV = new Regex("\\$GPGSV(?:[^*\\$]?)*(?:\\*[0-9a-f]{2})", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The GGA stop pattern is fetched once at construction from the resource table.
            ggaPattern = GetString(5470);
            isRun = false;
            mainForm = new Main();
            statusTimer = new System.Windows.Forms.Timer();
        }
        /// <summary>
        /// The only constructor that stores a RichTextBox for run-log output; defaults are set
        /// first, then overwritten by the arguments.
        /// </summary>
        public MySerialPort(string ComPortName, int ComPortBR, int ComPortDB, RichTextBox rich_runlogshow)
        {
            syncObject = new object();
            fileName = string.Empty;
            ComPort_name = "";
            ComPort_BR = 0;
            ComPort_DB = 8;
            Port_IsOpen = false;
            debugReply = string.Empty;
            content_data = string.Empty;
            debugData = string.Empty;
            gsvCount = 0;
            chartClockErrors = new Dictionary<int, string>();
            chartTimes = new Dictionary<int, string>();
            ggaTime = string.Empty;
            clockError = string.Empty;
            lastClockError = string.Empty;
            fixedResult = string.Empty;
            sameClockErrorCount = 0;
            IsConsistent1 = false;
            regGPGGA = new Regex("\\$GPGGA(?:[^*\\$]?)*(?:\\*[0-9a-f]{2})", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            regGPGSV = new Regex("\\$GPGSV(?:[^*\\$]?)*(?:\\*[0-9a-f]{2})", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            ggaPattern = GetString(5470);
            isRun = false;
            mainForm = new Main();
            statusTimer = new System.Windows.Forms.Timer();
            ComPort = new SerialPort();
            ComPort_name = ComPortName;
            ComPort_BR = ComPortBR;
            ComPort_DB = ComPortDB;
            Rich_RunLog = rich_runlogshow;
            // Connects status changes to mainForm.MonitorPortStatus; the timer that drives them
            // starts in ComPort_Open.
            PortStatusChanged += new PortStatusHandler(MySerialPort_PortStatusChanged);
        }
        public MySerialPort(string ComPortName, int ComPortBR, int ComPortDB)
        {
            syncObject = new object();
            fileName = string.Empty;
            ComPort_name = "";
            ComPort_BR = 0;
            ComPort_DB = 8;
            Port_IsOpen = false;
            debugReply = string.Empty;
            content_data = string.Empty;
            debugData = string.Empty;
            gsvCount = 0;
            chartClockErrors = new Dictionary<int, string>();
            chartTimes = new Dictionary<int, string>();
            ggaTime = string.Empty;
            clockError = string.Empty;
            lastClockError = string.Empty;
            fixedResult = string.Empty;
            sameClockErrorCount = 0;
            IsConsistent1 = false;
            regGPGGA = new Regex("\\$GPGGA(?:[^*\\$]?)*(?:\\*[0-9a-f]{2})", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            regGPGSV = new Regex("\\$GPGSV(?:[^*\\$]?)*(?:\\*[0-9a-f]{2})", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            ggaPattern = GetString(5470);
            isRun = false;
            mainForm = new Main();
            statusTimer = new System.Windows.Forms.Timer();
            ComPort = new SerialPort();
            ComPort_name = ComPortName;
            ComPort_BR = ComPortBR;
            ComPort_DB = ComPortDB;
            PortStatusChanged += new PortStatusHandler(MySerialPort_PortStatusChanged);
        }
        //添加一个构造函数（输入文件名）
        public MySerialPort(string ComPortName, int ComPortBR, int ComPortDB, string filename)
        {
            syncObject = new object();
            fileName = string.Empty;
            ComPort_name = "";
            ComPort_BR = 0;
            ComPort_DB = 8;
            Port_IsOpen = false;
            debugReply = string.Empty;
            content_data = string.Empty;
            debugData = string.Empty;
            gsvCount = 0;
            chartClockErrors = new Dictionary<int, string>();
            chartTimes = new Dictionary<int, string>();
            ggaTime = string.Empty;
            clockError = string.Empty;
            lastClockError = string.Empty;
            fixedResult = string.Empty;
            sameClockErrorCount = 0;
            IsConsistent1 = false;
            regGPGGA = new Regex("\\$GPGGA(?:[^*\\$]?)*(?:\\*[0-9a-f]{2})", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            regGPGSV = new Regex("\\$GPGSV(?:[^*\\$]?)*(?:\\*[0-9a-f]{2})", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            ggaPattern = GetString(5470);
            isRun = false;
            mainForm = new Main();
            statusTimer = new System.Windows.Forms.Timer();
            ComPort = new SerialPort();
            ComPort_name = ComPortName;
            ComPort_BR = ComPortBR;
            ComPort_DB = ComPortDB;
            fileName = filename;
            PortStatusChanged += new PortStatusHandler(MySerialPort_PortStatusChanged);
        }
        #endregion
        #region 事件及方法声明
        /// <summary>
        /// Runs on the UI timer each second; a change in IsOpen goes through PortStatus to
        /// MonitorPortStatus.
        /// </summary>
        private void StatusTimer_Tick(object sender, EventArgs e)
        {
            PortStatus = ComPort.IsOpen;
        }
        private void MySerialPort_PortStatusChanged(object sender, EventArgs e)
        {
            mainForm.MonitorPortStatus();
        }
        #endregion
        #region 开启串口
        /// <summary>
        /// 开启串口
        /// </summary>
        /// <returns>bool</returns>
        public bool ComPort_Open()
        {
                try
                {
                    string ComPort_SettingError = "";

                    ComPort.PortName = ComPort_name;
                    ComPort.BaudRate = ComPort_BR;
                    ComPort.DataBits = ComPort_DB;
                    ComPort.DtrEnable = true;
                    ComPort.RtsEnable = true;
                    PortStatus = ComPort.IsOpen;
                    if (!ComPort.IsOpen)
                    {
                        // GB2312 governs how ReadExisting and Write convert between text and bytes
                        // on this port.
                        ComPort.Encoding = System.Text.Encoding.GetEncoding("GB2312");

                        // Removing first keeps exactly one DataReceived subscription across
                        // repeated opens.
                        ComPort.DataReceived -= new SerialDataReceivedEventHandler(DataReceived);
                        ComPort.DataReceived += new SerialDataReceivedEventHandler(DataReceived);
                        ComPort.NewLine = System.DateTime.MinValue.ToString();
                        ComPort.Open();
                        // Mono 不触发 DataReceived：有数据等待时调用同一处理函数
                        if (Type.GetType("Mono.Runtime") != null)
                        {
                            new Thread(() =>
                            {
                                try
                                {
                                    while (ComPort.IsOpen)
                                    {
                                        if (ComPort.BytesToRead > 0)
                                        {
                                            DataReceived(ComPort, null);
                                        }
                                        Thread.Sleep(50);
                                    }
                                }
                                catch
                                {
                                }
                            }) { IsBackground = true }.Start();
                        }
                        PortStatus = ComPort.IsOpen;
                        ComPort_SettingError = string.Format("串口打开异常，请检查是否被占用。或上述设置正确后,请断开数据连接线,然后重新插拔USB线或者关闭退出程序重新执行原操作", ComPort.PortName);
                        // The status timer starts only on the path that actually opened the port.
                        StartStatusTimer();
                    }

                    return (true);

                }
                catch (Exception ex)
                {
                    // Exceptions are logged at level 3 to Main.errInfoFileName, shown in a message
                    // box, and the port is disposed before returning false.
                    MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);

                    MessageBox.Show(ex.Message, "执行出错");
                    PortStatus = false;
                    ComPort.Dispose();
                    return (false);
                }
        }
        /// <summary>
        /// 数据接收事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">串口接收数据事件</param>
        private void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string ReceiveData;

            try
            {
                System.Threading.Thread.Sleep(500);
                if (ComPort.IsOpen)//串口打开
                {
                    while (!waitingForReply)
                    {
                        try
                        {
                            listening = true;
                            // Checking BytesToRead first keeps ReadExisting from being called when
                            // nothing is buffered.
                            ReceiveData = ComPort.BytesToRead > 0 ? ComPort.ReadExisting() : string.Empty; //读取数据（Mono 的 ReadExisting 在无数据时会阻塞）
                            // Appends under syncObject because the debug loop swaps content_data
                            // out under the same lock.
                            lock (syncObject)
                            {
                                content_data += ReceiveData;
                            }
                            return;

                        }
                        catch (Exception ex)
                        {
                            MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);

                            MessageBox.Show(ex.Message);
                            PortStatus = false;
                            ComPort.Dispose();
                            return;
                        }
                        finally {
                            // Runs on both return paths, so ComPort_Close and ExecuteCommand never
                            // wait on a stale true.
                            listening = false; }//设置标记，说明我已经处理完数据，可以关闭串口
                    }
                }
                else
                {
                    // Handler fired after the port closed: only the status is updated.
                    PortStatus = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);

                MessageBox.Show(ex.Message);
                PortStatus = false;
                ComPort.Dispose();
            }
        }
        #endregion
        #region 关闭串口
        /// <summary>
        /// 关闭串口
        /// </summary>
        /// <returns></returns>
        public bool ComPort_Close()
        {
            try
            {
                string ComPort_CloseError = "";
                PortStatus = ComPort.IsOpen;//根据现在状态改变连接状态
                if (ComPort.IsOpen)//如果串口打开
                {
                    //等待数据处理完毕
                    while (listening) Application.DoEvents();
                    ComPort.Dispose();//释放资源
                    ComPort.Close();//关闭串口

                    //置连接状态
                    PortStatus = ComPort.IsOpen;

                    ComPort_CloseError = string.Format("串口关闭异常，请检查是否被占用。或上述设置正确后,请断开数据连接线,然后重新插拔USB线或者关闭退出程序重新执行原操作", ComPort.PortName);
                 }
                return true;
            }
            catch (Exception ex)
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);

                PortStatus = false;
                MessageBox.Show(ex.Message, "执行出错");
                return false;

            }
            finally { ComPort.Dispose(); }
        }

        #endregion

        #region 发送并返回公用指令
        /// <summary>
        /// 发送并返回公用指令
        /// </summary>
        /// <param name="ATCommand" >待发送字符串</param>
        /// <param name="ExpectedReply" >预期返回字符串</param>
        /// <param name="RealReply" >实际返回字符串</param>
        /// <param name="AT_TimeOut" >指定超时时间</param>
        public bool ExecuteCommand(string ATCommand, string ExpectedReply, ref string RealReply, int AT_TimeOut)
        {
            #region 变量设置
            bool status;
            string received;
            #endregion
            if (!ComPort.IsOpen)
            {
                try
                {
                    ComPort.Open();
                }
                catch (Exception ex)
                {
                    MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                    PortStatus = false;
                    MessageBox.Show(ex.Message, "执行出错");
                    return false;
                }
            }
            if (!ComPort.IsOpen)//串口没有打开
            {
                return false;
            }

            try
            {
                //等待接收事件处理完毕
                while (listening)
                {
                    Thread.Sleep(20);
                }
                waitingForReply = true;
                if (ATCommand.Length != 0)
                {
                    // Only a CR is appended, so a command already ending in "\r\n", as in
                    // SendCNoCmd, goes out as "\r\n\r".
                    ATCommand += "\r";//加入结束符
                    content_data = string.Empty;
                    // Discarding the input buffer just before writing keeps stale bytes out of
                    // RealReply; the timeout clock starts only after the write.
                    ComPort.DiscardInBuffer();//清空串口缓冲区
                    content_data += ATCommand;
                    ComPort.Write(ATCommand);//发送指令
                }
                DateTime dtAT_Send = DateTime.Now; //指令发送时间

                #region 从串口读取数据部分
                while (true)
                {
                    #region 超时判断
                    DateTime dtAT_Receive = DateTime.Now;//当前时间
                    double elapsedSeconds = (dtAT_Receive - dtAT_Send).TotalSeconds;//计算时间差值
                    if (elapsedSeconds > AT_TimeOut)
                    {
                        waitingForReply = false;
                        status = false;
                        break;
                    }
                    #endregion

                    #region 读串口中数据
                    Thread.Sleep(80);//等待串口放置数据
                    received = ComPort.ReadExisting();
                    if (received != "")
                    {
                        RealReply = RealReply + received;
                        // string.Contains with an empty ExpectedReply is true, so an empty
                        // expectation succeeds on the first poll whether or not data arrived.
                        if (RealReply.Contains(ExpectedReply))
                        {
                            waitingForReply = false;
                            status = true;
                            break;
                        }
                        // Checked only after the expected reply, so a reply holding both the
                        // expected text and the error marker counts as success.
                        if (RealReply.Contains(GetString(11898)))
                        {
                            waitingForReply = false;
                            status = false;
                            break;
                        }
                        Thread.Sleep(20);
                    }
                    else if (ExpectedReply == "")
                    {
                        waitingForReply = false;
                        status = true;
                        break;
                    }
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)//出错
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);

                waitingForReply = false;
                PortStatus = false;
                MessageBox.Show(ex.Message);
                status = false;
            }

            return (status);//指令返回
        }

        #endregion

        #region 发送并返回公用指令(起始返回字符串)
        /// <summary>
        /// Needs both markers in RealReply with the first occurrence of the start before the first
        /// occurrence of the end. Only first occurrences are compared: for start "$A", end "OK" and
        /// reply "OK $A OK", 3 &lt; 0 is false, so polling continues. Unlike the first overload it
        /// never sets waitingForReply or PortStatus, and it polls every 200 ms with AT_TimeOut in
        /// seconds.
        /// </summary>
        public bool ExecuteCommand(string ATCommand, string ExpectedReply_Start, string ExpectedReply_End, ref string RealReply, int AT_TimeOut)
        {
            #region 变量设置
            bool isSuccess;
            #endregion
            if (!(ComPort.IsOpen))
            {
                //开启串口
                try
                {
                    ComPort.Open();
                }
                catch (Exception ex)
                {
                    MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);//错误存储
                    MessageBox.Show(ex.Message, "执行出错");
                    return false;
                }
            }
            if (!ComPort.IsOpen)//串口没有打开
            {
                return false;
            }
            try
            {
                if (ATCommand.Length != 0)
                {
                    ATCommand += "\r";//加入结束符
                    ComPort.DiscardInBuffer();
                    ComPort.Write(ATCommand);//发送指令
                    // Sent text is written to the run log at level 1 and each received chunk at
                    // level 2, both prefixed with resource strings and the port name.
                    MySerialPort.AppendRunLog(Rich_RunLog, GetString(5948) + ComPort.PortName + GetString(6004) + ATCommand, 1);
                }

                System.DateTime sendTime = System.DateTime.Now;//本地当前时间
                string received = string.Empty;
                while (true)
                {
                    #region 超时判断
                    System.DateTime now = System.DateTime.Now;//当前时间
                    double elapsedSeconds = (now - sendTime).TotalSeconds;//本次时间差
                    if (elapsedSeconds > AT_TimeOut)//超时
                    {
                        isSuccess = false;
                        break;
                    }
                    #endregion

                    Thread.Sleep(200);//线程等待

                    #region 读串口中数据
                    received = ComPort.ReadExisting();
                    #endregion
                    #region 读取数据设置
                    if (received != "")
                    {
                        RealReply = RealReply + received;
                        MySerialPort.AppendRunLog(Rich_RunLog, GetString(5948) + ComPort.PortName + GetString(6004) + received, 2);
                        if (RealReply.Contains(ExpectedReply_Start) && RealReply.Contains(ExpectedReply_End))//有指令返回
                        {
                            if (RealReply.IndexOf(ExpectedReply_Start, StringComparison.CurrentCulture) < RealReply.IndexOf(ExpectedReply_End, StringComparison.CurrentCulture))
                            {
                                isSuccess = true;
                                break;
                            }
                        }
                        else if (RealReply.Contains(GetString(11898)))
                        {
                            isSuccess = false;
                            break;
                        }
                    }
                    else if (ExpectedReply_End == "")
                    {
                        isSuccess = true;
                        break;
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);//错误存储

                MessageBox.Show(ex.Message);
                isSuccess = false;
            }

            return (isSuccess);
        }
        #endregion

        #region 发送并返回公共HEX指令执行函数
        /// <summary>
        /// Needs an already open port. The whole byte command is written again on every pass, so it
        /// is resent about every 160 ms until reply bytes arrive or AT_TimeOut seconds pass. With
        /// ExpectedReply empty it returns true right after the first write. Otherwise any non-empty
        /// reply gives true; its content is not compared with ExpectedReply.
        /// </summary>
        public bool ExecuteCommand_HEX(byte[] ATCommand, string ExpectedReply, ref string RealReply, ref byte[] byRealReply, int AT_TimeOut)
        {
            bool isSuccess = true;
            byte[] byHex = new byte[ATCommand.Length];
            byHex = ATCommand;
            if (!ComPort.IsOpen)
            {
                return false;//串口未正常打开则直接结束命令执行
            }
            System.DateTime sendTime = System.DateTime.Now;//本地当前时间
            try
            {
                while (true) //循环至判断出现问题
                {
                    ComPort.Write(byHex, 0, byHex.Length);

                    ArrayList sentBytes = new ArrayList(new byte[0]);//建立ArrayList备用

                    for (int i = 0; i < byHex.Length; i++)//判断数据
                    {
                        sentBytes.Add(i);
                        sentBytes[i] = byHex[i];
                    }

                    #region 超出时间要求判断
                    System.DateTime now = System.DateTime.Now;//当前时间
                    double elapsedSeconds = (now - sendTime).TotalSeconds;
                    if (ExpectedReply == "")
                    {
                        isSuccess = true;
                        break;
                    }
                    // The timeout is checked before sleeping, so the last write can go out just
                    // before the failure message.
                    if (elapsedSeconds > AT_TimeOut)
                    {
                        MessageBox.Show(GetString(11926));
                        isSuccess = false;
                        break;
                    }
                    #endregion

                    Thread.Sleep(160);//线程等待
                    // DoEvents keeps the message loop running while this method waits.
                    Application.DoEvents();

                    int bytesToRead = ComPort.BytesToRead;
                    if (bytesToRead <= 0)
                    {
                        continue;
                    }
                    byte[] replyBytes = new byte[bytesToRead];//开辟空间
                    ComPort.Read(replyBytes, 0, replyBytes.Length);//把串口中数据存入到byte数组中

                    ArrayList receivedBytes = new ArrayList(new byte[0]);
                    for (int i = 0; i < replyBytes.Length; i++)//读取串口中保存的数据
                    {
                        receivedBytes.Add(i);
                        receivedBytes[i] = replyBytes[i];
                        if (i <= 0)
                        {
                            // RealReply is overwritten, not appended: bytes 0x0A and 0xFF become
                            // "0A", the separator from resource 11912, then "FF".
                            RealReply = replyBytes[i].ToString("X2");//将存储的数据转化为字符串便于比较
                        }
                        else
                        {
                            RealReply = RealReply + GetString(11912) + replyBytes[i].ToString("X2");
                        }
                    }
                    if (RealReply.Length <= 0)
                    {
                        continue;
                    }
                    MySerialPort.AppendRunLog(Rich_RunLog, GetString(5948) + ComPort.PortName + GetString(11948) + RealReply, 2);
                    isSuccess = true;
                    break;
                }
            }
            catch (Exception ex)//出现异常
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);   //异常报错log

                Port_IsOpen = false;
                MessageBox.Show(ex.Message);
                isSuccess = false;
            }
            return (isSuccess);
        }
        #endregion

        #region 查询并返回应答值
        /// <summary>
        /// Five-second query that succeeds once the reply contains "$PCNOE".
        /// </summary>
        public bool SendCNoCmd()
        {
            string RealReply = string.Empty;
            return ExecuteCommand("$GPCNoEncode\r\n", "$PCNOE", ref RealReply, 5);
        }

        #endregion

        #region 查询并返回噪声补偿值
        /// <summary>
        /// Sends the query with a 10000 ms timeout and takes the text from $GPSetSysBase through
        /// &lt;/sys_base&gt; as a regex match. The result is the text between the tags with one
        /// trailing CRLF removed, for example "&lt;sys_base&gt;12,34\r\n&lt;/sys_base&gt;" gives
        /// "12,34". An empty string comes back on timeout, no tag match or an exception.
        /// </summary>
        public string GetBiasValue()//查询命令
        {
            string reply = "";
            string biasValue = string.Empty;

            try
            {
                if (ExecuteDebugCommand("$GPSetSysBase,81\r\n", @"\$GPSetSysBase[\s\S]*</sys_base>", 10000, ref reply, true))
                {
                    MySerialPort.WriteLog(fileName, reply, 4);
                    // The greedy group runs to the last </sys_base> inside the matched reply.
                    Match sysBaseMatch = new Regex("<sys_base>([\\s\\S]*)</sys_base>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Match(reply);
                    if (sysBaseMatch.Success)
                    {
                        biasValue = sysBaseMatch
                            .Groups[1]
                            .Captures[0]
                            .Value;

                        if (biasValue.EndsWith("\r\n"))
                        {
                            biasValue = biasValue.Substring(0, biasValue.Length - 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.Message);
            }
            return (biasValue);
        }

        #endregion
        #region 关闭调试模式
        /// <summary>
        /// 关闭调试模式
        /// </summary>
        public bool CloseDebug()
        {
            string reply = string.Empty;
            if (!ExecuteDebugCommand("$GPSetSysBase,80,3\r\n", @"\$PSetSysBase", 10000, ref reply, true))
            {
                return false;
            }
            MySerialPort.WriteLog(fileName, reply, 4);
            return true;
        }
        #endregion
        #region 设置校正
        /// <summary>
        /// 命令发送，返回是否成功
        /// </summary>
        public bool SetBiasValue(string command)
        {
            isRun = false;
            Thread.Sleep(500);
            string RealReply = string.Empty;
            try
            {
                if (!ExecuteDebugCommand(command, @"\$GPSetSysBase,255", 10000, ref RealReply, true))
                {
                    ComPort_Close();
                    return false;
                }
                else
                {
                    MySerialPort.WriteLog(fileName, RealReply, 4);
                    return true;
                }
            }
            catch (Exception ex)
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        #endregion
        #region 保存加校正
        /// <summary>
        /// Sends the save command with a 10000 ms regex wait for $PSetSysBaseOk; a failed reply
        /// closes the port.
        /// </summary>
        public bool SaveSetBiasValue()
        {
            Thread.Sleep(500);
            try
            {
                string RealReply = string.Empty;
                if (!ExecuteDebugCommand("$GPSetSysBaseOk,80,3,\r\n", @"\$PSetSysBaseOk", 10000, ref RealReply, true))
                {
                    ComPort_Close();
                    return false;
                }
                else
                {
                    MySerialPort.WriteLog(fileName, RealReply, 4);
                    return true;
                }
            }
            catch(Exception ex)
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.Message);
                return false;
            }
        }
        #endregion
        #region 开启调试模式并检测丢包情况
        /// <summary>
        /// 开启debug模式并把接收到的卫星数据绘制到图表
        /// </summary>
        /// <param name="chart1">观察图表</param>
        /// <param name="showtime">显示时间标签</param>
        /// <returns>bool</returns>
        public bool OpenDebugModeandGetLoseValue(Chart chart, Label faultTimeLabel)
        {
            gsvCount = 0;
            chartClockErrors.Clear();
            chartTimes.Clear();
            string reply = string.Empty;
            try
            {
            if (ExecuteDebugCommand("$PSetSysBaseTest,1,255\r\n", @"\$PSetSysBase", 10000, ref reply, true))
            {
                MySerialPort.WriteLog(fileName, reply, 4);
                isRun = true;
                content_data = "";//初始化可用数据存储器
                System.Threading.Thread.Sleep(500);
                while (isRun)
                {
                    if (content_data != "")
                    {
                        lock (syncObject)
                        {
                            MySerialPort.WriteLog(fileName, content_data, 4);//录入log文件
                            debugData = content_data;
                            content_data = string.Empty;
                        }

                        Match matchGGA = regGPGGA.Match(debugData);
                        Match matchGSV = regGPGSV.Match(debugData);
                        if (matchGGA.Success && matchGSV.Success)
                        {
                            #region 读取图表所需原始信息打印图表
                            PlotSignalChart(debugData, chart, faultTimeLabel);
                            #endregion
                        }
                    }
                }
                if (!isRun)
                {
                    // Reached only after isRun is cleared; the port is closed here.
                    ComPort_Close();
                }
            }
            }
            catch (Exception ex)
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.Message);
            }
            return true;
        }
        #endregion
        #region 读取串口发送过来的字符串并对其进行处理
        /// <summary>
        /// Splits the block on CRLF and walks it line by line. GGA lines set ggaTime from field 1
        /// and fixedResult from field 2; fields are split on ',' and '*', so field 0 is the tag. A
        /// GSV line whose field 3 equals ggaTime stores its field 20 under the new gsvCount: after
        /// a GGA with time 083000.00, a GSV with field 3 083000.00 and field 20 15 adds (n, 15) and
        /// (n, 083000.00). Exceptions are logged and shown, and the remaining lines of the block
        /// are skipped.
        /// </summary>
        private void PlotSignalChart(string data, Chart chart, Label faultTimeLabel)//读取图表所需原始信息打印图表
        {
            System.EventHandler eventHandler = null;
            MySerialPort.ChartBinder chartBinder = new MySerialPort.ChartBinder();
            chartBinder.chart = chart;
            chartBinder.owner = this;
            try
            {
                string formattedData = data;                        // 格式化存储数据字符串
                string sentence = string.Empty;                              //   声明缓冲寄存字符串
                string[] lines = Regex.Split(formattedData, "\r\n");        // 按行将返回字符串分割成字符串数组
                int linesRead = 0;
                string[] fields;
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i];                    //单独取出一行
                    sentence = line;
                    Match ggaMatch = regGPGGA.Match(sentence);  //与GPGGA匹配
                    Match gsvMatch = regGPGSV.Match(sentence); //与GPGSV匹配
                    // When $GPGGA sits mid-line, the sentence is rebuilt as "$GPGGA" plus the text
                    // between the first and second '$', so the later StartsWith test sees a
                    // leading $GPGGA.
                    if (line.Contains("$GPGGA") && !line.StartsWith("$GPGGA"))
                    {
                        sentence = "$GPGGA" + line.Split(new char[]
                        {
                            '$'
                        })[1];
                    }
                    if (ggaMatch.Success)        //与GPGGA匹配
                    {
                        linesRead++;
                        fields = sentence.Split(new char[]
						{
							',',
							'*'
						});
                        ggaTime = fields[1];
                        fixedResult = fields[2];
                    }
                    else if (gsvMatch.Success && line.Contains("$GPGSV"))
                    {
                        linesRead++;
                        gsvCount++;                           //计数
                        fields = sentence.Split(new char[]
						{
							',',
							'*'
						});
                        // A GSV line with fewer than 21 fields throws here, and the outer catch
                        // abandons the rest of the block.
                        clockError = fields[20];
                        if (ggaTime == fields[3])
                        {
                            if (clockError != "" && lastClockError.Equals(clockError))
                            {
                                sameClockErrorCount++;                             //字符串相同则计数器加一
                            }
                            else
                            {
                                sameClockErrorCount = 0;                            //字符串不同则计数器复位
                            }

                            // gsvCount has already been raised for this line, so the keys stay
                            // unique and Add does not meet a duplicate within a session.
                            chartClockErrors.Add(gsvCount, clockError);
                            chartTimes.Add(gsvCount, ggaTime);
                            lastClockError = clockError;

                        }
                        // After every GSV line, once any pair exists, the whole series is rebound
                        // through Invoke on the chart's thread. The handler is created once per
                        // call, and failures here are swallowed.
                        if (chartClockErrors.Count > 0)
                        {
                            try
                            {
                                if (eventHandler == null)
                                {
                                    eventHandler = new System.EventHandler(chartBinder.BindChartSeries);
                                }
                                chartBinder.chart.Invoke(eventHandler);
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        // Lines of any other kind are counted and skipped.
                        linesRead++;
                        continue;
                    }
                    // linesRead rises once per line, so it reaches lines.Length only on the last
                    // line, and this exit can fire only there.
                    if (sentence.StartsWith("$GPGGA") && Regex.Match(sentence, ggaPattern).Success && !(linesRead < lines.Length))
                    {
                        break;                                   // 终止本次查找
                    }
                }
            }
            catch (Exception ex)
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
        #region 发送调试指令并等待返回

        /// <summary>
        /// Writes the command plus CR only when the port is open; a closed port skips the wait loop
        /// and returns false. waitingForReply stays set during the wait and the finally clears it.
        /// Polling is a tight loop with no sleep. With matchRegex, expectedReply is a regex and
        /// reply gets the matched text; otherwise it is a substring and reply gets expectedReply
        /// itself. timeout is in milliseconds, unlike ExecuteCommand's seconds.
        /// </summary>
        private bool ExecuteDebugCommand(string command, string expectedReply, int timeout, ref string reply, bool matchRegex = false)
        {
            // With an empty command the earlier debugReply is kept, so leftover text can satisfy
            // the match.
            if (!command.ToLower().Equals(string.Empty))
            {
                debugReply = "";//将数据清除
            }
            try
            {
                if (ComPort.IsOpen)
                {
                    command += "\r";
                    ComPort.DiscardInBuffer();
                    ComPort.Write(command);          //发送指令
                }
            }
            catch (Exception ex)
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.Message);
                return false;
            }
            DateTime sendTime = System.DateTime.Now;//发送时间
            try
            {
                waitingForReply = true;//等待应答时接收事件不读取串口
                while (ComPort.IsOpen)
                {
                    DateTime now = DateTime.Now;//当前时间
                    this.debugReply = this.debugReply + this.ComPort.ReadExisting(); //存储着串口发送过来的内容
                    if (matchRegex)
                    {
                        Regex replyRegex = new Regex(expectedReply, RegexOptions.IgnoreCase | RegexOptions.Singleline);//正则匹配
                        Match replyMatch = replyRegex.Match(this.debugReply);
                        if (replyMatch.Success)
                        {
                            reply = replyMatch.Value;
                            debugReply = string.Empty;
                            return true;
                        }
                    }
                    else if (this.debugReply.Contains(expectedReply))//返回的数据中存在期待返回的指令
                    {
                        reply = expectedReply;
                        debugReply = string.Empty;
                        return true;
                    }
                    // The match is tested before the timeout, so a reply arriving on the last read
                    // still counts; Duration() keeps the difference positive even if the clock
                    // moves back.
                    TimeSpan elapsed = now.Subtract(sendTime).Duration();//两个时间的时间差
                    double elapsedMilliseconds = elapsed.TotalMilliseconds;//获取时间差总数
                    if (elapsedMilliseconds >= timeout)
                    {
                        return false;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                MySerialPort.WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                waitingForReply = false;
            }
        }

        #endregion

        #region 监控按钮
        public void ShowTime()
        {

        }

        #endregion

        #region 辅助方法
        /// <summary>
        /// Passes through to RunLogger.TryWriteLog; in this class level 3 carries exception text to
        /// Main.errInfoFileName and level 4 carries raw device traffic to fileName. The bool result
        /// is ignored by every caller here.
        /// </summary>
        internal static bool WriteLog(object fileName, object content, int level)
        {
            return global::RunLogging.RunLogger.TryWriteLog(fileName, content, level);
        }

        /// <summary>
        /// Used with level 1 for sent commands and level 2 for received text.
        /// </summary>
        internal static void AppendRunLog(RichTextBox richTextBox, string text, int level)
        {
            global::RunLogging.RunLogger.AppendToLogView(richTextBox, text, level);
        }

        /// <summary>
        /// Maps a numeric id to resource text; this class uses it for log prefixes, the hex
        /// separator, the reply error marker, the GGA stop pattern, a timeout message and the
        /// series name.
        /// </summary>
        internal static string GetString(int id)
        {
            return global::ResourceHost.ResourceLookup.GetString(id);
        }
        #endregion

        /// <summary>
        /// Holds the chart and the owning port so that an EventHandler-shaped callback can be
        /// passed to Control.Invoke and read the owner's private dictionaries.
        /// </summary>
        private sealed class ChartBinder
        {
            public MySerialPort owner;
            public Chart chart;

            public void BindChartSeries(object sender, EventArgs e)
            {
                // Rebinds the whole series on each call, with X from chartTimes.Values and Y from
                // chartClockErrors.Values. Both dictionaries get the same keys in the same order
                // and are only cleared together, so their values line up pairwise.
                chart.Series[MySerialPort.GetString(4166)].Points.DataBindXY(owner.chartTimes.Values, new IEnumerable[] { owner.chartClockErrors.Values });
            }
        }
    }
}
