using System;
using System.IO;
using System.IO.Ports;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Runtime;
using System.Runtime.InteropServices;
using SysFileDll;
using CALMEVIK;

namespace LC79_L89Program
{
    class ClassLc79DUg
    {
        static string mStrFirmPath;
        /// <summary>
        /// 升级参数
        /// </summary>
        ImageOptions imageOptions;
        /// <summary>
        /// 固件文件流
        /// </summary>
        Stream imageStream = null;
        BinaryWriter mWriter;
        BinaryReader mReader;
        SerialPort mSerialPort;
        /// <summary>
        /// 可检测的NMEA口波特率
        /// </summary>
        int[] mNMEARateArray;
        /// <summary>
        /// 升级波特率
        /// </summary>
        int mRate;

        public SerialPort Out_SerialPort 
        {
            get 
            {
                return mSerialPort;
            }
        }

        public ClassLc79DUg(string myFirmPath, SerialPort mySerialPort, string strCOM, int[] myNMEARateArray, ClassBaseInfoType myBaseInfo)
        {
            mStrFirmPath = myFirmPath;
            mSerialPort = mySerialPort;
            mNMEARateArray = myNMEARateArray;

            mNMEAAuto = (myBaseInfo.infoNMEAPortRate == "自动选择");
            if (!mNMEAAuto)
            {
                mNMEARate = Convert.ToInt32(myBaseInfo.infoNMEAPortRate);
                mSerialPort.BaudRate = mNMEARate;
            }

            if (!mSerialPort.IsOpen)
            {
                mSerialPort.PortName = strCOM;
                mSerialPort.Open();
            }
            mRate = Convert.ToInt32(myBaseInfo.infoPortRate);

            mWriter = new BinaryWriter(mSerialPort.BaseStream);
            mReader = new BinaryReader(mSerialPort.BaseStream);
            GetUpgrateFirmImage(Convert.ToBoolean(myBaseInfo.infoEraseLTO), Convert.ToBoolean(myBaseInfo.infoEraseNVM), ref imageOptions);
            if (!GetUpgrateFirmCRC(myFirmPath, ref imageOptions.firmwareSize, ref imageOptions.firmwareCRC))
            {
                throw new IOException("获取升级固件的CRC失败：" + myFirmPath);
            }
        }

        private bool GetUpgrateFirmImage(bool bEraseLTO, bool bEraseNVM, ref ImageOptions myImageOp) 
        {
            try
            {
                myImageOp.nvmAddressOffset = 0x100000;
                myImageOp.nvmSize = 0x100000;
                switch (mRate)
                {
                    case 57600:
                        myImageOp.baudRate = (int)SerialPortRate.Comm_Port_Speed_57600; break;
                    case 115200:
                        myImageOp.baudRate = (int)SerialPortRate.Comm_Port_Speed_115200; break;
                    case 230400:
                        myImageOp.baudRate = (int)SerialPortRate.Comm_Port_Speed_230400; break;
                    case 460800:
                        myImageOp.baudRate = (int)SerialPortRate.Comm_Port_Speed_460800; break;
                    case 921600:
                        myImageOp.baudRate = (int)SerialPortRate.Comm_Port_Speed_921600; break;
                    case 4800:
                        myImageOp.baudRate = (int)SerialPortRate.Comm_Port_Speed_4800; break;
                    case 9600:
                        myImageOp.baudRate = (int)SerialPortRate.Comm_Port_Speed_9600; break;
                    case 14400:
                        myImageOp.baudRate = (int)SerialPortRate.Comm_Port_Speed_14400; break;
                    case 19200:
                        myImageOp.baudRate = (int)SerialPortRate.Comm_Port_Speed_19200; break;
                    case 38400:
                        myImageOp.baudRate = (int)SerialPortRate.Comm_Port_Speed_38400; break;
                    default:
                        break;
                }
                myImageOp.eraseLTO = Convert.ToByte(bEraseLTO);
                myImageOp.eraseNVM = Convert.ToByte(bEraseNVM);
                myImageOp.dump = Convert.ToByte(false);
                return true;
            }
            catch 
            {

            }
            return false;
        }
        
