using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace CALMEVIK
{
    public partial class TtffForm : Form
    {
        private void OnSettingsClicked(object sender, EventArgs e)
        {
            TTFFSetting config = new TTFFSetting();
            config.GetSetting();
            if (config.ShowDialog() == DialogResult.OK)
            {
                TimeoutLimit = config.timeOut;
                restartDelay = config.restartDelay;
            }
            config.Dispose();
        }

        private void OnClearMemoryTimerTick(object sender, EventArgs e)
        {
            ClearMemory();
        }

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
