/*
 * Opens a serial port, resets the recorded history and sampled dictionaries, and starts a
 * background thread that keeps draining text gathered by the port object and hands it to sentence
 * parsing. It also fills test signal data and sizes the child windows. ConnectSerialPort sets
 * is_location and threadflag before it starts dele_Location, whose loop ends once is_location is
 * false and idles while threadflag isn't 1 or myserialport is null. The port's content_data is
 * shared between threads under its syncObject, and endAnalyInfo carries leftover text into the
 * next pass.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.Media;
namespace CALMEVIK
{
    public partial class Main : Form
    {  
        #region 方法
        /// <summary>
        /// Appends thirteen fixed pairs to satelliteIds and cnoValues, kept in step by index, then
        /// passes both lists with usedSatelliteIndexes to the signal display; the lists are not
        /// cleared first, so each click adds thirteen more entries.
        /// </summary>
        private void OnSignalTestClicked(object sender, EventArgs e)
        {
            satelliteIds.Add(GetString(11188));
            cnoValues.Add(23);
            satelliteIds.Add(GetString(11202));
            cnoValues.Add(26);
            satelliteIds.Add(GetString(11212));
            cnoValues.Add(36);
            satelliteIds.Add(GetString(11222));
            cnoValues.Add(28);
            satelliteIds.Add(GetString(11236));
            cnoValues.Add(12);
            satelliteIds.Add(GetString(11250));
            cnoValues.Add(28);
            satelliteIds.Add(GetString(11258));
            cnoValues.Add(46);
            satelliteIds.Add(GetString(11212));
            cnoValues.Add(36);
            satelliteIds.Add(GetString(11268));
            cnoValues.Add(58);
            satelliteIds.Add(GetString(11282));
            cnoValues.Add(10);
            satelliteIds.Add(GetString(11296));
            cnoValues.Add(23);
            satelliteIds.Add(GetString(11304));
            cnoValues.Add(26);
            satelliteIds.Add(GetString(11316));
            cnoValues.Add(36);
            signal.setValue(satelliteIds, cnoValues, usedSatelliteIndexes);
        }

        private void ResizeChildWindows(object sender, EventArgs e)
        {
            try
            {
                // Each child gets half the MDI parent's size less a margin, so a 1000 by 700
                // parent gives 488 by 301; any exception is swallowed so resizing cannot interrupt
                // the form.
                this.childWidth = GetControlWidth(GetFormMdiParent(this.portInfo)) / 2 - 12;
                this.childHeight = GetControlHeight(GetFormMdiParent(this.portInfo)) / 2 - 49;
                this.ArrangeChildWindows();
            }
            catch
            {
            }
        }

        private void ConnectSerialPort()
        {
            try
            {
                // An existing port object is reused; a new one is built with 8 data bits and
                // writes to the run-log box.
                if (myserialport == null)
                {
                    //open
                    myserialport = new MySerialPort(portname, baudrate, 8, NMEA_Analysis.richRunlog);
                }
                bool portOpen = myserialport.Port_IsOpen;
                if (!portOpen)
                {
                    portOpen = OpenSerialPort(myserialport);
                }
                // If the port cannot be opened, the object is dropped so the next attempt builds a
                // fresh one, and is_location stays false so no reading loop starts.
                if (!portOpen)
                {
                    myserialport = null;
                    SetToolStripItemText(this.connectMenuItem, GetString(10544));
                    is_location = false;
                    return;
                }
                SetToolStripItemText(this.connectMenuItem, GetString(11164));
                // Clearing every history and sampled series before the thread starts makes a
                // reconnect begin fresh charts and a new output file name.
                this.rmcCount = 0;
                ClearIntStringDictionary(utcHistory);
                ClearIntDoubleDictionary(altitudeHistory);
                ClearIntDoubleDictionary(speedHistory);
                ClearIntDoubleDictionary(pdopHistory);
                ClearIntDoubleDictionary(hdopHistory);
                ClearIntDoubleDictionary(vdopHistory);
                ClearIntDoubleDictionary(satellitesInViewHistory);
                ClearIntDoubleDictionary(satellitesUsedHistory);
                ClearIntStringDictionary(sampledUtc);
                ClearIntDoubleDictionary(sampledAltitude);
                ClearIntDoubleDictionary(sampledSpeed);
                ClearIntDoubleDictionary(sampledPdop);
                ClearIntDoubleDictionary(sampledHdop);
                ClearIntDoubleDictionary(sampledVdop);
                ClearIntDoubleDictionary(sampledSatellitesInView);
                ClearIntDoubleDictionary(sampledSatellitesUsed);
                BuildOutputFileName();
                this.satellitesInViewBySystem = new int[6];
                // Both flags must be set before StartThread, since the loop checks them at once
                // and would otherwise exit or idle.
                is_location = true;
                threadflag = 1;
                LocationThread = new Thread(new ThreadStart(dele_Location));
                SetThreadIsBackground(LocationThread, true);
                SetThreadName(LocationThread, GetString(11326));
                StartThread(LocationThread);
            }
            catch (Exception ex)
            {
                // Failure is handled like a failed open: logged, shown, port dropped and
                // is_location cleared.
                WriteLog(errInfoFileName, ex.ToString(), 3);
                ShowMessageBox(ex.ToString());
                myserialport = null;
                SetToolStripItemText(this.connectMenuItem, GetString(10544));
                is_location = false;
                return;
            }
        }

        public void dele_Location()
        {
            try
            {
                this.locationInfo = new Location_Info();
                this.locationInfo.satelliteSCID = new Dictionary<string, Sattlelite_Info>();
                while (is_location)
                {
                    // Any threadflag other than 1 pauses reading, polling once a second.
                    if (threadflag != 1)
                    {
                        SleepThread(1000);
                        continue;
                    }
                    SleepThread(100);
                    if (myserialport == null)
                    {
                        continue;
                    }
                    if (!IsStringNotEqual(myserialport.content_data, string.Empty))
                    {
                        continue;
                    }
                    // Under the port's lock the buffered text is logged, appended to leftover
                    // endAnalyInfo and emptied, so text arriving during parsing waits for the next
                    // pass.
                    lock (myserialport.syncObject)
                    {
                        WriteLog(LogFileName, myserialport.content_data, 4);
                        NMEA_Info = (string)ConcatStrings(endAnalyInfo, myserialport.content_data);
                        myserialport.content_data = string.Empty;
                    }
                    endAnalyInfo = string.Empty;
                    string nmeaText = NMEA_Info;
                    // If the marker is present, only text from its first occurrence to the end is
                    // parsed and NMEA_Info is cleared; with the marker at index 5 of a
                    // 40-character string, 35 characters are kept.
                    if (StringContains(NMEA_Info, GetString(5732)))
                    {
                        nmeaText = (string)GetSubstring(NMEA_Info, GetStringIndexOf(NMEA_Info, GetString(5732)), GetStringLength(NMEA_Info) - GetStringIndexOf(NMEA_Info, GetString(5732)));
                        NMEA_Info = string.Empty;
                    }
                    ParseNmeaSentence(nmeaText);
                }
            }
            catch (Exception e)
            {
                // Any exception ends the loop and the thread; it is logged and shown.
                WriteLog(errInfoFileName, e.ToString(), 3);
                ShowMessageBox(GetExceptionMessage(e));
            }
        }
        #endregion      
    }
}
