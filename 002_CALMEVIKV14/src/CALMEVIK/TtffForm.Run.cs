/*
 * Copies per-satellite readings from LocationInfo into parallel lists, pushes them to signal
 * displays and an NMEA analysis view, and clears parsed location state between runs. Helpers run
 * UI changes (statistics, buttons, option controls) on the form's thread through Invoke and
 * discard any exception it raises. Log file paths for a run come from the current directory, the
 * port name and a timestamp, once the log folder exists. Stop and form-closing handlers signal the
 * worker through Main.threadflag; closing also waits briefly and aborts NMEA_Thread if it is still
 * running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace CALMEVIK
{
    public partial class TtffForm:Form
    {
        /// <summary>
        /// Rebuilds satelliteIds, cnoValues and cnoL5Values in the enumeration order of
        /// LocationInfo.satelliteSCID, so the three lists line up by position. usedSatelliteIndexes
        /// holds positions, not IDs: with entries enumerating as IDs 5, 12, 20 and usedSatelliteIds
        /// [20, 5], it becomes [0, 2]. A repeated ID in usedSatelliteIds adds the same position
        /// twice.
        /// </summary>
        private void CollectSatelliteData()
        {
            satelliteIds.Clear();
            cnoValues.Clear();
            cnoL5Values.Clear();
            usedSatelliteIndexes.Clear();
            // The lists are cleared before this check, so an empty dictionary leaves them empty
            // rather than holding the previous values.
            if (LocationInfo.satelliteSCID.Count <= 0)
            {
                return;
            }
            int i;
            int index = 0;
            foreach (var item in LocationInfo.satelliteSCID)
            {
                satelliteIds.Add(item.Value.satelliteSCID);
                cnoValues.Add(item.Value.satelliteSCID_CNO);
                cnoL5Values.Add(item.Value.satelliteSCID_CNOL5);
                for (i = 0; i < usedSatelliteIds.Count; i++)
                {
                    if (item.Value.satelliteSCID == usedSatelliteIds[i])
                    {
                        usedSatelliteIndexes.Add(index);
                    }
                }
                index++;
            }
        }
        /// <summary>
        /// Does nothing until rmcCount is nonzero. The visible count is the sum of the first six
        /// entries of visibleSatelliteCounts, so that array needs at least six elements.
        /// </summary>
        private void UpdateSatelliteView()
        {
            if (rmcCount == 0)
            {
                return;
            }
            CollectSatelliteData();
            LocationInfo.Location_ViewSattleliteNumb = visibleSatelliteCounts[0];
            LocationInfo.Location_ViewSattleliteNumb += visibleSatelliteCounts[1];
            LocationInfo.Location_ViewSattleliteNumb += visibleSatelliteCounts[2];
            LocationInfo.Location_ViewSattleliteNumb += visibleSatelliteCounts[3];
            LocationInfo.Location_ViewSattleliteNumb += visibleSatelliteCounts[4];
            LocationInfo.Location_ViewSattleliteNumb += visibleSatelliteCounts[5];
            Thread.Sleep(5);
            // Uses the form's own signal and passes no L5 values, unlike the two Main.signal
            // updates below.
            signal.setValue(satelliteIds, cnoValues, usedSatelliteIndexes);
            Thread.Sleep(5);
            SetAnalysisValue(nmeaAnalysis, sentenceLog, LocationInfo);
        }
        /// <summary>
        /// Numeric fields go back to 0, or to -1 for altitude, level, both ground speeds and
        /// GSA_Location_Form. Text fields become empty and all collections are cleared, sentenceLog
        /// included.
        /// </summary>
        private void ResetLocationInfo()
        {
            LocationInfo.Location_UsedSattleliteNumb = 0;
            usedSatelliteIds.Clear();
            LocationInfo.RMC_Location_Mode = string.Empty;
            LocationInfo.VTG_Magnetic_North_Groud_Heading = string.Empty;
            LocationInfo.RMC_Location_Longitude = string.Empty;
            LocationInfo.GGA_Location_HDOP = 0.0;
            LocationInfo.VTG_Ground_Rate_Nautical = -1.0;
            LocationInfo.GGA_Differential_Time = string.Empty;
            LocationInfo.GSA_Location_Mode = string.Empty;
            LocationInfo.RMC_Location_Latitude_Numb = string.Empty;
            satelliteIds.Clear();
            LocationInfo.RMC_Location_UTC = string.Empty;
            LocationInfo.GGA_Location_Altitude = -1.0;
            sentenceLog = string.Empty;
            LocationInfo.VTG_Ground_Rate_Kilometer = -1.0;
            LocationInfo.satelliteSCID.Clear();
            LocationInfo.RMC_Location_Latitude = string.Empty;
            LocationInfo.GGA_Location_Latitude = string.Empty;
            LocationInfo.GGA_Location_Latitude_Numb = string.Empty;
            LocationInfo.GSA_Location_PDOP = 0.0;
            LocationInfo.RMC_Location_Form = 0;
            LocationInfo.Location_ViewSattleliteNumb = 0;
            LocationInfo.VTG_True_North_Groud_Heading = string.Empty;
            LocationInfo.GGA_Location_Longitude_Numb = string.Empty;
            LocationInfo.GSA_Location_Form = -1;
            LocationInfo.RMC_Location_Longitude_Numb = string.Empty;
            LocationInfo.RMC_Location_Mode_Indication = string.Empty;
            LocationInfo.GSA_Location_HDOP = 0.0;
            LocationInfo.GGA_Location_UTC = string.Empty;
            LocationInfo.GGA_Location_Longitude = string.Empty;
            LocationInfo.GGA_Location_SV_Number = 0;
            LocationInfo.GGA_Location_Mode_Indication = string.Empty;
            LocationInfo.RMC_Location_Status = string.Empty;
            LocationInfo.VTG_Location_Mode_Indication = string.Empty;
            cnoValues.Clear();
            cnoL5Values.Clear();
            LocationInfo.GSA_Location_VDOP = 0.0;
            LocationInfo.GGA_Location_Level = -1.0;
        }
        /// <summary>
        /// Invoke blocks until UpdateElapsedTime has run on the UI thread. No fresh collection
        /// happens here, so the lists are sent as last collected.
        /// </summary>
        private void PushSignalUpdate()
        {
            base.Invoke(new MethodInvoker(UpdateElapsedTime));
            Thread.Sleep(2);
            Main.signal.setValue(satelliteIds, cnoValues, cnoL5Values, usedSatelliteIndexes);
            SetAnalysisValue(Main.nmea_analysis, sentenceLog, LocationInfo);
        }
        /// <summary>
        /// Sets the visible count to the number of dictionary entries instead of summing
        /// visibleSatelliteCounts, then sends the lists, L5 values included, to Main.signal.
        /// </summary>
        private void RefreshSatelliteCount()
        {
            CollectSatelliteData();
            LocationInfo.Location_ViewSattleliteNumb = LocationInfo.satelliteSCID.Count<KeyValuePair<string, Sattlelite_Info>>();
            Thread.Sleep(2);
            Main.signal.setValue(satelliteIds, cnoValues, cnoL5Values, usedSatelliteIndexes);
            SetAnalysisValue(Main.nmea_analysis, sentenceLog, LocationInfo);
        }

        /// <summary>
        /// Invoke waits for UpdateStatistics to finish on the UI thread; any exception from either
        /// is discarded.
        /// </summary>
        private void UpdateUiSafely()
        {
            try
            {
                Invoke(new MethodInvoker(UpdateStatistics), null);
            }
            catch { }
        }
        /// <summary>
        /// The button and flag are captured in a ButtonEnableState so its parameterless Apply can
        /// run through MethodInvoker on the UI thread.
        /// </summary>
        private void SetButtonEnabled(Button btn, bool enabled)
        {
            ButtonEnableState state = new ButtonEnableState();
            state.btn = btn;
            state.enabled = enabled;
            try
            {
                base.Invoke(new MethodInvoker(state.Apply), null);
            }
            catch { }
        }
        /// <summary>
        /// Same pattern as SetButtonEnabled, with the form itself passed as owner so Apply can
        /// reach its option controls.
        /// </summary>
        private void SetOptionsEnabled(bool enabled)
        {
            OptionsEnabledState state = new OptionsEnabledState();
            state.enabled = enabled;
            state.owner = this;
            try
            {
                base.Invoke(new MethodInvoker(state.Apply), new object[0]);
            }
            catch { }
        }
        /// <summary>
        /// TTFFRunFileName is cleared first and stays empty on failure. If creating the folder
        /// throws, the error is written to Main.errInfoFileName at level 3, shown to the user, and
        /// false is returned.
        /// </summary>
        private bool EnsureLogDirectory()
        {
            logDirectory = string.Empty;
            TTFFRunFileName = string.Empty;
            this.logDirectory = GetCurrentDirectory() + GetString(6448);
            try
            {
                if (!Directory.Exists(this.logDirectory))
                {
                    new DirectoryInfo(this.logDirectory).Create();
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                ShowMessage(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Both names share the directory, prefix, port name, separator and timestamp and differ
        /// only in their last suffix. If the directory cannot be made, TTFFRunFileName stays empty
        /// and resultFileName keeps its earlier value.
        /// </summary>
        private void BuildLogFileName()
        {
            string timenow;

            if (!EnsureLogDirectory())
            {
                return;
            }
            Thread.Sleep(10);
            timenow = DateTime.Now.ToString(GetString(1046));
            TTFFRunFileName = this.logDirectory + GetString(6472) + Main.portname + GetString(5376) + timenow + GetString(6478);
            this.resultFileName = this.logDirectory + GetString(6472) + Main.portname + GetString(5376) + timenow + GetString(6500);
        }
        private void OnStopClicked(object sender, EventArgs e)
        {
            // Setting threadflag to 1 is the stop signal. The start button and options are
            // re-enabled right away, without waiting for the worker to end.
            Main.threadflag = 1;
            SetButtonEnabled(startButton, true);
            SetOptionsEnabled(true);
        }
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // When Main.isExit is set, closing leaves the flag and the thread untouched.
            if (Main.isExit)
            {
                return;
            }
            // Only a running state of 2 is turned into the stop signal; other values are left as
            // they are.
            if (Main.threadflag == 2)
            {
                Main.threadflag = 1;
            }
            if (NMEA_Thread == null)
            {
                return;
            }
            // Gives the worker 500 ms to see the flag before it is aborted.
            Thread.Sleep(500);
            if (NMEA_Thread.ThreadState != ThreadState.Aborted && NMEA_Thread.ThreadState != ThreadState.Stopped)
            {
                NMEA_Thread.Abort();
            }
        }
        /// <summary>
        /// Clicking the run-count text box unchecks all five preset radio buttons, leaving none of
        /// the presets selected.
        /// </summary>
        private void OnRunCountTextBoxClicked(object sender, EventArgs e)
        {
            radioRuns10.Checked = false;
            this.radioRuns20.Checked = false;
            this.radioRuns50.Checked = false;
            this.radioRuns100.Checked = false;
            this.radioRuns1000.Checked = false;
        }

    }
}
