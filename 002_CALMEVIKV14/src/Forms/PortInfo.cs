using System.Drawing;
using System.Windows.Forms;

namespace CALMEVIK
{
    /// <summary>
    /// 串口连接信息与解析日志
    /// </summary>
    public class PortInfo : Form
    {
        public Label label_Connection;
        public RichTextBox richTextBox_ParseLog;

        public PortInfo()
        {
            Text = "PortInfo";
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(400, 300);
            label_Connection = new Label { Dock = DockStyle.Top, Height = 40 };
            richTextBox_ParseLog = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
            Controls.Add(richTextBox_ParseLog);
            Controls.Add(label_Connection);
            FormClosing += PortInfo_FormClosing;
        }

        /// <summary>
        /// 显示当前串口连接
        /// </summary>
        public void newuartconnection(string portname, int baudrate, MyEnum.GPSPlatform platform, string scriptname)
        {
            label_Connection.Text = string.Format("串口：{0}  波特率：{1}  平台：{2}\r\n脚本：{3}", portname, baudrate, platform, scriptname);
        }

        /// <summary>
        /// 显示解析日志
        /// </summary>
        public void setValue(string analysisinfo)
        {
            MethodInvoker method = delegate
            {
                richTextBox_ParseLog.Text = analysisinfo;
                richTextBox_ParseLog.Select(richTextBox_ParseLog.TextLength, 0);
                richTextBox_ParseLog.ScrollToCaret();
            };
            try
            {
                Invoke(method);
            }
            catch { }
        }

        private void PortInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Main.isExit) return;
            Hide();
            e.Cancel = true;
        }
    }
}
