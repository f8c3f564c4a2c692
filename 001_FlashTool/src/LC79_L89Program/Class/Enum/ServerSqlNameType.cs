namespace LC79_L89Program
{
    /// <summary>
    /// Seven SQL database name choices, from Conn_SqlImei at 0 to Conn_SqlToolVersion at 6.
    /// </summary>
    public enum ServerSqlNameType
    {
        Conn_SqlImei,
        Conn_SqlImeiSh,
        Conn_SqlQlog,
        Conn_SqlRepair,
        Conn_SqlReportServer,
        Conn_SqlReportServerTempDB,
        Conn_SqlToolVersion
    }
}
