/*
 * Turns a block of received NMEA-style text into updates of the form's shared location and
 * satellite state, one line at a time. The text is split on '\n' and handled in order. The first
 * line that does not start with '$' or fails sentencePattern is kept in endAnalyInfo, and parsing
 * stops there. Each accepted line is appended to sentenceLog with a timestamp and then routed by
 * pattern, prefix or contained marker. Position, speed and date values go into LocationInfo.
 * Per-system visible counts go into visibleSatelliteCounts. Per-satellite records are added to or
 * merged in LocationInfo.satelliteSCID under keys such as "GPS-12", and used-satellite ids are
 * collected in usedSatelliteIds. Unreadable fields fall back to defaults. Any exception that
 * escapes is passed to WriteLog and ShowMessage.
 */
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
        private void ParseNmeaSentence(String nmeaText)
        {
            // This outer try catches any exception the per-field handlers do not. Sentences parsed
            // before the exception keep their effects on LocationInfo and sentenceLog, and the
            // remaining lines of this text are not processed.
            try
            {
                // All occurrences of the GetString(5934) text are removed before splitting on
                // '\n', so each element is one line. A text that ends in '\n' yields an empty last
                // element, and the '$' check below treats that element as a failed line.
                string[] sentences = nmeaText.Replace(GetString(5934), string.Empty).Split('\n');
                // These working values are declared once for the whole call and shared by every
                // branch. Each read either assigns a value, sets a default in its catch, or skips
                // the satellite or sentence, so a value left over from an earlier satellite never
                // ends up in a new record.
                int visibleCount = 0;
                int satelliteId = 0;
                int cno = 0;
                int elevation = 0;
                int azimuth = 0;
                // systemId is used only by the branch that collects used satellites, where it
                // selects the key prefix for the ids in that sentence.
                int systemId = 0;
                // signalId is reset to 0 before each parse in the satellite-view branches. A value
                // from an earlier line therefore cannot choose the band for the current one.
                int signalId = 0;
                // The first matching test picks the branch: rmcPattern first, then the StartsWith
                // prefixes, then the Contains checks for GetString(228), GetString(146) and
                // GetString(352). A line that matches an earlier test never reaches a later one,
                // even if it would also contain a later marker.
                foreach (string sentence in sentences)
                {
                    // Parsing stops at the first line that does not start with '$' or does not
                    // match sentencePattern. That line is stored in endAnalyInfo, and neither it
                    // nor any later line of this text is parsed or logged. An empty line fails
                    // StartsWith as well, so an empty line in the middle of the text also ends the
                    // call.
                    if (!sentence.StartsWith("$") || !Regex.Match(sentence, sentencePattern).Success)
                    {
                        endAnalyInfo = sentence;
                        return;
                    }
                    // RMC lines are recognised by the full rmcPattern regex rather than by a
                    // prefix, and they are tested before any other branch.
                    if (Regex.Match(sentence, rmcPattern).Success)
                    {
                        // rmcCount, RefreshSatelliteCount and ResetLocationInfo run before the
                        // field count is checked. An RMC line too short to parse is still counted
                        // and still triggers the refresh and the reset.
                        rmcCount++;
                        RefreshSatelliteCount();
                        ResetLocationInfo();
                        //display position information
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                 + "：" + sentence + "\r\n";
                        // Splitting on both ',' and '*' puts the checksum in its own last element.
                        // The field before '*' then holds only its own value; for example,
                        // "...,A*hh" yields "A" and "hh".
                        String[] fields = sentence.Split(new Char[] { ',', '*' });
                        // At least 13 fields are required because fields[12] is read at the end of
                        // this block. A shorter line has already been logged, but none of its
                        // values reach LocationInfo.
                        if (fields.Length > 12)
                        {
                            //UTC
                            if (fields[1] != ""
                                || fields[1] != string.Empty)
                            {
                                LocationInfo.RMC_Location_UTC = fields[1];
                            }
                            else
                            {
                                LocationInfo.RMC_Location_UTC = fields[1];
                            }
                            //A effect
                            if (fields[2] == "A"
                                || fields[2] == "a")
                            {
                                LocationInfo.RMC_Location_Status = fields[2];
                            }
                            else
                            {
                                LocationInfo.RMC_Location_Status = fields[2];
                            }
                            //west longitude/, east longitude/E
                            if (fields[4] == "W"
                                || fields[4] == "w")
                            {
                                LocationInfo.RMC_Location_Longitude = fields[4];
                            }
                            else
                            {
                                LocationInfo.RMC_Location_Longitude = fields[4];
                            }
                            //south latitude/S,north latitude/N
                            if (fields[6] == "S"
                                || fields[6] == "s")
                            {
                                LocationInfo.RMC_Location_Latitude = fields[6];
                            }
                            else
                            {
                                LocationInfo.RMC_Location_Latitude = fields[6];
                            }

                            // The length check above guarantees that indexes 3 and 5 exist. The
                            // number fields are stored as raw text, with no conversion to degrees
                            // or to a numeric type.
                            try
                            {
                                LocationInfo.RMC_Location_Longitude_Numb = fields[3];
                            }
                            catch
                            {
                                LocationInfo.RMC_Location_Longitude_Numb = "";

                            }

                            try
                            {
                                LocationInfo.RMC_Location_Latitude_Numb = fields[5];
                            }
                            catch
                            {
                                LocationInfo.RMC_Location_Latitude_Numb = "";

                            }
                            //speed
                            try
                            {
                                LocationInfo.RMC_Location_Speed = Math.Round(Convert.ToDouble(fields[7]), 2);
                            }
                            catch
                            {
                                LocationInfo.RMC_Location_Speed = 0.0;
                            }

                            //das into UTC time date
                            if (fields[9] != "")
                            {
                                String date = fields[9];
                                String year = string.Empty;
                                string month = string.Empty;
                                string day = string.Empty;
                                // Only 6- and 5-character values are split. With any other length,
                                // year, month and day stay empty and are passed to the format
                                // string empty.
                                switch ((date).Length)
                                {
                                    case 6:
                                        {
                                            // For a 6-character value, characters 0–1 are the day,
                                            // 2–3 the month and 4–5 the two-digit year, which gets
                                            // "20" in front.
                                            year = "20" + ((date).Substring(4, 2));
                                            month = (date).Substring(2, 2);
                                            day = (date).Substring(0, 2);
                                            break;
                                        }
                                    case 5:
                                        {
                                            // A 5-character value is read as a one-digit day
                                            // followed by month and year. The day is padded with
                                            // "0" so it has two digits, like the 6-character case.
                                            year = "20" + ((date).Substring(3, 2));
                                            month = (date).Substring(1, 2);
                                            day = "0" + (date).Substring(0, 1);
                                            break;
                                        }
                                }
                                // The parts are passed as format arguments 0, 1 and 2 in the order
                                // year, month, day, so the GetString(6060) pattern decides their
                                // layout.
                                LocationInfo.RMC_UTC_Date = string.Format(GetString(6060), year, month, day);
                            }
                            else
                            {
                                LocationInfo.RMC_UTC_Date = "";
                            }
                            //positioning pattern
                            LocationInfo.RMC_Location_Mode_Indication = fields[12];
                        }
                        else
                        {
                            // Skips straight to the next line. The line is already in sentenceLog,
                            // so a short RMC line is logged but not parsed.
                            continue;
                        }

                    }
                    else if (sentence.StartsWith(GetString(6086)))
                    {
                        // This branch fills visibleSatelliteCounts[0] and records satellites under
                        // "GPS-" keys. The line is logged before its field count is checked, so
                        // short lines are logged too.
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "：" + sentence + "\r\n";
                        //display satelite ofrmation
                        String[] fields = sentence.Split(new Char[] { ',', '*' });
                        // Each satellite takes four fields after the four leading ones. The last
                        // field is the checksum, and the field before it may carry the signal id
                        // read below.
                        int fieldCount = fields.Length;
                        // More than five fields are needed for fields[3] and at least one
                        // satellite block. Shorter lines only get logged.
                        if (fieldCount > 5)
                        {
                            try
                            {
                                // fields[3] holds the visible count for this system. If ToInt
                                // throws, the continue belongs to the foreach, so the whole line
                                // is skipped and no satellite from it is recorded.
                                visibleCount = ToInt(fields[3]);
                                visibleSatelliteCounts[0] = visibleCount;
                            }
                            catch
                            {
                                continue;
                            }
                            // The number of four-field blocks is (fieldCount - 5) / 4. With four
                            // satellites plus a signal field and checksum there are 4 + 16 + 2 =
                            // 22 fields, so (22 - 5) / 4 = 4. With one satellite there are 10
                            // fields, so 5 / 4 = 1.
                            int satelliteCount = (fieldCount - 5) / 4;
                            // Block i holds the id at 4 + 4i, elevation at 5 + 4i, azimuth at 6 +
                            // 4i and signal strength at 7 + 4i.
                            for (int i = 0; i < satelliteCount; i++)
                            {
                                try
                                {
                                    // Inside this for loop, continue skips only the current
                                    // satellite. A block whose id cannot be read produces no
                                    // entry, and the rest of the line still runs.
                                    satelliteId = ToInt(fields[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    // If ToInt throws for the strength field, the value becomes 0
                                    // and the satellite is still recorded. Elevation and azimuth
                                    // below follow the same rule.
                                    cno = ToInt(fields[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(fields[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(fields[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                signalId = 0;
                                try
                                {
                                    // The signal id is the second-last field, just before the
                                    // checksum, and is the same for every satellite in the line.
                                    // If it cannot be read, every iteration hits the same failure,
                                    // so no satellite from this line is stored.
                                    signalId = ToInt(fields[(fields.Length - 2)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                // satelliteInfo is a field, but a new object is created for every
                                // satellite. An entry already stored in the dictionary is
                                // replaced, not changed in place.
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                // The key is the system prefix plus the numeric id. The same
                                // "GPS-" prefix is built in the used-satellite branch, so the two
                                // sets of ids can be matched.
                                satelliteInfo.satelliteSCID = "GPS-" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "GPS";

                                // Signal 1 and signal 8 lines for the same satellite are merged
                                // into one entry. Signal 1 supplies position and CNO. Signal 8
                                // supplies only CNOL5.
                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    // A signal-1 line replaces the entry with fresh position and
                                    // CNO and resets CNOL5 to 0. A second-band value stored
                                    // earlier is therefore dropped until the next signal-8 line.
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "L1C/A";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        // Signal 8 keeps elevation, azimuth and CNO from the
                                        // stored entry and puts the new strength in CNOL5. A
                                        // stored CNO of 40 followed by a signal-8 strength of 35
                                        // gives CNO 40 and CNOL5 35. A later signal-1 line with 41
                                        // then gives CNO 41 and CNOL5 0.
                                        satelliteInfo.satelliteSCID_Band = "L2C";

                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;

                                    }
                                    // For a signal id other than 1 or 8, the stored entry is
                                    // replaced by an object with only the id, key and system set.
                                    // Everything else is left as Sattlelite_Info initialises it.
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    // The first sighting of a satellite creates its entry. When it
                                    // arrives through signal 8, CNO starts at 0 and only CNOL5
                                    // carries the strength.
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "L1C/A";

                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "L2C";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    // Dictionary.Add throws on a duplicate key, so the ContainsKey
                                    // test above is what lets Add run without an exception here.
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (sentence.StartsWith(GetString(6140))
                        || sentence.StartsWith(GetString(6156))
                        || sentence.StartsWith(GetString(6172)))
                    {
                        // Three prefixes lead into this branch. It fills visibleSatelliteCounts[1]
                        // and records satellites under "BD-" keys, without reading any signal id.
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + sentence + "\r\n";
                        //display satelite ofrmation
                        String[] fields = sentence.Split(new Char[] { ',', '*' });
                        int fieldCount = fields.Length;
                        if (fieldCount > 5)
                        {
                            //stelite number
                            try
                            {
                                visibleCount = ToInt(fields[3]);
                                visibleSatelliteCounts[1] = visibleCount;
                            }
                            catch
                            {
                                continue;
                            }
                            // The same block layout and count formula apply. The field before the
                            // checksum, if present, is not read in this branch.
                            int satelliteCount = (fieldCount - 5) / 4;
                            for (int i = 0; i < satelliteCount; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(fields[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(fields[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(fields[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(fields[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                // The band always comes from GetString(6188), and CNOL5 is never
                                // set. Each line therefore fully replaces the stored entry rather
                                // than merging with it.
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCID_Band = GetString(6188);
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = "BD-" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "BD";
                                satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                satelliteInfo.satelliteSCID_CNO = cno;

                                // The entry is replaced when the key exists and added otherwise.
                                // Unlike the signal-based branches, no value from the stored entry
                                // is kept.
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
                    else if (sentence.StartsWith(GetString(6218))
                        || sentence.StartsWith(GetString(6234)))
                    {
                        // This branch fills visibleSatelliteCounts[2] and keys satellites with the
                        // GetString(6250) prefix. The same prefix is used for system id 4 in the
                        // used-satellite branch.
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + sentence + "\r\n";
                        //display satelite ofrmation
                        String[] fields = sentence.Split(new Char[] { ',', '*' });
                        int fieldCount = fields.Length;
                        if (fieldCount > 5)
                        {
                            //stelite number
                            try
                            {
                                visibleCount = ToInt(fields[3]);
                                // As in the other satellite-view branches, a failure to read the
                                // visible count skips the whole line, and the counter slot keeps
                                // its previous value.
                                visibleSatelliteCounts[2] = visibleCount;
                            }
                            catch
                            {
                                continue;
                            }
                            // Four-field blocks start at index 4, so (fieldCount - 5) / 4 gives
                            // the number of complete blocks. A trailing partial block is ignored.
                            int satelliteCount = (fieldCount - 5) / 4;
                            for (int i = 0; i < satelliteCount; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(fields[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(fields[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(fields[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(fields[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                signalId = 0;
                                try
                                {
                                    // The second-last field gives the signal id. A failure here
                                    // skips every satellite in the line, because each iteration
                                    // reads the same field.
                                    signalId = ToInt(fields[(fields.Length - 2)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = GetString(6250) + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = GetString(6256);
                                // The merge rules are the same as for "GPS-" keys. Signal 1 writes
                                // position and CNO and clears CNOL5; signal 8 keeps the stored
                                // position and CNO and writes CNOL5. The bands come from
                                // GetString(6266) and GetString(6274).
                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = GetString(6266);
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Band = GetString(6274);
                                        // The stored entry's position and first-band strength are
                                        // copied so that a signal-8 line never overwrites them
                                        // with its own elevation and azimuth.
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    // Signal ids other than 1 and 8 replace the stored entry with
                                    // an object that has no band or measurements set.
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = GetString(6266);
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        // A new entry first seen through signal 8 starts with CNO
                                        // 0. A later signal-1 line for the same key fills CNO but
                                        // resets CNOL5 to 0.
                                        satelliteInfo.satelliteSCID_Band = GetString(6274);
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
                    else if (sentence.StartsWith(GetString(6288)))
                    {
                        // This branch fills visibleSatelliteCounts[3] and keys satellites with the
                        // GetString(6304) prefix, which is also used for system id 2 in the
                        // used-satellite branch.
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + sentence + "\r\n";
                        //satelite number
                        String[] fields = sentence.Split(new Char[] { ',', '*' });
                        int fieldCount = fields.Length;
                        if (fieldCount > 5)
                        {
                            //satellite number 
                            try
                            {
                                visibleCount = ToInt(fields[3]);
                                visibleSatelliteCounts[3] = visibleCount;
                            }
                            catch
                            {
                                continue;
                            }
                            // The block count uses the same (fieldCount - 5) / 4 formula. For
                            // example, 18 fields give (18 - 5) / 4 = 3 satellites.
                            int satelliteCount = (fieldCount - 5) / 4;
                            for (int i = 0; i < satelliteCount; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(fields[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(fields[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(fields[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(fields[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                signalId = 0;
                                try
                                {
                                    // The signal id is read only to pick between handling it and
                                    // leaving the band unset. An unreadable signal field skips
                                    // every satellite in the line.
                                    signalId = ToInt(fields[(fields.Length - 2)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = GetString(6304) + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = GetString(6312);
                                // Only signal 1 is handled here, and there is no second-band
                                // merge. Any other signal id stores an entry with band and
                                // measurements unset, replacing a stored signal-1 entry if there
                                // is one.
                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "L1C/A";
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
                                        satelliteInfo.satelliteSCID_Band = "L1C/A";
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
                    else if (sentence.StartsWith(GetString(6330)))
                    {
                        // This branch fills visibleSatelliteCounts[4] and records satellites under
                        // "GA-" keys. Signal 6 is labelled "E1" and its strength goes into CNO.
                        // Signal 1 is labelled "L6" and its strength goes into CNOL5.
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + sentence + "\r\n";
                        //satelite number
                        String[] fields = sentence.Split(new Char[] { ',', '*' });
                        int fieldCount = fields.Length;
                        if (fieldCount > 5)
                        {
                            //satelite number 
                            try
                            {
                                visibleCount = ToInt(fields[3]);
                                visibleSatelliteCounts[4] = visibleCount;
                            }
                            catch
                            {
                                continue;
                            }
                            int satelliteCount = (fieldCount - 5) / 4;
                            for (int i = 0; i < satelliteCount; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(fields[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(fields[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(fields[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(fields[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                signalId = 0;
                                try
                                {
                                    signalId = ToInt(fields[(fields.Length - 2)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                // The "GA-" prefix matches the one built for system id 3 in the
                                // used-satellite branch.
                                satelliteInfo.satelliteSCID = "GA-" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "GA";
                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    // Existing entry with signal 1: elevation and azimuth come
                                    // from this line, CNO is kept from the stored entry, and the
                                    // new strength goes into CNOL5. A stored CNO of 38 and a
                                    // signal-1 strength of 30 give CNO 38 and CNOL5 30.
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "L6";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    else if (signalId == 6)
                                    {
                                        // Existing entry with signal 6: elevation, azimuth and
                                        // CNOL5 are kept from the stored entry and only CNO is
                                        // updated. Each signal therefore leaves the other signal's
                                        // strength untouched.
                                        satelliteInfo.satelliteSCID_Band = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNOL5;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    // New entry: signal 1 starts CNO at 0, and signal 6 starts
                                    // CNOL5 at 0. The other value stays 0 until a line with the
                                    // other signal arrives.
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "L6";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    else if (signalId == 6)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    // Add runs only after ContainsKey returned false, so a
                                    // duplicate key never reaches Dictionary.Add.
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (sentence.StartsWith(GetString(6396))
                        || sentence.StartsWith(GetString(6412)))
                    {
                        // Either of two prefixes leads into this branch. It fills
                        // visibleSatelliteCounts[5], records satellites under "QZ-" keys and uses
                        // the same signal 1 / signal 8 merge as the "GPS-" branch.
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + sentence + "\r\n";
                        //satellite number
                        String[] fields = sentence.Split(new Char[] { ',', '*' });
                        int fieldCount = fields.Length;
                        if (fieldCount > 5)
                        {
                            //satellite number 
                            try
                            {
                                visibleCount = ToInt(fields[3]);
                                visibleSatelliteCounts[5] = visibleCount;
                            }
                            catch
                            {
                                continue;
                            }
                            // The same block arithmetic applies. A line with fewer than 9 fields
                            // yields 0 blocks, so only the visible count is stored.
                            int satelliteCount = (fieldCount - 5) / 4;
                            for (int i = 0; i < satelliteCount; i++)
                            {
                                try
                                {
                                    satelliteId = ToInt(fields[(4 + i * 4)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                try
                                {
                                    cno = ToInt(fields[(7 + i * 4)]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = ToInt(fields[(5 + i * 4)]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = ToInt(fields[(6 + i * 4)]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                signalId = 0;
                                try
                                {
                                    signalId = ToInt(fields[(fields.Length - 2)]);
                                }
                                catch
                                {
                                    continue;
                                }
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = "QZ-" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "QZ";

                                // Signal 1 refreshes position and CNO and clears CNOL5. Signal 8
                                // keeps the stored position and CNO and writes CNOL5. Any other id
                                // stores an entry with band and measurements unset.
                                if (LocationInfo.satelliteSCID.ContainsKey(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "L1C/A";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "L2C";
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
                                        satelliteInfo.satelliteSCID_Band = "L1C/A";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "L2C";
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
                    else if (sentence.Contains(GetString(228)))
                    {
                        // This branch is reached by lines that contain the GetString(228) text and
                        // matched none of the earlier prefixes. It records fix mode, fix form,
                        // used satellite ids and the three DOP values.
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + sentence + "\r\n";

                        String[] fields = sentence.Split(new Char[] { ',', '*' });
                        // The line must have more than 14 fields, but fields[15] to fields[18] are
                        // read below. A shorter line is handled by the catches around those reads.
                        if (fields.Length > 14)
                        {
                            try
                            {
                                // The mode is stored as raw text. If a later step skips the line,
                                // this value and the form below stay updated.
                                LocationInfo.GSA_Location_Mode = fields[1];
                                try
                                {
                                    // If ToInt throws, the fix form is stored as -1, which
                                    // separates an unreadable value from any parsed one.
                                    LocationInfo.GSA_Location_Form = ToInt(fields[2]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_Form = -1;
                                }
                                // The id is rebuilt for each slot from systemId and the slot's
                                // number. It is declared per line, so ids from one line's system
                                // are not carried into another line.
                                string usedSatelliteId = string.Empty;
                                try
                                {
                                    // fields[18] gives the system of every id in this line. With
                                    // 15 to 18 fields this index throws, the continue skips the
                                    // rest of the line, and used ids and DOP values keep their
                                    // earlier values.
                                    systemId = ToInt(fields[18]);
                                }
                                catch (Exception)
                                {
                                    continue;
                                }

                                // Slots 3 through 14 give up to twelve used-satellite ids. Only
                                // this fixed range is scanned, however many fields the line has.
                                for (int i = 3; i < 15; i++)
                                {
                                    try
                                    {
                                        satelliteId = ToInt(fields[i]);
                                        // The prefixes match the keys built in the satellite-view
                                        // branches. System 1 is "GPS-", 2 uses GetString(6304), 3
                                        // is "GA-", 4 uses GetString(6250), 5 is "QZ-" and 6 is
                                        // "BD-", so an id here names the same satellite as its
                                        // dictionary key.
                                        switch (systemId)
                                        {
                                            case 1:
                                                usedSatelliteId = "GPS-" + satelliteId;
                                                break;

                                            case 2:
                                                usedSatelliteId = GetString(6304) + satelliteId;
                                                break;

                                            case 3:
                                                usedSatelliteId = "GA-" + satelliteId;
                                                break;

                                            case 4:
                                                usedSatelliteId = GetString(6250) + satelliteId;
                                                break;

                                            case 5:
                                                usedSatelliteId = "QZ-" + satelliteId;
                                                break;

                                            case 6:
                                                usedSatelliteId = "BD-" + satelliteId;
                                                break;
                                        }
                                        // The Contains check keeps each id once. Within this
                                        // method the set only grows, so the same satellite
                                        // reported in several lines or calls is counted once.
                                        if (!usedSatelliteIds.Contains(usedSatelliteId))
                                        {
                                            usedSatelliteIds.Add(usedSatelliteId);
                                        }
                                    }
                                    catch
                                    {
                                        // A slot whose ToInt call throws is skipped, and the
                                        // remaining slots are still read.
                                        continue;
                                    }
                                }
                                // The used-satellite count is the size of the whole set, not the
                                // number of ids in this line. It includes ids added by earlier
                                // lines of other systems.
                                LocationInfo.Location_UsedSattleliteNumb = usedSatelliteIds.Count;

                                try
                                {
                                    // fields[15], [16] and [17] are read as PDOP, HDOP and VDOP
                                    // using the current culture. Each unreadable value becomes 0.0
                                    // on its own.
                                    LocationInfo.GSA_Location_PDOP = Convert.ToDouble(fields[15]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_PDOP = 0.0;
                                }
                                try
                                {
                                    LocationInfo.GSA_Location_HDOP = Convert.ToDouble(fields[16]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_HDOP = 0.0;
                                }
                                try
                                {
                                    LocationInfo.GSA_Location_VDOP = Convert.ToDouble(fields[17]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_VDOP = 0.0;
                                }
                            }
                            catch
                            {
                                // This catch covers the whole block, so any exception not handled
                                // by an inner catch skips only this line, not the rest of the
                                // text.
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (sentence.Contains(GetString(146)))
                    {
                        // This branch is reached by lines containing the GetString(146) text. It
                        // fills the GGA_ properties of LocationInfo: time, position text, mode,
                        // satellite count, HDOP, altitude and level.
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + sentence + "\r\n";
                        String[] fields = sentence.Split(new Char[] { ',', '*' });
                        // More than 14 fields are required, so every index read below, up to 11,
                        // exists. Shorter lines are only logged.
                        if (fields.Length > 14)
                        {
                            //UTC
                            try
                            {
                                // The time is stored as raw text, with no parsing into a time
                                // value.
                                LocationInfo.GGA_Location_UTC = fields[1];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_UTC = string.Empty;
                            }

                            //west longitude
                            try
                            {
                                // As in the RMC branch, the later field (index 3) goes into the
                                // property without _Numb and the earlier one (index 2) into the
                                // _Numb property.
                                LocationInfo.GGA_Location_Longitude = fields[3];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Longitude = string.Empty;
                            }
                            try
                            {
                                LocationInfo.GGA_Location_Longitude_Numb = fields[2];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Longitude_Numb = string.Empty;
                            }
                            //south latitude/S,north latitude/N
                            try
                            {
                                // fields[5] goes into GGA_Location_Latitude and fields[4] into
                                // GGA_Location_Latitude_Numb, following the same index pairing as
                                // the longitude above.
                                LocationInfo.GGA_Location_Latitude = fields[5];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Latitude = string.Empty;
                            }
                            try
                            {
                                LocationInfo.GGA_Location_Latitude_Numb = fields[4];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Latitude_Numb = string.Empty;
                            }
                            //positioning pattern
                            try
                            {
                                LocationInfo.GGA_Location_Mode_Indication = fields[6];
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Mode_Indication = string.Empty;
                            }
                            //used the number of satellites
                            try
                            {
                                // If ToInt throws, the satellite count is 0. This value is
                                // separate from Location_UsedSattleliteNumb, which comes from the
                                // used-satellite set.
                                LocationInfo.GGA_Location_SV_Number = ToInt(fields[7]);
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_SV_Number = 0;
                            }
                            //horizontal accuracy
                            try
                            {
                                // This HDOP goes into its own GGA_ property. The GSA_Location_HDOP
                                // value set in the used-satellite branch is left unchanged.
                                LocationInfo.GGA_Location_HDOP = Convert.ToDouble(fields[8]);
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_HDOP = 0.0;
                            }
                            //height above sea level
                            try
                            {
                                // fields[9] is read as altitude and fields[11] as level.
                                // fields[10] is not read, and an unreadable value in either
                                // becomes 0.0.
                                LocationInfo.GGA_Location_Altitude = Convert.ToDouble(fields[9]);
                            }
                            catch
                            {
                                LocationInfo.GGA_Location_Altitude = 0.0;
                            }
                            //the elevation on ground in relation to sea level

                            try
                            {
                                LocationInfo.GGA_Location_Level = Convert.ToDouble(fields[11]);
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
                    else if (sentence.Contains(GetString(352)))
                    {
                        // This branch is reached by lines containing the GetString(352) text. It
                        // fills heading, two speed values and the mode indication.
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + sentence + "\r\n";
                        String[] fields = sentence.Split(new Char[] { ',', '*' });
                        int fieldCount = fields.Length;
                        // Only more than five fields are required, but indexes up to 9 are read.
                        // Each missing index lands in its catch: a 7-field line gets a speed from
                        // fields[5], -1.0 for fields[7] and an empty mode.
                        if (fieldCount > 5)
                        {
                            try
                            {
                                // The heading is stored as raw text. Its catch also skips the rest
                                // of the line, unlike the catches that follow.
                                LocationInfo.VTG_True_North_Groud_Heading = fields[1];
                            }
                            catch
                            {
                                LocationInfo.VTG_True_North_Groud_Heading = "";
                                continue;
                            }
                            //kn
                            try
                            {
                                // Unreadable speeds become -1.0, not the 0.0 used elsewhere, so a
                                // true zero speed can be told apart from a missing one.
                                LocationInfo.VTG_Ground_Rate_Nautical = Convert.ToDouble(fields[5]);
                            }
                            catch
                            {
                                LocationInfo.VTG_Ground_Rate_Nautical = -1.0;
                            }
                            //kilometre hourl
                            try
                            {
                                LocationInfo.VTG_Ground_Rate_Kilometer = Convert.ToDouble(fields[7]);
                            }
                            catch
                            {
                                LocationInfo.VTG_Ground_Rate_Kilometer = -1.0;
                            }
                            try
                            {
                                // The mode comes from fields[9], the last field before the
                                // checksum in a full line. It is empty when the line is too short.
                                LocationInfo.VTG_Location_Mode_Indication = fields[9];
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
                        // A line that passed the '$' and sentencePattern checks but matched no
                        // branch is only logged, so every accepted line ends up in sentenceLog.
                        sentenceLog += GetString(5948) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                    + "：" + sentence + "\r\n";
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text is written to Main.errInfoFileName at level 3 and then
                // shown to the user. Parsing of this text stops there, but the method returns
                // normally.
                WriteLog(Main.errInfoFileName, ex.ToString(), 3);
                ShowMessage(ex.ToString());
            }
        }
    }
}
