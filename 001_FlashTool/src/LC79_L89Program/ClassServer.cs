/*
 * Fetches SQL, log and FTP connection details from a central server, then runs select and insert
 * statements against SQL Server databases and lists and downloads files in an FTP folder.
 * Get_SQL_Dynanic_Info must run first: it fills the shared static serverInfo and sets the per-type
 * enable flags that the SQL and FTP methods check before touching the network. While doing so it
 * reads a factory value through Get_Factory_Info and Select_ServerSQL and uses it to choose the
 * FTP folder. DownLoad_FtpFile calls Check_FtpFile to find matching names, then fetches each one.
 * Outcomes go back as localized log strings appended to the caller's list, and exceptions are
 * caught and turned into false results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Threading;
using QPWClient;

namespace LC79_L89Program
{ 
    /// <summary>
    /// All state here is static and shared by every caller, so the connection details and FTP
    /// folder chosen by one Get_SQL_Dynanic_Info call are used by all later SQL and FTP calls until
    /// it runs again.
    /// </summary>
    class ClassServer
    {
        /// <summary>
        /// Port passed to GetServerInfo together with the caller's server IP when asking for each
        /// connection entry.
        /// </summary>
        static readonly int serverConnPWPort = 8015;

        /// <summary>
        /// Folder names accepted under "Firmware/"; the factory value read from SQL is lowercased
        /// and compared with these, and the first entry is also the fallback folder.
        /// </summary>
        static readonly string[] serverFtpFirmware = 
            { "l89c_au_p44", "l89c_al_p33", "l89c_32_p27", "l89c_as_p22", "l89c_ar_p16" };

        /// <summary>
        /// FTP folder relative to the server root, kept with a trailing slash because file names
        /// are appended to it directly when building download URIs.
        /// </summary>
        static string serverConnFtpPath = "Firmware/l89c_au_p44/";

        /// <summary>
        /// Database names indexed by the integer value of ServerSqlNameType; the chosen one becomes
        /// the Initial Catalog of the connection string.
        /// </summary>
        static readonly string[] serverSqlNameList = 
            {   "ProductionDB", 
                "IMEIDB",
                "LTNameList",
                "MaterialsDB",
                "ProductionStationDB",
                "FPYDB",
                "FrimwareDB"  };
        /// <summary>
        /// Fully qualified table names indexed by the integer value of ServerSqlTbType; only four
        /// entries exist, so only table types whose value is below four can be queried without an
        /// index error.
        /// </summary>
        static readonly string[] serverSqlTbNameList =
            {   "[ProductionDB].[dbo].[PRODUCTION_LC89_TB]" ,
                "[IMEIDB].[dbo].[IMEI_REPORT]",
                "[LTNameList].[dbo].[LTNameList_Tb]",
                "[MaterialsDB].[dbo].[Cydevex_Expected_Material_PartNumer_Tb]" };

        /// <summary>
        /// Holds one connection entry and one enable flag per ServerConnType; the flags stay false
        /// until Get_SQL_Dynanic_Info has checked that entry.
        /// </summary>
        static ServerInfoClass serverInfo = new ServerInfoClass();

        /// <summary>
        /// One column description slot per ServerSqlTbType; each select or insert replaces the slot
        /// for its table with a fresh object, so values read by an earlier select are discarded.
        /// </summary>
        static ServerSqlTbColClass[] serverSqlTbColTp = new ServerSqlTbColClass[Enum.GetNames(typeof(ServerSqlTbType)).Length];

        public ClassServer() { }

        /// <summary>
        /// 获取QPW服务器动态连接信息
        /// </summary>
        /// <param name="myServerIp">服务器Ip</param>
        /// <param name="myLogTpList">打印的日志名称列表</param>
        /// <param name="mylogLangTp">日志语言类型</param>
        /// <returns>true 成功 false 失败</returns>
        public static bool Get_SQL_Dynanic_Info(string myServerIp, ref  List<string> myLogTpList, LangageType mylogLangTp)
        {
            // Any exception, including a failure from GetServerInfo, leaves the method returning
            // false with no log entry added for it.
            try
            {
                // The loop index doubles as ServerConnType and QPWC.ServerType, so both enums are
                // expected to share the same numeric order as the serverConnInfo array.
                QPWC qpwcTp = new QPWC();

                // 检测SQL， LOG，FTP服务器连接信息是否正常
                for (int i = 0; i < serverInfo.serverConnInfo.Length; i++)
                {
                    // The flag is cleared before the request, so an entry whose lookup throws or
                    // comes back incomplete stays disabled for the SQL and FTP methods.
                    serverInfo.serverConnInfo[i] = new QPWC.ServerInfo();
                    serverInfo.serverConnInfoEn[i] = false;

                    // Each connection type is requested separately from the same IP and fixed
                    // port.
                    serverInfo.serverConnInfo[i] = qpwcTp.GetServerInfo(myServerIp, serverConnPWPort, (QPWC.ServerType)i);

                    // An entry counts as usable only if IP, port, account and password are all
                    // non-empty; one missing field rejects it.
                    if (serverInfo.serverConnInfo[i].IP == ""
                        || serverInfo.serverConnInfo[i].Port == ""
                        || serverInfo.serverConnInfo[i].Account == ""
                        || serverInfo.serverConnInfo[i].Password == "")
                    {
                        // Only the first incomplete entry is logged; entries after it are not
                        // requested in this call and keep whatever values and flags an earlier
                        // call left.
                        switch (i)
                        {
                            // SQL
                            case (int)ServerConnType.Conn_Sql:
                                myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerGetSqlInfoFail, mylogLangTp));
                                break;

                            // Log
                            case (int)ServerConnType.Conn_Log:
                                myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerGetLogInfoFail, mylogLangTp));
                                break;

                            // Ftp
                            case (int)ServerConnType.Conn_Ftp:
                                myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerGetFtpInfoFail, mylogLangTp));
                                break;
                        }
                        // Stops the whole check, so a caller gets false as soon as any one of SQL,
                        // log or FTP details is incomplete.
                        return false;
                    }
                    // Must be set before the switch below, because the SQL branch queries the
                    // database through Select_ServerSQL, which does nothing unless this flag is
                    // already true.
                    serverInfo.serverConnInfoEn[i] = true;

                    switch (i)
                    {
                        // SQL
                        case (int)ServerConnType.Conn_Sql:
                            myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerGetSqlInfoSucess, mylogLangTp));
                            string strFacInfo = "";
                            List<string> checkLogFactInforList = new List<string>();
                            bool getFactInfoEn = false;

                            // Reads the factory value from SQL; its own log lines are buffered in
                            // checkLogFactInforList and appended after the folder result so they
                            // follow it in the caller's log.
                            if(Get_Factory_Info(ref strFacInfo, ref checkLogFactInforList,  mylogLangTp))
                            {
                                // Example: a factory value of "L89C_AL_P33" lowercases to
                                // "l89c_al_p33", matches the second entry and sets the folder to
                                // "Firmware/l89c_al_p33/".
                                for (int t = 0; t < serverFtpFirmware.Length; t++)
                                {
                                    if (serverFtpFirmware[t] == strFacInfo.ToLower())
                                    {
                                        serverConnFtpPath = "Firmware/" + serverFtpFirmware[t] + "/";
                                        myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_GetFactInfoSucess, mylogLangTp));
                                        getFactInfoEn = true;
                                    }
                                }
                            }

                            // Reached when the factory query threw inside Get_Factory_Info or
                            // returned a value not in serverFtpFirmware; the first listed folder
                            // is used and its path is appended to the failure message.
                            if(!getFactInfoEn)
                            {
                                serverConnFtpPath = "Firmware/" + "l89c_au_p44" + "/";
                                myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_GetFactInfoFail, mylogLangTp) + serverConnFtpPath);
                            }

                            // Appends the SQL log lines gathered during the factory lookup.
                            myLogTpList.AddRange(checkLogFactInforList.ToArray());

                            break;

                        // Log
                        case (int)ServerConnType.Conn_Log:
                            myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerGetLogInfoSucess, mylogLangTp));
                            break;

                        // Ftp
                        case (int)ServerConnType.Conn_Ftp:
                            myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerGetFtpInfoSucess, mylogLangTp));
                            break;
                    }
                }
                // Reached only when every connection type returned complete details.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取QPW服务器动态连接信息
        /// </summary>
        /// <param name="str_IP">服务器Ip</param>
        /// <param name="i_Port">服务器PW端口</param>
        /// <param name="myServerConnTp">服务器类型</param>
        /// /// <param name="myServerConnInfo">服务器连接信息</param>
        /// /// <returns>小于等于0 连接失败 大于0 连接成功</returns>
        private static int Get_SQL_Dynanic_Info(string str_IP, int i_Port, ServerConnType myServerConnTp, ref QPWC.ServerInfo myServerConnInfo)
        {
            // Unlike the public overload, this one reports through an integer code and neither
            // touches serverInfo nor writes any log.
            try
            {
                // The out value is reset first, so callers see a fresh object even when the IP
                // check below returns early.
                myServerConnInfo = new QPWC.ServerInfo();

                // 获取QPW服务器Sql、Log、Ftp连接信息
                QPWC QPWcTp = new QPWC();

                // An empty IP returns -1 without contacting the server.
                if (str_IP == "")
                {

                    return -1;
                }

                // The ServerConnType value is cast straight to QPWC.ServerType, relying on the
                // same numbering.
                myServerConnInfo = QPWcTp.GetServerInfo(str_IP, i_Port, (QPWC.ServerType)myServerConnTp);
                if (myServerConnInfo.IP == ""
                        || myServerConnInfo.Port == ""
                        || myServerConnInfo.Account == ""
                        || myServerConnInfo.Password == "")
                {
                    // Returns the type's numeric value plus one, so it is always positive for a
                    // non-negative type; for example a type whose value is 2 with an empty
                    // password returns 3.
                    return (int)myServerConnTp + 1;
                }
                // Zero means all four fields were present; -2 below means the request threw.
                return 0;
            }
            catch
            {
                return -2;
            }
        }

        /// <summary>
        /// Reads the first cell of the first row from the factory-info table and hands it back as
        /// text; Select_ServerSQL's log lines are passed on to the caller.
        /// </summary>
        private static bool Get_Factory_Info(ref string strFactInfo,ref List<string> myLogTpList, LangageType mylogLangTp)
        {
            try
            {
                // Cleared first, so when the query returns no rows the caller receives an empty
                // string together with a true result.
                strFactInfo = "";
                DataTable factTable = new DataTable();
                List<string> getFactLogList = new List<string>();
                // No filter is passed, so the result depends on the row order the server returns
                // for the whole table.
                Select_ServerSQL(ServerSqlNameType.Conn_SqlImei, ServerSqlTbType.Conn_Factory_Info, "", ref factTable, ref getFactLogList, mylogLangTp);

                myLogTpList.AddRange(getFactLogList.ToArray());

                // Both checks are needed before indexing Rows[0][0]; an empty table would
                // otherwise throw.
                if (factTable.Rows.Count > 0 && factTable.Columns.Count > 0)
                {
                    strFactInfo = factTable.Rows[0][0].ToString();
                }
                // True only means no exception escaped here; Select_ServerSQL catches its own
                // failures, so a failed query still returns true with an empty value.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 搜索服务器SQL数据
        /// </summary>
        /// <param name="myServerSqlName">服务器SQL数据库名</param>
        /// <param name="mtServerSqlTbTp">服务器SQL表数据</param>
        /// <param name="myServerData">服务器SQL数据</param>
        /// <param name="myStrSelect">Select 语句后追加语句</param>
        /// <param name="myLogTpList">返回日志名称</param>
        /// <param name="mylogLangTp">日志语言类型</param>
        /// <returns></returns>
        public static bool Select_ServerSQL(ServerSqlNameType myServerSqlName, ServerSqlTbType mtServerSqlTbTp
                                        , string myStrSelect, ref DataTable myServerData
                                        , ref List<string> myLogTpList, LangageType mylogLangTp)
        {
            // Declared outside the try so the finally block can close it whatever step fails.
            SqlConnection connection = null;
            bool getData = false;

            try
            {
                // Replaced at the start, so callers always get a new table; it stays empty when
                // SQL is disabled or the query fails.
                myServerData = new DataTable();

                // 服务端SQL
                if (serverInfo.serverConnInfoEn[(int)ServerConnType.Conn_Sql])
                {
                    // Yields "Initial Catalog=<db>;Data Source=<ip>,<port>;User
                    // ID=<account>;Password=<password>" from the SQL entry fetched earlier.
                    string myServerSqlConStrTitle = "Data Source=";
                    string strName = "Initial Catalog=" + serverSqlNameList[(int)myServerSqlName] + ";";

                    string mySqlConStr =  strName + myServerSqlConStrTitle + serverInfo.serverConnInfo[(int)ServerConnType.Conn_Sql].IP + ","
                                        + serverInfo.serverConnInfo[(int)ServerConnType.Conn_Sql].Port + ";" 
                                        + "User ID=" + serverInfo.serverConnInfo[(int)ServerConnType.Conn_Sql].Account + ";"
                                        + "Password=" + serverInfo.serverConnInfo[(int)ServerConnType.Conn_Sql].Password + "";


                    connection = new SqlConnection(mySqlConStr);
                    connection.Open();
                    // 增加表头数据
                    string strTable = serverSqlTbNameList[(int)mtServerSqlTbTp];

                    // 增加表数据
                    string strColmt = "";
                    // The column helper is rebuilt for each query; GetSqlSelTbColList fills its
                    // name list and optional selection text for the requested table.
                    serverSqlTbColTp[(int)mtServerSqlTbTp] = new ServerSqlTbColClass();
                    serverSqlTbColTp[(int)mtServerSqlTbTp].GetSqlSelTbColList(mtServerSqlTbTp);

                    // Joins column names with commas and no trailing comma, for example
                    // ["A","B","C"] gives "A,B,C"; an empty list gives an empty column list.
                    for (int i = 0; i < serverSqlTbColTp[(int)mtServerSqlTbTp].serverSqlTbColNameList.Count; i++)
                    {
                        strColmt += serverSqlTbColTp[(int)mtServerSqlTbTp].serverSqlTbColNameList[i]
                                        + (i < (serverSqlTbColTp[(int)mtServerSqlTbTp].serverSqlTbColNameList.Count - 1) ? "," : "");
                    }

                    // When the helper defines selection text it is placed in parentheses directly
                    // after the table name.
                    if(serverSqlTbColTp[(int)mtServerSqlTbTp].serverSqlTbSelCol != "")
                    {
                        strTable += "(" + serverSqlTbColTp[(int)mtServerSqlTbTp].serverSqlTbSelCol + ")";
                    }


                    // 增加添加的表数据
                    // 在此SQL语句中添加筛选条件
                    if(myStrSelect != "")
                    {
                        // The extra clause is used verbatim, so callers must pass valid SQL such
                        // as "where X='1'"; an empty clause adds nothing.
                        myStrSelect += " ";
                    }

                    // Example: columns A,B on table T with clause "where X='1'" gives "select A,B
                    // from T where X='1' ".
                    string strCmd = "select "  + strColmt + " from " + strTable + " " + myStrSelect;

                    // 写服务器SQL数据
                    SqlCommand cmd = new SqlCommand(strCmd, connection);

                    // Fill opens no connection of its own here because the connection is already
                    // open, and loads every returned row into myServerData.
                    SqlDataAdapter sda = new SqlDataAdapter(cmd);

                    // 添加更新列数据
                    sda.Fill(myServerData);

                    cmd.ExecuteReader();

                    myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerConnSqlSucess, mylogLangTp));

                    // Only the first row's values are copied into the helper's value list, in the
                    // same order as the column names; the result is true only when at least one
                    // row came back.
                    if (myServerData.Rows.Count > 0)
                    {
                        serverSqlTbColTp[(int)mtServerSqlTbTp].serverSqlTbColValList.AddRange(myServerData.Rows[0].ItemArray);
                        myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerSqlSelectInfoSucess, mylogLangTp));
                        getData = true;
                    }
                    else
                    {
                        // No rows leaves the value list empty and the method returns false even
                        // though the query ran.
                        serverSqlTbColTp[(int)mtServerSqlTbTp].serverSqlTbColValList.Clear();
                        myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerSqlSelectInfoFail, mylogLangTp));
                    }

                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
            }
            catch
            {
                // Any connection, command or fill error is logged as a SQL connection failure and
                // the method returns false.
                myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerConnSqlFail, mylogLangTp));
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }

            // False also results when SQL is disabled, and in that case no log line is added at
            // all.
            return getData;
        }

        /// <summary>
        /// 插入服务器SQL数据
        /// </summary>
        /// <param name="myServerSqlName">服务器SQL数据库名</param>
        /// <param name="mtServerSqlTbTp">服务器SQL表数据</param>
        /// <param name="myStrInsert">插入数据内容</param>
        /// <param name="myLogTpList">日志名称</param>
        /// <param name="mylogLangTp">日志语言类型</param>
        /// <returns></returns>
        public static bool Insert_ServerSQL(ServerSqlNameType myServerSqlName, ServerSqlTbType mtServerSqlTbTp
                                            , string myStrInsert, ref List<string> myLogTpList, LangageType mylogLangTp)
        {
            // Same connection string and column list as Select_ServerSQL, but the selection text
            // of the column helper is not used.
            SqlConnection connection = null;

            try
            {
                // 服务端SQL
                if (serverInfo.serverConnInfoEn[(int)ServerConnType.Conn_Sql])
                {
                    string myServerSqlConStrTitle = "Data Source=";
                    // Database is chosen by myServerSqlName and the table separately by
                    // mtServerSqlTbTp, so the pair must belong together.
                    string strName = "Initial Catalog=" + serverSqlNameList[(int)myServerSqlName] + ";";

                    string mySqlConStr = strName + myServerSqlConStrTitle + serverInfo.serverConnInfo[(int)ServerConnType.Conn_Sql].IP + ","
                                        + serverInfo.serverConnInfo[(int)ServerConnType.Conn_Sql].Port + ";" 
                                        + "User ID=" + serverInfo.serverConnInfo[(int)ServerConnType.Conn_Sql].Account + ";"
                                        + "Password=" + serverInfo.serverConnInfo[(int)ServerConnType.Conn_Sql].Password + "";


                    connection = new SqlConnection(mySqlConStr);
                    connection.Open();
                    // 增加表头数据
                    string strTable = serverSqlTbNameList[(int)mtServerSqlTbTp];

                    // 增加表数据
                    string strColmt = "";
                    // Replacing this slot also drops any values a previous select stored for the
                    // same table.
                    serverSqlTbColTp[(int)mtServerSqlTbTp] = new ServerSqlTbColClass();
                    serverSqlTbColTp[(int)mtServerSqlTbTp].GetSqlSelTbColList(mtServerSqlTbTp);

                    for (int i = 0; i < serverSqlTbColTp[(int)mtServerSqlTbTp].serverSqlTbColNameList.Count; i++)
                    {
                        strColmt += serverSqlTbColTp[(int)mtServerSqlTbTp].serverSqlTbColNameList[i]
                                        + (i < (serverSqlTbColTp[(int)mtServerSqlTbTp].serverSqlTbColNameList.Count - 1) ? "," : "");
                    }

                    // 增加添加的表数据
                    string strCmd = "insert into " + strTable + "(" + strColmt + ") values(" + myStrInsert + ")";

                    // 写服务器SQL数据
                    SqlCommand cmd = new SqlCommand(strCmd, connection);

                    // 添加更新列数据
                    cmd.ExecuteReader();

                    myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerConnSqlSucess, mylogLangTp));
                    myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerSqlInsertInfoSucess, mylogLangTp));

                    if (connection != null)
                    {
                        connection.Close();
                    }
                    // True only after the command executed without an exception; false comes from
                    // a disabled SQL entry, without logging, or from an exception, which is
                    // logged.
                    return true;
                }
            }
            catch
            {
                myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerConnSqlFail, mylogLangTp));
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// 确认FTP有Log文件
        /// </summary>
        /// <param name="myFtpFileName">搜索的文件名称</param>
        /// <param name="myCheckFileName">搜索的文件的完整名称列表</param>
        /// <param name="myLogTpList">日志列表</param>
        /// <param name="mylogLangTp">日志语言类型</param>
        /// <returns>true 有对应文件， false 无对应文件</returns>
        private static bool Check_FtpFile(string myFtpFileName, ref List<string> myCheckFileName,  ref List<string> myLogTpList, LangageType mylogLangTp)
        {
            // Declared outside the try so the finally block can close them after any failure.
            FtpWebResponse ftpWebResponse = null;
            StreamReader streamReader = null;

            try
            {
                // The caller's list is always replaced, so it ends empty when nothing matches or
                // the listing fails.
                myCheckFileName = new List<string>();

                // Without a usable FTP entry the method returns false with no log line.
                if (serverInfo.serverConnInfoEn[(int)ServerConnType.Conn_Ftp])
                {
                    // 创建FTP连接
                    FtpWebRequest ftpWebRequest = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + serverInfo.serverConnInfo[(int)ServerConnType.Conn_Ftp].IP + "/" + serverConnFtpPath));
                    // 登录方法为ListDirectoryDetails
                    ftpWebRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                    // 配置超时
                    ftpWebRequest.Timeout = 2000;

                    // 账户和密码
                    ftpWebRequest.Credentials = new NetworkCredential(serverInfo.serverConnInfo[(int)ServerConnType.Conn_Ftp].Account, serverInfo.serverConnInfo[(int)ServerConnType.Conn_Ftp].Password);
                    // 回应请求
                    ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();

                    // 读取数据
                    streamReader = new StreamReader(ftpWebResponse.GetResponseStream());

                    // 读取文件名
                    string[] strFtpFileName = streamReader.ReadToEnd().Split(new string[]{"\r\n"}, StringSplitOptions.None);

                    // 查询关键词FTP是否有
                    bool searchFileEn = false;
                    // Names are compared without their extension and case-sensitively, so a search
                    // for "abc" collects both "abc.bin" and "abc.txt" but not "ABC.bin".
                    for(int i = 0; i < strFtpFileName.Length; i++)
                    {
                        string strSearchFileName = Path.GetFileNameWithoutExtension(strFtpFileName[i]);
                        if (myFtpFileName == strSearchFileName)
                        {
                            searchFileEn = true;
                            myCheckFileName.Add(strFtpFileName[i]);
                        }
                    }

                    // The check result is logged first, then the connection success line, so a
                    // missing file still records that the FTP connection worked.
                    if (!searchFileEn)
                    {
                        myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerFtpCheckInfoFail, mylogLangTp));
                    }
                    else
                    {
                        myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerFtpCheckInfoSucess, mylogLangTp));
                    }

                    myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerConnFtpSucess, mylogLangTp));

                    if (streamReader != null)
                    {
                        streamReader.Close();
                    }

                    if (ftpWebResponse != null)
                    {
                        ftpWebResponse.Close();
                    }

                    // True when at least one listed name matched.
                    return searchFileEn;
                }

            }
            catch
            {
                myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerConnFtpFail, mylogLangTp));
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                }
                if (ftpWebResponse != null)
                {
                    ftpWebResponse.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// 下载FTP文件
        /// </summary>
        /// <param name="myFtpFileName">Log文件名称</param>
        /// <param name="myLoadFilePath">下载log路径名称</param>
        /// <param name="myLoadFileName">下载的Log名称</param> 
        /// <param name="myLogTpList">下载服务器日志名称</param>
        /// <param name="mylogLangTp">日志语言类型</param>
        /// <returns>下载成功true 下载失败false</returns>
        public static bool DownLoad_FtpFile(string myFtpFileName, string myLoadFilePath, ref List<string> myLoadFileName, ref List<string> myLogTpList, LangageType mylogLangTp)
        {
            // The request, streams and response are kept outside the loop so the finally block can
            // close whichever ones are open when an exception interrupts a download.
            FtpWebRequest ftpWebRequest = null;
            FtpWebResponse ftpWebResponse = null;
            Stream readStream = null;
            FileStream writeStream = null;

            try
            {
                List<string> checkFtpFileList = new List<string>();
                // Replaced at the start; after an exception it still holds the local paths added
                // before the failure.
                myLoadFileName = new List<string>();

                // 搜索是否存在文件
                if (Check_FtpFile(myFtpFileName, ref checkFtpFileList,  ref myLogTpList, mylogLangTp))
                {
                    // Each matching name is downloaded in listing order from the same
                    // serverConnFtpPath folder.
                    for (int i = 0; i < checkFtpFileList.Count; i++)
                    {
                        // 下载FTP文件
                        if (serverInfo.serverConnInfoEn[(int)ServerConnType.Conn_Ftp])
                        {
                            // 创建FTP连接
                            ftpWebRequest = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + serverInfo.serverConnInfo[(int)ServerConnType.Conn_Ftp].IP
                                                                                            + "/" + serverConnFtpPath
                                                                                            + checkFtpFileList[i]));
                            // 登录方法为DownloadFile
                            ftpWebRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                            // 配置超时
                            ftpWebRequest.Timeout = 2000;

                            // 账户和密码
                            ftpWebRequest.Credentials = new NetworkCredential(serverInfo.serverConnInfo[(int)ServerConnType.Conn_Ftp].Account, serverInfo.serverConnInfo[(int)ServerConnType.Conn_Ftp].Password);
                            // 回应请求
                            ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();

                            readStream = ftpWebResponse.GetResponseStream();
                            // The target folder is created on demand, including missing parent
                            // folders.
                            if (!Directory.Exists(myLoadFilePath))
                            {
                                Directory.CreateDirectory(myLoadFilePath);
                            }

                            // The folder and name are concatenated directly, so myLoadFilePath
                            // needs a trailing separator, for example "C:\Log\" plus "abc.bin";
                            // one path is added per file, keeping myLoadFileName[i] aligned with
                            // checkFtpFileList[i].
                            myLoadFileName.Add(myLoadFilePath + checkFtpFileList[i]);

                            // FileMode.Create overwrites an existing local file with the same
                            // name.
                            writeStream = new FileStream(myLoadFileName[i], FileMode.Create);

                            // 2048 * 32 gives a 65536-byte buffer; the loop copies until Read
                            // returns zero, which marks the end of the FTP data.
                            int bufferSize = 2048 * 32;
                            int readCount;
                            byte[] buffer = new byte[bufferSize];
                            readCount = readStream.Read(buffer, 0, bufferSize);
                            while (readCount > 0)
                            {
                                writeStream.Write(buffer, 0, readCount);
                                readCount = readStream.Read(buffer, 0, bufferSize);
                            }

                            // Each file gets its own success or failure log line; the outcome of
                            // this check does not change the return value.
                            if (File.Exists(myLoadFileName[i]))
                            {

                                myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerFtpDownLoadSucess, mylogLangTp));
                            }
                            else
                            {
                                myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerFtpDownLoadFail, mylogLangTp));
                            }

                            // Streams and the response are closed per file so the next iteration
                            // starts with a fresh request and connection.
                            if (writeStream != null)
                            {
                                writeStream.Close();
                            }

                            if (readStream != null)
                            {
                                readStream.Close();
                            }

                            if (ftpWebResponse != null)
                            {
                                ftpWebResponse.Close();
                            }
                            if (ftpWebRequest != null)
                            {
                                ftpWebRequest = null;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                     // One connection success line is added after all files have been fetched.
                     myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerConnFtpSucess, mylogLangTp));
                     return true;
                }
            }
            catch
            {
                myLogTpList.Add(ClassLogInfo.LogInfoToString(LogInfoType.Log_ServerConnFtpFail, mylogLangTp));
            }
            finally
            {
                if (writeStream != null)
                {
                    writeStream.Close();
                }

                if (readStream != null)
                {
                    readStream.Close();
                }

                if (ftpWebResponse != null)
                {
                    ftpWebResponse.Close();
                }
                if (ftpWebRequest != null)
                {
                    ftpWebRequest = null;
                }
            }
            // Reached when no file matched or an exception was caught and logged.
            return false;
        }
    }

    /// <summary>
    /// 服务器信息类型类
    /// </summary>
    public class ServerInfoClass
    {
        /// <summary>
        /// One fetched connection entry per ServerConnType, indexed by the enum's integer value.
        /// </summary>
        public QPWC.ServerInfo[] serverConnInfo;

        /// <summary>
        /// Parallel to serverConnInfo; an index is true only after its entry was found complete,
        /// and the SQL and FTP methods skip their work when it is false.
        /// </summary>
        public bool[] serverConnInfoEn;

        /// <summary>
        /// Both arrays are sized from the number of ServerConnType names, so they grow with that
        /// enum and the loop in Get_SQL_Dynanic_Info visits every entry.
        /// </summary>
        public ServerInfoClass()
        {
            serverConnInfo = new QPWC.ServerInfo[Enum.GetNames(typeof(ServerConnType)).Length];
            serverConnInfoEn = new bool[Enum.GetNames(typeof(ServerConnType)).Length];
        }
    }
}
