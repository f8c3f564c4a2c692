/*
 * Drives a node MCU over a serial port to read its bias value, watch time-sync faults in a debug
 * mode, and write a new bias value. The user reads the value, then starts fault reading on a
 * background thread, then sets a value; buttons are enabled step by step to keep this order. Each
 * stage replaces the shared Main.myserialport with a new MySerialPort at the baud rate that stage
 * needs: the configured rate for commands, 921600 for debug data and 115200 after setting.
 * processStep records how far the sequence got, so closing the form can send the device back to
 * its normal mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.IO;
using System.IO.Ports;
using System.Resources;

namespace CALMEVIK
{
    public class BIAS : Form
    {
        #region 控件定义

        private IContainer components = null;
        private Button button_AutoSet;
        private Button button_ReadValue;
        private Button button_StartReadFault;
        private Chart chart_BiasPanel;
        private Panel panel_Chart;
        private TextBox textBox_SetValue;
        private RadioButton radioButton_Auto;
        private RadioButton radioButton_Manual;
        private GroupBox groupBox_Control;
        private Label label_SetValue;
        private Label label_ReadValue;
        private TextBox textBox_ReadValue;
        private Label label_Port;
        private Label label_PortName;
        private Label label_Baudrate;
        private Button button_SetValue;
        private Label label_AxisXTitle;
        private Label label_BaudrateValue;
        private Label label_FaultTime;
        private System.Windows.Forms.Timer timer_FaultTime;
        private Label label_AxisYTitle;
        private System.Windows.Forms.Timer timer_ClearMemory;

        #endregion

        #region 串口工具变量定义

        #region 串口全局变量定义
        /// <summary>
        /// Port name and rate set by SetValue; every MySerialPort built at the configured rate uses
        /// these, while the debug and set stages use fixed rates.
        /// </summary>
        string portname = "";//串口名称
        int baudrate = 9600;//波特率

        /// <summary>
        /// Load forces manual mode and the auto controls start hidden, so the auto path runs only
        /// if that changes.
        /// </summary>
        bool isAutoMode = true;
        bool isRead = false;

        /// <summary>
        /// Last bias value read from the MCU, already rounded to one decimal; ShowReadValue copies
        /// it into the read-only box.
        /// </summary>
        string biasValue = string.Empty;

        /// <summary>
        /// Text from the set box; AutoSetProcess copies it on the UI thread only when the box has
        /// text, so an empty box leaves the previous value in place.
        /// </summary>
        string setValueText = string.Empty;

        double faultRate = 0;

        /// <summary>
        /// Path built by InitLogFile; it stays empty until a read or auto-set button runs.
        /// </summary>
        string biasLogFile = string.Empty;

        MySerialPort debugSerial = new MySerialPort();
        /// <summary>
        /// Worker for the fault read or auto-set sequence; marked background so it does not keep
        /// the process alive after the main thread exits.
        /// </summary>
        System.Threading.Thread processThread = null;
        #endregion


        #region 时统故障检测变量
        /// <summary>
        /// Start of the current fault run, taken on the first tick whose status matches the fault
        /// text.
        /// </summary>
        DateTime beginSynFaultTime;
        DateTime curSynFaultTime;
        TimeSpan timeDuration;
        int hours = 0;//时
        int minutes = 0;//分
        int seconds = 0;//秒
        /// <summary>
        /// Stage of the device sequence: 1 after a read starts, 2 after the mode command at the
        /// configured rate, 3 once the 921600 port is open, 5 after debug is closed and 6 after the
        /// normal-mode command. FormClosing and the start-fault button branch on it.
        /// </summary>
        int processStep = 0;
        double faultSeconds = 0;
        /// <summary>
        /// True while no fault run is being timed; a tick with a non-matching status sets it back,
        /// so the next match restarts the count at zero.
        /// </summary>
        bool isWaitingSynFault = true;
        #endregion

        #endregion

        #region 函数

        public BIAS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container, which owns both timers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout; the auto-set button and both radio buttons start hidden, the
        /// clear-memory timer starts enabled at 45000 ms, and the fault timer gets no interval here
        /// because StartFaultTimer sets it when fault reading begins.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BIAS));
            this.button_AutoSet = new Button();
            this.button_ReadValue = new Button();
            this.button_StartReadFault = new Button();
            this.chart_BiasPanel = new Chart();
            this.panel_Chart = new Panel();
            this.label_AxisYTitle = new Label();
            this.label_FaultTime = new Label();
            this.label_AxisXTitle = new Label();
            this.textBox_SetValue = new TextBox();
            this.radioButton_Auto = new RadioButton();
            this.radioButton_Manual = new RadioButton();
            this.groupBox_Control = new GroupBox();
            this.label_BaudrateValue = new Label();
            this.button_SetValue = new Button();
            this.label_Baudrate = new Label();
            this.label_PortName = new Label();
            this.label_Port = new Label();
            this.label_SetValue = new Label();
            this.label_ReadValue = new Label();
            this.textBox_ReadValue = new TextBox();
            this.timer_FaultTime = new System.Windows.Forms.Timer(this.components);
            this.timer_ClearMemory = new System.Windows.Forms.Timer(this.components);
            ((ISupportInitialize)(this.chart_BiasPanel)).BeginInit();
            this.panel_Chart.SuspendLayout();
            this.groupBox_Control.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_AutoSet
            // 
            this.button_AutoSet.Location = new Point(267, 19);
            this.button_AutoSet.Name = GetString(4010);
            this.button_AutoSet.Size = new Size(85, 23);
            this.button_AutoSet.TabIndex = 0;
            this.button_AutoSet.Text = GetString(4034);
            this.button_AutoSet.UseVisualStyleBackColor = true;
            this.button_AutoSet.Visible = false;
            this.button_AutoSet.Click += new EventHandler(this.button_AutoSet_Click);
            // 
            // button_ReadValue
            // 
            this.button_ReadValue.Location = new Point(370, 19);
            this.button_ReadValue.Name = GetString(4046);
            this.button_ReadValue.Size = new Size(75, 23);
            this.button_ReadValue.TabIndex = 1;
            this.button_ReadValue.Text = GetString(4078);
            this.button_ReadValue.UseVisualStyleBackColor = true;
            this.button_ReadValue.Click += new EventHandler(this.button_ReadValue_Click);
            // 
            // button_StartReadFault
            // 
            this.button_StartReadFault.Location = new Point(267, 47);
            this.button_StartReadFault.Name = GetString(4100);
            this.button_StartReadFault.Size = new Size(85, 23);
            this.button_StartReadFault.TabIndex = 2;
            this.button_StartReadFault.Text = GetString(4138);
            this.button_StartReadFault.UseVisualStyleBackColor = true;
            this.button_StartReadFault.Click += new EventHandler(this.button_StartReadFault_Click);
            // 
            // chart_BiasPanel
            // 
            this.chart_BiasPanel.BackColor = Color.Transparent;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.BackColor = Color.Transparent;
            chartArea1.Name = GetString(3234);
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 100F;
            chartArea1.Position.Width = 100F;
            this.chart_BiasPanel.ChartAreas.Add(chartArea1);
            legend1.Alignment = StringAlignment.Center;
            legend1.BackColor = Color.Transparent;
            legend1.Docking = Docking.Bottom;
            legend1.Name = GetString(3258);
            legend1.Position.Auto = false;
            legend1.Position.Height = 1F;
            legend1.Position.Width = 12.96024F;
            legend1.Position.X = 50F;
            legend1.Position.Y = 99F;
            this.chart_BiasPanel.Legends.Add(legend1);
            this.chart_BiasPanel.Location = new Point(3, 33);
            this.chart_BiasPanel.Name = GetString(3356);
            series1.ChartArea = GetString(3234);
            series1.ChartType = SeriesChartType.Spline;
            series1.Legend = GetString(3258);
            series1.Name = GetString(4166);
            this.chart_BiasPanel.Series.Add(series1);
            this.chart_BiasPanel.Size = new Size(645, 257);
            this.chart_BiasPanel.TabIndex = 3;
            this.chart_BiasPanel.Text = GetString(3356);
            // 
            // panel_Chart
            // 
            this.panel_Chart.Controls.Add(this.label_AxisYTitle);
            this.panel_Chart.Controls.Add(this.label_FaultTime);
            this.panel_Chart.Controls.Add(this.label_AxisXTitle);
            this.panel_Chart.Controls.Add(this.chart_BiasPanel);
            this.panel_Chart.Location = new Point(12, 95);
            this.panel_Chart.Name = GetString(3372);
            this.panel_Chart.Size = new Size(686, 310);
            this.panel_Chart.TabIndex = 4;
            // 
            // label_AxisYTitle
            // 
            this.label_AxisYTitle.AutoSize = true;
            this.label_AxisYTitle.Location = new Point(22, 14);
            this.label_AxisYTitle.Name = GetString(3476);
            this.label_AxisYTitle.Size = new Size(15, 13);
            this.label_AxisYTitle.TabIndex = 6;
            this.label_AxisYTitle.Text = GetString(4178);
            // 
            // label_FaultTime
            // 
            this.label_FaultTime.Font = new Font(GetString(2276), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label_FaultTime.Location = new Point(563, 4);
            this.label_FaultTime.Name = GetString(4184);
            this.label_FaultTime.Size = new Size(120, 23);
            this.label_FaultTime.TabIndex = 5;
            this.label_FaultTime.Text = GetString(4214);
            this.label_FaultTime.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label_AxisXTitle
            // 
            this.label_AxisXTitle.AutoSize = true;
            this.label_AxisXTitle.Location = new Point(649, 265);
            this.label_AxisXTitle.Name = GetString(3460);
            this.label_AxisXTitle.Size = new Size(30, 13);
            this.label_AxisXTitle.TabIndex = 4;
            this.label_AxisXTitle.Text = GetString(4234);
            // 
            // textBox_SetValue
            // 
            this.textBox_SetValue.Location = new Point(589, 48);
            this.textBox_SetValue.Name = GetString(4246);
            this.textBox_SetValue.Size = new Size(70, 20);
            this.textBox_SetValue.TabIndex = 5;
            // 
            // radioButton_Auto
            // 
            this.radioButton_Auto.AutoSize = true;
            this.radioButton_Auto.Location = new Point(169, 22);
            this.radioButton_Auto.Name = GetString(4280);
            this.radioButton_Auto.Size = new Size(47, 17);
            this.radioButton_Auto.TabIndex = 6;
            this.radioButton_Auto.TabStop = true;
            this.radioButton_Auto.Text = GetString(4034);
            this.radioButton_Auto.UseVisualStyleBackColor = true;
            this.radioButton_Auto.Visible = false;
            this.radioButton_Auto.CheckedChanged += new EventHandler(this.radioButton_Auto_CheckedChanged);
            // 
            // radioButton_Manual
            // 
            this.radioButton_Manual.AutoSize = true;
            this.radioButton_Manual.Location = new Point(169, 50);
            this.radioButton_Manual.Name = GetString(4314);
            this.radioButton_Manual.Size = new Size(60, 17);
            this.radioButton_Manual.TabIndex = 7;
            this.radioButton_Manual.TabStop = true;
            this.radioButton_Manual.Text = GetString(4352);
            this.radioButton_Manual.UseVisualStyleBackColor = true;
            this.radioButton_Manual.Visible = false;
            // 
            // groupBox_Control
            // 
            this.groupBox_Control.Controls.Add(this.label_BaudrateValue);
            this.groupBox_Control.Controls.Add(this.button_SetValue);
            this.groupBox_Control.Controls.Add(this.label_Baudrate);
            this.groupBox_Control.Controls.Add(this.label_PortName);
            this.groupBox_Control.Controls.Add(this.button_StartReadFault);
            this.groupBox_Control.Controls.Add(this.label_Port);
            this.groupBox_Control.Controls.Add(this.button_ReadValue);
            this.groupBox_Control.Controls.Add(this.label_SetValue);
            this.groupBox_Control.Controls.Add(this.button_AutoSet);
            this.groupBox_Control.Controls.Add(this.label_ReadValue);
            this.groupBox_Control.Controls.Add(this.textBox_ReadValue);
            this.groupBox_Control.Controls.Add(this.textBox_SetValue);
            this.groupBox_Control.Controls.Add(this.radioButton_Manual);
            this.groupBox_Control.Controls.Add(this.radioButton_Auto);
            this.groupBox_Control.Location = new Point(15, 12);
            this.groupBox_Control.Name = GetString(2616);
            this.groupBox_Control.Size = new Size(683, 77);
            this.groupBox_Control.TabIndex = 8;
            this.groupBox_Control.TabStop = false;
            this.groupBox_Control.Text = GetString(4368);
            // 
            // label_BaudrateValue
            // 
            this.label_BaudrateValue.AutoSize = true;
            this.label_BaudrateValue.Location = new Point(72, 51);
            this.label_BaudrateValue.Name = GetString(2778);
            this.label_BaudrateValue.Size = new Size(10, 13);
            this.label_BaudrateValue.TabIndex = 16;
            this.label_BaudrateValue.Text = GetString(2808);
            // 
            // button_SetValue
            // 
            this.button_SetValue.Location = new Point(370, 47);
            this.button_SetValue.Name = GetString(4394);
            this.button_SetValue.Size = new Size(75, 23);
            this.button_SetValue.TabIndex = 15;
            this.button_SetValue.Text = GetString(4426);
            this.button_SetValue.UseVisualStyleBackColor = true;
            this.button_SetValue.Click += new EventHandler(this.button_SetValue_Click);
            // 
            // label_Baudrate
            // 
            this.label_Baudrate.AutoSize = true;
            this.label_Baudrate.Location = new Point(15, 51);
            this.label_Baudrate.Name = GetString(2586);
            this.label_Baudrate.Size = new Size(55, 13);
            this.label_Baudrate.TabIndex = 14;
            this.label_Baudrate.Text = GetString(4448);
            // 
            // label_PortName
            // 
            this.label_PortName.AutoSize = true;
            this.label_PortName.Location = new Point(72, 24);
            this.label_PortName.Name = GetString(4468);
            this.label_PortName.Size = new Size(10, 13);
            this.label_PortName.TabIndex = 13;
            this.label_PortName.Text = GetString(2808);
            // 
            // label_Port
            // 
            this.label_Port.AutoSize = true;
            this.label_Port.Location = new Point(15, 24);
            this.label_Port.Name = GetString(2548);
            this.label_Port.Size = new Size(26, 13);
            this.label_Port.TabIndex = 12;
            this.label_Port.Text = GetString(4490);
            // 
            // label_SetValue
            // 
            this.label_SetValue.AutoSize = true;
            this.label_SetValue.Location = new Point(531, 51);
            this.label_SetValue.Name = GetString(2520);
            this.label_SetValue.Size = new Size(56, 13);
            this.label_SetValue.TabIndex = 11;
            this.label_SetValue.Text = GetString(4502);
            // 
            // label_ReadValue
            // 
            this.label_ReadValue.AutoSize = true;
            this.label_ReadValue.Location = new Point(531, 27);
            this.label_ReadValue.Name = GetString(2490);
            this.label_ReadValue.Size = new Size(50, 13);
            this.label_ReadValue.TabIndex = 10;
            this.label_ReadValue.Text = GetString(4524);
            // 
            // textBox_ReadValue
            // 
            this.textBox_ReadValue.Enabled = false;
            this.textBox_ReadValue.Location = new Point(589, 23);
            this.textBox_ReadValue.Name = GetString(4546);
            this.textBox_ReadValue.Size = new Size(70, 20);
            this.textBox_ReadValue.TabIndex = 9;
            // 
            // timer_FaultTime
            // 
            this.timer_FaultTime.Tick += new EventHandler(this.timer_FaultTime_Tick);
            // 
            // timer_ClearMemory
            // 
            this.timer_ClearMemory.Enabled = true;
            this.timer_ClearMemory.Interval = 45000;
            this.timer_ClearMemory.Tick += new EventHandler(this.timer_ClearMemory_Tick);
            // 
            // BIAS
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(734, 459);
            this.Controls.Add(this.groupBox_Control);
            this.Controls.Add(this.panel_Chart);
            this.Icon = ((Icon)(resources.GetObject(GetString(812))));
            this.Name = GetString(4166);
            this.Text = GetString(4166);
            this.FormClosing += new FormClosingEventHandler(this.BIASForm_FormClosing);
            this.Load += new EventHandler(this.BiasForm_Load);
            ((ISupportInitialize)(this.chart_BiasPanel)).EndInit();
            this.panel_Chart.ResumeLayout(false);
            this.panel_Chart.PerformLayout();
            this.groupBox_Control.ResumeLayout(false);
            this.groupBox_Control.PerformLayout();
            this.ResumeLayout(false);
        }

        // 更新当前串口信息
        public void SetValue(MySerialPort msp, string portname, int baudrate)
        {
            // Each later stage opens its own MySerialPort from these two values.
            this.portname = portname;
            this.baudrate = baudrate;

            label_PortName.Text = this.portname;//label_PortName.Text表示串口名称
            label_BaudrateValue.Text = baudrate.ToString();//label_BaudrateValue.Text表示显示当前串口波特率的文本框
        }

        private void radioButton_Auto_CheckedChanged(object sender, EventArgs e)
        {
            isAutoMode = radioButton_Auto.Checked;
            UpdateButtonState();
        }

        /// <summary>
        /// Auto mode enables only the auto-set button and manual mode only the read button; the
        /// fault and set buttons are always disabled here and are enabled by later steps of the
        /// sequence.
        /// </summary>
        private void UpdateButtonState()
        {
            if (isAutoMode)
            {
                button_AutoSet.Enabled = true;
                button_ReadValue.Enabled = false;
            }
            else
            {
                button_AutoSet.Enabled = false;
                button_ReadValue.Enabled = true;
            }
            button_StartReadFault.Enabled = false;
            button_SetValue.Enabled = false;
        }


        #region 故障数据监控面板功能按钮事件

        private void button_AutoSet_Click(object sender, EventArgs e)
        {
            // The log file name carries a timestamp, so each auto-set run gets its own file.
            InitLogFile();

            // Runs on a worker so the serial exchanges and the fixed sleeps in SetBiasValue do not
            // block the UI.
            processThread = new Thread(new ThreadStart(AutoSetProcess));
            processThread.IsBackground = true;
            processThread.Start();
        }

        /// <summary>
        /// 读按钮，从节点MCU中读取偏置值并显示在读取偏置值文本框中
        /// </summary>
        private void button_ReadValue_Click(object sender, EventArgs e)
        {
            InitLogFile();
            WriteLog(biasLogFile, GetString(4586), 3);
            // Marks step 1 before the read, so closing the form afterwards takes the default
            // branch and sends no restore commands.
            processStep = 1;

            if (ReadBiasValue() == false)
            {
                return;
            }

            // Invoke from the UI thread runs ShowReadValue synchronously; only a successful read
            // enables the start-fault button.
            this.Invoke(new MethodInvoker(ShowReadValue));
            button_StartReadFault.Enabled = true;
        }

        private void button_StartReadFault_Click(object sender, EventArgs e)
        {
            // Steps 2 to 4 mean a fault read is already under way, so a second worker on the same
            // shared port is refused.
            if (processStep == 2 || processStep == 3 || processStep == 4)
            {
                MessageBox.Show(GetString(5276));
                return;
            }

            WriteLog(biasLogFile, GetString(4618), 3);
            button_SetValue.Enabled = true;
            button_ReadValue.Enabled = false;
            // The elapsed-time label is driven by the UI timer while the worker below opens debug
            // mode.
            StartFaultTimer();

            processThread = new Thread(new ThreadStart(FaultReadProcess));
            processThread.IsBackground = true;
            processThread.Start();
        }

        /// <summary>
        /// 置位按钮，从文本框读取数据，并向节点MCU置偏置值
        /// </summary> 
        private void button_SetValue_Click(object sender, EventArgs e)
        {
            if (textBox_SetValue.Text.Trim() == "")
            {
                WriteLog(biasLogFile, GetString(5294), 3);
                MessageBox.Show(GetString(5294));
                return;
            }

            setValueText = textBox_SetValue.Text;

            double inputValue = 0;
            try
            {
                inputValue = Convert.ToDouble(setValueText);
            }
            catch (Exception ex)
            {
                WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                WriteLog(biasLogFile, ex.ToString(), 3);
                MessageBox.Show(GetString(5294));
                return;
            }
            WriteLog(biasLogFile, GetString(4650), 3);

            // Clears isRun on the shared port and waits 600 ms before reusing it to close debug
            // mode; this and SetBiasValue run on the UI thread and block it.
            Main.myserialport.isRun = false;
            Thread.Sleep(600);

            SetBiasValue(inputValue);

            // Read is re-enabled whatever SetBiasValue returned.
            button_ReadValue.Enabled = true;
        }

        /// <summary>
        /// Full automatic sequence on the worker: read and show the value, enter debug mode at
        /// 921600, then write the value from the set box. A failed read only skips the display; the
        /// later steps still run.
        /// </summary>
        private void AutoSetProcess()
        {
            WriteLog(biasLogFile, GetString(4586), 3);

            if (ReadBiasValue())
            {
                this.Invoke(new MethodInvoker(ShowReadValue));
            }

            WriteLog(biasLogFile, GetString(4618), 3);
            OpenDebugAndReadBias();

            if (textBox_SetValue.Text.Trim() != "")
            {
                this.Invoke(new MethodInvoker(CopyInputValue));
            }

            double inputValue = 0;
            try
            {
                inputValue = Convert.ToDouble(setValueText);
            }
            catch (Exception ex)
            {
                WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                WriteLog(biasLogFile, ex.ToString(), 3);
                MessageBox.Show(GetString(5294));
                return;
            }
            WriteLog(biasLogFile, GetString(4650), 3);

            SetBiasValue(inputValue);
        }

        /// <summary>
        /// 从节点MCU中读取偏置值
        /// </summary>
        private bool ReadBiasValue()
        {
            // Opens a fresh port at the configured rate, asks for the bias and closes the port on
            // every path, so the next stage can reopen the device at another rate.
            bool result;
            try
            {
                Main.myserialport = new MySerialPort(portname, baudrate, 8, biasLogFile);
                Main.myserialport.ComPort_Open();

                biasValue = Main.myserialport.GetBiasValue();
                if (biasValue != "")
                {
                    // Converts through decimal and rounds to one place, e.g. "3.14159" gives 3.1,
                    // stored back as the string "3.1"; an unparsable reply throws and lands in the
                    // catch.
                    biasValue = Math.Round((double)(decimal)Convert.ToDouble(biasValue), 1).ToString();
                    Main.myserialport.ComPort_Close();
                    result = true;
                }
                else
                {
                    MessageBox.Show(string.Format(GetString(4682)));
                    Main.myserialport.ComPort_Close();
                    result = false;
                }
            }
            catch (Exception e)
            {
                WriteLog(Main.errInfoFileName, e.ToString(), 3);
                MessageBox.Show(e.Message);
                Main.myserialport.ComPort_Close();
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Sends the mode command at the configured rate, then reopens at 921600, starts debug
        /// display on the chart and fault label, and reads the bias from that port; returns false
        /// if the command fails or the reply is empty.
        /// </summary>
        private bool OpenDebugAndReadBias()
        {
            string command = GetString(4738);
            string resultOfCommand = string.Empty;

            Main.myserialport = new MySerialPort(portname, baudrate, 8, biasLogFile);
            if (Main.myserialport.ComPort_Open() == false)
            {
                return false;
            }

            if (Main.myserialport.ExecuteCommand(command, "", ref resultOfCommand, 4) == false)//执行命令
            {
                MessageBox.Show(string.Format(GetString(4776)));
                Main.myserialport.ComPort_Close();
                return false;
            }
            Main.myserialport.ComPort_Close();

            //切换波特率
            Main.myserialport = new MySerialPort(portname, 921600, 8, biasLogFile);
            // MySerialPort is rebuilt rather than reconfigured, so Main.myserialport refers to the
            // new 921600 instance from here on.
            Main.myserialport.ComPort_Open();
            Main.myserialport.OpenDebugModeandGetLoseValue(chart_BiasPanel, label_FaultTime);

            biasValue = Main.myserialport.GetBiasValue();
            if (biasValue != "")
            {
                biasValue = Math.Round((double)(decimal)Convert.ToDouble(biasValue), 1).ToString();
                Main.myserialport.ComPort_Close();
                return true;
            }

            MessageBox.Show(string.Format(GetString(4830)));
            Main.myserialport.ComPort_Close();
            return false;
        }

        /// <summary>
        /// Same entry into debug mode as OpenDebugAndReadBias but without reading the bias;
        /// processStep is set only after each stage succeeds, so FormClosing knows whether debug
        /// mode must be closed.
        /// </summary>
        private void FaultReadProcess()
        {
            string command = GetString(4738);
            string resultOfCommand = string.Empty;

            Main.myserialport = new MySerialPort(portname, baudrate, 8, biasLogFile);
            if (Main.myserialport.ComPort_Open() == false)
            {
                return;
            }

            if (Main.myserialport.ExecuteCommand(command, "", ref resultOfCommand, 4) == false)//执行命令
            {
                MessageBox.Show(string.Format(GetString(4776)));
                Main.myserialport.ComPort_Close();
                return;
            }

            processStep = 2;
            Main.myserialport.ComPort_Close();

            //切换波特率
            Main.myserialport = new MySerialPort(portname, 921600, 8, biasLogFile);
            Main.myserialport.ComPort_Open();

            processStep = 3;
            // Passes the chart and fault-time label to the port for debug display; the timer reads
            // fixedResult from this same instance.
            Main.myserialport.OpenDebugModeandGetLoseValue(chart_BiasPanel, label_FaultTime);
        }

        /// <summary>
        /// 向节点MCU置偏置值
        /// </summary>
        private bool SetBiasValue(double inputValue)
        {
            Thread.Sleep(500);

            string command = GetString(4884);
            string resultOfCommand = string.Empty;

            if (Main.myserialport.ComPort.IsOpen == false)
            {
                Main.myserialport.ComPort_Open();
            }

            // Debug mode is closed first; on failure nothing else is sent and processStep keeps
            // its earlier value, so closing the form can still try to restore.
            if (Main.myserialport.CloseDebug() == false)
            {
                WriteLog(biasLogFile, GetString(4922), 3);
                return false;
            }
            processStep = 5;

            if (Main.myserialport.ExecuteCommand(command, "", ref resultOfCommand, 4) == false)//执行命令
            {
                MessageBox.Show(string.Format(GetString(4776)));
                return false;
            }
            // Step 6 means the normal-mode command went through, so FormClosing sends nothing
            // more.
            processStep = 6;
            Main.myserialport.ComPort_Close();

            if (Main.myserialport.ComPort.IsOpen)
            {
                Main.myserialport.ComPort_Close();
            }

            //切换波特率
            Main.myserialport = new MySerialPort(portname, 115200, 8, biasLogFile);
            Main.myserialport.ComPort_Open();

            // The bias is written at 115200 as a command prefix followed by the value, e.g. 2.5
            // gives the prefix plus "2.5", formatted by the current culture.
            command = GetString(4982) + inputValue.ToString();
            if (Main.myserialport.SetBiasValue(command) == false)
            {
                WriteLog(biasLogFile, GetString(5012), 3);
                MessageBox.Show(string.Format(GetString(5012)));
                return false;
            }

            WriteLog(biasLogFile, GetString(5070), 3);
            MessageBox.Show(string.Format(GetString(5070)));

            // Set and save are separate exchanges; a value that was set but not saved is only
            // logged, after the success message has already been shown.
            if (Main.myserialport.SaveSetBiasValue() == false)
            {
                WriteLog(biasLogFile, GetString(5142), 3);
                return false;
            }

            WriteLog(biasLogFile, GetString(5202), 3);
            Main.myserialport.ComPort_Close();
            return true;
        }

        #endregion


        #region 工具类函数

        /// <summary>
        /// Builds the per-run log path from the current directory, a subfolder, the port name and a
        /// timestamp, creating the folder if missing; on error the previous path is kept.
        /// </summary>
        private void InitLogFile()
        {
            string currentDir = Directory.GetCurrentDirectory();  //获取当前路径
            string targetDir = currentDir + GetString(5352);//获取目标文件夹路径

            try
            {
                //如果当前log文件所在地的文件夹不存在，则创建该目录
                if (Directory.Exists(targetDir) == false)
                {
                    (new DirectoryInfo(targetDir)).Create();
                }

                biasLogFile = targetDir + portname + GetString(5376) + DateTime.Now.ToString(GetString(5382)) + GetString(5414);
            }
            catch (Exception ex)
            {
                WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Sets a 600 ms interval and starts the UI timer; it is not stopped anywhere in this form.
        /// </summary>
        private void StartFaultTimer()
        {
            timer_FaultTime.Tick += new EventHandler(timer_FaultTime_Tick);
            timer_FaultTime.Interval = 600;
            timer_FaultTime.Enabled = true;
            timer_FaultTime.Start();
        }

        /// <summary>
        /// 时统故障持续时间统计并显示
        /// </summary>
        private void timer_FaultTime_Tick(object sender, EventArgs e)
        {
            // A fault run starts on the first tick where fixedResult equals the fault text while
            // waiting; the start time is then kept across ticks.
            if (isWaitingSynFault && Main.myserialport.fixedResult.Equals(GetString(5426)))
            {
                isWaitingSynFault = false;
                beginSynFaultTime = DateTime.Now;
                hours = 0;
                seconds = 0;
                minutes = 0;
            }

            // Any other status ends the run and leaves the last shown duration on the label.
            if (!Main.myserialport.fixedResult.Equals(GetString(5426)))
            {
                isWaitingSynFault = true;
                return;
            }

            curSynFaultTime = DateTime.Now;
            timeDuration = curSynFaultTime - beginSynFaultTime;
            // Rounds up to whole seconds and splits them, e.g. 3725.2 s becomes 3726, giving 1
            // hour with 126 s left, so 2 minutes and 6 seconds.
            faultSeconds = Math.Ceiling(timeDuration.TotalSeconds);//当前时统故障值=当前时间-start时间

            hours = (int)Math.Floor(faultSeconds / 3600);//当前时统故障值的小时数
            minutes = (int)Math.Floor((faultSeconds % 3600) / 60);//当前时统故障值的分钟数
            seconds = (int)Math.Floor((faultSeconds % 3600) % 60);//当前时统故障值的秒数

            label_FaultTime.Text = string.Format(GetString(5432), hours, minutes, seconds);
        }

        private void ShowReadValue()
        {
            this.textBox_ReadValue.Text = biasValue;
        }

        private void CopyInputValue()
        {
            setValueText = textBox_SetValue.Text;
        }

        /// <summary>
        /// Every user-visible text, control name and command in this form comes from this numeric
        /// lookup.
        /// </summary>
        private static string GetString(int id)
        {
            return global::ResourceHost.ResourceLookup.GetString(id);
        }

        private static bool WriteLog(string logFileName, string messageInfo, int level)
        {
            // Returns the logger's success flag; callers here ignore it. Level 3 is used for steps
            // and errors, level 4 for the restore reply.
            return global::RunLogging.RunLogger.TryWriteLog(logFileName, messageInfo, level);
        }

        #endregion


        #region GUI界面事件处理函数

        /// <summary>
        /// 打开窗口，初始化图表与按钮状态
        /// </summary>
        private void BiasForm_Load(object sender, EventArgs e)
        {
            try
            {
                Dictionary<string, string> initialPoints = new Dictionary<string, string>();
                initialPoints.Add("实时时统偏差", GetString(4580));

                // Binds one placeholder point so the series has data before debug mode starts;
                // DoEvents then lets the form repaint.
                this.chart_BiasPanel.Series[GetString(4166)].Points.DataBindXY(initialPoints.Keys, initialPoints.Values);
                Application.DoEvents();

                // Forces manual mode, which enables only the read button at start.
                radioButton_Manual.Checked = true;
                isAutoMode = false;
                UpdateButtonState();

                // Main.threadflag is 4 while this form is open and reset to 1 when it closes.
                Main.threadflag = 4;
            }
            catch (Exception ex)
            {
                WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 关闭窗口，释放资源，并根据当前状态恢复串口
        /// </summary>
        private void BIASForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Restores the device by how far the sequence got: at steps 2 and 5 only the
                // normal-mode command is resent; at step 3 debug mode is closed first, reopening
                // the port if needed; other steps need nothing.
                switch (processStep)
                {
                    case 2:
                    case 5:
                        RestoreNormalMode();
                        break;
                    case 3:
                        if (Main.myserialport.ComPort.IsOpen == false)
                        {
                            if (Main.myserialport.ComPort_Open() == false)
                            {
                                break;
                            }
                        }
                        if (Main.myserialport.CloseDebug() == false)
                        {
                            WriteLog(biasLogFile, GetString(4922), 3);
                        }
                        RestoreNormalMode();
                        break;
                    default:
                        break;
                }

                if (Main.myserialport != null)
                {
                    if (Main.myserialport.ComPort.IsOpen)
                    {
                        Main.myserialport.ComPort_Close();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs even if the restore throws, since the catch above swallows everything; the
                // shared port is reopened if its name is still among the system's ports, and
                // is_location is set.
                Main.threadflag = 1;

                String[] portNames = SerialPort.GetPortNames();

                if (Main.myserialport != null && portNames.Contains(Main.myserialport.ComPort_name))
                {
                    if (!Main.myserialport.Port_IsOpen)
                    {
                        Main.myserialport.ComPort_Open();
                        Main.is_location = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the normal-mode command on the current port, then reopens at 115200 and logs the
        /// reply even if the command failed.
        /// </summary>
        private void RestoreNormalMode()
        {
            string resultOfCommand = "";

            if (Main.myserialport.ExecuteCommand(GetString(4884), "", ref resultOfCommand, 4) == false)//执行命令
            {
                WriteLog(biasLogFile, GetString(4776), 3);
                MessageBox.Show(string.Format(GetString(4776)));
            }
            Main.myserialport.ComPort_Close();

            //切换波特率
            Main.myserialport = new MySerialPort(portname, 115200, 8, biasLogFile);
            Main.myserialport.ComPort_Open();

            WriteLog(biasLogFile, resultOfCommand, 4);
        }

        private void timer_ClearMemory_Tick(object sender, EventArgs e)
        {
            // Fires every 45 s from the designer-enabled timer for the whole life of the form.
            GarbageCollection.ClearMemory();
        }

        #endregion

        #endregion
    }
}
