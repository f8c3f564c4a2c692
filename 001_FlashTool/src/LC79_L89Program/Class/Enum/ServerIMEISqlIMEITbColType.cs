namespace LC79_L89Program
{
    /// <summary>
    /// Two column choices for an IMEI table: MO is 0 and SW is 1.
    /// </summary>
    public enum ServerIMEISqlIMEITbColType
    {
        Conn_SqlTbColMO,
        Conn_SqlTbColSW
    }
}
