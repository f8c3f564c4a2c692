/*
 * Lets the user change the timeout limit and restart delay through a modal settings dialog, clears
 * memory on each timer tick, and disposes the form's components.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace CALMEVIK
{
    public partial class TtffForm : Form
    {
        private void OnSettingsClicked(object sender, EventArgs e)
        {
            TTFFSetting settingsDialog = new TTFFSetting();
            settingsDialog.DisplaySettings();
            // The values are copied back only on OK, so cancelling keeps the current ones.
            if (settingsDialog.ShowDialog() == DialogResult.OK)
            {
                TimeoutLimit = settingsDialog.timeOut;
                restartDelay = settingsDialog.restartDelay;
            }
            // A form shown with ShowDialog is not disposed on close, so it is disposed here.
            settingsDialog.Dispose();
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
