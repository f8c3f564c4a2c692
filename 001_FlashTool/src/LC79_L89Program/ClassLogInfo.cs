/*
 * Holds a bilingual table of status and error messages and writes collected log text to a file.
 * LogInfoToString picks one message by message type and language and puts the current time in
 * front of it. LogInfo_Record joins a list of such strings and hands the result to a text writer.
 * Both methods catch every exception and signal failure by returning an empty string or false
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LC79_L89Program
{
    public class ClassLogInfo
    {
        /// <summary>
        /// The row is chosen by the integer value of LogInfoType and the column by LangageType:
        /// column 0 is Chinese and column 1 is English. Rows must therefore stay in the same order
        /// as the enum values. The last three rows hold empty strings.
        /// </summary>
        private static readonly string[,] strLogInfoListCh_En = {
            { "成功连接SQL服务器！", "Connect SQL Server OK!"},//成功连接SQL服务器！
            { "获取SQL服务器IMEI表完毕！", "Get SQL Server IMEI Table OK!"},//获取SQL服务器IMEI表完毕！
            { "中兴模块被禁用！请联系质量部李明主管！", "ZTE Module is Disable! Please Contact Quality Department Manager Li!"},//中兴模块被禁用！请联系质量部主管！
            { "联芯模块被禁用！请联系质量部李明主管！", "LianXin Module is Disable! Please Contact Quality Department Manager Li!"},//联芯模块被禁用！请联系质量部主管！
            { "高通模块被禁用！请联系质量部李明主管！", "CydevexModule is Disable! Please Contact Quality Department Manager Li!"},//高通模块被禁用！请联系质量部主管！
            { "您的表格版本不是Cydevex模型！", "Your Singlegrid Version is not Cydevex Mode!"},//您的表格版本不是Cydevex模型！
            { "不能使用高通模块！不能加载高通模块信息！" , "Could Not Use Cydevex! Load Cydevex Information Failed!"},//无法使用高通模块！高通模块信息加载失败！
            { "不能使用中兴模块！不能加载中兴模块信息！" , "Could Not Use ZTE! Load ZTE Information Failed!"},//无法使用中兴模块！中兴模块信息加载失败！
            { "您未选择软件型号！请先选择待制作的软件型号！" , "You did not select software model! Please first choose software model!"},//您未选择软件型号！请先选择待制作的软件型号！
            { "您的带后缀的SQL服务器表未选择！", "Your SQL Server Sheet with Postfix is not Selected!"},//您的带后缀的SQL服务器表未选择！
            { "您还没有连接服务器！连接服务器再执行此操作！", "You have not connected the server! Connect the server before performing this operation!"},//您还没有连接服务器！连接服务器再执行此操作！
            { "您未启用QUALCOMM模块的生产模式！", "You did not enable the Production Mode of QUALCOMM Module!"},//您未启用QUALCOMM模块的生产模式！
            { "您没有获取可用COM口号！不能使用QUALCOMM模块！", "You did not get the available COM ports number! you can't use QUALCOMM module!"},//您没有获取可用COM口号！不能使用QUALCOMM模块！
            { "您没有读取到QUALCOMM模块的IMEI！", "You did not read the IMEI information of QUALCOMM module!"},//您没有读取到QUALCOMM模块的IMEI！
            { "成功读取QUALCOMM模块的IMEI！", "You read the IMEI information of QUALCOMM module successfully!"},//成功读取QUALCOMM模块的IMEI！
            { "成功更新QUALCOMM模块的IMEI！", "QUALCOMM IMEI Update Successfully!"},//成功更新QUALCOMM模块的IMEI！
            { "QUALCOMM模块更新IMEI失败！请检查SQL服务器与本机是否已完成联网或IMEI重复请联质量部李明主管!", "QUALCOMM IMEI Update Failed!Please Confirm if SQL Server has Connect and IMEI was Repeated or Contacts Quality Department Manager Li to Consult!"},//QUALCOMM模块更新IMEI失败！请检查SQL服务器与本机是否已完成联网或IMEI重复请联质量部主管!
            { "您通过QPW校验QUALCOMM模块生产模式失败！请检查工厂模式是否正确启用！", "Valid Your QUALCOMM Module Production Mode Failed! Please Confirm if QUALCOMM Module has Enable Production Mode!"},//您通过QPW校验QUALCOMM模块生产模式失败！请检查工厂模式是否正确启用！
            { "您通过QPW校验QUALCOMM模块供应商名称失败！请参考压敏电阻连接对应的交签治具的模块！", "Valid Your QUALCOMM Module Supplier Name Failed! Please Refer to the Varistor is Connected to the Corresponding Module of the Sea Board!"},//您通过QPW校验QUALCOMM模块供应商名称失败！请参考压敏电阻连接对应的交签治具的模块！
            { "您通过QPW校验QUALCOMM模块型号名称失败！请参考压敏电阻连接对应的交签治具的模块！", "Valid Your QUALCOMM Module Model Name Failed! Please Refer to the Varistor is Connected to the Corresponding Module of the Sea Board!"},//您通过QPW校验QUALCOMM模块型号名称失败！请参考压敏电阻连接对应的交签治具的模块！
            { "您的手机型号或硬件版本定制管理表定制项第一项Customer未选择！", "Your Supplier Name or HW Version Customized Management Table Customized First Item Has No Selected!"}, //您的手机型号或硬件版本定制管理表定制项第一项Customer未选择！
            { "您没有访问待测试本地QMSL路径的权限！", "You did not have Permission to Access Running QPST Path!"}, //您没有访问待测试本地QMSL路径的权限！
            { "您没有访问待测试数据库产品型号的权限！", "You did not have Permission to Access Running Test DataBase Models!"}, //您没有访问待测试数据库产品型号的权限！
            { "", ""},
            { "", ""},
            { "", ""},
        };//strLogInfoListCh_En

        public static string LogInfoToString(LogInfoType myLogTp, LangageType mylogLangTp) {
            try {
                // Example: type value 1 with language value 1 gives the text "Get SQL Server IMEI
                // Table OK!" after a "yyyy-MM-dd HH:mm:ss: " stamp. An index outside the table
                // throws, and the catch then returns "" with no stamp.
                return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss: ") + strLogInfoListCh_En[(int)myLogTp, (int)mylogLangTp];
            } catch {
                return "";
            }
        }

        /// <summary>
        /// Returns true only if every step, including the final write, completes without an
        /// exception.
        /// </summary>
        public static bool LogInfo_Record(List<string> strWriteStringList, string myLogPath, LangageType mylogLangTp) {
            try {
                // A path with no directory part gives an empty directory name, so the create call
                // throws and the method returns false.
                if (!Directory.Exists(Path.GetDirectoryName(myLogPath))) {
                    Directory.CreateDirectory(Path.GetDirectoryName(myLogPath));
                }
                if (!File.Exists(myLogPath)) {
                    // File.Create returns an open stream. Closing it at once releases the file
                    // before the writer opens it.
                    File.Create(myLogPath).Close();
                }
                string strSaveInfo = "";
                foreach (string strWriteString in strWriteStringList) {
                    // Entries are joined with no separator, and LogInfoToString adds no line
                    // break, so callers must include any line breaks themselves.
                    strSaveInfo += strWriteString;
                }
                SysFileDll.ClassTxTRW.WriteTxTString(myLogPath, strSaveInfo);
                return true;
            } catch {
                return false;
            }
        }//LogInfo_Record()

    }
}
