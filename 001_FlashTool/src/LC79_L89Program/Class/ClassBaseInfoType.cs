namespace LC79_L89Program
{
    /// <summary>
    /// 升级基本设置（界面选择值）
    /// </summary>
    public class ClassBaseInfoType
    {
        /// <summary>
        /// NMEA口波特率，"自动选择" 为自动检测
        /// </summary>
        public string infoNMEAPortRate = "自动选择";
        public string infoPortRate = "115200";
        public string infoEraseLTO = "False";
        public string infoEraseNVM = "False";
    }
}
