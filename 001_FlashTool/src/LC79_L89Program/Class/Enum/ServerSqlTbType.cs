namespace LC79_L89Program
{
    /// <summary>
    /// Four SQL table choices, with ordinals zero through three.
    /// </summary>
    public enum ServerSqlTbType
    {
        Conn_IMEISqlMOTb,
        Conn_IMEISqlIMEITb,
        Conn_QLogSqlAbstract_Log,
        Conn_Factory_Info
    }
}
