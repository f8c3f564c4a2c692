using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace CALMEVIK
{
    /// <summary>
    /// 串口设置：串口、波特率、GPS平台、脚本路径
    /// </summary>
    public class SetInfo : Form
    {
        public static string portname = string.Empty;
        public static int baudrate = 9600;
        public static MyEnum.GPSPlatform m_GPSPlatForm = MyEnum.GPSPlatform.UDF;
        public static string scriptname = string.Empty;

        public ComboBox comboBox_Port;
        public ComboBox comboBox_BaudRate;
        public ComboBox comboBox_Platform;
        public TextBox textBox_Script;
        private Button button_Browse;
        private Button button_OK;
        private Button button_Cancel;

        public SetInfo()
        {
            Text = "Setting";
            ClientSize = new Size(330, 190);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            comboBox_Port = AddCombo("串口", 15, SerialPort.GetPortNames(), portname);
            comboBox_Port.DropDownStyle = ComboBoxStyle.DropDown;
            comboBox_BaudRate = AddCombo("波特率", 45, new[] { "4800", "9600", "19200", "38400", "57600", "115200", "230400", "460800", "921600" }, baudrate.ToString());
            comboBox_Platform = AddCombo("平台", 75, Enum.GetNames(typeof(MyEnum.GPSPlatform)), m_GPSPlatForm.ToString());
            textBox_Script = new TextBox { Location = new Point(90, 105), Width = 170, Text = scriptname };
            button_Browse = new Button { Text = "...", Location = new Point(270, 104), Width = 40 };
            button_OK = new Button { Text = "确定", Location = new Point(90, 145) };
            button_Cancel = new Button { Text = "取消", Location = new Point(190, 145), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "脚本", Location = new Point(15, 108), AutoSize = true }, textBox_Script, button_Browse, button_OK, button_Cancel });
            AcceptButton = button_OK;
            CancelButton = button_Cancel;
            button_Browse.Click += button_Browse_Click;
            button_OK.Click += button_OK_Click;
        }

        private ComboBox AddCombo(string caption, int top, string[] items, string selected)
        {
            ComboBox comboBox = new ComboBox { Location = new Point(90, top), Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox.Items.AddRange(items);
            comboBox.SelectedItem = selected;
            Controls.Add(new Label { Text = caption, Location = new Point(15, top + 3), AutoSize = true });
            Controls.Add(comboBox);
            return comboBox;
        }

        private void button_Browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    textBox_Script.Text = dialog.FileName;
                }
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            portname = comboBox_Port.Text.Trim();
            baudrate = Convert.ToInt32(comboBox_BaudRate.Text);
            m_GPSPlatForm = (MyEnum.GPSPlatform)Enum.Parse(typeof(MyEnum.GPSPlatform), comboBox_Platform.Text);
            scriptname = textBox_Script.Text;
            DialogResult = DialogResult.Yes;
            Close();
        }
    }
}
