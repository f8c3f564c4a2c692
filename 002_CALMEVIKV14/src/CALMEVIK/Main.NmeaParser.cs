using System;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace CALMEVIK
{
    public partial class Main : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseNmeaSentence(string e)
        {
            try
            {
                string text = e.Replace(GetString(5934), string.Empty);
                string[] array = Regex.Split(text, GetString(5940));
                int num = 0;
                int num2 = 0;
                int num3 = 0;
                int num4 = 0;
                int num5 = 0;
                string[] array2 = array;
                foreach (string text2 in array2)
                {
                    if (!text2.StartsWith("$") || !Regex.Match(text2, sentencePattern).Success)
                    {
                        endAnalyInfo = text2;
                        return;
                    }
                    if (Regex.Match(text2, rmcPattern).Success)
                    {
                        Thread.Sleep(10);
                        StoreLocationData();
                        ResetLocationFields();
                        nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                        portInfoParseLog += text2 + ":Parse---";
                        string[] array3 = text2.Split(',', '*');
                        if (array3.Length > 12)
                        {
                            rmcCount++;
                            if (array3[1] != "" || array3[1] != string.Empty)
                            {
                                locationInfo.RMC_Location_UTC = array3[1];
                            }
                            if (array3[2] == GetString(5426) || array3[2] == GetString(6022))
                            {
                                locationInfo.RMC_Location_Status = array3[2];
                            }
                            if (array3[4] == GetString(6028) || array3[4] == GetString(6034))
                            {
                                locationInfo.RMC_Location_Longitude = array3[4];
                            }
                            if (array3[6] == GetString(6040) || array3[6] == GetString(6046))
                            {
                                locationInfo.RMC_Location_Latitude = array3[6];
                            }
                            try
                            {
                                locationInfo.RMC_Location_Longitude_Numb = array3[3];
                            }
                            catch (Exception)
                            {
                                locationInfo.RMC_Location_Longitude_Numb = "";
                            }
                            try
                            {
                                locationInfo.RMC_Location_Latitude_Numb = array3[5];
                            }
                            catch (Exception)
                            {
                                locationInfo.RMC_Location_Latitude_Numb = "";
                            }
                            try
                            {
                                locationInfo.RMC_Location_Speed = Math.Round(Convert.ToDouble(array3[7]), 2);
                            }
                            catch (Exception)
                            {
                                locationInfo.RMC_Location_Speed = 0.0;
                            }
                            if (array3[9] != "")
                            {
                                string text3 = array3[9];
                                string text4 = string.Empty;
                                string text5 = string.Empty;
                                string text6 = string.Empty;
                                if (text3.Length == 6)
                                {
                                    text4 = GetString(6052) + text3.Substring(4, 2);
                                    text5 = text3.Substring(2, 2);
                                    text6 = text3.Substring(0, 2);
                                }
                                else
                                {
                                    if (text3.Length == 5)
                                    {
                                        text4 = GetString(6052) + text3.Substring(3, 2);
                                        text5 = text3.Substring(1, 2);
                                        text6 = GetString(3538) + text3.Substring(0, 1);
                                    }
                                }
                                locationInfo.RMC_UTC_Date = string.Format(GetString(6060), text4, text5, text6);
                            }
                            else
                            {
                                locationInfo.RMC_UTC_Date = "";
                            }
                            locationInfo.RMC_Location_Mode_Indication = array3[12];
                        }
                    }
                    else
                    {
                        if (text2.StartsWith(GetString(6086)))
                        {
                            nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                            portInfoParseLog += text2 + ":Parse---";
                            string[] array3 = text2.Split(',', '*');
                            int num7 = array3.Length;
                            if (num7 > 5)
                            {
                                try
                                {
                                    num = Convert.ToInt32(array3[3]);
                                    satellitesInViewBySystem[0] = num;
                                }
                                catch (Exception)
                                {
                                    num = 0;
                                    continue;
                                }
                                int num8 = (num7 - 5) / 4;
                                for (int k = 0; k < num8; k++)
                                {
                                    try
                                    {
                                        num2 = Convert.ToInt32(array3[4 + k * 4]);
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                    try
                                    {
                                        num3 = Convert.ToInt32(array3[7 + k * 4]);
                                    }
                                    catch (Exception)
                                    {
                                        num3 = 0;
                                    }
                                    try
                                    {
                                        num4 = Convert.ToInt32(array3[5 + k * 4]);
                                    }
                                    catch (Exception)
                                    {
                                        num4 = 0;
                                    }
                                    try
                                    {
                                        num5 = Convert.ToInt32(array3[6 + k * 4]);
                                    }
                                    catch (Exception)
                                    {
                                        num5 = 0;
                                    }
                                    int num9 = 0;
                                    try
                                    {
                                        num9 = Convert.ToInt32(array3[array3.Length - 2]);
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                    satelliteInfo = new Sattlelite_Info();
                                    satelliteInfo.satelliteSCIDNumb = num2;
                                    satelliteInfo.satelliteSCID = GetString(6102) + num2;
                                    satelliteInfo.satelliteSCID_Galaxy = GetString(6108);
                                    if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                    {
                                        if (num9 == 1)
                                        {
                                            satelliteInfo.satelliteSCID_Baud = GetString(6118);
                                            satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                            satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                            satelliteInfo.satelliteSCID_CNO = num3;
                                            satelliteInfo.satelliteSCID_CNOL5 = 0;
                                        }
                                        else
                                        {
                                            if (num9 == 8)
                                            {
                                                satelliteInfo.satelliteSCID_Baud = GetString(6126);
                                                satelliteInfo.satelliteSCID_Elevation_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                                satelliteInfo.satelliteSCID_Azimuth_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                                satelliteInfo.satelliteSCID_CNO = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                                satelliteInfo.satelliteSCID_CNOL5 = num3;
                                            }
                                        }
                                        locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                    }
                                    else
                                    {
                                        if (num9 == 1)
                                        {
                                            satelliteInfo.satelliteSCID_Baud = GetString(6118);
                                            satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                            satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                            satelliteInfo.satelliteSCID_CNO = num3;
                                            satelliteInfo.satelliteSCID_CNOL5 = 0;
                                        }
                                        else
                                        {
                                            if (num9 == 8)
                                            {
                                                satelliteInfo.satelliteSCID_Baud = GetString(6126);
                                                satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                satelliteInfo.satelliteSCID_CNO = 0;
                                                satelliteInfo.satelliteSCID_CNOL5 = num3;
                                            }
                                        }
                                        locationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (text2.StartsWith(GetString(6140)) || text2.StartsWith(GetString(6156)) || text2.StartsWith(GetString(6172)))
                            {
                                nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                                portInfoParseLog += text2 + ":Parse---";
                                string[] array3 = text2.Split(',', '*');
                                int num7 = array3.Length;
                                if (num7 > 5)
                                {
                                    try
                                    {
                                        num = Convert.ToInt32(array3[3]);
                                        satellitesInViewBySystem[1] = num;
                                    }
                                    catch (Exception)
                                    {
                                        num = 0;
                                        continue;
                                    }
                                    int num8 = (num7 - 5) / 4;
                                    for (int k = 0; k < num8; k++)
                                    {
                                        try
                                        {
                                            num2 = Convert.ToInt32(array3[4 + k * 4]);
                                        }
                                        catch (Exception)
                                        {
                                            continue;
                                        }
                                        try
                                        {
                                            num3 = Convert.ToInt32(array3[7 + k * 4]);
                                        }
                                        catch (Exception)
                                        {
                                            num3 = 0;
                                        }
                                        try
                                        {
                                            num4 = Convert.ToInt32(array3[5 + k * 4]);
                                        }
                                        catch (Exception)
                                        {
                                            num4 = 0;
                                        }
                                        try
                                        {
                                            num5 = Convert.ToInt32(array3[6 + k * 4]);
                                        }
                                        catch (Exception)
                                        {
                                            num5 = 0;
                                        }
                                        satelliteInfo = new Sattlelite_Info();
                                        satelliteInfo.satelliteSCID_Baud = "Data service";
                                        satelliteInfo.satelliteSCIDNumb = num2;
                                        satelliteInfo.satelliteSCID = GetString(6196) + num2;
                                        satelliteInfo.satelliteSCID_Galaxy = GetString(6204);
                                        satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = num3;
                                        if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                        {
                                            locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                        }
                                        else
                                        {
                                            locationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (text2.StartsWith(GetString(6218)) || text2.StartsWith(GetString(6234)))
                                {
                                    nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                                    portInfoParseLog += text2 + ":Parse---";
                                    string[] array3 = text2.Split(',', '*');
                                    int num7 = array3.Length;
                                    if (num7 > 5)
                                    {
                                        try
                                        {
                                            num = Convert.ToInt32(array3[3]);
                                            satellitesInViewBySystem[2] = num;
                                        }
                                        catch (Exception)
                                        {
                                            num = 0;
                                            continue;
                                        }
                                        int num8 = (num7 - 5) / 4;
                                        for (int k = 0; k < num8; k++)
                                        {
                                            try
                                            {
                                                num2 = Convert.ToInt32(array3[4 + k * 4]);
                                            }
                                            catch (Exception)
                                            {
                                                continue;
                                            }
                                            try
                                            {
                                                num3 = Convert.ToInt32(array3[7 + k * 4]);
                                            }
                                            catch (Exception)
                                            {
                                                num3 = 0;
                                            }
                                            try
                                            {
                                                num4 = Convert.ToInt32(array3[5 + k * 4]);
                                            }
                                            catch (Exception)
                                            {
                                                num4 = 0;
                                            }
                                            try
                                            {
                                                num5 = Convert.ToInt32(array3[6 + k * 4]);
                                            }
                                            catch (Exception)
                                            {
                                                num5 = 0;
                                            }
                                            int num9 = 0;
                                            try
                                            {
                                                num9 = Convert.ToInt32(array3[array3.Length - 2]);
                                            }
                                            catch (Exception)
                                            {
                                                continue;
                                            }
                                            satelliteInfo = new Sattlelite_Info();
                                            satelliteInfo.satelliteSCIDNumb = num2;
                                            satelliteInfo.satelliteSCID = GetString(6250) + num2;
                                            satelliteInfo.satelliteSCID_Galaxy = GetString(6256);
                                            if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                            {
                                                if (num9 == 1)
                                                {
                                                    satelliteInfo.satelliteSCID_Baud = GetString(6266);
                                                    satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                    satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                    satelliteInfo.satelliteSCID_CNO = num3;
                                                    satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                }
                                                else
                                                {
                                                    if (num9 == 8)
                                                    {
                                                        satelliteInfo.satelliteSCID_Baud = GetString(6274);
                                                        satelliteInfo.satelliteSCID_Elevation_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                                        satelliteInfo.satelliteSCID_Azimuth_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                                        satelliteInfo.satelliteSCID_CNO = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                                        satelliteInfo.satelliteSCID_CNOL5 = num3;
                                                    }
                                                }
                                                locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                            }
                                            else
                                            {
                                                if (num9 == 1)
                                                {
                                                    satelliteInfo.satelliteSCID_Baud = GetString(6266);
                                                    satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                    satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                    satelliteInfo.satelliteSCID_CNO = num3;
                                                    satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                }
                                                else
                                                {
                                                    if (num9 == 8)
                                                    {
                                                        satelliteInfo.satelliteSCID_Baud = GetString(6274);
                                                        satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                        satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                        satelliteInfo.satelliteSCID_CNO = 0;
                                                        satelliteInfo.satelliteSCID_CNOL5 = num3;
                                                    }
                                                }
                                                locationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (text2.StartsWith(GetString(6288)))
                                    {
                                        nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                                        portInfoParseLog += text2 + ":Parse---";
                                        string[] array3 = text2.Split(',', '*');
                                        int num7 = array3.Length;
                                        if (num7 > 5)
                                        {
                                            try
                                            {
                                                num = Convert.ToInt32(array3[3]);
                                                satellitesInViewBySystem[3] = num;
                                            }
                                            catch (Exception)
                                            {
                                                num = 0;
                                                continue;
                                            }
                                            int num8 = (num7 - 5) / 4;
                                            for (int k = 0; k < num8; k++)
                                            {
                                                try
                                                {
                                                    num2 = Convert.ToInt32(array3[4 + k * 4]);
                                                }
                                                catch (Exception)
                                                {
                                                    continue;
                                                }
                                                try
                                                {
                                                    num3 = Convert.ToInt32(array3[7 + k * 4]);
                                                }
                                                catch (Exception)
                                                {
                                                    num3 = 0;
                                                }
                                                try
                                                {
                                                    num4 = Convert.ToInt32(array3[5 + k * 4]);
                                                }
                                                catch (Exception)
                                                {
                                                    num4 = 0;
                                                }
                                                try
                                                {
                                                    num5 = Convert.ToInt32(array3[6 + k * 4]);
                                                }
                                                catch (Exception)
                                                {
                                                    num5 = 0;
                                                }
                                                int num9 = 0;
                                                try
                                                {
                                                    num9 = Convert.ToInt32(array3[array3.Length - 2]);
                                                }
                                                catch (Exception)
                                                {
                                                    continue;
                                                }
                                                satelliteInfo = new Sattlelite_Info();
                                                satelliteInfo.satelliteSCIDNumb = num2;
                                                satelliteInfo.satelliteSCID = GetString(6304) + num2;
                                                satelliteInfo.satelliteSCID_Galaxy = GetString(6312);
                                                if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                                {
                                                    if (num9 == 1)
                                                    {
                                                        satelliteInfo.satelliteSCID_Baud = GetString(6118);
                                                        satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                        satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                        satelliteInfo.satelliteSCID_CNO = num3;
                                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                    }
                                                    locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                                }
                                                else
                                                {
                                                    if (num9 == 1)
                                                    {
                                                        satelliteInfo.satelliteSCID_Baud = GetString(6118);
                                                        satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                        satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                        satelliteInfo.satelliteSCID_CNO = num3;
                                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                    }
                                                    locationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (text2.StartsWith(GetString(6330)))
                                        {
                                            nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                                            portInfoParseLog += text2 + ":Parse---";
                                            string[] array3 = text2.Split(',', '*');
                                            int num7 = array3.Length;
                                            if (num7 > 5)
                                            {
                                                try
                                                {
                                                    num = Convert.ToInt32(array3[3]);
                                                    satellitesInViewBySystem[4] = num;
                                                }
                                                catch (Exception)
                                                {
                                                    num = 0;
                                                    continue;
                                                }
                                                int num8 = (num7 - 5) / 4;
                                                for (int k = 0; k < num8; k++)
                                                {
                                                    try
                                                    {
                                                        num2 = Convert.ToInt32(array3[4 + k * 4]);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        continue;
                                                    }
                                                    try
                                                    {
                                                        num3 = Convert.ToInt32(array3[7 + k * 4]);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        num3 = 0;
                                                    }
                                                    try
                                                    {
                                                        num4 = Convert.ToInt32(array3[5 + k * 4]);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        num4 = 0;
                                                    }
                                                    try
                                                    {
                                                        num5 = Convert.ToInt32(array3[6 + k * 4]);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        num5 = 0;
                                                    }
                                                    int num9 = 0;
                                                    try
                                                    {
                                                        num9 = Convert.ToInt32(array3[array3.Length - 2]);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        continue;
                                                    }
                                                    satelliteInfo = new Sattlelite_Info();
                                                    satelliteInfo.satelliteSCIDNumb = num2;
                                                    satelliteInfo.satelliteSCID = GetString(6346) + num2;
                                                    satelliteInfo.satelliteSCID_Galaxy = GetString(6354);
                                                    if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                                    {
                                                        if (num9 == 1)
                                                        {
                                                            satelliteInfo.satelliteSCID_Baud = GetString(6372);
                                                            satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                            satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                            satelliteInfo.satelliteSCID_CNO = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                                            satelliteInfo.satelliteSCID_CNOL5 = num3;
                                                        }
                                                        else
                                                        {
                                                            if (num9 == 6)
                                                            {
                                                                satelliteInfo.satelliteSCID_Baud = GetString(6388);
                                                                satelliteInfo.satelliteSCID_Elevation_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                                                satelliteInfo.satelliteSCID_Azimuth_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                                                satelliteInfo.satelliteSCID_CNO = num3;
                                                                satelliteInfo.satelliteSCID_CNOL5 = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNOL5;
                                                            }
                                                        }
                                                        locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                                    }
                                                    else
                                                    {
                                                        if (num9 == 1)
                                                        {
                                                            satelliteInfo.satelliteSCID_Baud = GetString(6372);
                                                            satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                            satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                            satelliteInfo.satelliteSCID_CNO = 0;
                                                            satelliteInfo.satelliteSCID_CNOL5 = num3;
                                                        }
                                                        else
                                                        {
                                                            if (num9 == 6)
                                                            {
                                                                satelliteInfo.satelliteSCID_Baud = GetString(6388);
                                                                satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                                satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                                satelliteInfo.satelliteSCID_CNO = num3;
                                                                satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                            }
                                                        }
                                                        locationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (text2.StartsWith(GetString(6396)) || text2.StartsWith(GetString(6412)))
                                            {
                                                nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                                                portInfoParseLog += text2 + ":Parse---";
                                                string[] array3 = text2.Split(',', '*');
                                                int num7 = array3.Length;
                                                if (num7 > 5)
                                                {
                                                    try
                                                    {
                                                        num = Convert.ToInt32(array3[3]);
                                                        satellitesInViewBySystem[5] = num;
                                                    }
                                                    catch (Exception)
                                                    {
                                                        num = 0;
                                                        continue;
                                                    }
                                                    int num8 = (num7 - 5) / 4;
                                                    for (int k = 0; k < num8; k++)
                                                    {
                                                        try
                                                        {
                                                            num2 = Convert.ToInt32(array3[4 + k * 4]);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            continue;
                                                        }
                                                        try
                                                        {
                                                            num3 = Convert.ToInt32(array3[7 + k * 4]);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            num3 = 0;
                                                        }
                                                        try
                                                        {
                                                            num4 = Convert.ToInt32(array3[5 + k * 4]);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            num4 = 0;
                                                        }
                                                        try
                                                        {
                                                            num5 = Convert.ToInt32(array3[6 + k * 4]);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            num5 = 0;
                                                        }
                                                        int num9 = 0;
                                                        try
                                                        {
                                                            num9 = Convert.ToInt32(array3[array3.Length - 2]);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            continue;
                                                        }
                                                        satelliteInfo = new Sattlelite_Info();
                                                        satelliteInfo.satelliteSCIDNumb = num2;
                                                        satelliteInfo.satelliteSCID = GetString(6428) + num2;
                                                        satelliteInfo.satelliteSCID_Galaxy = GetString(6436);
                                                        if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                                        {
                                                            if (num9 == 1)
                                                            {
                                                                satelliteInfo.satelliteSCID_Baud = GetString(6118);
                                                                satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                                satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                                satelliteInfo.satelliteSCID_CNO = num3;
                                                                satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                            }
                                                            else
                                                            {
                                                                if (num9 == 8)
                                                                {
                                                                    satelliteInfo.satelliteSCID_Baud = GetString(6126);
                                                                    satelliteInfo.satelliteSCID_Elevation_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                                                    satelliteInfo.satelliteSCID_Azimuth_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                                                    satelliteInfo.satelliteSCID_CNO = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                                                    satelliteInfo.satelliteSCID_CNOL5 = num3;
                                                                }
                                                            }
                                                            locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                                        }
                                                        else
                                                        {
                                                            if (num9 == 1)
                                                            {
                                                                satelliteInfo.satelliteSCID_Baud = GetString(6118);
                                                                satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                                satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                                satelliteInfo.satelliteSCID_CNO = num3;
                                                                satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                            }
                                                            else
                                                            {
                                                                if (num9 == 8)
                                                                {
                                                                    satelliteInfo.satelliteSCID_Baud = GetString(6126);
                                                                    satelliteInfo.satelliteSCID_Elevation_Angle = num4;
                                                                    satelliteInfo.satelliteSCID_Azimuth_Angle = num5;
                                                                    satelliteInfo.satelliteSCID_CNO = 0;
                                                                    satelliteInfo.satelliteSCID_CNOL5 = num3;
                                                                }
                                                            }
                                                            locationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (text2.Contains(GetString(228)))
                                                {
                                                    nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                                                    portInfoParseLog += text2 + ":Parse---";
                                                    string[] array3 = text2.Split(',', '*');
                                                    int num7 = array3.Length;
                                                    if (num7 > 14)
                                                    {
                                                        try
                                                        {
                                                            locationInfo.GSA_Location_Mode = array3[1];
                                                            try
                                                            {
                                                                locationInfo.GSA_Location_Form = Convert.ToInt32(array3[2]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GSA_Location_Form = -1;
                                                            }
                                                            int num10 = 0;
                                                            string text7 = string.Empty;
                                                            try
                                                            {
                                                                num10 = Convert.ToInt32(array3[18]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                continue;
                                                            }
                                                            for (int k = 3; k <= 14; k++)
                                                            {
                                                                try
                                                                {
                                                                    num2 = Convert.ToInt32(array3[k]);
                                                                    switch (num10)
                                                                    {
                                                                        case 1:
                                                                            text7 = GetString(6102) + num2;
                                                                            break;
                                                                        case 2:
                                                                            text7 = GetString(6304) + num2;
                                                                            break;
                                                                        case 3:
                                                                            text7 = GetString(6346) + num2;
                                                                            break;
                                                                        case 4:
                                                                            text7 = GetString(6250) + num2;
                                                                            break;
                                                                        case 5:
                                                                            text7 = GetString(6428) + num2;
                                                                            break;
                                                                        case 6:
                                                                            text7 = GetString(6196) + num2;
                                                                            break;
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    continue;
                                                                }
                                                                if (!usedSatelliteIds.Contains(text7))
                                                                {
                                                                    usedSatelliteIds.Add(text7);
                                                                }
                                                            }
                                                            locationInfo.Location_UsedSattleliteNumb = usedSatelliteIds.Count;
                                                            try
                                                            {
                                                                locationInfo.GSA_Location_PDOP = Convert.ToDouble(array3[15]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GSA_Location_PDOP = 0.0;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GSA_Location_HDOP = Convert.ToDouble(array3[16]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GSA_Location_HDOP = 0.0;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GSA_Location_VDOP = Convert.ToDouble(array3[17]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GSA_Location_VDOP = 0.0;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (text2.Contains(GetString(146)))
                                                    {
                                                        nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                                                        portInfoParseLog += text2 + ":Parse---";
                                                        string[] array3 = text2.Split(',', '*');
                                                        int num7 = array3.Length;
                                                        if (num7 > 14)
                                                        {
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_UTC = array3[1];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_UTC = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Longitude = array3[3];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Longitude = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Longitude_Numb = array3[2];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Longitude_Numb = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Latitude = array3[5];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Latitude = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Latitude_Numb = array3[4];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Latitude_Numb = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Mode_Indication = array3[6];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Mode_Indication = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_SV_Number = Convert.ToInt32(array3[7]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_SV_Number = 0;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_HDOP = Convert.ToDouble(array3[8]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_HDOP = 0.0;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Altitude = Convert.ToDouble(array3[9]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Altitude = 0.0;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Level = Convert.ToDouble(array3[11]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Level = 0.0;
                                                                continue;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (text2.Contains(GetString(352)))
                                                        {
                                                            nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                                                            portInfoParseLog += text2 + ":Parse---";
                                                            string[] array3 = text2.Split(',', '*');
                                                            int num7 = array3.Length;
                                                            if (num7 > 5)
                                                            {
                                                                try
                                                                {
                                                                    locationInfo.VTG_True_North_Groud_Heading = array3[1];
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    locationInfo.VTG_True_North_Groud_Heading = "";
                                                                    continue;
                                                                }
                                                                try
                                                                {
                                                                    locationInfo.VTG_Ground_Rate_Nautical = Convert.ToDouble(array3[5]);
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    locationInfo.VTG_Ground_Rate_Nautical = -1.0;
                                                                    continue;
                                                                }
                                                                try
                                                                {
                                                                    locationInfo.VTG_Ground_Rate_Kilometer = Convert.ToDouble(array3[7]);
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    locationInfo.VTG_Ground_Rate_Kilometer = -1.0;
                                                                    continue;
                                                                }
                                                                try
                                                                {
                                                                    locationInfo.VTG_Location_Mode_Indication = array3[9];
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    locationInfo.VTG_Location_Mode_Indication = string.Empty;
                                                                    continue;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + text2 + ":Parse---";
                                                            portInfoParseLog += text2 + ":Parse---";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RunDeviceCommand(errInfoFileName, ex.ToString(), 3);
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
