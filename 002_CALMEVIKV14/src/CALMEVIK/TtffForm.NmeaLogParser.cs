using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CALMEVIK
{
    public partial class TtffForm : Form
    {
        #region
        private void ParseNmeaLog(String enpodInfo)
        {
            try
            {
                int newGnss = 0;
                int SatelliteID = 0;
                int CNO = 0;
                int ELevAngle = 0;
                int AZMAngle = 0;
                int galaxyCNO = 0;

                String endInfoText = (string)ReplaceText(enpodInfo, GetString(5934), string.Empty);
                String[] endInfo = (string[])RegexSplit(endInfoText, GetString(5940));

                for (int index = 0; index < endInfo.Length; index++)
                {
                    if (!endInfo[index].StartsWith(GetString(5732)) || !Regex.Match(endInfo[index], sentencePattern).Success)
                    {
                        endAnalyInfo = endInfo[index];
                        return;
                    }

                    if (Regex.Match(endInfo[index], rmcPattern).Success)
                    {
                        rmcCount++;
                        PushSignalUpdate();
                        if (rmcCount != 1 && LocationInfo.RMC_Location_Status == "A")
                        {
                            CurrentTime = DateTime.Now;
                            Elapsed = CurrentTime - StartTime;
                            CurrentTtff = RoundUp(Elapsed.TotalSeconds);
                            PushSignalUpdate();
                            return;
                        }
                        PushSignalUpdate();
                        ResetLocationInfo();

                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                        string[] SubStr_Tmp2 = endInfo[index].Split((new Char[] { ',', '*' }));

                        if (SubStr_Tmp2.Length > 12)
                        {
                            if (SubStr_Tmp2[1] != "" || SubStr_Tmp2[1] != string.Empty){
                                LocationInfo.RMC_Location_UTC = SubStr_Tmp2[1];
                            }
                            else{
                                LocationInfo.RMC_Location_UTC = SubStr_Tmp2[1];
                            }
                            if (SubStr_Tmp2[2] == "A" || SubStr_Tmp2[2] == "V"){
                                LocationInfo.RMC_Location_Status = SubStr_Tmp2[2];
                            }
                            else{
                                LocationInfo.RMC_Location_Status = SubStr_Tmp2[2];
                            }
                            if (SubStr_Tmp2[4] == "E" || SubStr_Tmp2[4] == "e"){
                                LocationInfo.RMC_Location_Longitude = SubStr_Tmp2[4];
                            }
                            else{
                                LocationInfo.RMC_Location_Longitude = SubStr_Tmp2[4];
                            }
                            if (SubStr_Tmp2[6] == "N" || SubStr_Tmp2[6] =="n"){
                                LocationInfo.RMC_Location_Latitude = SubStr_Tmp2[6];
                            }
                            else{
                                LocationInfo.RMC_Location_Latitude = SubStr_Tmp2[6];
                            }

                            try{
                                LocationInfo.RMC_Location_Longitude_Numb = SubStr_Tmp2[3];
                            }catch{
                                LocationInfo.RMC_Location_Longitude_Numb = "";
                            }

                            try{
                                LocationInfo.RMC_Location_Latitude_Numb = SubStr_Tmp2[5];
                            }catch{
                                LocationInfo.RMC_Location_Latitude_Numb = "";
                            }

                            try
                            {
                                LocationInfo.RMC_Location_Speed = Math.Round(ParseDouble(SubStr_Tmp2[7]), 2);
                            }
                            catch (Exception)
                            {
                                LocationInfo.RMC_Location_Speed = 0.0;
                            }

                            if (SubStr_Tmp2[9] != "")
                            {
                                string n = SubStr_Tmp2[9];
                                string yy = string.Empty;
                                string mm = string.Empty;
                                string dd = string.Empty;
                                if (n.Length == 6)
                                {
                                    yy = "20" + n.Substring(4, 2);
                                    mm = n.Substring(2, 2);
                                    dd = n.Substring(0, 2);
                                }
                                else if (n.Length == 5)
                                {
                                    yy = "20" + n.Substring(3, 2);
                                    mm = n.Substring(1, 2);
                                    dd = "0" + n.Substring(0, 1);
                                }
                                LocationInfo.RMC_UTC_Date = string.Format(GetString(6060), yy, mm, dd);
                            }
                            else
                            {
                                LocationInfo.RMC_UTC_Date = "";
                            }
                            LocationInfo.RMC_Location_Mode_Indication = SubStr_Tmp2[12];
                        }
                        else{
                            continue;
                        }
                    }
                    else if (endInfo[index].StartsWith("$GAGSV"))
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                        string[] galaxyInfo = endInfo[index].Split(new Char[] { ',', '*' });
                        galaxyCNO = galaxyInfo.Length;
                        if (galaxyCNO > 5)
                        {
                            try
                            {
                                newGnss = Convert.ToInt32(galaxyInfo[3]);
                                visibleSatelliteCounts[0] = newGnss;
                            }
                            catch { continue; }

                            var value = (galaxyCNO - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < value; satelliteIndex++)
                            {
                                try
                                {
                                    SatelliteID = Convert.ToInt32(galaxyInfo[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }

                                try
                                {
                                    CNO = Convert.ToInt32(galaxyInfo[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    CNO = 0;
                                }

                                try
                                {
                                    ELevAngle = Convert.ToInt32(galaxyInfo[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    ELevAngle = 0;
                                }

                                try
                                {
                                    AZMAngle = Convert.ToInt32(galaxyInfo[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    AZMAngle = 0;
                                }
                                int SignalIDNumb = 0;

                                try
                                {
                                    SignalIDNumb = Convert.ToInt32(galaxyInfo[galaxyInfo.Length - 2]);
                                }
                                catch
                                {
                                    continue;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = SatelliteID;
                                satelliteInfo.satelliteSCID = Convert.ToString("E" + SatelliteID);
                                satelliteInfo.satelliteSCID_Galaxy = "Galileo";

                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID)){
                                    if (SignalIDNumb == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (SignalIDNumb == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E5a" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = CNO;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else{
                                    if (SignalIDNumb == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E1" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (SignalIDNumb == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E5a" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = CNO;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else{
                            continue;
                        }
                    }
                    else if (endInfo[index].StartsWith("$BDGSV") || endInfo[index].StartsWith("$BEGSV") || endInfo[index].StartsWith("$BGGSV"))
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                        string[] bdsInfo = endInfo[index].Split(new Char[] { ',', '*' });
                        galaxyCNO = bdsInfo.Length;
                        if (galaxyCNO > 5)
                        {
                            try
                            {
                                newGnss = Convert.ToInt32(bdsInfo[3]);
                                visibleSatelliteCounts[1] = newGnss;
                            }
                            catch { continue; }

                            var value = (galaxyCNO - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < value; satelliteIndex++)
                            {
                                try
                                {
                                    SatelliteID = Convert.ToInt32(bdsInfo[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }
                                try
                                {
                                    CNO = Convert.ToInt32(bdsInfo[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    CNO = 0;
                                }
                                try
                                {
                                    ELevAngle = Convert.ToInt32(bdsInfo[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    ELevAngle = 0;
                                }
                                try
                                {
                                    AZMAngle = Convert.ToInt32(bdsInfo[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    AZMAngle = 0;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCID_Baud = "B1";
                                satelliteInfo.satelliteSCIDNumb = SatelliteID;
                                satelliteInfo.satelliteSCID = Convert.ToString("B" + SatelliteID);
                                satelliteInfo.satelliteSCID_Galaxy = "Compass";
                                satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                satelliteInfo.satelliteSCID_CNO = CNO;
                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                {
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else{
                            continue;
                        }
                    }
                    else if (endInfo[index].StartsWith("$GLGSV") || endInfo[index].StartsWith(GetString(6234)))//Glonass
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                        string[] glosInfo = endInfo[index].Split(new Char[] { ',', '*' });
                        galaxyCNO = glosInfo.Length;
                        if (galaxyCNO > 5)
                        {
                            try
                            {
                                newGnss = Convert.ToInt32(glosInfo[3]);
                                visibleSatelliteCounts[2] = newGnss;
                            }
                            catch { continue; }

                            var value = (galaxyCNO - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < value; satelliteIndex++)
                            {
                                try
                                {
                                    SatelliteID = Convert.ToInt32(glosInfo[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }
                                try
                                {
                                    CNO = Convert.ToInt32(glosInfo[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    CNO = 0;
                                }
                                try
                                {
                                    ELevAngle = Convert.ToInt32(glosInfo[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    ELevAngle = 0;
                                }
                                try
                                {
                                    AZMAngle = Convert.ToInt32(glosInfo[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    AZMAngle = 0;
                                }
                                int SignalIDNumb = 0;
                                try
                                {
                                    SignalIDNumb = Convert.ToInt32(glosInfo[glosInfo.Length - 2]);
                                }
                                catch
                                {
                                    continue;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = SatelliteID;
                                satelliteInfo.satelliteSCID = Convert.ToString("R" + SatelliteID);
                                satelliteInfo.satelliteSCID_Galaxy = "Glonass";
                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                {
                                    if (SignalIDNumb == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "R1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 =  0;
                                    }
                                    else if (SignalIDNumb == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = GetString(6274);
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = CNO;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (SignalIDNumb ==1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "R1" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (SignalIDNumb == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = GetString(6274);
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = CNO;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                    }
                    else if (endInfo[index].StartsWith(GetString(6288)))
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                        string[] jrdInfo = endInfo[index].Split(new Char[] { ',', '*' });
                        galaxyCNO = jrdInfo.Length;
                        if (galaxyCNO > 5)
                        {
                            try
                            {
                                newGnss = Convert.ToInt32(jrdInfo[3]);
                                visibleSatelliteCounts[3] = newGnss;
                            }
                            catch { continue; }

                            var value = (galaxyCNO - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < value; satelliteIndex++)
                            {
                                try
                                {
                                    SatelliteID = Convert.ToInt32(jrdInfo[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }
                                try
                                {
                                    CNO = Convert.ToInt32(jrdInfo[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    CNO = 0;
                                }
                                try
                                {
                                    ELevAngle = Convert.ToInt32(jrdInfo[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    ELevAngle = 0;
                                }
                                try
                                {
                                    AZMAngle = Convert.ToInt32(jrdInfo[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    AZMAngle = 0;
                                }
                                int SignalIDNumb = 0;
                                try
                                {
                                    SignalIDNumb = Convert.ToInt32(jrdInfo[jrdInfo.Length - 2]);
                                }
                                catch
                                {
                                    continue;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = SatelliteID;
                                satelliteInfo.satelliteSCID = Convert.ToString(GetString(6304) + SatelliteID);
                                satelliteInfo.satelliteSCID_Galaxy = GetString(6312);
                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                {
                                    if (SignalIDNumb == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (SignalIDNumb == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                    }
                    else if (endInfo[index].StartsWith("$GQGSV"))//Qzss
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                        string[] galaxyInfo = endInfo[index].Split(new Char[] { ',', '*' });
                        galaxyCNO = galaxyInfo.Length;
                        if (galaxyCNO > 5)
                        {
                            try
                            {
                                newGnss = Convert.ToInt32(galaxyInfo[3]);
                                visibleSatelliteCounts[4] = newGnss;
                            }
                            catch { continue; }

                            var value = (galaxyCNO - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < value; satelliteIndex++)
                            {
                                try
                                {
                                    SatelliteID = Convert.ToInt32(galaxyInfo[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }
                                try
                                {
                                    CNO = Convert.ToInt32(galaxyInfo[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    CNO = 0;
                                }
                                try
                                {
                                    ELevAngle = Convert.ToInt32(galaxyInfo[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    ELevAngle = 0;
                                }
                                try
                                {
                                    AZMAngle = Convert.ToInt32(galaxyInfo[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    AZMAngle = 0;
                                }
                                int SignalIDNumb = 0;
                                try
                                {
                                    SignalIDNumb = Convert.ToInt32(galaxyInfo[galaxyInfo.Length - 2]);
                                }
                                catch
                                {
                                    continue;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = SatelliteID;
                                satelliteInfo.satelliteSCID = Convert.ToString("Q" + SatelliteID);
                                satelliteInfo.satelliteSCID_Galaxy = "Qzss";
                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                {
                                    if (SignalIDNumb == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "Q1" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = CNO;
                                    }
                                    else if (SignalIDNumb == 6)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "Q5" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNOL5;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (SignalIDNumb == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "Q1" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = CNO;
                                    }
                                    else if (SignalIDNumb == 6)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "Q5" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                    }
                    else if (endInfo[index].StartsWith("$GNGSV") || endInfo[index].StartsWith(GetString(6412)))
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                        string[] galaxyInfo = endInfo[index].Split(new Char[] { ',', '*' });
                        galaxyCNO = galaxyInfo.Length;
                        if (galaxyCNO > 5)
                        {
                            try
                            {
                                newGnss = Convert.ToInt32(galaxyInfo[3]);
                                visibleSatelliteCounts[5] = newGnss;
                            }
                            catch { continue; }

                            var value = (galaxyCNO - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < value; satelliteIndex++)
                            {
                                try
                                {
                                    SatelliteID = Convert.ToInt32(galaxyInfo[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }
                                try
                                {
                                    CNO = Convert.ToInt32(galaxyInfo[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    CNO = 0;
                                }
                                try
                                {
                                    ELevAngle = Convert.ToInt32(galaxyInfo[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    ELevAngle = 0;
                                }
                                try
                                {
                                    AZMAngle = Convert.ToInt32(galaxyInfo[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    AZMAngle = 0;
                                }
                                int SignalIDNumb = 0;
                                try
                                {
                                    SignalIDNumb = Convert.ToInt32(galaxyInfo[galaxyInfo.Length - 2]);
                                }
                                catch
                                {
                                    continue;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = SatelliteID;
                                satelliteInfo.satelliteSCID = Convert.ToString(GetString(6428) + SatelliteID);
                                satelliteInfo.satelliteSCID_Galaxy = GetString(6436);
                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                {
                                    if (SignalIDNumb == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (SignalIDNumb == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E5a";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = CNO;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (SignalIDNumb == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (SignalIDNumb == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Baud = "E5a";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = ELevAngle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = AZMAngle;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = CNO;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                    }
                    else if (endInfo[index].Contains("$GNGSA"))
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                        string[] gnssInfoNew = endInfo[index].Split(new Char[] { ',', '*' });

                        if (gnssInfoNew.Length > 14)
                        {
                            try
                            {
                                LocationInfo.GSA_Location_Mode = gnssInfoNew[1];
                                try
                                {
                                    LocationInfo.GSA_Location_Form = Convert.ToInt32(gnssInfoNew[2]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_Form = -1;
                                }
                                int Last_SignalIDNumb = 0;
                                string tmp_NumbWithGnssType = string.Empty;
                                try
                                {
                                    Last_SignalIDNumb = Convert.ToInt32(gnssInfoNew[18]);
                                }
                                catch
                                {
                                    continue;
                                }
                                for (int i = 3; i < 15; i++)
                                {
                                    try
                                    {
                                        SatelliteID = Convert.ToInt32(gnssInfoNew[i]);

                                        switch (Last_SignalIDNumb)
                                        {
                                            case 1:
                                                tmp_NumbWithGnssType = Convert.ToString("E" + SatelliteID);
                                                break;
                                            case 2:
                                                tmp_NumbWithGnssType = Convert.ToString(GetString(6304) + SatelliteID);
                                                break;
                                            case 3:
                                                tmp_NumbWithGnssType = Convert.ToString("Q" + SatelliteID);
                                                break;
                                            case 4:
                                                tmp_NumbWithGnssType = Convert.ToString("R" + SatelliteID);
                                                break;
                                            case 5:
                                                tmp_NumbWithGnssType = Convert.ToString(GetString(6428) + SatelliteID);
                                                break;
                                            case 6:
                                                tmp_NumbWithGnssType = Convert.ToString("B" + SatelliteID);
                                                break;
                                        }
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                    if (!usedSatelliteIds.Contains(tmp_NumbWithGnssType))
                                    {
                                        usedSatelliteIds.Add(tmp_NumbWithGnssType);
                                    }

                                }
                                LocationInfo.Location_UsedSattleliteNumb = usedSatelliteIds.Count;
                                try
                                {
                                    LocationInfo.GSA_Location_PDOP = ParseDouble(gnssInfoNew[15]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_PDOP = 0.0;
                                }
                                try
                                {
                                    LocationInfo.GSA_Location_HDOP = ParseDouble(gnssInfoNew[16]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_HDOP = 0.0;
                                }
                                try
                                {
                                    LocationInfo.GSA_Location_VDOP = ParseDouble(gnssInfoNew[17]);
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
                        else{
                            continue;
                        }
                    }
                    else if (endInfo[index].Contains("$GPGGA"))
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                        string[] SubStr_Tmp2 = endInfo[index].Split((new Char[] { ',', '*' }));

                        if (SubStr_Tmp2.Length > 14)
                        {
                            try{
                                LocationInfo.GGA_Location_UTC = SubStr_Tmp2[1];
                            }catch{
                                LocationInfo.GGA_Location_UTC = string.Empty;
                            }

                            try{
                                LocationInfo.GGA_Location_Longitude = SubStr_Tmp2[3];
                            }catch{
                                LocationInfo.GGA_Location_Longitude = string.Empty;
                            }

                            try{
                                LocationInfo.GGA_Location_Longitude_Numb = SubStr_Tmp2[2];
                            }catch{
                                LocationInfo.GGA_Location_Longitude_Numb = string.Empty;
                            }

                            try{
                                LocationInfo.GGA_Location_Latitude = SubStr_Tmp2[5];
                            }catch{
                                LocationInfo.GGA_Location_Latitude = string.Empty;
                            }

                            try{
                                LocationInfo.GGA_Location_Latitude_Numb = SubStr_Tmp2[4];
                            }catch{
                                LocationInfo.GGA_Location_Latitude_Numb = string.Empty;
                            }

                            try{
                                LocationInfo.GGA_Location_Mode_Indication = SubStr_Tmp2[6];
                            }catch{
                                LocationInfo.GGA_Location_Mode_Indication = string.Empty;
                            }

                            try
                            {
                                LocationInfo.GGA_Location_SV_Number = Convert.ToInt32(SubStr_Tmp2[7]);
                            }
                            catch (Exception)
                            {
                                LocationInfo.GGA_Location_SV_Number = 0;
                            }

                            try
                            {
                                LocationInfo.GGA_Location_HDOP = ParseDouble(SubStr_Tmp2[8]);
                            }
                            catch (Exception)
                            {
                                LocationInfo.GGA_Location_HDOP = 0.0;
                            }

                            try
                            {
                                LocationInfo.GGA_Location_Altitude = ParseDouble(SubStr_Tmp2[9]);
                            }
                            catch (Exception)
                            {
                                LocationInfo.GGA_Location_Altitude = 0.0;
                            }

                            try
                            {
                                LocationInfo.GGA_Location_Level = ParseDouble(SubStr_Tmp2[11]);
                            }
                            catch (Exception)
                            {
                                LocationInfo.GGA_Location_Level = 0.0;
                            }
                        }
                        else{
                            continue;
                        }
                    }
                    else if (endInfo[index].Contains("$GPVTG"))
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                        string[] SubStr_Tmp2 = endInfo[index].Split((new Char[] { ',', '*' }));

                        if (SubStr_Tmp2.Length > 5)
                        {
                            try
                            {
                                LocationInfo.VTG_True_North_Groud_Heading = SubStr_Tmp2[1];
                            }
                            catch
                            {
                                LocationInfo.VTG_True_North_Groud_Heading = "";
                                continue;
                            }
                            try
                            {
                                LocationInfo.VTG_Ground_Rate_Nautical = ParseDouble(SubStr_Tmp2[5]);
                            }
                            catch
                            {
                                LocationInfo.VTG_Ground_Rate_Nautical = -1;
                            }
                            try
                            {
                                LocationInfo.VTG_Ground_Rate_Kilometer = ParseDouble(SubStr_Tmp2[7]);
                            }
                            catch
                            {
                                LocationInfo.VTG_Ground_Rate_Kilometer = -1;
                            }
                            try
                            {
                                LocationInfo.VTG_Location_Mode_Indication = SubStr_Tmp2[9];
                            }
                            catch
                            {
                                LocationInfo.VTG_Location_Mode_Indication = string.Empty;
                            }
                        }
                        else{
                            continue;
                        }
                    }
                    else
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + endInfo[index] + GetString(6014);
                    }
                }
            }
            catch (Exception e)
            {
                WriteLog(Main.errInfoFileName, e.ToString(), 3);//写入error.log文件
                ShowMessage(e.ToString());
            }
        }

        #endregion
    }
}
