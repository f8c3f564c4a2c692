/*
 * Computes CRC-32 checksums from a 256-entry table that the static constructor builds once and
 * every overload shares. The overloads differ only in where the bytes come from. Each one inverts
 * the incoming value, folds in bytes one at a time, then inverts again. Passing an earlier result
 * as crc32val therefore continues that checksum, and 0 starts a new one.
 */
using System;
using System.IO;

namespace CALMEVIK
{
    public class CRC32
    {
        private static uint[] crcTable;

        static CRC32()
        {
            // reflected Ethernet polynomial 0x04C11DB7
            crcTable = new uint[256];
            for (uint n = 0U; n < 256U; n++)
            {
                uint c = n;
                // Eight bit steps produce the remainder for byte n, so the loops below can consume
                // a whole byte per lookup.
                for (int k = 0; k < 8; k++)
                    c = (c & 1U) != 0U ? 0xEDB88320U ^ (c >> 1) : c >> 1;
                crcTable[n] = c;
            }
        }

        public static uint calculate_ether_crc32(uint crc32val, byte[] s, int len)
        {
            if (s == null)
                return 0U;

            crc32val ^= uint.MaxValue;
            for (uint i = 0U; i < len; i++)
            {
                // The low byte of the running value xor the input byte selects the table entry,
                // which replaces the shifted-out eight bits; with 0 in, "123456789" gives
                // 0xCBF43926.
                crc32val = crcTable[(crc32val ^ s[i]) & 255U] ^ crc32val >> 8;
            }
            return crc32val ^ uint.MaxValue;
        }

        public static uint calculate_ether_crc32(uint crc32val, uint integer)
        {
            // The byte order follows the machine's endianness, so the checksum of an integer
            // depends on the platform.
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
                // Rewinding makes the checksum cover the whole stream regardless of its current
                // position; a stream that cannot seek throws here and yields 0.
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
            // Rewinding reads back the first len bytes already written, leaving the position just
            // after them.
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
