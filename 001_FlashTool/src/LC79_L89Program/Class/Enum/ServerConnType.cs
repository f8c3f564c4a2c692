namespace LC79_L89Program
{
    /// <summary>
    /// Three server connection kinds: SQL database, log and FTP.
    /// </summary>
    public enum ServerConnType
    {
        Conn_Sql,
        Conn_Log,
        Conn_Ftp
    }
}
