/*
 * Maps a server table kind to the column names to use and to one selected column name.
 * GetSqlSelTbColList fills serverSqlTbColNameList and serverSqlTbSelCol, which callers then read.
 */
using System.Collections.Generic;

namespace LC79_L89Program
{
    public class ServerSqlTbColClass
    {
        private readonly string[] serverIMEISqlMOTbCol = { "IMEI", "SettingCydevex", "SettingChassis", "ModelName", "MOTestTime" };
        private readonly string[] serverIMEISqlIMEITableCol = { "SupplierName", "ModelName" };
        private readonly string[] serverQLogSqlAbstract_LogTableCol = { "Test_Time", "System_Ver", "SW_Type", "Config_Name", "Engineer_Mode", "IMEI", "Retest", "Abstract_Detail", "Bt_Addr", "Ret", "Modem_State", "Qlog_Path", "OTA_Ver", "System_Type" };
        private readonly string[] serverIMEISqlSqlFactory_InfoTableCol = { "CodeChar" };

        public string serverSqlTbSelCol = "";
        public List<string> serverSqlTbColNameList = new List<string>();
        public List<object> serverSqlTbColValList = new List<object>();

        /// <summary>
        /// Always returns true. An enum value with no case leaves the list empty and
        /// serverSqlTbSelCol unchanged.
        /// </summary>
        public bool GetSqlSelTbColList(ServerSqlTbType myServerSqlTb) {
            // A new list replaces the old one, so names from an earlier call never carry over.
            serverSqlTbColNameList = new List<string>();
            switch (myServerSqlTb) {
                case ServerSqlTbType.Conn_IMEISqlMOTb:
                    serverSqlTbSelCol = "Bt_Addr";
                    serverSqlTbColNameList.AddRange(serverIMEISqlMOTbCol);
                    break;
                case ServerSqlTbType.Conn_IMEISqlIMEITb:
                    serverSqlTbSelCol = "System_Ver";
                    serverSqlTbColNameList.AddRange(serverIMEISqlIMEITableCol);
                    break;
                case ServerSqlTbType.Conn_QLogSqlAbstract_Log:
                    serverSqlTbSelCol = "System_Ver";
                    serverSqlTbColNameList.AddRange(serverQLogSqlAbstract_LogTableCol);
                    break;
                case ServerSqlTbType.Conn_Factory_Info:
                    // The factory info table gets an empty selected column and its single column
                    // name, CodeChar.
                    serverSqlTbSelCol = "";
                    serverSqlTbColNameList.AddRange(serverIMEISqlSqlFactory_InfoTableCol);
                    break;
            }
            return true;
        }
    }
}
