/*
 * Settings keys with explicit gaps: DLCount is 0, PassCount is 7, MoIn is 14, then BinIn 15
 * through UgBinIn 18.
 */
namespace LC79_L89Program
{
    public enum InIUserSectionCfgType
    {
        InISection_DLCount,
        InISection_PassCount = 7,
        InISection_MoIn = 14,
        InISection_BinIn ,
        INISection_EraseLTO,
        INISection_EraseNVM,
        InISection_UgBinIn
    }
}
