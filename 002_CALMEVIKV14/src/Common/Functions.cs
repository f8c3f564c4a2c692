using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CALMEVIK
{
    public class Functions
    {
        public static bool WriteLog(string fileName, string content, int level)
        {
            return RunLogging.RunLogger.TryWriteLog(fileName, content, level);
        }

        public static void ShowErrInfo(string info)
        {
            MessageBox.Show(info);
        }
    }

    public class GarbageCollection
    {
        /// <summary>
        /// 释放内存
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    /// <summary>
    /// 字符串 switch 的缓存表
    /// </summary>
    internal class StringSwitchCache
    {
        internal static Dictionary<string, int> systemIndexes;
    }
}
