/*
 * Turns parsed NMEA location state into per-fix history and view updates, and toggles the serial
 * connection from a menu item. StoreLocationData is the hub: it rebuilds the satellite lists
 * through CollectSatelliteLists and records the fix under key rmcCount in eight full-history
 * collections. It also keeps eight parallel sampled collections, either by appending or, at some
 * counts, by rebuilding them through CopySampledRecords, and then pushes the lists and samples to
 * the signal, analysis and track views. ResetLocationFields returns locationInfo and the per-fix
 * lists to empty or sentinel values. All history collections share the rmcCount key, so any key
 * found in utcHistory is looked up in every other history.
 */
using System;
using System.Threading;
using System.IO.Ports;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Drawing.Imaging;
using System.Media;
namespace CALMEVIK
{
    public partial class Main:Form
    {
        /// <summary>
        /// Fills three parallel lists (id, CNO, L5 CNO) in the enumeration order of
        /// locationInfo.satelliteSCID. It also records in usedSatelliteIndexes the positions of
        /// satellites whose id appears in usedSatelliteIds. All four lists are cleared first, so an
        /// empty dictionary leaves them empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectSatelliteLists()
        {
            int satelliteIndex = 0;
            this.satelliteIds.Clear();
            this.cnoValues.Clear();
            this.cnoL5Values.Clear();
            this.usedSatelliteIndexes.Clear();
            if (this.locationInfo.satelliteSCID.Count <= 0)
                return;
            foreach (KeyValuePair<string, Sattlelite_Info> satellitePair in this.locationInfo.satelliteSCID)    //列出字典中每個資料的內容
            {
                Sattlelite_Info satellite = satellitePair.Value;
                this.satelliteIds.Add(satellite.satelliteSCID);
                this.cnoValues.Add(satellite.satelliteSCID_CNO);
                this.cnoL5Values.Add(satellite.satelliteSCID_CNOL5);

                for (int j = 0; j < this.usedSatelliteIds.Count; j++)
                {
                    if (satellite.satelliteSCID == this.usedSatelliteIds[j])
                    {
                        // The stored value is a position in the parallel lists, not an id: with
                        // ids enumerated as A, B, C and used ids {C}, index 2 is added. An id
                        // listed twice in usedSatelliteIds adds the same index twice.
                        this.usedSatelliteIndexes.Add(satelliteIndex);
                    }
                }
                satelliteIndex++;
            }
        }
        /// <summary>
        /// Records the current fix under key rmcCount and refreshes the views. Any exception is
        /// written to the error log at level 3 and shown in a message box instead of propagating.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StoreLocationData()
        {
            try
            {
                // A count of zero means no RMC sentence has been counted yet, so nothing is stored
                // or drawn.
                if (this.rmcCount == 0)
                    return;

                CollectSatelliteLists();
                // The in-view count is the dictionary size, while the used count is whatever
                // locationInfo already holds.
                this.locationInfo.Location_ViewSattleliteNumb = this.locationInfo.satelliteSCID.Count();

                this.utcHistory.Add(this.rmcCount, this.locationInfo.RMC_Location_UTC);
                this.altitudeHistory.Add(this.rmcCount, this.locationInfo.GGA_Location_Altitude);
                this.speedHistory.Add(this.rmcCount, this.locationInfo.RMC_Location_Speed);
                this.pdopHistory.Add(this.rmcCount, this.locationInfo.GSA_Location_PDOP);
                this.hdopHistory.Add(this.rmcCount, this.locationInfo.GSA_Location_HDOP);
                this.vdopHistory.Add(this.rmcCount, this.locationInfo.GSA_Location_VDOP);
                this.satellitesInViewHistory.Add(this.rmcCount, (double)this.locationInfo.Location_ViewSattleliteNumb);
                this.satellitesUsedHistory.Add(this.rmcCount, (double)this.locationInfo.Location_UsedSattleliteNumb);

                // Below 1000 fixes every record is appended to the sampled set. From 1000 on, each
                // multiple of 500 rebuilds the set with step rmcCount/500, and other counts keep
                // appending. Trace: at 1000 the step is 2, keeping about 500 of the 1000 records;
                // counts 1001 to 1499 are appended; at 1500 the step is 3, thinning back to about
                // 500.
                if (this.rmcCount < 1000 || this.rmcCount % 500 != 0)
                {
                    this.sampledUtc.Add(this.rmcCount, this.locationInfo.RMC_Location_UTC);
                    this.sampledAltitude.Add(this.rmcCount, this.locationInfo.GGA_Location_Altitude);
                    this.sampledSpeed.Add(this.rmcCount, this.locationInfo.RMC_Location_Speed);
                    this.sampledPdop.Add(this.rmcCount, this.locationInfo.GSA_Location_PDOP);
                    this.sampledHdop.Add(this.rmcCount, this.locationInfo.GSA_Location_HDOP);
                    this.sampledVdop.Add(this.rmcCount, this.locationInfo.GSA_Location_VDOP);
                    this.sampledSatellitesInView.Add(this.rmcCount, (double)this.locationInfo.Location_ViewSattleliteNumb);
                    this.sampledSatellitesUsed.Add(this.rmcCount, (double)this.locationInfo.Location_UsedSattleliteNumb);
                }
                else
                {
                    // On this branch the current record is not appended directly. It appears in
                    // the samples only if its position in utcHistory is a multiple of the step.
                    CopySampledRecords(this.rmcCount / 500);
                }

                SetPortInfoParseLog(this.portInfo, this.portInfoParseLog);
                // The signal view gets the lists built by CollectSatelliteLists, while the track
                // view gets the sampled collections rather than the full history.
                signal.setValue(this.satelliteIds, this.cnoValues, this.cnoL5Values, this.usedSatelliteIndexes);
                Thread.Sleep(10);
                SetNmeaAnalysisValue(nmea_analysis, this.nmeaAnalysisLog, this.locationInfo);
                Thread.Sleep(10);
                this.track.setValue(this.sampledUtc, this.sampledAltitude, this.sampledSpeed,
                                this.sampledPdop,
                                this.sampledHdop,
                                this.sampledVdop,
                                this.sampledSatellitesInView, this.sampledSatellitesUsed);
            }
            catch (Exception ex)
            {
                WriteLog(errInfoFileName, ex.ToString(), 3);
                ShowMessageBox(ex.ToString());
            }
        
        }
        /// <summary>
        /// Clears all eight sampled collections and refills them with every sampleStep-th entry of
        /// utcHistory. Entries are counted by enumeration position, not by key, and the other seven
        /// values are read from the matching history under the same key. Because StoreLocationData
        /// calls this only with rmcCount/500 where rmcCount is at least 1000, the step is at least
        /// 2, so the modulo never divides by zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopySampledRecords(int sampleStep)
        {
            int count = 0;

            this.sampledUtc.Clear();
            this.sampledAltitude.Clear();
            this.sampledSpeed.Clear();
            this.sampledPdop.Clear();
            this.sampledHdop.Clear();
            this.sampledVdop.Clear();
            this.sampledSatellitesInView.Clear();
            this.sampledSatellitesUsed.Clear();

            foreach (KeyValuePair<int, string> kvp in this.utcHistory)
            {
                if (count % sampleStep == 0)
                {
                    this.sampledUtc.Add(kvp.Key, kvp.Value);
                    // Each history must hold the key taken from utcHistory, which
                    // StoreLocationData arranges by adding all eight under the same rmcCount.
                    this.sampledAltitude.Add(kvp.Key, this.altitudeHistory[kvp.Key]);
                    this.sampledSpeed.Add(kvp.Key, this.speedHistory[kvp.Key]);
                    this.sampledPdop.Add(kvp.Key, this.pdopHistory[kvp.Key]);
                    this.sampledHdop.Add(kvp.Key, this.hdopHistory[kvp.Key]);
                    this.sampledVdop.Add(kvp.Key, this.vdopHistory[kvp.Key]);
                    this.sampledSatellitesInView.Add(kvp.Key, this.satellitesInViewHistory[kvp.Key]);
                    this.sampledSatellitesUsed.Add(kvp.Key, this.satellitesUsedHistory[kvp.Key]);
                }
                count++;
            }
        }
        /// <summary>
        /// Clears the per-fix satellite lists, the two log strings and every locationInfo field. It
        /// uses -1 for altitude, level, GSA form and VTG rates, and 0 for DOP values and satellite
        /// counts. The history, sampled and usedSatelliteIndexes collections are left as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetLocationFields()
        {
            this.satelliteIds.Clear();
            this.cnoValues.Clear();
            this.cnoL5Values.Clear();
            this.nmeaAnalysisLog = string.Empty;
            this.portInfoParseLog = string.Empty;
            this.usedSatelliteIds.Clear();
            this.locationInfo.RMC_Location_Form = 0;
            this.locationInfo.RMC_Location_Latitude = string.Empty;
            this.locationInfo.RMC_Location_Latitude_Numb = string.Empty;
            this.locationInfo.RMC_Location_Longitude = string.Empty;
            this.locationInfo.RMC_Location_Longitude_Numb = string.Empty;
            this.locationInfo.RMC_Location_Mode = string.Empty;
            this.locationInfo.RMC_Location_Mode_Indication = string.Empty;
            this.locationInfo.RMC_Location_Status = string.Empty;
            this.locationInfo.RMC_Location_UTC = string.Empty;
            this.locationInfo.RMC_UTC_Date = string.Empty;
            this.locationInfo.GGA_Differential_Time = string.Empty;
            this.locationInfo.GGA_Location_Altitude = -1;
            this.locationInfo.GGA_Location_HDOP = 0;
            this.locationInfo.GGA_Location_Latitude = string.Empty;
            this.locationInfo.GGA_Location_Latitude_Numb = string.Empty;
            this.locationInfo.GGA_Location_Level = -1;
            this.locationInfo.GGA_Location_Longitude = string.Empty;
            this.locationInfo.GGA_Location_Longitude_Numb = string.Empty;
            this.locationInfo.GGA_Location_Mode_Indication = string.Empty;
            this.locationInfo.GGA_Location_SV_Number = 0;
            this.locationInfo.GGA_Location_UTC = string.Empty;
            this.locationInfo.GSA_Location_Form = -1;
            this.locationInfo.GSA_Location_HDOP = 0;
            this.locationInfo.GSA_Location_Mode = string.Empty;
            this.locationInfo.GSA_Location_PDOP = 0;
            this.locationInfo.GSA_Location_VDOP = 0;
            this.locationInfo.VTG_Ground_Rate_Kilometer = -1;
            this.locationInfo.VTG_Ground_Rate_Nautical = -1;
            this.locationInfo.VTG_Location_Mode_Indication = string.Empty;
            this.locationInfo.VTG_Magnetic_North_Groud_Heading = string.Empty;
            this.locationInfo.VTG_True_North_Groud_Heading = string.Empty;
            this.locationInfo.Location_UsedSattleliteNumb = 0;
            this.locationInfo.Location_ViewSattleliteNumb = 0;
            this.locationInfo.satelliteSCID.Clear();
        }
        /// <summary>
        /// Toggles the connection based on the menu item's text. When the text equals string 10544,
        /// the settings are applied and the port is opened. Otherwise the port is closed and the
        /// text is set back to string 10544.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConnectMenuItemClicked(object sender, EventArgs e)
        {
            try
            {
                if (StringEquals(GetToolStripItemText(this.connectMenuItem), GetString(10544)))
                {
                    // The settings dialog is shown only while no script name is stored; closing it
                    // with anything but Yes cancels the connect.
                    if (this.scriptName == string.Empty)
                    {
                        ShowFormDialog(this.currentSettings);
                        if (GetFormDialogResult(this.currentSettings) != DialogResult.Yes)
                            return;
                    }

                    portname = (string)GetSetInfoPortName(this.currentSettings);
                    baudrate = GetSetInfoBaudRate(this.currentSettings);
                    platForm = GetSetInfoPlatform(this.currentSettings);
                    // Once scriptName is set here, later connects skip the dialog and reuse the
                    // values held in currentSettings.
                    this.scriptName = (string)GetSetInfoScriptName(this.currentSettings);

                    // The settings window menu item is visible only for the BROADCOM platform.
                    if (platForm == MyEnum.GPSPlatform.BROADCOM)
                        SetToolStripItemVisible(this.settingsWindowMenuItem, true);
                    else
                        SetToolStripItemVisible(this.settingsWindowMenuItem, false);

                    ArrangeChildWindows();
                    SetPortInfoConnection(this.portInfo, portname, baudrate, platForm, this.scriptName);
                    ConnectSerialPort();
                }
                else
                {
                    // With no port object there is nothing to close, so only the menu text is
                    // restored.
                    if (myserialport == null)
                    {
                        SetToolStripItemText(this.connectMenuItem, GetString(10544));
                        return;
                    }

                    // threadflag and myserialport are reset only when the port was open; a port
                    // object that is not open stays assigned.
                    if (myserialport.Port_IsOpen)
                    {
                        CloseSerialPort(myserialport);
                        threadflag = 0;
                        myserialport = null;
                    }

                    SetToolStripItemText(this.connectMenuItem, GetString(10544));
                    is_location = false;
                }
            }
            catch (Exception ex)
            {
                // A failure in either direction is logged and shown, and the menu is put back into
                // its string 10544 state with threadflag 0 and is_location false.
                WriteLog(errInfoFileName, ex.ToString(), 3);
                ShowMessageBox(ex.ToString());
                SetToolStripItemText(this.connectMenuItem, GetString(10544));
                threadflag = 0;
                is_location = false;
            }
        }

    }
}
