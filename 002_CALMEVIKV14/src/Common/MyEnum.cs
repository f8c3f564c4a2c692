using System;
using System.ComponentModel;

namespace CALMEVIK
{
    public class MyEnum
    {
        /// <summary>
        /// 接收机平台
        /// </summary>
        public enum GPSPlatform
        {
            UDF,
            BROADCOM,
            ST
        }

        /// <summary>
        /// NMEA语句匹配正则：0 完整语句，4 RMC语句
        /// </summary>
        public enum GPGLL
        {
            [Description(@"^\$.*\*[0-9A-Fa-f]{2}$")]
            Sentence = 0,
            [Description(@"^\$G[PNLABQ]RMC,")]
            RMC = 4
        }
    }

    public class MyEnums
    {
        public static string GetEnumDescription(Enum value)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }
}
