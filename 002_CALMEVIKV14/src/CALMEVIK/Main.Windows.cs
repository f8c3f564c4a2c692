/*
 * Handles the main MDI form's clicks that open, reuse and lay out its child windows and start a
 * serial connection. The children sit in a two-by-two grid of childWidth by childHeight cells:
 * port info at top left, signal at top right, track at bottom left and NMEA analysis at bottom
 * right. Each handler keeps one instance per child in a field. It reuses that instance while it is
 * not null and not disposed, and otherwise creates a fresh form parented to this one. Accepting
 * the settings dialog copies its static values into this form, rearranges the grid so the port
 * info window exists, then opens the UART connection through it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CALMEVIK;

namespace CALMEVIK
{
    //主窗体类
    public partial class Main : Form
    {
        private void OnSignalClicked(System.Object sender, System.EventArgs e)
        {
                if (signal != null && !signal.IsDisposed)
                {
                    // Top-right cell: x is childWidth + 1, so with a width of 400 the window
                    // starts at 401 and leaves a one-pixel gap after the port info window.
                    signal.Location = new Point(this.childWidth + 1, 0);
                    signal.Width = this.childWidth;
                    signal.Height = this.childHeight;
                    signal.Show();
                    signal.Activate();
                    // Setting WindowState after Show and Activate restores a minimized or
                    // maximized window to the cell size just set.
                    signal.WindowState = FormWindowState.Normal;
                }
                else
                {
                    // A closed form is disposed and cannot be shown again, so a new one is built
                    // and attached to this MDI parent.
                    signal = new Signal();
                    signal.MdiParent = this;
                    signal.Location = new Point(this.childWidth + 1, 0);
                    signal.Width = this.childWidth;
                    signal.Height = this.childHeight;
                    signal.Show();
                }
        }
       
        private void OnTrackClicked(object sender, System.EventArgs e)
        {
                if (track != null && !track.IsDisposed)
                {
                    // Same pattern as the signal window, but in the bottom-left cell at y =
                    // childHeight + 1.
                    track.Location = new Point(0, this.childHeight + 1);
                    track.Width = this.childWidth;
                    track.Height = this.childHeight;
                    track.Show();
                    track.Activate();
                    track.WindowState = FormWindowState.Normal;
                }
                else
                {
                    track = new Track();
                    track.MdiParent = this;
                    track.Location = new Point(0, this.childHeight + 1);
                    track.Width = this.childWidth;
                    track.Height = this.childHeight;
                    track.Show();
                }
        }
        private void OnArrangeWindowsClicked(System.Object sender, System.EventArgs e)
        {
                // The success flag is ignored here, because errors are already logged and shown
                // inside.
                this.ArrangeChildWindows();
        }
        private void OnPlaceholderClick(System.Object sender, System.EventArgs e)
        {
           
        }
        private void SetNmeaAnalysisStartPosition(System.Object sender, System.EventArgs e)
        {
            // A manual start position makes the form open at its Location value instead of a
            // system-chosen spot.
            nmea_analysis.StartPosition = FormStartPosition.Manual;
        }
        private void OnSettingsWindowClicked(System.Object sender, System.EventArgs e)
        {
            // Keeps one non-modal settings window, and an open one is only brought forward without
            // being resized. A new one gets no MDI parent, so it floats outside the grid, and it
            // is sized to one cell after it is shown.
            if (currentSettings != null && !currentSettings.IsDisposed)
            {
                currentSettings.Activate();
                return;
            }
            currentSettings = new SetInfo();
            currentSettings.Show();
            currentSettings.Width = this.childWidth;
            currentSettings.Height = this.childHeight;
        }
        private void OnSettingsClicked(System.Object sender, System.EventArgs e)
        {
            currentSettings = new SetInfo();
            // Only a Yes result counts as confirmation; any other result leaves the current port
            // settings unchanged.
            if (currentSettings.ShowDialog() != System.Windows.Forms.DialogResult.Yes)
            {
                // cancel connect 
                return;
            }
            // The chosen values are read from static members of SetInfo, not from the dialog
            // instance.
            portname = SetInfo.portname;
            baudrate = SetInfo.baudrate;
            platForm = SetInfo.m_GPSPlatForm;
            this.scriptName = SetInfo.scriptname;
            // The settings window menu item is shown only for the BROADCOM platform.
            if (platForm != MyEnum.GPSPlatform.BROADCOM)
            {
                settingsWindowMenuItem.Visible = false;
            }
            else
            {
                settingsWindowMenuItem.Visible = true;
            }
            // Arranging first creates portInfo if it was missing or closed, so the connection call
            // below has a window to run on.
            this.ArrangeChildWindows();
            portInfo.newuartconnection(portname, baudrate, platForm, scriptName);
        }
        private void OnConnectButtonClicked(System.Object sender, System.EventArgs e)
        {
            this.ConnectSerialPort();
        }
        /// <summary>
        /// Lays out all four children in the grid and creates any that are missing or disposed. It
        /// returns false if any step throws, and windows later in the sequence are then left
        /// untouched.
        /// </summary>
        private bool ArrangeChildWindows()
        {
            try
            {
                if (this.portInfo != null && !this.portInfo.IsDisposed)
                {
                    this.portInfo.Location = new Point(0, 0);
                    this.portInfo.Width = this.childWidth;
                    this.portInfo.Height = this.childHeight;
                    // Here the state is reset before Show, so a minimized window reappears at cell
                    // size.
                    this.portInfo.WindowState = FormWindowState.Normal;
                    this.portInfo.Show();
                }
                else
                {
                    this.portInfo = new PortInfo();
                    this.portInfo.MdiParent = this;
                    this.portInfo.Location = new Point(0, 0);
                    this.portInfo.Width = this.childWidth;
                    this.portInfo.Height = this.childHeight;
                    this.portInfo.Show();
                }

                if (signal != null && !signal.IsDisposed)
                {
                    signal.Location = new Point(this.childWidth + 1, 0);
                    signal.Width = this.childWidth;
                    signal.Height = this.childHeight;
                    signal.WindowState = FormWindowState.Normal;
                    signal.Show();
                }
                else
                {
                    signal = new Signal();
                    signal.MdiParent = this;
                    signal.Location = new Point(this.childWidth + 1, 0);
                    signal.Width = this.childWidth;
                    signal.Height = this.childHeight;
                    signal.Show();
                }

                if (this.track != null && !this.track.IsDisposed)
                {
                    this.track.Location = new Point(0, this.childHeight + 1);
                    this.track.Width = this.childWidth;
                    this.track.Height = this.childHeight;
                    this.track.WindowState = FormWindowState.Normal;
                    this.track.Show();
                }
                else
                {
                    this.track = new Track();
                    this.track.MdiParent = this;
                    this.track.Location = new Point(0, this.childHeight + 1);
                    this.track.Width = this.childWidth;
                    this.track.Height = this.childHeight;
                    this.track.Show();
                }

                if (nmea_analysis != null && !nmea_analysis.IsDisposed)
                {
                    // Bottom-right cell: both coordinates are offset, giving (401, 301) for 400 by
                    // 300 cells.
                    nmea_analysis.Location = new Point(this.childWidth + 1, this.childHeight + 1);
                    nmea_analysis.Width = this.childWidth;
                    nmea_analysis.Height = this.childHeight;
                    nmea_analysis.WindowState = FormWindowState.Normal;
                    nmea_analysis.Show();
                }
                else
                {
                    nmea_analysis = new NMEA_Analysis();
                    nmea_analysis.MdiParent = this;
                    nmea_analysis.Location = new Point(this.childWidth + 1, this.childHeight + 1);
                    nmea_analysis.Width = this.childWidth;
                    nmea_analysis.Height = this.childHeight;
                    nmea_analysis.Show();
                }
            }
            catch (System.Exception e)
            {
                // The full exception text is written to the error log file with level 3 and also
                // shown to the user.
                Functions.WriteLog(Main.errInfoFileName, e.ToString(),3);
                Functions.ShowErrInfo(e.ToString());
                return false;
            }
            return true;
        }
        private void OnDownloadClicked(System.Object sender, System.EventArgs e)
        {
            threadflag = 3;
            // The download form is reused while still open.
            if (download == null || download.IsDisposed)
            {
                download = new Download();
            }
            // Its port name and baud rate are refreshed from this form's fields on every click, so
            // it picks up the latest accepted settings.
            SetDownloadValues(download, portname, baudrate);
            download.MdiParent = this;
            download.Show();
        }
    }
}
