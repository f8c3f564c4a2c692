/*
 * Plain record of one satellite's tracking data (identifiers, signal strength on two bands, sky
 * position, constellation and whether it is used), with no behaviour of its own.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace CALMEVIK
{
    /// <summary>
    /// Fields start at zero, null or false until a caller assigns them.
    /// </summary>
    public class Sattlelite_Info
    {
        //存储多个卫星属性
        //卫星编号
        public Int32 satelliteSCIDNumb;
        //卫星SCID
        public string satelliteSCID;
        //L1载噪比
        public Int32 satelliteSCID_CNO;
        //L5载噪比
        public Int32 satelliteSCID_CNOL5;
        //卫星高度角
        public Int32 satelliteSCID_Elevation_Angle;
        //卫星方位角
        public Int32 satelliteSCID_Azimuth_Angle;
        //该卫星是否可用
        public Boolean satelliteSCID_isUsed;
        //卫星所属星系
        public string satelliteSCID_Galaxy;
        //该卫星参与定位解算波特率
        public string satelliteSCID_Band;
    }
}
