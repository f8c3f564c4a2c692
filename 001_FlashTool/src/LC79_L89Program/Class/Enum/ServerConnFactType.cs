namespace LC79_L89Program
{
    /// <summary>
    /// Values run 0 to 4; warning 1591 (missing XML doc) is silenced for these members only.
    /// </summary>
    internal enum ServerConnFactType
    {
#pragma warning disable 1591
        Conn_HefeiNo,
        Conn_XinTNo,
        Conn_JiaSDInNo,
        Conn_TianTInNo,
        Conn_KunDInNo
#pragma warning restore 1591
    }
}
