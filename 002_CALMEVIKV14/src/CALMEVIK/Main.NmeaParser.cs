/*
 * Splits a block of received text into '$'-prefixed, comma-separated sentences and parses them in
 * order into the form's shared locationInfo state. It stops at the first piece that fails the
 * opening check and keeps that piece in endAnalyInfo. An rmcPattern match first runs
 * StoreLocationData and ResetLocationFields, then fills the RMC_ fields. Six prefix branches merge
 * per-satellite groups into locationInfo.satelliteSCID and set satellitesInViewBySystem slots 0 to
 * 5. Three substring branches fill the GSA_, GGA_ and VTG_ fields; the GSA_ branch also grows
 * usedSatelliteIds. Each sentence that passes the check is appended to both parse logs.
 */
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
        /// <summary>
        /// NoInlining stops the JIT from folding this method into its caller, so it stays a
        /// separate frame in stack traces such as the one written by the outer catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseNmeaSentence(string receivedText)
        {
            // This outer handler catches anything the per-field handlers below let through: a null
            // receivedText, a throwing regex, StoreLocationData or ResetLocationFields, or a
            // dictionary call. When it fires, the remaining sentences of this call are dropped.
            try
            {
                // Every occurrence of the GetString(5934) text is removed before splitting. The
                // split below and the '$' check therefore see the text without it.
                string nmeaText = receivedText.Replace(GetString(5934), string.Empty);
                // The GetString(5940) value is used as a regular expression, not as a literal
                // separator. Regex.Split returns an empty last element when the text ends with a
                // match, and that element is handled by the check below like any other
                // non-sentence.
                string[] sentences = Regex.Split(nmeaText, GetString(5940));
                // These holders are declared outside the sentence loop and are shared by all six
                // satellite branches. The cno, elevation and azimuth catches reset them to 0. A
                // failed satellite-id parse skips the satellite instead, so a stale id is never
                // written into a record.
                int satellitesInView = 0;
                int satelliteId = 0;
                int cno = 0;
                int elevation = 0;
                int azimuth = 0;
                // Sentences are handled strictly in split order. Because of the early return
                // below, a bad piece in the middle stops the sentences after it from being parsed
                // in this call.
                foreach (string sentence in sentences)
                {
                    // The cheap '$' test runs before the sentencePattern regex. Both must pass, or
                    // the piece is treated as leftover text. An empty element fails the '$' test.
                    if (!sentence.StartsWith("$") || !Regex.Match(sentence, sentencePattern).Success)
                    {
                        // The rejected piece is kept in endAnalyInfo, replacing its old value, and
                        // the method returns at once. Sentences already parsed in this call keep
                        // their effects on locationInfo and the logs.
                        endAnalyInfo = sentence;
                        return;
                    }
                    // The branches are tried in a fixed order: rmcPattern first, then six
                    // StartsWith prefix tests, then three Contains tests, then a log-only
                    // fallback. A sentence is handled by the first branch that matches, so moving
                    // a test changes which parser claims an overlapping sentence.
                    if (Regex.Match(sentence, rmcPattern).Success)
                    {
                        // The calling thread blocks for 10 ms on each rmcPattern sentence before
                        // anything is stored. This is done even when the sentence later turns out
                        // to have too few fields.
                        Thread.Sleep(10);
                        // StoreLocationData runs before ResetLocationFields, and both run before
                        // any RMC_ field is written. Whatever they do with locationInfo therefore
                        // acts on values gathered since the previous rmcPattern sentence. Swapping
                        // them would reset before storing.
                        StoreLocationData();
                        ResetLocationFields();
                        // Entries are separated by "---". The time uses "HH:mm:ss.FFF", where FFF
                        // drops trailing zero digits, so 12:05:07.100 becomes "12:05:07.1". The
                        // log string is rebuilt by concatenation on each sentence and grows
                        // without limit here.
                        nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                        // portInfoParseLog gets the same sentence and ":Parse---" marker but no
                        // timestamp.
                        portInfoParseLog += sentence + ":Parse---";
                        // Splitting on both ',' and '*' puts the text after '*' in its own final
                        // element. For example, "...,A*4F" ends with "A" and "4F", so the field
                        // before '*' keeps its index free of the trailing part.
                        string[] fields = sentence.Split(',', '*');
                        // With more than 12 elements, every index used below, up to fields[12],
                        // exists. Shorter sentences are logged but leave rmcCount and the RMC_
                        // fields untouched.
                        if (fields.Length > 12)
                        {
                            // rmcCount counts only rmcPattern sentences that pass the length
                            // guard, not every rmcPattern sentence.
                            rmcCount++;
                            if (fields[1] != "" || fields[1] != string.Empty)
                            {
                                locationInfo.RMC_Location_UTC = fields[1];
                            }
                            // RMC_Location_Status is set only when field 2 equals one of the two
                            // GetString values. Any other value leaves it as it stood after
                            // ResetLocationFields.
                            if (fields[2] == GetString(5426) || fields[2] == GetString(6022))
                            {
                                locationInfo.RMC_Location_Status = fields[2];
                            }
                            // Field 4 is copied into RMC_Location_Longitude only when it equals
                            // one of two accepted GetString values. Otherwise the earlier value
                            // stays.
                            if (fields[4] == GetString(6028) || fields[4] == GetString(6034))
                            {
                                locationInfo.RMC_Location_Longitude = fields[4];
                            }
                            // Field 6 goes into RMC_Location_Latitude under the same two-value
                            // acceptance rule, using a different pair of strings.
                            if (fields[6] == GetString(6040) || fields[6] == GetString(6046))
                            {
                                locationInfo.RMC_Location_Latitude = fields[6];
                            }
                            // The raw text of fields 3 and 5 is stored in the _Numb properties
                            // without conversion. Any unit or format handling is left to whoever
                            // reads them.
                            try
                            {
                                locationInfo.RMC_Location_Longitude_Numb = fields[3];
                            }
                            catch (Exception)
                            {
                                locationInfo.RMC_Location_Longitude_Numb = "";
                            }
                            try
                            {
                                locationInfo.RMC_Location_Latitude_Numb = fields[5];
                            }
                            catch (Exception)
                            {
                                locationInfo.RMC_Location_Latitude_Numb = "";
                            }
                            try
                            {
                                // Field 7 is parsed with the current culture and rounded to two
                                // places, so "0.567" becomes 0.57. An empty or non-numeric field
                                // throws and sets the speed to 0.0.
                                locationInfo.RMC_Location_Speed = Math.Round(Convert.ToDouble(fields[7]), 2);
                            }
                            catch (Exception)
                            {
                                locationInfo.RMC_Location_Speed = 0.0;
                            }
                            // An empty field 9 gives an empty RMC_UTC_Date. Any non-empty value is
                            // reformatted according to its length.
                            if (fields[9] != "")
                            {
                                string date = fields[9];
                                string year = string.Empty;
                                string month = string.Empty;
                                string day = string.Empty;
                                // For a six-character value read as ddmmyy, the day comes from
                                // characters 0–1, the month from 2–3, and the year is
                                // GetString(6052) followed by characters 4–5.
                                if (date.Length == 6)
                                {
                                    year = GetString(6052) + date.Substring(4, 2);
                                    month = date.Substring(2, 2);
                                    day = date.Substring(0, 2);
                                }
                                else
                                {
                                    // A five-character value is read as dmmyy. The single day
                                    // digit is prefixed with GetString(3538), the month is
                                    // characters 1–2, and the year suffix is characters 3–4. Any
                                    // other length leaves all three parts empty, and they are
                                    // still passed to the format below.
                                    if (date.Length == 5)
                                    {
                                        year = GetString(6052) + date.Substring(3, 2);
                                        month = date.Substring(1, 2);
                                        day = GetString(3538) + date.Substring(0, 1);
                                    }
                                }
                                // The three parts are inserted into the GetString(6060) format
                                // string as arguments 0, 1 and 2, in the order year, month, day.
                                locationInfo.RMC_UTC_Date = string.Format(GetString(6060), year, month, day);
                            }
                            else
                            {
                                locationInfo.RMC_UTC_Date = "";
                            }
                            // Field 12 is copied as is. It is safe to index because of the length
                            // guard above.
                            locationInfo.RMC_Location_Mode_Indication = fields[12];
                        }
                    }
                    else
                    {
                        // This is the first of six satellite-list branches that share one layout.
                        // Field 3 holds the in-view count, followed by four-field groups per
                        // satellite, with the signal id just before '*'. This branch writes slot 0
                        // of satellitesInViewBySystem and keys satellites with the GetString(6102)
                        // prefix.
                        if (sentence.StartsWith(GetString(6086)))
                        {
                            nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                            portInfoParseLog += sentence + ":Parse---";
                            string[] fields = sentence.Split(',', '*');
                            int fieldCount = fields.Length;
                            // More than 5 fields are required before any index is read. At exactly
                            // 6 fields, the count in field 3 is recorded but the satellite loop
                            // below runs zero times.
                            if (fieldCount > 5)
                            {
                                try
                                {
                                    // The count is stored in slot 0 only if field 3 parses as an
                                    // integer. On failure, continue leaves the satellite loop and
                                    // moves to the next sentence, so the slot keeps its previous
                                    // count.
                                    satellitesInView = Convert.ToInt32(fields[3]);
                                    satellitesInViewBySystem[0] = satellitesInView;
                                }
                                catch (Exception)
                                {
                                    satellitesInView = 0;
                                    continue;
                                }
                                // The sentence is 4 leading fields plus 4 per satellite, plus 2
                                // trailing elements when a signal id is present, or 1 when it is
                                // not. Integer division gives the same count either way: 4
                                // satellites make 22 elements, and (22−5)/4 = 4; without the
                                // signal field it is 21, and 16/4 = 4.
                                int satellitesInSentence = (fieldCount - 5) / 4;
                                // Group i sits at offsets 4+4i (id), 5+4i (elevation), 6+4i
                                // (azimuth) and 7+4i (cno). For i = 1 these are fields 8, 9, 10
                                // and 11.
                                for (int satelliteIndex = 0; satelliteIndex < satellitesInSentence; satelliteIndex++)
                                {
                                    try
                                    {
                                        // A satellite whose id field is empty or not an integer is
                                        // skipped. This continue moves to the next group of the
                                        // same sentence, not to the next sentence.
                                        satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                    try
                                    {
                                        // An empty signal value, which Convert.ToInt32 rejects, is
                                        // stored as 0 rather than skipping the satellite.
                                        cno = Convert.ToInt32(fields[7 + satelliteIndex * 4]);
                                    }
                                    catch (Exception)
                                    {
                                        cno = 0;
                                    }
                                    try
                                    {
                                        // Elevation and azimuth fall back to 0 when their fields
                                        // are blank. Their order of parsing does not matter
                                        // because each uses a fixed offset.
                                        elevation = Convert.ToInt32(fields[5 + satelliteIndex * 4]);
                                    }
                                    catch (Exception)
                                    {
                                        elevation = 0;
                                    }
                                    try
                                    {
                                        azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                    }
                                    catch (Exception)
                                    {
                                        azimuth = 0;
                                    }
                                    // signalId is reset to 0 for each satellite, so a value from
                                    // an earlier sentence is never reused.
                                    int signalId = 0;
                                    try
                                    {
                                        // The second-to-last element is the field just before '*'.
                                        // For "...,25,1*4F" the split ends with "25", "1", "4F",
                                        // so this reads 1. The element is the same for every
                                        // group, so a parse failure here skips all satellites of
                                        // the sentence.
                                        signalId = Convert.ToInt32(fields[fields.Length - 2]);
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                    // A new object is made for each satellite and stored as the
                                    // dictionary value. Records already stored are therefore never
                                    // changed by later iterations through the satelliteInfo field.
                                    satelliteInfo = new Sattlelite_Info();
                                    satelliteInfo.satelliteSCIDNumb = satelliteId;
                                    // The key is the branch's GetString prefix followed by the
                                    // decimal id, for example prefix + "12". The same prefixes are
                                    // rebuilt in the GSA_ branch, so both places must stay in
                                    // step.
                                    satelliteInfo.satelliteSCID = GetString(6102) + satelliteId;
                                    satelliteInfo.satelliteSCID_Galaxy = GetString(6108);
                                    // When the key already exists, the new record merges with the
                                    // stored one. Which values come from the sentence and which
                                    // are kept from the stored record depends on signalId.
                                    if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                    {
                                        // Signal 1 takes elevation, azimuth and cno from this
                                        // sentence and sets CNOL5 to 0. This clears any
                                        // second-band value stored earlier for the key.
                                        if (signalId == 1)
                                        {
                                            satelliteInfo.satelliteSCID_Band = GetString(6118);
                                            satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                            satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                            satelliteInfo.satelliteSCID_CNO = cno;
                                            satelliteInfo.satelliteSCID_CNOL5 = 0;
                                        }
                                        else
                                        {
                                            // Signal 8 keeps the stored elevation, azimuth and CNO
                                            // and puts this sentence's cno into CNOL5. The two
                                            // signal ids thus fill separate columns of one record.
                                            // Any other signal value leaves the band and
                                            // measurement properties at their defaults.
                                            if (signalId == 8)
                                            {
                                                satelliteInfo.satelliteSCID_Band = GetString(6126);
                                                satelliteInfo.satelliteSCID_Elevation_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                                satelliteInfo.satelliteSCID_Azimuth_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                                satelliteInfo.satelliteSCID_CNO = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                                satelliteInfo.satelliteSCID_CNOL5 = cno;
                                            }
                                        }
                                        // The merged record replaces the stored one by key, so
                                        // only the newest merge for each satellite is kept.
                                        locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                    }
                                    else
                                    {
                                        // For a key not seen before, there is no stored record to
                                        // merge with, so every value comes from this sentence.
                                        if (signalId == 1)
                                        {
                                            satelliteInfo.satelliteSCID_Band = GetString(6118);
                                            satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                            satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                            satelliteInfo.satelliteSCID_CNO = cno;
                                            satelliteInfo.satelliteSCID_CNOL5 = 0;
                                        }
                                        else
                                        {
                                            // A first-seen satellite on signal 8 gets CNO 0 and
                                            // its cno in CNOL5. A later signal-1 sentence fills
                                            // CNO but resets CNOL5.
                                            if (signalId == 8)
                                            {
                                                satelliteInfo.satelliteSCID_Band = GetString(6126);
                                                satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                satelliteInfo.satelliteSCID_CNO = 0;
                                                satelliteInfo.satelliteSCID_CNOL5 = cno;
                                            }
                                        }
                                        // Add throws on a duplicate key. The Contains check above
                                        // keeps this line to new keys only, and the duplicate
                                        // would otherwise land in the outer catch.
                                        locationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The second satellite-list branch accepts any of three prefixes and
                            // writes slot 1 of satellitesInViewBySystem. Unlike the other five, it
                            // reads no signal id, so every group is stored whatever the last field
                            // holds.
                            if (sentence.StartsWith(GetString(6140)) || sentence.StartsWith(GetString(6156)) || sentence.StartsWith(GetString(6172)))
                            {
                                nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                                portInfoParseLog += sentence + ":Parse---";
                                string[] fields = sentence.Split(',', '*');
                                int fieldCount = fields.Length;
                                if (fieldCount > 5)
                                {
                                    try
                                    {
                                        // A failed count parse moves on to the next sentence and
                                        // leaves slot 1 unchanged, as in the first branch.
                                        satellitesInView = Convert.ToInt32(fields[3]);
                                        satellitesInViewBySystem[1] = satellitesInView;
                                    }
                                    catch (Exception)
                                    {
                                        satellitesInView = 0;
                                        continue;
                                    }
                                    // The same (fieldCount − 5) / 4 count applies. For example, 2
                                    // groups with a trailing signal field make 14 elements, giving
                                    // 9/4 = 2.
                                    int satellitesInSentence = (fieldCount - 5) / 4;
                                    for (int satelliteIndex = 0; satelliteIndex < satellitesInSentence; satelliteIndex++)
                                    {
                                        try
                                        {
                                            // An unparsable id skips just this group. The offsets
                                            // match the first branch.
                                            satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                        }
                                        catch (Exception)
                                        {
                                            continue;
                                        }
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
                                        catch (Exception)
                                        {
                                            elevation = 0;
                                        }
                                        try
                                        {
                                            azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                        }
                                        catch (Exception)
                                        {
                                            azimuth = 0;
                                        }
                                        // The band is always the literal "Data service" in this
                                        // branch. The signal value goes into CNOL5 while CNO is
                                        // set to 0.
                                        satelliteInfo = new Sattlelite_Info();
                                        satelliteInfo.satelliteSCID_Band = "Data service";
                                        satelliteInfo.satelliteSCIDNumb = satelliteId;
                                        // Keys use the GetString(6196) prefix. In the GSA_ branch
                                        // this prefix corresponds to system id 6.
                                        satelliteInfo.satelliteSCID = GetString(6196) + satelliteId;
                                        satelliteInfo.satelliteSCID_Galaxy = GetString(6204);
                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                        satelliteInfo.satelliteSCID_CNO = 0;
                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                        // No merge happens here. An existing record is replaced
                                        // outright, so nothing stored earlier for the key
                                        // survives.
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
                                // The third satellite-list branch takes two prefixes, writes slot
                                // 2, and merges signals 1 and 8 like the first branch. Its band
                                // labels come from GetString(6266) and GetString(6274).
                                if (sentence.StartsWith(GetString(6218)) || sentence.StartsWith(GetString(6234)))
                                {
                                    nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                                    portInfoParseLog += sentence + ":Parse---";
                                    string[] fields = sentence.Split(',', '*');
                                    int fieldCount = fields.Length;
                                    if (fieldCount > 5)
                                    {
                                        try
                                        {
                                            // A failed count parse skips the sentence and leaves
                                            // slot 2 unchanged.
                                            satellitesInView = Convert.ToInt32(fields[3]);
                                            satellitesInViewBySystem[2] = satellitesInView;
                                        }
                                        catch (Exception)
                                        {
                                            satellitesInView = 0;
                                            continue;
                                        }
                                        // The group count and offsets are the same as in the first
                                        // branch.
                                        int satellitesInSentence = (fieldCount - 5) / 4;
                                        for (int satelliteIndex = 0; satelliteIndex < satellitesInSentence; satelliteIndex++)
                                        {
                                            try
                                            {
                                                satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                            }
                                            catch (Exception)
                                            {
                                                continue;
                                            }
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
                                            catch (Exception)
                                            {
                                                elevation = 0;
                                            }
                                            try
                                            {
                                                azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                            }
                                            catch (Exception)
                                            {
                                                azimuth = 0;
                                            }
                                            int signalId = 0;
                                            try
                                            {
                                                // The signal field is shared by all groups. A parse
                                                // failure here skips every satellite in the
                                                // sentence.
                                                signalId = Convert.ToInt32(fields[fields.Length - 2]);
                                            }
                                            catch (Exception)
                                            {
                                                continue;
                                            }
                                            satelliteInfo = new Sattlelite_Info();
                                            satelliteInfo.satelliteSCIDNumb = satelliteId;
                                            // Keys use the GetString(6250) prefix, which the GSA_
                                            // branch maps from system id 4.
                                            satelliteInfo.satelliteSCID = GetString(6250) + satelliteId;
                                            satelliteInfo.satelliteSCID_Galaxy = GetString(6256);
                                            if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                            {
                                                // Signal 1 refreshes the angles and CNO and zeroes
                                                // CNOL5. Signal 8 below keeps the stored angles and
                                                // CNO and sets only CNOL5.
                                                if (signalId == 1)
                                                {
                                                    satelliteInfo.satelliteSCID_Band = GetString(6266);
                                                    satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                    satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                    satelliteInfo.satelliteSCID_CNO = cno;
                                                    satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                }
                                                else
                                                {
                                                    if (signalId == 8)
                                                    {
                                                        // The stored record is looked up by key three times
                                                        // here. This is safe because this path only runs
                                                        // after the Contains check succeeded.
                                                        satelliteInfo.satelliteSCID_Band = GetString(6274);
                                                        satelliteInfo.satelliteSCID_Elevation_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                                        satelliteInfo.satelliteSCID_Azimuth_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                                        satelliteInfo.satelliteSCID_CNO = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                                    }
                                                }
                                                locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                            }
                                            else
                                            {
                                                // A new key on signal 8 starts with CNO 0. Any other
                                                // signal value stores a record carrying only the id,
                                                // key and group label.
                                                if (signalId == 1)
                                                {
                                                    satelliteInfo.satelliteSCID_Band = GetString(6266);
                                                    satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                    satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                    satelliteInfo.satelliteSCID_CNO = cno;
                                                    satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                }
                                                else
                                                {
                                                    if (signalId == 8)
                                                    {
                                                        satelliteInfo.satelliteSCID_Band = GetString(6274);
                                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                        satelliteInfo.satelliteSCID_CNO = 0;
                                                        satelliteInfo.satelliteSCID_CNOL5 = cno;
                                                    }
                                                }
                                                locationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The fourth satellite-list branch writes slot 3 and handles
                                    // only signal 1. It uses band GetString(6118), the same label
                                    // as the first and sixth branches.
                                    if (sentence.StartsWith(GetString(6288)))
                                    {
                                        nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                                        portInfoParseLog += sentence + ":Parse---";
                                        string[] fields = sentence.Split(',', '*');
                                        int fieldCount = fields.Length;
                                        if (fieldCount > 5)
                                        {
                                            try
                                            {
                                                // A failed count parse skips the sentence and leaves
                                                // slot 3 unchanged.
                                                satellitesInView = Convert.ToInt32(fields[3]);
                                                satellitesInViewBySystem[3] = satellitesInView;
                                            }
                                            catch (Exception)
                                            {
                                                satellitesInView = 0;
                                                continue;
                                            }
                                            // The group count and field offsets match the other
                                            // satellite branches.
                                            int satellitesInSentence = (fieldCount - 5) / 4;
                                            for (int satelliteIndex = 0; satelliteIndex < satellitesInSentence; satelliteIndex++)
                                            {
                                                try
                                                {
                                                    satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                                }
                                                catch (Exception)
                                                {
                                                    continue;
                                                }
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
                                                catch (Exception)
                                                {
                                                    elevation = 0;
                                                }
                                                try
                                                {
                                                    azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                                }
                                                catch (Exception)
                                                {
                                                    azimuth = 0;
                                                }
                                                int signalId = 0;
                                                try
                                                {
                                                    signalId = Convert.ToInt32(fields[fields.Length - 2]);
                                                }
                                                catch (Exception)
                                                {
                                                    continue;
                                                }
                                                satelliteInfo = new Sattlelite_Info();
                                                satelliteInfo.satelliteSCIDNumb = satelliteId;
                                                // Keys use the GetString(6304) prefix, which the
                                                // GSA_ branch maps from system id 2.
                                                satelliteInfo.satelliteSCID = GetString(6304) + satelliteId;
                                                satelliteInfo.satelliteSCID_Galaxy = GetString(6312);
                                                if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                                {
                                                    // Only signal 1 fills in measurements. For any other
                                                    // signal the bare record, with id, key and group
                                                    // label only, still overwrites or adds the entry, so
                                                    // earlier angles and CNO for the key are lost.
                                                    if (signalId == 1)
                                                    {
                                                        satelliteInfo.satelliteSCID_Band = GetString(6118);
                                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                        satelliteInfo.satelliteSCID_CNO = cno;
                                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                    }
                                                    locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                                }
                                                else
                                                {
                                                    if (signalId == 1)
                                                    {
                                                        satelliteInfo.satelliteSCID_Band = GetString(6118);
                                                        satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                        satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                        satelliteInfo.satelliteSCID_CNO = cno;
                                                        satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                    }
                                                    // The Contains check above keeps Add from seeing a
                                                    // duplicate key.
                                                    locationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The fifth satellite-list branch writes slot 4 and
                                        // handles signals 1 and 6. Here signal 1 feeds CNOL5 and
                                        // signal 6 feeds CNO, the reverse of the signal-1 handling
                                        // in the other branches.
                                        if (sentence.StartsWith(GetString(6330)))
                                        {
                                            nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                                            portInfoParseLog += sentence + ":Parse---";
                                            string[] fields = sentence.Split(',', '*');
                                            int fieldCount = fields.Length;
                                            if (fieldCount > 5)
                                            {
                                                try
                                                {
                                                    // A failed count parse skips the sentence and leaves
                                                    // slot 4 unchanged.
                                                    satellitesInView = Convert.ToInt32(fields[3]);
                                                    satellitesInViewBySystem[4] = satellitesInView;
                                                }
                                                catch (Exception)
                                                {
                                                    satellitesInView = 0;
                                                    continue;
                                                }
                                                // The group count and offsets are the same as
                                                // before.
                                                int satellitesInSentence = (fieldCount - 5) / 4;
                                                for (int satelliteIndex = 0; satelliteIndex < satellitesInSentence; satelliteIndex++)
                                                {
                                                    try
                                                    {
                                                        satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        continue;
                                                    }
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
                                                    catch (Exception)
                                                    {
                                                        elevation = 0;
                                                    }
                                                    try
                                                    {
                                                        azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        azimuth = 0;
                                                    }
                                                    int signalId = 0;
                                                    try
                                                    {
                                                        signalId = Convert.ToInt32(fields[fields.Length - 2]);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        continue;
                                                    }
                                                    satelliteInfo = new Sattlelite_Info();
                                                    satelliteInfo.satelliteSCIDNumb = satelliteId;
                                                    // Keys use the GetString(6346) prefix, which the
                                                    // GSA_ branch maps from system id 3.
                                                    satelliteInfo.satelliteSCID = GetString(6346) + satelliteId;
                                                    satelliteInfo.satelliteSCID_Galaxy = GetString(6354);
                                                    if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                                    {
                                                        // For an existing key, signal 1 refreshes the angles
                                                        // and CNOL5 but keeps the stored CNO.
                                                        if (signalId == 1)
                                                        {
                                                            satelliteInfo.satelliteSCID_Band = GetString(6372);
                                                            satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                            satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                            satelliteInfo.satelliteSCID_CNO = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                                            satelliteInfo.satelliteSCID_CNOL5 = cno;
                                                        }
                                                        else
                                                        {
                                                            // For an existing key, signal 6 keeps the stored
                                                            // angles and CNOL5 and sets CNO from this sentence.
                                                            // Each signal therefore updates only its own column.
                                                            if (signalId == 6)
                                                            {
                                                                satelliteInfo.satelliteSCID_Band = GetString(6388);
                                                                satelliteInfo.satelliteSCID_Elevation_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                                                satelliteInfo.satelliteSCID_Azimuth_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                                                satelliteInfo.satelliteSCID_CNO = cno;
                                                                satelliteInfo.satelliteSCID_CNOL5 = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNOL5;
                                                            }
                                                        }
                                                        locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                                    }
                                                    else
                                                    {
                                                        // A new key on signal 1 gets CNO 0 and its cno in
                                                        // CNOL5. A new key on signal 6 gets the reverse,
                                                        // with CNOL5 0.
                                                        if (signalId == 1)
                                                        {
                                                            satelliteInfo.satelliteSCID_Band = GetString(6372);
                                                            satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                            satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                            satelliteInfo.satelliteSCID_CNO = 0;
                                                            satelliteInfo.satelliteSCID_CNOL5 = cno;
                                                        }
                                                        else
                                                        {
                                                            if (signalId == 6)
                                                            {
                                                                satelliteInfo.satelliteSCID_Band = GetString(6388);
                                                                satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                                satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                                satelliteInfo.satelliteSCID_CNO = cno;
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
                                            // The sixth satellite-list branch takes two prefixes,
                                            // writes slot 5, and merges signals 1 and 8 exactly
                                            // like the first branch, with the same band labels.
                                            if (sentence.StartsWith(GetString(6396)) || sentence.StartsWith(GetString(6412)))
                                            {
                                                nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                                                portInfoParseLog += sentence + ":Parse---";
                                                string[] fields = sentence.Split(',', '*');
                                                int fieldCount = fields.Length;
                                                if (fieldCount > 5)
                                                {
                                                    try
                                                    {
                                                        // A failed count parse skips the sentence and leaves
                                                        // slot 5 unchanged.
                                                        satellitesInView = Convert.ToInt32(fields[3]);
                                                        satellitesInViewBySystem[5] = satellitesInView;
                                                    }
                                                    catch (Exception)
                                                    {
                                                        satellitesInView = 0;
                                                        continue;
                                                    }
                                                    // The group count and offsets are the same as
                                                    // before.
                                                    int satellitesInSentence = (fieldCount - 5) / 4;
                                                    for (int satelliteIndex = 0; satelliteIndex < satellitesInSentence; satelliteIndex++)
                                                    {
                                                        try
                                                        {
                                                            satelliteId = Convert.ToInt32(fields[4 + satelliteIndex * 4]);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            continue;
                                                        }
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
                                                        catch (Exception)
                                                        {
                                                            elevation = 0;
                                                        }
                                                        try
                                                        {
                                                            azimuth = Convert.ToInt32(fields[6 + satelliteIndex * 4]);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            azimuth = 0;
                                                        }
                                                        int signalId = 0;
                                                        try
                                                        {
                                                            signalId = Convert.ToInt32(fields[fields.Length - 2]);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            continue;
                                                        }
                                                        satelliteInfo = new Sattlelite_Info();
                                                        satelliteInfo.satelliteSCIDNumb = satelliteId;
                                                        // Keys use the GetString(6428) prefix, which the
                                                        // GSA_ branch maps from system id 5.
                                                        satelliteInfo.satelliteSCID = GetString(6428) + satelliteId;
                                                        satelliteInfo.satelliteSCID_Galaxy = GetString(6436);
                                                        if (locationInfo.satelliteSCID.Keys.Contains(satelliteInfo.satelliteSCID))
                                                        {
                                                            // The merge rules match the first branch: signal 1
                                                            // refreshes the angles and CNO and zeroes CNOL5;
                                                            // signal 8 keeps the stored angles and CNO and sets
                                                            // CNOL5.
                                                            if (signalId == 1)
                                                            {
                                                                satelliteInfo.satelliteSCID_Band = GetString(6118);
                                                                satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                                satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                                satelliteInfo.satelliteSCID_CNO = cno;
                                                                satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                            }
                                                            else
                                                            {
                                                                if (signalId == 8)
                                                                {
                                                                    satelliteInfo.satelliteSCID_Band = GetString(6126);
                                                                    satelliteInfo.satelliteSCID_Elevation_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Elevation_Angle;
                                                                    satelliteInfo.satelliteSCID_Azimuth_Angle = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_Azimuth_Angle;
                                                                    satelliteInfo.satelliteSCID_CNO = locationInfo.satelliteSCID[satelliteInfo.satelliteSCID].satelliteSCID_CNO;
                                                                    satelliteInfo.satelliteSCID_CNOL5 = cno;
                                                                }
                                                            }
                                                            locationInfo.satelliteSCID[satelliteInfo.satelliteSCID] = satelliteInfo;
                                                        }
                                                        else
                                                        {
                                                            // For a new key, the signal decides whether cno goes
                                                            // into CNO (signal 1) or CNOL5 (signal 8).
                                                            if (signalId == 1)
                                                            {
                                                                satelliteInfo.satelliteSCID_Band = GetString(6118);
                                                                satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                                satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                                satelliteInfo.satelliteSCID_CNO = cno;
                                                                satelliteInfo.satelliteSCID_CNOL5 = 0;
                                                            }
                                                            else
                                                            {
                                                                if (signalId == 8)
                                                                {
                                                                    satelliteInfo.satelliteSCID_Band = GetString(6126);
                                                                    satelliteInfo.satelliteSCID_Elevation_Angle = elevation;
                                                                    satelliteInfo.satelliteSCID_Azimuth_Angle = azimuth;
                                                                    satelliteInfo.satelliteSCID_CNO = 0;
                                                                    satelliteInfo.satelliteSCID_CNOL5 = cno;
                                                                }
                                                            }
                                                            locationInfo.satelliteSCID.Add(satelliteInfo.satelliteSCID, satelliteInfo);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // From here on the tests use Contains, which matches
                                                // anywhere in the sentence. They are reached only by
                                                // sentences that no earlier branch claimed. This
                                                // branch fills the GSA_ fields and usedSatelliteIds.
                                                if (sentence.Contains(GetString(228)))
                                                {
                                                    nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                                                    portInfoParseLog += sentence + ":Parse---";
                                                    string[] fields = sentence.Split(',', '*');
                                                    int fieldCount = fields.Length;
                                                    // The guard needs 15 elements, but field 18 is read
                                                    // below. Sentences with 15 to 18 elements still set
                                                    // GSA_Location_Mode and GSA_Location_Form, then
                                                    // throw on that read and move on to the next
                                                    // sentence.
                                                    if (fieldCount > 14)
                                                    {
                                                        try
                                                        {
                                                            // Field 1 is stored as text. Field 2 becomes an
                                                            // integer, or -1 if it is blank or not a number.
                                                            locationInfo.GSA_Location_Mode = fields[1];
                                                            try
                                                            {
                                                                locationInfo.GSA_Location_Form = Convert.ToInt32(fields[2]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GSA_Location_Form = -1;
                                                            }
                                                            int systemId = 0;
                                                            string usedSatelliteId = string.Empty;
                                                            try
                                                            {
                                                                // System id field 18 picks the key prefix for all
                                                                // twelve slots below. If it cannot be read, the
                                                                // sentence is skipped before any id is added and
                                                                // before the DOP values are updated.
                                                                systemId = Convert.ToInt32(fields[18]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                continue;
                                                            }
                                                            // Fields 3 through 14 are twelve id slots. An empty
                                                            // slot fails the parse and skips just that slot, so
                                                            // a sentence with three ids adds at most three keys.
                                                            for (int fieldIndex = 3; fieldIndex <= 14; fieldIndex++)
                                                            {
                                                                try
                                                                {
                                                                    satelliteId = Convert.ToInt32(fields[fieldIndex]);
                                                                    // The system ids map to the satellite-branch
                                                                    // prefixes as follows: 1 to the first branch, 2 to
                                                                    // the fourth, 3 to the fifth, 4 to the third, 5 to
                                                                    // the sixth and 6 to the second. Matching keys in
                                                                    // usedSatelliteIds therefore line up with
                                                                    // locationInfo.satelliteSCID. A value outside 1–6
                                                                    // leaves usedSatelliteId as set by the previous
                                                                    // slot.
                                                                    switch (systemId)
                                                                    {
                                                                        case 1:
                                                                            usedSatelliteId = GetString(6102) + satelliteId;
                                                                            break;
                                                                        case 2:
                                                                            usedSatelliteId = GetString(6304) + satelliteId;
                                                                            break;
                                                                        case 3:
                                                                            usedSatelliteId = GetString(6346) + satelliteId;
                                                                            break;
                                                                        case 4:
                                                                            usedSatelliteId = GetString(6250) + satelliteId;
                                                                            break;
                                                                        case 5:
                                                                            usedSatelliteId = GetString(6428) + satelliteId;
                                                                            break;
                                                                        case 6:
                                                                            usedSatelliteId = GetString(6196) + satelliteId;
                                                                            break;
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    continue;
                                                                }
                                                                // The Contains check keeps each key in
                                                                // usedSatelliteIds once. A satellite reported in
                                                                // several sentences is counted once.
                                                                if (!usedSatelliteIds.Contains(usedSatelliteId))
                                                                {
                                                                    usedSatelliteIds.Add(usedSatelliteId);
                                                                }
                                                            }
                                                            // This method never removes ids from
                                                            // usedSatelliteIds. The count therefore covers every
                                                            // distinct key added across sentences and calls
                                                            // until the collection is emptied.
                                                            locationInfo.Location_UsedSattleliteNumb = usedSatelliteIds.Count;
                                                            try
                                                            {
                                                                // Fields 15, 16 and 17 are parsed with the current
                                                                // culture. Each falls back to 0.0 on its own, so one
                                                                // blank value does not stop the others.
                                                                locationInfo.GSA_Location_PDOP = Convert.ToDouble(fields[15]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GSA_Location_PDOP = 0.0;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GSA_Location_HDOP = Convert.ToDouble(fields[16]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GSA_Location_HDOP = 0.0;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GSA_Location_VDOP = Convert.ToDouble(fields[17]);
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
                                                    // This branch fills the GGA_ fields. Each step has
                                                    // its own catch with continue, so the first failing
                                                    // field ends the sentence and leaves later fields at
                                                    // their earlier values.
                                                    if (sentence.Contains(GetString(146)))
                                                    {
                                                        nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                                                        portInfoParseLog += sentence + ":Parse---";
                                                        string[] fields = sentence.Split(',', '*');
                                                        int fieldCount = fields.Length;
                                                        // More than 14 elements guarantees every index read
                                                        // here, up to field 11. The text assignments cannot
                                                        // throw, so only the numeric parses can cut the
                                                        // sentence short.
                                                        if (fieldCount > 14)
                                                        {
                                                            try
                                                            {
                                                                // The text fields are paired as follows: field 2
                                                                // goes to Longitude_Numb and field 3 to Longitude,
                                                                // and field 4 goes to Latitude_Numb and field 5 to
                                                                // Latitude.
                                                                locationInfo.GGA_Location_UTC = fields[1];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_UTC = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Longitude = fields[3];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Longitude = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Longitude_Numb = fields[2];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Longitude_Numb = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Latitude = fields[5];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Latitude = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Latitude_Numb = fields[4];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Latitude_Numb = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Mode_Indication = fields[6];
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Mode_Indication = string.Empty;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                // Field 7 must be an integer. If it is blank it
                                                                // becomes 0, and HDOP, altitude and level are not
                                                                // updated for this sentence.
                                                                locationInfo.GGA_Location_SV_Number = Convert.ToInt32(fields[7]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_SV_Number = 0;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                // For example, a blank field 8 sets
                                                                // GGA_Location_HDOP to 0.0 and skips fields 9 and
                                                                // 11, leaving the previous altitude and level in
                                                                // place.
                                                                locationInfo.GGA_Location_HDOP = Convert.ToDouble(fields[8]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_HDOP = 0.0;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                locationInfo.GGA_Location_Altitude = Convert.ToDouble(fields[9]);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                locationInfo.GGA_Location_Altitude = 0.0;
                                                                continue;
                                                            }
                                                            try
                                                            {
                                                                // Field 11 is read into GGA_Location_Level; field 10
                                                                // is not read.
                                                                locationInfo.GGA_Location_Level = Convert.ToDouble(fields[11]);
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
                                                        // This branch fills the VTG_ fields. Its guard only
                                                        // ensures 6 elements while fields 7 and 9 are read,
                                                        // so a shorter sentence reaches the catch blocks
                                                        // below.
                                                        if (sentence.Contains(GetString(352)))
                                                        {
                                                            nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                                                            portInfoParseLog += sentence + ":Parse---";
                                                            string[] fields = sentence.Split(',', '*');
                                                            int fieldCount = fields.Length;
                                                            if (fieldCount > 5)
                                                            {
                                                                try
                                                                {
                                                                    // Field 1 is kept as text. With more than 5 elements
                                                                    // this assignment cannot fail.
                                                                    locationInfo.VTG_True_North_Groud_Heading = fields[1];
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    locationInfo.VTG_True_North_Groud_Heading = "";
                                                                    continue;
                                                                }
                                                                try
                                                                {
                                                                    // Unlike most fields in this method, the two rate
                                                                    // values use -1.0, not 0, when blank, out of range
                                                                    // or not numeric. A failure also skips the fields
                                                                    // after it.
                                                                    locationInfo.VTG_Ground_Rate_Nautical = Convert.ToDouble(fields[5]);
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    locationInfo.VTG_Ground_Rate_Nautical = -1.0;
                                                                    continue;
                                                                }
                                                                try
                                                                {
                                                                    locationInfo.VTG_Ground_Rate_Kilometer = Convert.ToDouble(fields[7]);
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    locationInfo.VTG_Ground_Rate_Kilometer = -1.0;
                                                                    continue;
                                                                }
                                                                try
                                                                {
                                                                    // Field 9 is copied as text. If the sentence has
                                                                    // fewer than 10 elements, the mode becomes empty.
                                                                    locationInfo.VTG_Location_Mode_Indication = fields[9];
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
                                                            // Sentences that pass the opening check but match no
                                                            // branch are still appended to both logs, with no
                                                            // effect on locationInfo.
                                                            nmeaAnalysisLog = this.nmeaAnalysisLog + "---" + DateTime.Now.ToString("HH:mm:ss.FFF") + "---" + sentence + ":Parse---";
                                                            portInfoParseLog += sentence + ":Parse---";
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
                // The full exception text, including the stack trace, is written to
                // errInfoFileName with level argument 3 before the message box appears.
                WriteLog(errInfoFileName, ex.ToString(), 3);
                // MessageBox.Show is modal and blocks the calling thread until the user closes it,
                // so parsing of later buffers waits on the user.
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
