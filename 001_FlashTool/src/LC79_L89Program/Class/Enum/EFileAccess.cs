/*
 * Flags that mirror the Win32 generic access rights; the high bits combine with bitwise OR.
 */
using System;

namespace LC79_L89Program
{
    [Flags]
    public enum EFileAccess : uint
    {
        GenericRead = 0x80000000,
        GenericWrite = 0x40000000,
        GenericExecute = 0x20000000,
        GenericAll = 0x10000000
    }
}
