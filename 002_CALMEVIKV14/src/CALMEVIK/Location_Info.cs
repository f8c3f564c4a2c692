/*
 * Holds one position report as plain public fields, grouped by the prefixes RMC, VTG, GSA, GGA and
 * GLL, plus a dictionary of per-satellite entries and four unprefixed summary values. It does no
 * parsing or checking of its own. Coordinates, times, dates and modes are kept as strings, while
 * speeds, DOP values, altitudes and counts are numeric. Every member keeps its type default until
 * something assigns it, so strings start null and numbers start at zero.
 */
using System.Collections.Generic;

#pragma warning disable 1591

namespace CALMEVIK
{
    public class Location_Info
    {
        /// <summary>
        /// The constructor sets nothing, so satelliteSCID stays null and must be given a dictionary
        /// before any entry is added.
        /// </summary>
        public Location_Info()
        {
            
        }
        /// <summary>
        /// Keyed by string: Add throws on a duplicate or null key, while the indexer overwrites an
        /// existing entry.
        /// </summary>
        public Dictionary<string, Sattlelite_Info> satelliteSCID;

        public string RMC_Location_Status;
        /// <summary>
        /// The UTC time stays a string, so comparing or sorting it is textual rather than
        /// chronological.
        /// </summary>
        public string RMC_Location_UTC;
        public string RMC_Location_Longitude;
        /// <summary>
        /// Each longitude and latitude has a second companion string beside it, so the two must be
        /// kept consistent together.
        /// </summary>
        public string RMC_Location_Longitude_Numb;
        public string RMC_Location_Latitude;
        public string RMC_Location_Latitude_Numb;
        public string RMC_Location_Mode;
        public string RMC_Location_Mode_Indication;
        public double RMC_Location_Speed;
        public string RMC_UTC_Date;
        public int RMC_Location_Form;

        public string VTG_True_North_Groud_Heading;
        public string VTG_Magnetic_North_Groud_Heading;
        public double VTG_Ground_Rate_Nautical;
        public double VTG_Ground_Rate_Kilometer;
        public string VTG_Location_Mode_Indication;

        public string GSA_Location_Mode;
        public int GSA_Location_Form;
        public double GSA_Location_PDOP;
        public double GSA_Location_HDOP;
        public double GSA_Location_VDOP;

        public string GGA_Location_UTC;
        public string GGA_Location_Longitude;
        public string GGA_Location_Longitude_Numb;
        public string GGA_Location_Latitude;
        public string GGA_Location_Latitude_Numb;
        public int GGA_Location_SV_Number;
        public double GGA_Location_HDOP;
        public double GGA_Location_Altitude;
        public double GGA_Location_Level;
        public string GGA_Location_Mode_Indication;
        public string GGA_Differential_Time;

        public string GLL_Location_UTC;
        public string GLL_Location_Longitude;
        public string GLL_Location_Longitude_Numb;
        public string GLL_Location_Latitude;
        public string GLL_Location_Latitude_Numb;
        public string GLL_Location_Mode;
        public string GLL_Location_Mode_Indication;

        /// <summary>
        /// These four fields carry no sentence prefix and exist beside the prefixed altitude, speed
        /// and satellite-count fields of the same report.
        /// </summary>
        public double Location_Altitude;
        public double Location_Speed;
        public int Location_ViewSattleliteNumb;
        public int Location_UsedSattleliteNumb;
    }
}


#pragma warning restore 1591
