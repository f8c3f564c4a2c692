/*
 * Win32 file-share flags: None is zero and the other bits combine with OR.
 */
using System;

namespace LC79_L89Program
{
    [Flags]
    public enum EFileShare : uint
    {
        None = 0x00000000,
        Read = 0x00000001,
        Write = 0x00000002,
        Delete = 0x00000004
    }
}
