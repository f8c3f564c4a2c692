namespace LC79_L89Program
{
    /// <summary>
    /// Five column choices for an MO table, with ordinals zero through four.
    /// </summary>
    public enum ServerIMEISqlMOTbColType
    {
        Conn_SqlTbColStatus,
        Conn_SqlTbColOC,
        Conn_SqlTbColPN,
        Conn_SqlTbColSW,
        Conn_SqlTbColCreate_Date
    }
}
