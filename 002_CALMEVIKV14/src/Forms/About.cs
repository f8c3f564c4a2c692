using System.Drawing;
using System.Windows.Forms;

namespace CALMEVIK
{
    /// <summary>
    /// 关于：版本信息
    /// </summary>
    public class About : Form
    {
        public static string version = "CALMEVIK V1.4";

        public About()
        {
            Text = "About";
            ClientSize = new Size(260, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Button button_OK = new Button { Text = "确定", Location = new Point(90, 70), DialogResult = DialogResult.OK };
            Controls.Add(new Label { Text = version, Location = new Point(20, 25), AutoSize = true });
            Controls.Add(button_OK);
            AcceptButton = button_OK;
        }
    }
}
