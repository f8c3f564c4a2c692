namespace LC79_L89Program
{
    /// <summary>
    /// Fourteen column choices for a log table, with ordinals zero through thirteen, so casting a
    /// member to int gives a zero-based position, such as TestResult at 4.
    /// </summary>
    public enum ServerQLogSqlAbstract_LogTbColType
    {
        Conn_SqlTbColIMEI,
        Conn_SqlTbColSN,
        Conn_SqlTbColStationName,
        Conn_SqlTbColTSNum,
        Conn_SqlTbColTestResult,
        Conn_SqlTbColTestTool,
        Conn_SqlTbColErrCode,
        Conn_SqlTbColErrInfo,
        Conn_SqlTbColMO,
        Conn_SqlTbColTestPC,
        Conn_SqlTbColTestPCIp,
        Conn_SqlTbColTestDate,
        Conn_SqlTbColLine,
        Conn_SqlTbColOperator
    }
}
