/*
 * Lists four download or upgrade modes, with ordinals zero through three.
 */
namespace LC79_L89Program
{
    public enum DLOrUpgrateType
    {
        SetDownLoadServer,
        SetDownLoadManual_W7,
        SetDownLoadManual_W10,
        SetUpgrate
    }
}