        /// <summary>
        /// 获取升级固件的CRC
        /// </summary>
        /// <param name="myFirmPath"></param>
        /// <param name="iImageSize"></param>
        /// <param name="iCRC"></param>
        /// <returns></returns>
        public static bool GetUpgrateFirmCRC(string myFirmPath, ref int iImageSize, ref uint iCRC)
        {
            Stream stream = null;
            try
            {
                mStrFirmPath = myFirmPath;
                stream = new FileStream(myFirmPath, FileMode.Open, FileAccess.Read);
                stream.Seek(0, SeekOrigin.Begin);
                uint imageSize = (uint)stream.Length;
                uint crc = CRC32.calculate_ether_crc32(0, imageSize);
                crc = CRC32.calculate_ether_crc32(crc, stream);

                iImageSize = (int)imageSize;
                iCRC = crc;
                stream.Close();
                return true;
            }
            catch 
            {
                if (stream != null) 
                {
                    stream.Close();
                }
            }
            return false;
        }
        /// <summary>
        /// 检查NMEA串口波特率
        /// </summary>
        /// <param name="myLogTpList"></param>
        /// <returns></returns>
        public bool CheckNMEABaudRate(ref List<string> myLogTpList) 
        {
            if (mNMEAAuto)
            {
                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "正在检测NMEA口波特率...");

                try
                {
                    int iNMEARatel = mNMEARateArray.Length;
                    string strReadTemp = "";
                    mSerialPort.ReadTimeout = 1000;
                    do
                    {
                        mSerialPort.BaudRate = mNMEARateArray[iNMEARatel - 1];
                        Thread.Sleep(100);
                        mSerialPort.DiscardInBuffer();
                        mSerialPort.Write("$PMTK010,002*2D\r\n");
                        for (int i = 0; i < 500; i++)
                        {
                            strReadTemp = mSerialPort.ReadExisting();
                            if (strReadTemp.Contains("$PMTK011") || strReadTemp.Contains("<NMEA_RESPONSE_2>") || strReadTemp.Contains("<NMEA_RESPONSE_3>"))
                            {
                                return true;
                            }
                            Thread.Sleep(1);
                        }

                        iNMEARatel--;
                    } while (iNMEARatel > 0);
                }
                catch
                {

                }

                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "无法获取接收机当前NMEA串口波特率，请填写NMEA串口波特率值。");
                return false;
            }
            else
            {
                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "已手动填写NMEA口波特率。");
                mSerialPort.BaudRate = mNMEARate;
                return true;
            }
        }
        /// <summary>
        /// 发送升级指令
        /// </summary>
        /// <param name="myLogTpList"></param>
        /// <returns></returns>
        public bool  SendFWUpgradeCommand(ref List<string> myLogTpList) 
        {
            myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "正在发送升级指令($PCAS10,3)...");
            mSerialPort.ReadTimeout = 1000;
            mSerialPort.Write("$PCAS10,3*17\r\n");
            string strRead = "";
            int iTime = 20;
            do
            {
                try
                {
                    strRead = mSerialPort.ReadLine();
                }
                catch (TimeoutException)
                {

                }
                
                if (strRead.Contains("ACK,5"))
                {
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();
                    return true;
                }
                else if (strRead.Contains("ACK,1"))
                {
                    myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "正在进行预升级...");
                }

                Thread.Sleep(1);
                iTime--;
            } while (iTime>0);
            myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "未检测到升级指令响应。");
            mSerialPort.DiscardInBuffer();
            mSerialPort.DiscardOutBuffer();
            return false;
        }
        /// <summary>
        /// 同步接收机 
        /// </summary>
        /// <param name="myLogTpList"></param>
        /// <returns></returns>
        public bool SyncWithDevice(ref List<string> myLogTpList) 
        {
            try
            {
                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "正在同步接收机...");

                byte[] syncArray = BitConverter.GetBytes((uint)0x5142131C);
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                int findTo = 0; // Pos to sync array which indicates found bytes.
                while (stopwatch.ElapsedMilliseconds < 3000) // 3s timeout. 
                {
                    mWriter.Write((uint)0x047755B1);

                    for (int i = 0; i < mSerialPort.BytesToRead && findTo < syncArray.Length; i++)
                    {
                        if (syncArray[findTo] == mReader.ReadByte())
                        {
                            findTo++;
                        }
                        else
                        {
                            findTo = 0;
                        }
                    }
                    if (findTo == syncArray.Length)
                    {
                        mWriter.Write((byte)0xA3);
                        if (!WaitForResponse(1000))
                        {
                            myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "未检测到0xA3回复");
                            return false;
                        }
                        else 
                        {
                            return true;
                        }
                    }
                }
                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "同步接收机超时，请重新上电后再试");
            }
            catch
            {
                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "同步接收机失败，请重新上电后再试");
            }
            return false;
        }
        /// <summary>
        /// 写入升级参数
        /// </summary>
        /// <param name="myLogTpList"></param>
        /// <returns></returns>
        public bool WriteImageOptions(ref List<string> myLogTpList) 
        {
            int ImageOptionsSize = Marshal.SizeOf(imageOptions);
            myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "正在写入升级参数...");
            byte[] bImageOptions = ClassTypeConversion.ObjectToByteArray(imageOptions, ImageOptionsSize);
            mWriter.Write(bImageOptions);

            //等接收机完成必须的ImageOptions
            Thread.Sleep(100);
            mSerialPort.BaudRate = mRate;
            Thread.Sleep(100);
            mSerialPort.DiscardInBuffer();
            mSerialPort.DiscardOutBuffer();
           
            myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "检测接收机是否响应升级参数...");
            int i = 10;
            do 
            {
                mWriter.Write((byte)0x4A);//连续发送后重复接收"J"字符检测
                Thread.Sleep(100);
                if (WaitForResponse(1000))
                {
                    break;
                }
                i--;
            } while (i > 0);
            if (i == 0) 
            {
                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "无法检测接收机对升级参数响应");
                return false;
            }

            if (!WaitForResponse(1000))
            {
                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "初始化升级参数失败，请重新上电再试");
                return false;
            }
            else 
            {
                return true;
            }
        }
        /// <summary>
        /// 下载固件
        /// </summary>
        /// <param name="myLogTpList"></param>
        /// <returns></returns>
        public bool ProgramFlashMemory(ref List<string> myLogTpList) 
        {
            int iReqLen = 0;
            int imagePacketNum = 0;
            byte[] imagePacket = new byte[0x4000];
            if (!EraseFlashProgramArea(ref myLogTpList))
            {
                return false;
            }

            if (imageOptions.eraseNVM == 1)
            {
                if (!EraseFlashNVMArea(ref myLogTpList))
                {
                    return false;
                }
            }

            if (imageOptions.eraseLTO == 1)
            {
                if (!EraseFlashLTOArea(ref myLogTpList))
                {
                    return false;
                }
            }
            try 
            {
                imageStream = new FileStream(mStrFirmPath, FileMode.Open, FileAccess.Read);
                imagePacketNum = (int)Math.Ceiling(imageStream.Length / 16384d);
                for (int i = 1; i <= imagePacketNum; i++)
                {
                    myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "正在下载FLASH...");
                    iReqLen = imageStream.Read(imagePacket, 0, 0x4000);
                    mWriter.Write(imagePacket, 0, iReqLen);
                    if (!WaitForResponse(2000))
                    {
                        myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "下载固件多次超时[Program Flash ROM Block Failed]，请重新上电再试");
                        if (imageStream != null)
                        {
                            imageStream.Close();
                        }
                        return false;
                    }
                }
                
                if (!WaitForResponse(5000))
                {
                    myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "下载固件最后包超时[Program Flash ROM Block Failed]，请重新上电再试");
                    if (imageStream != null)
                    {
                        imageStream.Close();
                    }
                    return false;
                }
               
            }
            catch 
            {
                if (imageStream != null)
                {
                    imageStream.Close();
                }
                return false;
            }
            myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "下载固件完成");
            if (imageStream != null)
            {
                imageStream.Close();
            }
            return true;
        }
        /// <summary>
        /// 擦除Flash高速区
        /// </summary>
        /// <param name="myLogTpList"></param>
        /// <returns></returns>
        private bool EraseFlashProgramArea(ref List<string> myLogTpList) 
        {
            myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "正在擦除FLASH高速区...");
            bool bOK = WaitForResponse(1000 * 60);
            if (!bOK)
            {
                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + " 擦除Flash高速区失败，请重新上电再试。");
            }
            return bOK;
        }
        /// <summary>
        /// 擦除FLASH NVM区
        /// </summary>
        /// <param name="myLogTpList"></param>
        /// <returns></returns>
        private bool EraseFlashNVMArea(ref List<string> myLogTpList) 
        {
            myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "正在擦除FLASH NVM参数区...");
            bool bOK = WaitForResponse(1000 * 60);
            if (!bOK)
            {
                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + " 擦除FLASH NVM参数区失败，请重新上电再试");
            }

            return bOK;
        }
        private bool EraseFlashLTOArea(ref List<string> myLogTpList)
        {
            myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + "正在擦除FLASH Mico参数区...");
            bool bOK = WaitForResponse(1000 * 60);
            if (!bOK)
            {
                myLogTpList.Add(System.DateTime.Now.ToString(SysFileDll.s_formatTime) + " 擦除FLASH MiCo参数区失败，请重新上电再试");
            }
            return bOK;
        }

        private bool WaitForResponse(int timeout) 
        {
            mSerialPort.ReadTimeout = timeout;
            try
            {
                if (mReader.ReadByte() == 0xCC)
                {
                    return true;
                }
            }
            catch 
            {
            }
            return false;
        }

        /// <summary>
        /// NMEA口波特率
        /// </summary>
        int mNMEARate;
        /// <summary>
        /// 自动检测
        /// </summary>
        bool mNMEAAuto = false;
    }
}
