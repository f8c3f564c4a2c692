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
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectSatelliteLists()
        {
            int i = 0;
            this.StatusMessages.Clear();
            this.ErrorCodes.Clear();
            this.elevationList.Clear();
            this.SignalCodes.Clear();
            if (this.locationInfo.satelliteSCID.Count <= 0)
                return;
            foreach (KeyValuePair<string, Sattlelite_Info> SCID_pair in this.locationInfo.satelliteSCID)    //列出字典中每個資料的內容
            {
                Sattlelite_Info math = SCID_pair.Value;
                this.StatusMessages.Add(math.satelliteSCID);
                this.ErrorCodes.Add(math.satelliteSCID_CNO);
                this.elevationList.Add(math.satelliteSCID_CNOL5);

                for (int j = 0; j < this.usedSatelliteIds.Count; j++)
                {
                    if (math.satelliteSCID == this.usedSatelliteIds[j])
                    {
                        this.SignalCodes.Add(i);
                    }
                }
                i++;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StoreLocationData()
        {
            try
            {
                if (this.ErrorCount == 0)
                    return;

                CollectSatelliteLists();
                this.locationInfo.Location_ViewSattleliteNumb = this.locationInfo.satelliteSCID.Count();

                this.SentenceTypes.Add(this.ErrorCount, this.locationInfo.RMC_Location_UTC);
                this.snrByPrn.Add(this.ErrorCount, this.locationInfo.GGA_Location_Altitude);
                this.elevationByPrn.Add(this.ErrorCount, this.locationInfo.RMC_Location_Speed);
                this.azimuthByPrn.Add(this.ErrorCount, this.locationInfo.GSA_Location_PDOP);
                this.dopplerByPrn.Add(this.ErrorCount, this.locationInfo.GSA_Location_HDOP);
                this.pseudorangeByPrn.Add(this.ErrorCount, this.locationInfo.GSA_Location_VDOP);
                this.carrierPhaseByPrn.Add(this.ErrorCount, (double)this.locationInfo.Location_ViewSattleliteNumb);
                this.AltitudeTable.Add(this.ErrorCount, (double)this.locationInfo.Location_UsedSattleliteNumb);

                if (this.ErrorCount < 1000 || this.ErrorCount % 500 != 0)
                {
                    this.SentenceNames.Add(this.ErrorCount, this.locationInfo.RMC_Location_UTC);
                    this.SpeedTable.Add(this.ErrorCount, this.locationInfo.GGA_Location_Altitude);
                    this.HeadingTable.Add(this.ErrorCount, this.locationInfo.RMC_Location_Speed);
                    this.RangeTable.Add(this.ErrorCount, this.locationInfo.GSA_Location_PDOP);
                    this.CarrierTable.Add(this.ErrorCount, this.locationInfo.GSA_Location_HDOP);
                    this.PhaseTable.Add(this.ErrorCount, this.locationInfo.GSA_Location_VDOP);
                    this.PseudorangeTable.Add(this.ErrorCount, (double)this.locationInfo.Location_ViewSattleliteNumb);
                    this.DelayTable.Add(this.ErrorCount, (double)this.locationInfo.Location_UsedSattleliteNumb);
                }
                else
                {
                    CopySampledRecords(this.ErrorCount / 500);
                }

                SetPortInfoValue(this.portInfo, this.analysisBuffer);
                signal.setValue(this.StatusMessages, this.ErrorCodes, this.elevationList, this.SignalCodes);
                Thread.Sleep(10);
                SetNmeaAnalysisValue(nmea_analysis, this.nmeaBuffer, this.locationInfo);
                Thread.Sleep(10);
                this.track.setValue(this.SentenceNames, this.SpeedTable, this.HeadingTable,
                                this.RangeTable,
                                this.CarrierTable,
                                this.PhaseTable,
                                this.PseudorangeTable, this.DelayTable);
            }
            catch (Exception ei)
            {
                RunDeviceCommand(errInfoFileName, ei.ToString(), 3);
                ShowMessageBox(ei.ToString());
            }
        
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopySampledRecords(int i)
        {
            int count = 0;

            this.SentenceNames.Clear();
            this.SpeedTable.Clear();
            this.HeadingTable.Clear();
            this.RangeTable.Clear();
            this.CarrierTable.Clear();
            this.PhaseTable.Clear();
            this.PseudorangeTable.Clear();
            this.DelayTable.Clear();

            foreach (KeyValuePair<int, string> kvp in this.SentenceTypes)
            {
                if (count % i == 0)
                {
                    this.SentenceNames.Add(kvp.Key, kvp.Value);
                    this.SpeedTable.Add(kvp.Key, this.snrByPrn[kvp.Key]);
                    this.HeadingTable.Add(kvp.Key, this.elevationByPrn[kvp.Key]);
                    this.RangeTable.Add(kvp.Key, this.azimuthByPrn[kvp.Key]);
                    this.CarrierTable.Add(kvp.Key, this.dopplerByPrn[kvp.Key]);
                    this.PhaseTable.Add(kvp.Key, this.pseudorangeByPrn[kvp.Key]);
                    this.PseudorangeTable.Add(kvp.Key, this.carrierPhaseByPrn[kvp.Key]);
                    this.DelayTable.Add(kvp.Key, this.AltitudeTable[kvp.Key]);
                }
                count++;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetLocationFields()
        {
            this.StatusMessages.Clear();
            this.ErrorCodes.Clear();
            this.elevationList.Clear();
            this.nmeaBuffer = string.Empty;
            this.analysisBuffer = string.Empty;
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
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConnectReceiver(object sender, EventArgs e)
        {
            try
            {
                if (StringEquals(GetToolStripItemText(this.connectMenuItem), GetString(10544)))
                {
                    if (this.DataPath == string.Empty)
                    {
                        ShowFormDialog(this.currentSettings);
                        if (GetFormDialogResult(this.currentSettings) != DialogResult.Yes)
                            return;
                    }

                    portname = (string)GetSetInfoPortName(this.currentSettings);
                    baudrate = GetSetInfoBaudRate(this.currentSettings);
                    platForm = GetSetInfoPlatform(this.currentSettings);
                    this.DataPath = (string)GetSetInfoDataPath(this.currentSettings);

                    if (platForm == MyEnum.GPSPlatform.BROADCOM)
                        SetToolStripItemVisible(this.settingsWindowMenuItem, true);
                    else
                        SetToolStripItemVisible(this.settingsWindowMenuItem, false);

                    ArrangeChildWindows();
                    SetPortInfoValues(this.portInfo, portname, baudrate, platForm, this.DataPath);
                    ToggleSerialPort();
                }
                else
                {
                    if (myserialport == null)
                    {
                        SetToolStripItemText(this.connectMenuItem, GetString(10544));
                        return;
                    }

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
                RunDeviceCommand(errInfoFileName, ex.ToString(), 3);
                ShowMessageBox(ex.ToString());
                SetToolStripItemText(this.connectMenuItem, GetString(10544));
                threadflag = 0;
                is_location = false;
            }
        }

    }
}
