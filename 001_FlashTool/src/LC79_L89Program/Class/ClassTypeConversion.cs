using System;
using System.Runtime.InteropServices;

namespace LC79_L89Program
{
    public class ClassTypeConversion
    {
        public static byte[] ObjectToByteArray(object obj, int size)
        {
            byte[] bytes = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(obj, buffer, false);
            Marshal.Copy(buffer, bytes, 0, size);
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }
    }
}
