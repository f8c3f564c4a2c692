namespace LC79_L89Program
{
    /// <summary>
    /// A single column choice for a factory information table, at ordinal zero.
    /// </summary>
    public enum ServerIMEISqlFactory_InfoTbColType
    {
        Conn_SqlTbColF_Name
    }
}
