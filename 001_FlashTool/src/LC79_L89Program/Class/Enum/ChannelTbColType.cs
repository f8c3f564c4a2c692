/*
 * Names the columns of a per-channel table, with ordinals zero through seven.
 */
namespace LC79_L89Program
{
    public enum ChannelTbColType
    {
        ComChannel,
        ComPort,
        DevSN,
        BtnStart,
        RunStatus,
        PassRate,
        PassCount,
        FailCount
    }
}
