using System.IO;

namespace LC79_L89Program
{
    /// <summary>
    /// 日志时间格式与文本文件读写
    /// </summary>
    public class SysFileDll
    {
        public static string s_formatTime = "yyyy-MM-dd HH:mm:ss: ";

        public class ClassTxTRW
        {
            public static void WriteTxTString(string myPath, string myText)
            {
                File.AppendAllText(myPath, myText);
            }
        }
    }
}

namespace SysFileDll
{
}
