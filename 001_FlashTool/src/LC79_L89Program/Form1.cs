using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace LC79_L89Program
{
    /// <summary>
    /// 主窗体：设置、连接服务器、下载/升级固件
    /// </summary>
    public class Form1 : Form
    {
        private const string strNMEAAuto = "自动选择";
        private readonly SetInfoClass setInfo = new SetInfoClass();
        private readonly LangageType logLangTp = LangageType.lang_Ch;
        private bool serverConnected;

        public ComboBox comboPort, comboRate, comboNMEARate, comboMode;
        public CheckBox checkEraseLTO, checkEraseNVM;
        public TextBox textBin, textServerIp, textLog;
        public Button buttonBrowse, buttonServer, buttonStart;

        public Form1()
        {
            Text = "LC79/L89 FlashTool";
            ClientSize = new Size(640, 480);
            comboPort = AddCombo("串口", 0, setInfo.GetComboxItems(SetGroupType.SetList_Channel, 0));
            string[] rates = setInfo.GetComboxItems(SetGroupType.SetList_Base, 0);
            comboRate = AddCombo("升级波特率", 1, rates);
            comboRate.SelectedItem = "115200";
            comboNMEARate = AddCombo("NMEA波特率", 2, new[] { strNMEAAuto }.Concat(rates).ToArray());
            comboMode = AddCombo("模式", 3, Enum.GetNames(typeof(DLOrUpgrateType)));
            comboMode.SelectedItem = setInfo.DlOrUgTp.ToString();
            checkEraseLTO = new CheckBox { Text = "Erase LTO", Location = new Point(10, 130), AutoSize = true };
            checkEraseNVM = new CheckBox { Text = "Erase NVM", Location = new Point(130, 130), AutoSize = true };
            textBin = new TextBox { Location = new Point(110, 160), Width = 420 };
            buttonBrowse = new Button { Text = "...", Location = new Point(540, 159), Width = 40 };
            textServerIp = new TextBox { Text = "127.0.0.1", Location = new Point(110, 190), Width = 160 };
            buttonServer = new Button { Text = "Connect server", Location = new Point(290, 189), Width = 120 };
            buttonStart = new Button { Text = "Start", Location = new Point(420, 189), Width = 120 };
            textLog = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(10, 225), Size = new Size(620, 245) };
            Controls.AddRange(new Control[] { checkEraseLTO, checkEraseNVM, new Label { Text = "固件(.bin)", Location = new Point(10, 163), AutoSize = true }, textBin, buttonBrowse,
                new Label { Text = "服务器IP", Location = new Point(10, 193), AutoSize = true }, textServerIp, buttonServer, buttonStart, textLog });
            buttonBrowse.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "bin|*.bin" })
                {
                    if (dialog.ShowDialog() == DialogResult.OK) textBin.Text = dialog.FileName;
                }
            };
            buttonServer.Click += (s, e) => RunInBackground(ConnectServer);
            buttonStart.Click += (s, e) => RunInBackground(StartRun);
        }

        private string strBin, strPort, strRate, strServerIp;
        private DLOrUpgrateType mode;
        private ClassBaseInfoType baseInfo;

        /// <summary>
        /// 在界面线程读取设置，供后台线程使用
        /// </summary>
        public void ReadSettings()
        {
            strBin = textBin.Text;
            strPort = comboPort.Text;
            strRate = comboRate.Text;
            strServerIp = textServerIp.Text;
            mode = (DLOrUpgrateType)Enum.Parse(typeof(DLOrUpgrateType), comboMode.Text);
            baseInfo = new ClassBaseInfoType { infoNMEAPortRate = comboNMEARate.Text, infoPortRate = strRate,
                infoEraseLTO = checkEraseLTO.Checked.ToString(), infoEraseNVM = checkEraseNVM.Checked.ToString() };
        }

        private ComboBox AddCombo(string caption, int row, string[] items)
        {
            ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 10 + row * 30), Width = 200 };
            combo.Items.AddRange(items);
            if (items.Length > 0) combo.SelectedIndex = 0;
            Controls.Add(new Label { Text = caption, Location = new Point(10, 13 + row * 30), AutoSize = true });
            Controls.Add(combo);
            return combo;
        }

        /// <summary>
        /// 串口操作会阻塞，放到后台线程执行
        /// </summary>
        private void RunInBackground(Action<List<string>> work)
        {
            ReadSettings();
            buttonServer.Enabled = buttonStart.Enabled = false;
            new Thread(() =>
            {
                List<string> logList = new List<string>();
                try
                {
                    work(logList);
                }
                catch (Exception e)
                {
                    logList.Add(DateTime.Now.ToString(SysFileDll.s_formatTime) + e.Message);
                }
                ShowLog(logList);
                Invoke((Action)(() => buttonServer.Enabled = buttonStart.Enabled = true));
            }) { IsBackground = true }.Start();
        }

        private int shownCount;

        /// <summary>
        /// 显示日志列表中新增的行
        /// </summary>
        private void ShowLog(List<string> logList)
        {
            string[] lines = logList.Skip(shownCount).Select(line => line.TrimEnd('\r', '\n') + Environment.NewLine).ToArray();
            shownCount = logList.Count;
            Invoke((Action)(() => textLog.AppendText(string.Concat(lines))));
        }

        public void ConnectServer(List<string> logList)
        {
            shownCount = 0;
            serverConnected = ClassServer.Get_SQL_Dynanic_Info(strServerIp, ref logList, logLangTp);
        }

        public void StartRun(List<string> logList)
        {
            shownCount = 0;
            string strRunBin = strBin;
            bool bOK = false;
            switch (mode)
            {
                case DLOrUpgrateType.SetUpgrate:
                    bOK = Upgrate(strRunBin, logList);
                    break;
                case DLOrUpgrateType.SetDownLoadManual_W7:
                case DLOrUpgrateType.SetDownLoadManual_W10:
                    bOK = new ClassLc79D(strRunBin).DLClassLc79D(mode == DLOrUpgrateType.SetDownLoadManual_W10, strPort, strRate, 1, ref logList);
                    break;
                case DLOrUpgrateType.SetDownLoadServer:
                    List<string> loadFileList = new List<string>();
                    string strLoadPath = AppDomain.CurrentDomain.BaseDirectory + "Firmware" + Path.DirectorySeparatorChar;
                    if (ClassServer.DownLoad_FtpFile(Path.GetFileNameWithoutExtension(strBin), strLoadPath, ref loadFileList, ref logList, logLangTp))
                    {
                        ShowLog(logList);
                        strRunBin = loadFileList[0];
                        bOK = Upgrate(strRunBin, logList);
                    }
                    break;
            }
            ShowLog(logList);
            string strLogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyyMMdd") + ".txt");
            ClassLogInfo.LogInfo_Record(logList.Select(line => line.TrimEnd('\r', '\n') + "\r\n").ToList(), strLogPath, logLangTp);
            if (serverConnected)
            {
                // Test_Time, System_Ver, SW_Type, Config_Name, Engineer_Mode, IMEI, Retest, Abstract_Detail, Bt_Addr, Ret, Modem_State, Qlog_Path, OTA_Ver, System_Type
                string[] values = { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Path.GetFileName(strRunBin), mode.ToString(), strPort, strRate, "", "0",
                    logList.LastOrDefault() ?? "", "", bOK ? "PASS" : "FAIL", "", strLogPath, "", "LC79/L89" };
                ClassServer.Insert_ServerSQL(ServerSqlNameType.Conn_SqlImei, ServerSqlTbType.Conn_QLogSqlAbstract_Log,
                    string.Join(",", values.Select(v => "'" + v.Replace("'", "''") + "'")), ref logList, logLangTp);
            }
        }

        /// <summary>
        /// 串口升级：检测NMEA波特率、发送升级指令、同步、写升级参数、下载固件
        /// </summary>
        private bool Upgrate(string strRunBin, List<string> logList)
        {
            int[] nmeaRates = comboNMEARate.Items.Cast<string>().Where(r => r != strNMEAAuto).Select(int.Parse).ToArray();
            SerialPort serialPort = new SerialPort();
            try
            {
                ClassLc79DUg lc79DUg = new ClassLc79DUg(strRunBin, serialPort, strPort, nmeaRates, baseInfo);
                return lc79DUg.CheckNMEABaudRate(ref logList) && lc79DUg.SendFWUpgradeCommand(ref logList) && lc79DUg.SyncWithDevice(ref logList)
                    && lc79DUg.WriteImageOptions(ref logList) && lc79DUg.ProgramFlashMemory(ref logList);
            }
            finally
            {
                serialPort.Close();
            }
        }
    }
}
