/*
 * Parses a block of NMEA text into the form's shared location state. The text is cleaned, split
 * into sentences, and each sentence is checked against a start string and sentencePattern before
 * being dispatched by its tag. RMC sentences drive fix timing through rmcCount, PushSignalUpdate
 * and, once an earlier RMC has left status "A", CurrentTtff, after which the method returns. GSV
 * sentences fill LocationInfo.satelliteSCID and visibleSatelliteCounts, GNGSA adds to
 * usedSatelliteIds and dilution values, and GPGGA and GPVTG fill the remaining LocationInfo
 * fields. Each dispatched sentence is also appended to sentenceLog with a timestamp, and the first
 * sentence that fails validation is kept in endAnalyInfo, ending the pass.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CALMEVIK
{
    public partial class TtffForm : Form
    {
        #region
        /// <summary>
        /// Returns nothing and works only by changing form state. rmcCount, usedSatelliteIds and
        /// sentenceLog are not reset in this method, so they build up across calls. Parsing stops
        /// early at the first invalid sentence or when a fix time is taken, so a caller may see
        /// only part of nmeaText applied. Most malformed fields fall back to 0, -1 or an empty
        /// value, or skip one satellite or one sentence, instead of throwing.
        /// </summary>
        private void ParseNmeaLog(String nmeaText)
        {
            // Any exception not handled by the per-field catches ends the whole pass in the outer
            // catch at the bottom; sentences already processed keep their effect on shared state.
            try
            {
                // These locals are shared by the GSV and GSA branches and are reassigned for each
                // satellite before use. A failed satellite id parse skips that satellite, so a
                // stale id from an earlier satellite is not stored.
                int visibleCount = 0;
                int satelliteId = 0;
                int cno = 0;
                int elevation = 0;
                int azimuth = 0;
                int fieldCount = 0;

                // Every occurrence of one marker string is removed first (ReplaceText is given
                // string.Empty as the replacement), then the remainder is cut into sentences by a
                // regex split, so each array element is expected to hold one whole sentence.
                String textWithoutCr = ReplaceText(nmeaText, GetString(5934), string.Empty);
                String[] sentences = RegexSplit(textWithoutCr, GetString(5940));

                // Sentences are handled strictly in arrival order. Several branches depend on that
                // order: the RMC timing check reads the status left by an earlier RMC, and the
                // E5a, R-band and Q5 merges read values stored by an earlier sentence for the same
                // satellite.
                for (int index = 0; index < sentences.Length; index++)
                {
                    // A sentence passes only if it begins with the expected start string and
                    // matches sentencePattern. The first one that fails is saved in endAnalyInfo
                    // and the method returns, so nothing after it in this block is parsed or
                    // logged.
                    if (!sentences[index].StartsWith(GetString(5732)) || !Regex.Match(sentences[index], sentencePattern).Success)
                    {
                        endAnalyInfo = sentences[index];
                        return;
                    }

                    // RMC is tested first, through rmcPattern rather than a prefix, so a sentence
                    // matching it never reaches the branches below. Each RMC raises rmcCount and
                    // calls PushSignalUpdate before anything from this sentence is stored.
                    if (Regex.Match(sentences[index], rmcPattern).Success)
                    {
                        rmcCount++;
                        PushSignalUpdate();
                        // The status tested here is the one stored by the previous RMC, because
                        // this sentence's fields are not parsed yet. When rmcCount is 1 the check
                        // is skipped, so a first RMC with status "A" only turns into a fix time
                        // when the next RMC arrives and rmcCount reaches 2.
                        if (rmcCount != 1 && LocationInfo.RMC_Location_Status == "A")
                        {
                            // The time to first fix is wall-clock time from StartTime to now,
                            // passed through RoundUp; if StartTime was 31.4 seconds ago,
                            // Elapsed.TotalSeconds is 31.4 before rounding. The return then leaves
                            // this RMC and every later sentence in the block unparsed and
                            // unlogged.
                            CurrentTime = DateTime.Now;
                            Elapsed = CurrentTime - StartTime;
                            CurrentTtff = RoundUp(Elapsed.TotalSeconds);
                            PushSignalUpdate();
                            return;
                        }
                        // For an RMC that does not end the pass, the update is pushed again and
                        // ResetLocationInfo runs before any new field is written, so the values
                        // stored below start from whatever state ResetLocationInfo leaves.
                        PushSignalUpdate();
                        ResetLocationInfo();

                        // Log lines are built from a prefix string, a millisecond timestamp, four
                        // spaces, the raw sentence and a suffix string. Every branch appends in
                        // this same layout before its field-count check, so sentences too short to
                        // parse still appear in sentenceLog.
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                        // Splitting on both ',' and '*' makes the checksum its own last element,
                        // so indexes follow the comma-separated field order with the checksum
                        // after the final field.
                        string[] fields = sentences[index].Split((new Char[] { ',', '*' }));

                        // More than 12 elements guarantees that fields[12], the highest index read
                        // below, exists; a shorter RMC is logged but moves to the next sentence
                        // with nothing stored.
                        if (fields.Length > 12)
                        {
                            // The UTC text from field 1 is stored as received, including when it
                            // is empty.
                            if (fields[1] != "" || fields[1] != string.Empty){
                                LocationInfo.RMC_Location_UTC = fields[1];
                            }
                            else{
                                LocationInfo.RMC_Location_UTC = fields[1];
                            }
                            // Field 2 is copied unchanged; the next RMC compares this stored value
                            // with "A" to decide whether a fix time is taken.
                            if (fields[2] == "A" || fields[2] == "V"){
                                LocationInfo.RMC_Location_Status = fields[2];
                            }
                            else{
                                LocationInfo.RMC_Location_Status = fields[2];
                            }
                            // Field 4 goes to RMC_Location_Longitude and field 6 to
                            // RMC_Location_Latitude, each copied as received; the numeric parts
                            // come from fields 3 and 5 just below.
                            if (fields[4] == "E" || fields[4] == "e"){
                                LocationInfo.RMC_Location_Longitude = fields[4];
                            }
                            else{
                                LocationInfo.RMC_Location_Longitude = fields[4];
                            }
                            if (fields[6] == "N" || fields[6] =="n"){
                                LocationInfo.RMC_Location_Latitude = fields[6];
                            }
                            else{
                                LocationInfo.RMC_Location_Latitude = fields[6];
                            }

                            try{
                                LocationInfo.RMC_Location_Longitude_Numb = fields[3];
                            }catch{
                                LocationInfo.RMC_Location_Longitude_Numb = "";
                            }

                            try{
                                LocationInfo.RMC_Location_Latitude_Numb = fields[5];
                            }catch{
                                LocationInfo.RMC_Location_Latitude_Numb = "";
                            }

                            try
                            {
                                // Field 7 is parsed and rounded to two decimals, so "0.0312" gives
                                // 0.03; if ParseDouble throws, the speed falls back to 0.0.
                                LocationInfo.RMC_Location_Speed = Math.Round(ParseDouble(fields[7]), 2);
                            }
                            catch (Exception)
                            {
                                LocationInfo.RMC_Location_Speed = 0.0;
                            }

                            // Field 9 is read as day, month and two-digit year: "150324" becomes
                            // year "2024", month "03", day "15". A five-character value is treated
                            // as a day that lost its leading zero, so "10524" gives day "01",
                            // month "05", year "2024". Any other length leaves all three parts
                            // empty.
                            if (fields[9] != "")
                            {
                                string date = fields[9];
                                string year = string.Empty;
                                string month = string.Empty;
                                string day = string.Empty;
                                if (date.Length == 6)
                                {
                                    year = "20" + date.Substring(4, 2);
                                    month = date.Substring(2, 2);
                                    day = date.Substring(0, 2);
                                }
                                else if (date.Length == 5)
                                {
                                    year = "20" + date.Substring(3, 2);
                                    month = date.Substring(1, 2);
                                    day = "0" + date.Substring(0, 1);
                                }
                                // The three parts are passed to the format string from
                                // GetString(6060) in year, month, day order.
                                LocationInfo.RMC_UTC_Date = string.Format(GetString(6060), year, month, day);
                            }
                            else
                            {
                                // An empty date field stores an empty string rather than a
                                // formatted value with empty parts.
                                LocationInfo.RMC_UTC_Date = "";
                            }
                            // Field 12 is the last field read from RMC; the length check above
                            // guarantees it exists.
                            LocationInfo.RMC_Location_Mode_Indication = fields[12];
                        }
                        else{
                            continue;
                        }
                    }
                    else if (sentences[index].StartsWith("$GAGSV"))
                    {
                        // Each GSV branch reads one layout: fields 1 to 3 are header values with
                        // field 3 the in-view count, then groups of four fields per satellite (id,
                        // elevation, azimuth, cno), then a signal id just before the checksum.
                        // This branch keys satellites as "E" plus the id and writes its in-view
                        // count to visibleSatelliteCounts[0].
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                        string[] fields = sentences[index].Split(new Char[] { ',', '*' });
                        fieldCount = fields.Length;
                        // At least six elements are needed to reach field 3; a sentence with no
                        // satellite groups, made of header, signal id and checksum, has exactly
                        // six.
                        if (fieldCount > 5)
                        {
                            try
                            {
                                // If field 3 is not an integer, this continue moves to the next
                                // sentence, not the next satellite, so the whole sentence is
                                // dropped after being logged.
                                visibleCount = Convert.ToInt32(fields[3]);
                                visibleSatelliteCounts[0] = visibleCount;
                            }
                            catch { continue; }

                            // The group count is (fieldCount - 5) / 4 with integer division. With
                            // the four leading elements, four groups, signal id and checksum,
                            // fieldCount is 22 and (22 - 5) / 4 = 4; one group gives (10 - 5) / 4
                            // = 1, and no groups give (6 - 5) / 4 = 0.
                            var satelliteCount = (fieldCount - 5) / 4;
                            // Group k occupies fields 4+4k to 7+4k as id, elevation, azimuth and
                            // cno, so for k = 1 the id is read from fields[8] and cno from
                            // fields[11].
                            for (int satelliteIndex = 0; satelliteIndex < satelliteCount; satelliteIndex++)
                            {
                                try
                                {
                                    // An id that is not an integer skips only this satellite,
                                    // since this continue belongs to the inner loop.
                                    satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }

                                try
                                {
                                    // An empty or non-numeric cno is stored as 0 instead of
                                    // skipping the satellite; elevation and azimuth below follow
                                    // the same rule.
                                    cno = Convert.ToInt32(fields[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }

                                try
                                {
                                    elevation = Convert.ToInt32(fields[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }

                                try
                                {
                                    azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                int signalId = 0;

                                try
                                {
                                    // The signal id comes from the element just before the
                                    // checksum and is the same for every group in the sentence; if
                                    // it is not an integer, every satellite is skipped in turn and
                                    // the sentence stores nothing.
                                    signalId = Convert.ToInt32(fields[fields.Length - 2]);
                                }
                                catch
                                {
                                    continue;
                                }

                                // A fresh Sattlelite_Info is built for each satellite and held in
                                // the satelliteInfo field. Dictionary entries are replaced, never
                                // edited in place, so any value to keep from an old entry has to
                                // be copied across explicitly.
                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = "E" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "Galileo";

                                // For a satellite already stored, signal id 1 overwrites angles
                                // and CNO and resets CNOL5 to 0, while signal id 8 keeps the
                                // stored angles and CNO and only sets CNOL5. So for a satellite
                                // reported on both signals, its CNOL5 value survives only when the
                                // signal 8 group is handled after the signal 1 group.
                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID)){
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "E5a" ;
                                        // These three values are read from the existing entry
                                        // before the indexer below replaces it.
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    // The indexer replaces the stored entry; for a signal id other
                                    // than 1 or 8 the replacement has only the number, key and
                                    // system name set.
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else{
                                    // For a satellite not yet stored, each signal fills its own
                                    // slot directly: signal 1 puts cno in CNO and signal 8 puts it
                                    // in CNOL5, with the other slot set to 0 and angles taken from
                                    // this sentence.
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "E1" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "E5a" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    // Add is reached only for keys the Contains test found absent.
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                        else{
                            continue;
                        }
                    }
                    else if (sentences[index].StartsWith("$BDGSV") || sentences[index].StartsWith("$BEGSV") || sentences[index].StartsWith("$BGGSV"))
                    {
                        // The three talker prefixes tested above share this branch and
                        // visibleSatelliteCounts[1]. Unlike the other GSV branches, no signal id
                        // is read: every satellite is stored with band "B1", key "B" plus the id
                        // and system name "Compass", and each sentence fully overwrites any
                        // existing entry.
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                        string[] fields = sentences[index].Split(new Char[] { ',', '*' });
                        fieldCount = fields.Length;
                        if (fieldCount > 5)
                        {
                            try
                            {
                                visibleCount = Convert.ToInt32(fields[3]);
                                visibleSatelliteCounts[1] = visibleCount;
                            }
                            catch { continue; }

                            // The group count uses the same rule as above; since the signal id is
                            // not read here, a sentence without one still works, e.g. four leading
                            // elements, three groups and the checksum make 17 elements and (17 -
                            // 5) / 4 = 3.
                            var satelliteCount = (fieldCount - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < satelliteCount; satelliteIndex++)
                            {
                                try
                                {
                                    satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }
                                try
                                {
                                    cno = Convert.ToInt32(fields[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = Convert.ToInt32(fields[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCID_Band = "B1";
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = "B" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "Compass";
                                satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                satelliteInfo.satelliteSCID_CNO = cno;
                                // The Contains test only chooses between the indexer and Add; the
                                // stored value is the same either way.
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
                    else if (sentences[index].StartsWith("$GLGSV") || sentences[index].StartsWith(GetString(6234)))//Glonass
                    {
                        // This branch fills visibleSatelliteCounts[2] and keys satellites as "R"
                        // plus the id. Merging mirrors the "E" branch: signal 1 sets band "R1"
                        // with fresh angles and CNO and clears CNOL5, while signal 8 takes its
                        // band from GetString(6274), keeps the stored angles and CNO, and writes
                        // cno to CNOL5.
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                        string[] fields = sentences[index].Split(new Char[] { ',', '*' });
                        fieldCount = fields.Length;
                        if (fieldCount > 5)
                        {
                            try
                            {
                                visibleCount = Convert.ToInt32(fields[3]);
                                visibleSatelliteCounts[2] = visibleCount;
                            }
                            catch { continue; }

                            var satelliteCount = (fieldCount - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < satelliteCount; satelliteIndex++)
                            {
                                try
                                {
                                    satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }
                                try
                                {
                                    cno = Convert.ToInt32(fields[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = Convert.ToInt32(fields[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                // As in the "E" branch, the signal id comes from the element
                                // before the checksum and a non-integer value skips every
                                // satellite of the sentence.
                                int signalId = 0;
                                try
                                {
                                    signalId = Convert.ToInt32(fields[fields.Length - 2]);
                                }
                                catch
                                {
                                    continue;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = "R" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "Glonass";
                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "R1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 =  0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Band = GetString(6274);
                                        // Angles and CNO come from the entry stored by an earlier
                                        // signal 1 report for this key, read before the indexer
                                        // replaces it.
                                        satelliteInfo.satelliteSCID_Elevation_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                }
                                else
                                {
                                    if (signalId ==1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "R1" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        // A first report on signal 8 takes its angles from this
                                        // sentence and leaves CNO at 0 until a signal 1 report for
                                        // the same key arrives.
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
                    }
                    else if (sentences[index].StartsWith(GetString(6288)))
                    {
                        // This branch fills visibleSatelliteCounts[3], keys satellites with the
                        // prefix from GetString(6304) and names the system with GetString(6312).
                        // Only signal id 1 sets band "E1", angles and CNO; any other signal id
                        // stores an entry with just the number, key and system name, replacing an
                        // existing one.
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                        string[] fields = sentences[index].Split(new Char[] { ',', '*' });
                        fieldCount = fields.Length;
                        if (fieldCount > 5)
                        {
                            try
                            {
                                visibleCount = Convert.ToInt32(fields[3]);
                                visibleSatelliteCounts[3] = visibleCount;
                            }
                            catch { continue; }

                            var satelliteCount = (fieldCount - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < satelliteCount; satelliteIndex++)
                            {
                                try
                                {
                                    satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }
                                try
                                {
                                    cno = Convert.ToInt32(fields[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = Convert.ToInt32(fields[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                int signalId = 0;
                                try
                                {
                                    signalId = Convert.ToInt32(fields[fields.Length - 2]);
                                }
                                catch
                                {
                                    continue;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                // This prefix is the same one GNGSA uses for system id 2, so ids
                                // counted as used there produce the same key strings as satellites
                                // stored here.
                                satelliteInfo.satelliteSCID = GetString(6304) + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = GetString(6312);
                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "E1";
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
                                        satelliteInfo.satelliteSCID_Band = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                    }
                    else if (sentences[index].StartsWith("$GQGSV"))//Qzss
                    {
                        // This branch fills visibleSatelliteCounts[4] and keys satellites as "Q"
                        // plus the id. Here a signal 1 cno is stored in CNOL5 and a signal 6 cno
                        // in CNO.
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                        string[] fields = sentences[index].Split(new Char[] { ',', '*' });
                        fieldCount = fields.Length;
                        if (fieldCount > 5)
                        {
                            try
                            {
                                visibleCount = Convert.ToInt32(fields[3]);
                                visibleSatelliteCounts[4] = visibleCount;
                            }
                            catch { continue; }

                            var satelliteCount = (fieldCount - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < satelliteCount; satelliteIndex++)
                            {
                                try
                                {
                                    satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }
                                try
                                {
                                    cno = Convert.ToInt32(fields[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = Convert.ToInt32(fields[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                int signalId = 0;
                                try
                                {
                                    // Signal ids 1 and 6 are the ones handled in this branch; any
                                    // other id stores an entry with only the number, key and
                                    // system name.
                                    signalId = Convert.ToInt32(fields[fields.Length - 2]);
                                }
                                catch
                                {
                                    continue;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = "Q" + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = "Qzss";
                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                {
                                    // For a stored satellite, signal 1 refreshes angles and CNOL5
                                    // but keeps the stored CNO, and signal 6 refreshes CNO but
                                    // keeps the stored angles and CNOL5, so both values survive in
                                    // either arrival order.
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "Q1" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = LocationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    else if (signalId == 6)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "Q5" ;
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
                                        satelliteInfo.satelliteSCID_Band = "Q1" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        // A first report leaves the other signal's slot at 0:
                                        // signal 1 stores CNO 0 and CNOL5 cno, and signal 6 stores
                                        // the reverse.
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    else if (signalId == 6)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "Q5" ;
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                    }
                    else if (sentences[index].StartsWith("$GNGSV") || sentences[index].StartsWith(GetString(6412)))
                    {
                        // This branch, for $GNGSV and the prefix from GetString(6412), fills
                        // visibleSatelliteCounts[5], keys satellites with the GetString(6428)
                        // prefix and the system name from GetString(6436), and merges signals 1
                        // ("E1") and 8 ("E5a") in the same way as the "E" branch.
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                        string[] fields = sentences[index].Split(new Char[] { ',', '*' });
                        fieldCount = fields.Length;
                        if (fieldCount > 5)
                        {
                            try
                            {
                                visibleCount = Convert.ToInt32(fields[3]);
                                visibleSatelliteCounts[5] = visibleCount;
                            }
                            catch { continue; }

                            var satelliteCount = (fieldCount - 5) / 4;
                            for (int satelliteIndex = 0; satelliteIndex < satelliteCount; satelliteIndex++)
                            {
                                try
                                {
                                    satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                }
                                catch { continue; }
                                try
                                {
                                    cno = Convert.ToInt32(fields[7 + satelliteIndex * 4]);
                                }
                                catch (Exception)
                                {
                                    cno = 0;
                                }
                                try
                                {
                                    elevation = Convert.ToInt32(fields[5 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    elevation = 0;
                                }
                                try
                                {
                                    azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                }
                                catch
                                {
                                    azimuth = 0;
                                }
                                int signalId = 0;
                                try
                                {
                                    signalId = Convert.ToInt32(fields[fields.Length - 2]);
                                }
                                catch
                                {
                                    continue;
                                }

                                satelliteInfo = new Sattlelite_Info();
                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                satelliteInfo.satelliteSCID = GetString(6428) + satelliteId;
                                satelliteInfo.satelliteSCID_Galaxy = GetString(6436);
                                if (LocationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                {
                                    if (signalId == 1)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "E5a";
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
                                        satelliteInfo.satelliteSCID_Band = "E1";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = cno;
                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                    }
                                    else if (signalId == 8)
                                    {
                                        satelliteInfo.satelliteSCID_Band = "E5a";
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                    }
                                    LocationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                }
                            }
                        }
                    }
                    else if (sentences[index].Contains("$GNGSA"))
                    {
                        // GNGSA is matched with Contains rather than StartsWith, as are the GGA
                        // and VTG branches, so the tag may sit anywhere in the sentence. The
                        // layout read is mode in field 1, fix type in 2, twelve used-satellite
                        // slots in 3 to 14, PDOP, HDOP and VDOP in 15 to 17, and a system id in
                        // 18.
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                        string[] fields = sentences[index].Split(new Char[] { ',', '*' });

                        // More than 14 elements covers the satellite slots, but field 18 may still
                        // be missing; in that case mode and fix type are stored and the continue
                        // in the system id catch skips the rest of the sentence.
                        if (fields.Length > 14)
                        {
                            try
                            {
                                LocationInfo.GSA_Location_Mode = fields[1];
                                // The inner try keeps a bad fix type from skipping the rest of the
                                // sentence; it is stored as -1 instead.
                                try
                                {
                                    LocationInfo.GSA_Location_Form = Convert.ToInt32(fields[2]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_Form = -1;
                                }
                                int systemId = 0;
                                string usedSatelliteId = string.Empty;
                                try
                                {
                                    systemId = Convert.ToInt32(fields[18]);
                                }
                                catch
                                {
                                    continue;
                                }
                                // Slots 3 to 14 are read in turn; an empty slot fails
                                // Convert.ToInt32 and is skipped, so a sentence listing five
                                // satellites adds at most five ids.
                                for (int i = 3; i < 15; i++)
                                {
                                    try
                                    {
                                        satelliteId = Convert.ToInt32(fields[i]);

                                        // System ids 1 to 6 pick the same key prefixes the GSV
                                        // branches use: 1 "E", 2 the GetString(6304) prefix, 3
                                        // "Q", 4 "R", 5 the GetString(6428) prefix and 6 "B".
                                        switch (systemId)
                                        {
                                            case 1:
                                                usedSatelliteId = "E" + satelliteId;
                                                break;
                                            case 2:
                                                usedSatelliteId = GetString(6304) + satelliteId;
                                                break;
                                            case 3:
                                                usedSatelliteId = "Q" + satelliteId;
                                                break;
                                            case 4:
                                                usedSatelliteId = "R" + satelliteId;
                                                break;
                                            case 5:
                                                usedSatelliteId = GetString(6428) + satelliteId;
                                                break;
                                            case 6:
                                                usedSatelliteId = "B" + satelliteId;
                                                break;
                                        }
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                    // The Contains check keeps each id once. usedSatelliteIds is
                                    // not cleared in this method, so ids gathered from several GSA
                                    // sentences and from earlier calls all add to the count.
                                    if (!usedSatelliteIds.Contains(usedSatelliteId))
                                    {
                                        usedSatelliteIds.Add(usedSatelliteId);
                                    }

                                }
                                // The stored count is the size of usedSatelliteIds after this
                                // sentence, not the number of ids this sentence listed.
                                LocationInfo.Location_UsedSattleliteNumb = usedSatelliteIds.Count;
                                try
                                {
                                    // Fields 15 to 17 exist whenever field 18 did, so these
                                    // catches only handle values that ParseDouble rejects, each
                                    // falling back to 0.0.
                                    LocationInfo.GSA_Location_PDOP = ParseDouble(fields[15]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_PDOP = 0.0;
                                }
                                try
                                {
                                    LocationInfo.GSA_Location_HDOP = ParseDouble(fields[16]);
                                }
                                catch
                                {
                                    LocationInfo.GSA_Location_HDOP = 0.0;
                                }
                                try
                                {
                                    LocationInfo.GSA_Location_VDOP = ParseDouble(fields[17]);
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
                    else if (sentences[index].Contains("$GPGGA"))
                    {
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                        string[] fields = sentences[index].Split((new Char[] { ',', '*' }));

                        // More than 14 elements guarantees every index read below exists, up to
                        // fields[11].
                        if (fields.Length > 14)
                        {
                            try{
                                LocationInfo.GGA_Location_UTC = fields[1];
                            }catch{
                                LocationInfo.GGA_Location_UTC = string.Empty;
                            }

                            try{
                                // Field 3 goes to GGA_Location_Longitude and field 2 to
                                // GGA_Location_Longitude_Numb; fields 5 and 4 fill the latitude
                                // pair the same way, the same letter-and-number pairing the RMC
                                // branch uses.
                                LocationInfo.GGA_Location_Longitude = fields[3];
                            }catch{
                                LocationInfo.GGA_Location_Longitude = string.Empty;
                            }

                            try{
                                LocationInfo.GGA_Location_Longitude_Numb = fields[2];
                            }catch{
                                LocationInfo.GGA_Location_Longitude_Numb = string.Empty;
                            }

                            try{
                                LocationInfo.GGA_Location_Latitude = fields[5];
                            }catch{
                                LocationInfo.GGA_Location_Latitude = string.Empty;
                            }

                            try{
                                LocationInfo.GGA_Location_Latitude_Numb = fields[4];
                            }catch{
                                LocationInfo.GGA_Location_Latitude_Numb = string.Empty;
                            }

                            try{
                                LocationInfo.GGA_Location_Mode_Indication = fields[6];
                            }catch{
                                LocationInfo.GGA_Location_Mode_Indication = string.Empty;
                            }

                            try
                            {
                                // The satellite count, HDOP, altitude and field 11 fall back to 0
                                // or 0.0 when parsing throws, so an empty field 7 stores 0.
                                LocationInfo.GGA_Location_SV_Number = Convert.ToInt32(fields[7]);
                            }
                            catch (Exception)
                            {
                                LocationInfo.GGA_Location_SV_Number = 0;
                            }

                            try
                            {
                                LocationInfo.GGA_Location_HDOP = ParseDouble(fields[8]);
                            }
                            catch (Exception)
                            {
                                LocationInfo.GGA_Location_HDOP = 0.0;
                            }

                            try
                            {
                                LocationInfo.GGA_Location_Altitude = ParseDouble(fields[9]);
                            }
                            catch (Exception)
                            {
                                LocationInfo.GGA_Location_Altitude = 0.0;
                            }

                            try
                            {
                                // Field 10 is not read; field 11 is stored as GGA_Location_Level.
                                LocationInfo.GGA_Location_Level = ParseDouble(fields[11]);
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
                    else if (sentences[index].Contains("$GPVTG"))
                    {
                        // VTG needs only more than five elements, so fields[7] and fields[9] may
                        // be missing; their catches then store -1 for the rate and an empty mode.
                        // The -1 also marks a rate that failed to parse, setting it apart from a
                        // real 0.
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                        string[] fields = sentences[index].Split((new Char[] { ',', '*' }));

                        if (fields.Length > 5)
                        {
                            try
                            {
                                LocationInfo.VTG_True_North_Groud_Heading = fields[1];
                            }
                            catch
                            {
                                LocationInfo.VTG_True_North_Groud_Heading = "";
                                continue;
                            }
                            try
                            {
                                LocationInfo.VTG_Ground_Rate_Nautical = ParseDouble(fields[5]);
                            }
                            catch
                            {
                                LocationInfo.VTG_Ground_Rate_Nautical = -1;
                            }
                            try
                            {
                                LocationInfo.VTG_Ground_Rate_Kilometer = ParseDouble(fields[7]);
                            }
                            catch
                            {
                                LocationInfo.VTG_Ground_Rate_Kilometer = -1;
                            }
                            try
                            {
                                LocationInfo.VTG_Location_Mode_Indication = fields[9];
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
                        // Sentences that pass validation but match no branch are still logged, so
                        // sentenceLog holds every valid sentence reached, except an RMC that ends
                        // the pass with a fix time.
                        sentenceLog = sentenceLog + GetString(5948) + DateTime.Now.ToString("HH:mm:ss:fff") + "    " + sentences[index] + GetString(6014);
                    }
                }
            }
            catch (Exception e)
            {
                // Unexpected failures are written to the log at level 3 and shown to the user;
                // state already changed by earlier sentences is kept.
                WriteLog(Main.errInfoFileName, e.ToString(), 3);//写入error.log文件
                ShowMessage(e.ToString());
            }
        }

        #endregion
    }
}
