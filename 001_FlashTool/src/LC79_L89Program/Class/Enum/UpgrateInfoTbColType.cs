namespace LC79_L89Program
{
    /// <summary>
    /// Four upgrade table columns: two erase flags, then binary size and CRC.
    /// </summary>
    public enum UpgrateInfoTbColType
    {
        EraseLTO,
        EraseNVM,
        BinSize,
        BinCRC
    }
}
