/*
 * Dialog for editing two integer settings, a timeout and a restart delay, kept in public fields
 * that the caller reads after the dialog closes with OK. DisplaySettings copies the fields into
 * the text boxes, so it should run before the dialog is shown. Apply parses both boxes, and the
 * restart-delay box is also checked on every edit.
 */
using System;

namespace CALMEVIK
{
    using System.Windows.Forms;

    public partial class TTFFSetting : Form
    {
        private TtffForm ttffForm;
        public int timeOut;
        public int restartDelay;

        public TTFFSetting()
        {
            InitializeComponent();
            ttffForm = new TtffForm();
            // Defaults shown when DisplaySettings runs before any apply: timeout 0, restart delay
            // 20.
            timeOut = 0;
            restartDelay = 20;
        }

        private void TTFFSetting_Load(object sender, EventArgs e) { }

        public void DisplaySettings()
        {
            txtTimeout.Text = timeOut.ToString();
            txtRestartDelay.Text = restartDelay.ToString();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // A blank timeout is refused, while a blank restart delay keeps the previous value.
            if (txtTimeout.Text.Trim() != "")
            {
                try
                {
                    // timeOut is assigned before the restart delay is parsed, so a bad delay still
                    // leaves the new timeout stored.
                    timeOut = Convert.ToInt32(txtTimeout.Text.Trim());
                    if (txtRestartDelay.Text.Trim() != "")
                    {
                        restartDelay = Convert.ToInt32(txtRestartDelay.Text.Trim());
                    }
                }
                catch
                {
                    // Reached on non-numeric or out-of-range text such as "3000000000", which
                    // exceeds Int32; the dialog stays open.
                    System.Windows.Forms.MessageBox.Show("输入错误！可能超出了允许范围！");
                    txtTimeout.Text = string.Empty;
                    return;
                }
                // Setting DialogResult closes a modal dialog and makes ShowDialog return OK.
                DialogResult = DialogResult.OK;
                return;
            }
            System.Windows.Forms.MessageBox.Show("无效数据");
        }

        private void txtRestartDelay_TextChanged(object sender, EventArgs e)
        {
            string restartDelayText = txtRestartDelay.Text.Trim();
            if (restartDelayText == "")
            {
                return;
            }
            try
            {
                Convert.ToInt32(restartDelayText);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("输入错误！可能超出了允许范围！");
                // Clearing the box raises TextChanged again, which returns early on the empty
                // text.
                txtRestartDelay.Text = string.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
