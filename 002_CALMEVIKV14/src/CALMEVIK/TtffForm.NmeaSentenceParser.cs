using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace CALMEVIK
{
    public partial class TtffForm : Form
    {
        // Received the information is distributed
        private void ParseNmeaSentence(String infoStr)
        {
            try
            {
                string[] infoStrArr = infoStr.Replace(GetString(5934), string.Empty).Split('\n');
                int rmcVisibleSatNum = 0;
                int satelliteId = 0;
                int cno = 0;
                int elevation = 0;
                int azimuth = 0;
                int avgNum = 0;
                int signalId = 0;
                foreach (string singleInfo in infoStrArr)
                {
                    if (!singleInfo.StartsWith("$") || !Regex.Match(singleInfo, sentencePattern).Success)
                    {
                        endAnalyInfo = singleInfo;
                        return;
                    }
                    if (Regex.Match(singleInfo, rmcPattern).Success)
                    {
                        rmcCount++;
                        RefreshSatelliteCount();
                        ResetLocationInfo();
                        //display position information
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                 + "：" + singleInfo + "\r\n";
                        String[] gpsRMCInfo = singleInfo.Split(new Char[] { ',', '*' });
                        if (gpsRMCInfo.Length > 12)
                        {
                            //UTC
                            if (gpsRMCInfo[1] != ""
                                || gpsRMCInfo[1] != string.Empty)
                            {
                                LocationInfo.RMC_Location_UTC = gpsRMCInfo[1];
                            }
                            else
                            {
                                LocationInfo.RMC_Location_UTC = gpsRMCInfo[1];
                            }
                            //A effect
                            if (gpsRMCInfo[2] == "A"
                                || gpsRMCInfo[2] == "a")
                            {
                                LocationInfo.RMC_Location_Status = gpsRMCInfo[2];
                            }
                            else
                            {
                                LocationInfo.RMC_Location_Status = gpsRMCInfo[2];
                            }
                            //west longitude/, east longitude/E
                            if (gpsRMCInfo[4] == "W"
                                || gpsRMCInfo[4] == "w")
                            {
                                LocationInfo.RMC_Location_Longitude = gpsRMCInfo[4];
                            }
                            else
                            {
                                LocationInfo.RMC_Location_Longitude = gpsRMCInfo[4];
                            }
                            //south latitude/S,north latitude/N
                            if (gpsRMCInfo[6] == "S"
                                || gpsRMCInfo[6] == "s")
                            {
                                LocationInfo.RMC_Location_Latitude = gpsRMCInfo[6];
                            }
                            else
                            {
                                LocationInfo.RMC_Location_Latitude = gpsRMCInfo[6];
                            }

                            try
                            {
                                LocationInfo.RMC_Location_Longitude_Numb = gpsRMCInfo[3];
                            }
                            catch
                            {
                                LocationInfo.RMC_Location_Longitude_Numb = "";

                            }

                            try
                            {
                                LocationInfo.RMC_Location_Latitude_Numb = gpsRMCInfo[5];
                            }
                            catch
                            {
                                LocationInfo.RMC_Location_Latitude_Numb = "";

                            }
                            //speed
                            try
                            {
                                LocationInfo.RMC_Location_Speed = Math.Round(Convert.ToDouble(gpsRMCInfo[7]), 2);
                            }
                            catch
                            {
                                LocationInfo.RMC_Location_Speed = 0.0;
                            }

                            //das into UTC time date
                            if (gpsRMCInfo[9] != "")
                            {
                                String temStr = gpsRMCInfo[9];
                                String year = string.Empty;
                                string month = string.Empty;
                                string day = string.Empty;
                                switch ((temStr).Length)
                                {
                                    case 6:
                                        {
                                            year = "20" + ((temStr).Substring(4, 2));
                                            month = (temStr).Substring(2, 2);
                                            day = (temStr).Substring(0, 2);
                                            break;
                                        }
                                    case 5:
                                        {
                                            year = "20" + ((temStr).Substring(3, 2));
                                            month = (temStr).Substring(1, 2);
                                            day = "0" + (temStr).Substring(0, 1);
                                            break;
                                        }
                                }
                                LocationInfo.RMC_UTC_Date = string.Format(GetString(6060), year, month, day);
                            }
                            else
                            {
                                LocationInfo.RMC_UTC_Date = "";
                            }
                            //positioning pattern
                            LocationInfo.RMC_Location_Mode_Indication = gpsRMCInfo[12];
                        }
                        else
                        {
                            continue;
                        }

                    }
                    else if (singleInfo.StartsWith(GetString(6086)))
                    {
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "：" + singleInfo + "\r\n";
                        //display satelite ofrmation
                        String[] gpsGsvInfo = singleInfo.Split(new Char[] { ',', '*' });
                        int GSVInfoLen = gpsGsvInfo.Length;
                        if (GSVInfoLen > 5)
                        {
                            try
                            {
                                rmcVisibleSatNum = ToInt(gpsGsvInfo[3]);
                                visibleSatelliteCounts[0] = rmcVisibleSatNum;
                            }
                            catch
                            {
                                continue;
                            }
                            int satelliteNum = (GSVInfoLen - 5) / 4;
                            for (int i = 0; i < satelliteNum; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(gpsGsvInfo[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(gpsGsvInfo[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(gpsGsvInfo[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(gpsGsvInfo[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                signalId = 0;
                                try
                                {
                                    signalId = ToInt(gpsGsvInfo[(gpsGsvInfo.Length - 2)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = "GPS-" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "GPS";

                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L1C/A";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L2C";

                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;

                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L1C/A";

                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L2C";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (singleInfo.StartsWith(GetString(6140))
                        || singleInfo.StartsWith(GetString(6156))
                        || singleInfo.StartsWith(GetString(6172)))
                    {
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + singleInfo + "\r\n";
                        //display satelite ofrmation
                        String[] gpsGsvInfo = singleInfo.Split(new Char[] { ',', '*' });
                        int GSVInfoLen = gpsGsvInfo.Length;
                        if (GSVInfoLen > 5)
                        {
                            //stelite number
                            try
                            {
                                rmcVisibleSatNum = ToInt(gpsGsvInfo[3]);
                                visibleSatelliteCounts[1] = rmcVisibleSatNum;
                            }
                            catch
                            {
                                continue;
                            }
                            int satelliteNum = (GSVInfoLen - 5) / 4;
                            for (int i = 0; i < satelliteNum; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(gpsGsvInfo[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(gpsGsvInfo[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(gpsGsvInfo[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(gpsGsvInfo[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCID_Baud = GetString(6188);
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = "BD-" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "BD";
                                satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                satelliteInfo.satelliteSCID_CNO = cno;

                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (singleInfo.StartsWith(GetString(6218))
                        || singleInfo.StartsWith(GetString(6234)))
                    {
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + singleInfo + "\r\n";
                        //display satelite ofrmation
                        String[] gpsGsvInfo = singleInfo.Split(new Char[] { ',', '*' });
                        int GSVInfoLen = gpsGsvInfo.Length;
                        if (GSVInfoLen > 5)
                        {
                            //stelite number
                            try
                            {
                                rmcVisibleSatNum = ToInt(gpsGsvInfo[3]);
                                visibleSatelliteCounts[2] = rmcVisibleSatNum;
                            }
                            catch
                            {
                                continue;
                            }
                            int satelliteNum = (GSVInfoLen - 5) / 4;
                            for (int i = 0; i < satelliteNum; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(gpsGsvInfo[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(gpsGsvInfo[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(gpsGsvInfo[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(gpsGsvInfo[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                signalId = 0;
                                try
                                {
                                    signalId = ToInt(gpsGsvInfo[(gpsGsvInfo.Length - 2)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = GetString(6250) + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = GetString(6256);
                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = GetString(6266);
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = GetString(6274);
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = GetString(6266);
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = GetString(6274);
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (singleInfo.StartsWith(GetString(6288)))
                    {
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + singleInfo + "\r\n";
                        //satelite number
                        String[] gpsGsvInfo = singleInfo.Split(new Char[] { ',', '*' });
                        int GSVInfoLen = gpsGsvInfo.Length;
                        if (GSVInfoLen > 5)
                        {
                            //satellite number 
                            try
                            {
                                rmcVisibleSatNum = ToInt(gpsGsvInfo[3]);
                                visibleSatelliteCounts[3] = rmcVisibleSatNum;
                            }
                            catch
                            {
                                continue;
                            }
                            int satelliteNum = (GSVInfoLen - 5) / 4;
                            for (int i = 0; i < satelliteNum; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(gpsGsvInfo[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(gpsGsvInfo[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(gpsGsvInfo[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(gpsGsvInfo[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                signalId = 0;
                                try
                                {
                                    signalId = ToInt(gpsGsvInfo[(gpsGsvInfo.Length - 2)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = GetString(6304) + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = GetString(6312);
                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L1C/A";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L1C/A";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (singleInfo.StartsWith(GetString(6330)))
                    {
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + singleInfo + "\r\n";
                        //satelite number
                        String[] gpsGsvInfo = singleInfo.Split(new Char[] { ',', '*' });
                        int GSVInfoLen = gpsGsvInfo.Length;
                        if (GSVInfoLen > 5)
                        {
                            //satelite number 
                            try
                            {
                                rmcVisibleSatNum = ToInt(gpsGsvInfo[3]);
                                visibleSatelliteCounts[4] = rmcVisibleSatNum;
                            }
                            catch
                            {
                                continue;
                            }
                            int satelliteNum = (GSVInfoLen - 5) / 4;
                            for (int i = 0; i < satelliteNum; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(gpsGsvInfo[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(gpsGsvInfo[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(gpsGsvInfo[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(gpsGsvInfo[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                signalId = 0;
                                try
                                {
                                    signalId = ToInt(gpsGsvInfo[(gpsGsvInfo.Length - 2)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = "GA-" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "GA";
                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L6";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    else if (signalId == 6)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNOL5;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L6";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    else if (signalId == 6)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (singleInfo.StartsWith(GetString(6396))
                        || singleInfo.StartsWith(GetString(6412)))
                    {
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + singleInfo + "\r\n";
                        //satellite number
                        String[] gpsGsvInfo = singleInfo.Split(new Char[] { ',', '*' });
                        int GSVInfoLen = gpsGsvInfo.Length;
                        if (GSVInfoLen > 5)
                        {
                            //satellite number 
                            try
                            {
                                rmcVisibleSatNum = ToInt(gpsGsvInfo[3]);
                                visibleSatelliteCounts[5] = rmcVisibleSatNum;
                            }
                            catch
                            {
                                continue;
                            }
                            int satelliteNum = (GSVInfoLen - 5) / 4;
                            for (int i = 0; i < satelliteNum; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(gpsGsvInfo[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(gpsGsvInfo[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(gpsGsvInfo[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(gpsGsvInfo[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                signalId = 0;
                                try
                                {
                                    signalId = ToInt(gpsGsvInfo[(gpsGsvInfo.Length - 2)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = "QZ-" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "QZ";

                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L1C/A";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L2C";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L1C/A";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "L2C";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (singleInfo.Contains(GetString(228)))
                    {
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + singleInfo + "\r\n";

                        String[] gsaTempInfo = singleInfo.Split(new Char[] { ',', '*' });
                        if (gsaTempInfo.Length > 14)
                        {
                            try
                            {
                                LocationInfo.GSA_Location_Mode = gsaTempInfo[1];
                                try
                                {
                                    LocationInfo.GSA_Location_Form = ToInt(gsaTempInfo[2]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_Form = -1;
                                }
                                string temStr = string.Empty;
                                try
                                {
                                    avgNum = ToInt(gsaTempInfo[18]);
                                }
                                catch (Exception)
                                {
                                    continue;
                                }

                                for (int i = 3; i < 15; i++)
                                {
                                    try
                                    {
                                        satelliteId = ToInt(gsaTempInfo[i]);
                                        switch (avgNum)
                                        {
                                            case 1:
                                                temStr = "GPS-" + satelliteId;
                                                break;

                                            case 2:
                                                temStr = GetString(6304) + satelliteId;
                                                break;

                                            case 3:
                                                temStr = "GA-" + satelliteId;
                                                break;

                                            case 4:
                                                temStr = GetString(6250) + satelliteId;
                                                break;

                                            case 5:
                                                temStr = "QZ-" + satelliteId;
                                                break;

                                            case 6:
                                                temStr = "BD-" + satelliteId;
                                                break;
                                        }
                                        if (!usedSatelliteIds.Contains(temStr))
                                        {
                                            usedSatelliteIds.Add(temStr);
                                        }
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                }
                                LocationInfo.Location_UsedSattleliteNumb = usedSatelliteIds.Count;

                                try
                                {
                                    LocationInfo.GSA_Location_PDOP = Convert.ToDouble(gsaTempInfo[15]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_PDOP = 0.0;
                                }
                                try
                                {
                                    LocationInfo.GSA_Location_HDOP = Convert.ToDouble(gsaTempInfo[16]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_HDOP = 0.0;
                                }
                                try
                                {
                                    LocationInfo.GSA_Location_VDOP = Convert.ToDouble(gsaTempInfo[17]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_VDOP = 0.0;
                                }
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (singleInfo.Contains(GetString(146)))
                    {
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + singleInfo + "\r\n";
                        String[] gpsGgaInfo = singleInfo.Split(new Char[] { ',', '*' });
                        if (gpsGgaInfo.Length > 14)
                        {
                            //UTC
                            try
                            {
                                LocationInfo.GGA_Location_UTC = gpsGgaInfo[1];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_UTC = string.Empty;
                            }

                            //west longitude
                            try
                            {
                                LocationInfo.GGA_Location_Longitude = gpsGgaInfo[3];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Longitude = string.Empty;
                            }
                            try
                            {
                                LocationInfo.GGA_Location_Longitude_Numb = gpsGgaInfo[2];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Longitude_Numb = string.Empty;
                            }
                            //south latitude/S,north latitude/N
                            try
                            {
                                LocationInfo.GGA_Location_Latitude = gpsGgaInfo[5];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Latitude = string.Empty;
                            }
                            try
                            {
                                LocationInfo.GGA_Location_Latitude_Numb = gpsGgaInfo[4];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Latitude_Numb = string.Empty;
                            }
                            //positioning pattern
                            try
                            {
                                LocationInfo.GGA_Location_Mode_Indication = gpsGgaInfo[6];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Mode_Indication = string.Empty;
                            }
                            //used the number of satellites
                            try
                            {
                                LocationInfo.GGA_Location_SV_Number = ToInt(gpsGgaInfo[7]);
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_SV_Number = 0;
                            }
                            //horizontal accuracy
                            try
                            {
                                LocationInfo.GGA_Location_HDOP = Convert.ToDouble(gpsGgaInfo[8]);
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_HDOP = 0.0;
                            }
                            //height above sea level
                            try
                            {
                                LocationInfo.GGA_Location_Altitude = Convert.ToDouble(gpsGgaInfo[9]);
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Altitude = 0.0;
                            }
                            //the elevation on ground in relation to sea level

                            try
                            {
                                LocationInfo.GGA_Location_Level = Convert.ToDouble(gpsGgaInfo[11]);
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Level = 0.0;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (singleInfo.Contains(GetString(352)))
                    {
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + singleInfo + "\r\n";
                        String[] gpsVtgInfo = singleInfo.Split(new Char[] { ',', '*' });
                        int len = gpsVtgInfo.Length;
                        if (len > 5)
                        {
                            try
                            {
                                LocationInfo.VTG_True_North_Groud_Heading = gpsVtgInfo[1];
                            }
                            catch
                            {
                                LocationInfo.VTG_True_North_Groud_Heading = "";
                                continue;
                            }
                            //kn
                            try
                            {
                                LocationInfo.VTG_Ground_Rate_Nautical = Convert.ToDouble(gpsVtgInfo[5]);
                            }
                            catch
                            {
                                LocationInfo.VTG_Ground_Rate_Nautical = -1.0;
                            }
                            //kilometre hourl
                            try
                            {
                                LocationInfo.VTG_Ground_Rate_Kilometer = Convert.ToDouble(gpsVtgInfo[7]);
                            }
                            catch
                            {
                                LocationInfo.VTG_Ground_Rate_Kilometer = -1.0;
                            }
                            try
                            {
                                LocationInfo.VTG_Location_Mode_Indication = gpsVtgInfo[9];
                            }
                            catch
                            {
                                LocationInfo.VTG_Location_Mode_Indication = string.Empty;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + singleInfo + "\r\n";
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                ShowMessage(ex.ToString());
            }
        }
    }
}
