using System;
using System.IO;

namespace CALMEVIK
{
    public class CRC32
    {
        private static uint[] crcTable;

        public static uint calculate_ether_crc32(uint crc32val, byte[] s, int len)
        {
            if (s == null)
                return 0U;

            crc32val ^= uint.MaxValue;
            for (uint i = 0U; i < len; i++)
            {
                crc32val = crcTable[(crc32val ^ s[i]) & 255U] ^ crc32val >> 8;
            }
            return crc32val ^ uint.MaxValue;
        }

        public static uint calculate_ether_crc32(uint crc32val, uint integer)
        {
            byte[] bytes = BitConverter.GetBytes(integer);

            crc32val ^= uint.MaxValue;
            for (int i = 0; i < 4; i++)
            {
                crc32val = crcTable[(crc32val ^ bytes[i]) & 255U] ^ crc32val >> 8;
            }
            return crc32val ^ uint.MaxValue;
        }

        public static uint calculate_ether_crc32(uint crc32val, Stream str)
        {
            int length;
            try
            {
                str.Position = 0L;
                length = (int)str.Length;
            }
            catch (Exception)
            {
                return 0U;
            }

            crc32val ^= uint.MaxValue;
            for (int i = 0; i < length; i++)
            {
                byte value;
                try
                {
                    value = (byte)str.ReadByte();
                }
                catch (Exception)
                {
                    return 0U;
                }
                crc32val = crcTable[(crc32val ^ value) & 255U] ^ crc32val >> 8;
            }
            return crc32val ^ uint.MaxValue;
        }

        public static uint calculate_ether_crc32(uint crc32val, BinaryWriter str, int len)
        {
            byte[] buffer = new byte[len];
            str.BaseStream.Position = 0L;
            str.BaseStream.Read(buffer, 0, len);

            crc32val ^= uint.MaxValue;
            for (int i = 0; i < len; i++)
            {
                crc32val = crcTable[(crc32val ^ buffer[i]) & 255U] ^ crc32val >> 8;
            }
            return crc32val ^ uint.MaxValue;
        }
    }
}
