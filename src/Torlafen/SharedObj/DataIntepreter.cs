using System;

namespace Torlafen.SharedObj
{
    /// <summary>
    /// Reads and writes numbers in byte buffers: little-endian (the byte order of the archive
    /// index and the SMS packets), the Rev methods big-endian (memory-card headers).
    /// </summary>
    public static class DataIntepreter
    {
        public static long AsLong(byte[] buff, uint offset)
        {
            return BitConverter.ToInt64(buff, (int)offset);
        }

        public static uint AsUInt32Rev(byte[] buff, int offset)
        {
            return (uint)(buff[offset] << 24 | buff[offset + 1] << 16 | buff[offset + 2] << 8 | buff[offset + 3]);
        }

        public static uint AsUInt32Rev(byte[] buff, uint offset)
        {
            return AsUInt32Rev(buff, (int)offset);
        }

        public static void ToBuff(byte[] buff, int offset, long value)
        {
            Array.Copy(BitConverter.GetBytes(value), 0, buff, offset, 8);
        }

        public static void ToBuff(byte[] buff, int offset, ulong value)
        {
            Array.Copy(BitConverter.GetBytes(value), 0, buff, offset, 8);
        }

        public static void ToBuff(byte[] buff, int offset, int value)
        {
            Array.Copy(BitConverter.GetBytes(value), 0, buff, offset, 4);
        }

        public static void ToBuff(byte[] buff, int offset, uint value)
        {
            Array.Copy(BitConverter.GetBytes(value), 0, buff, offset, 4);
        }
    }
}
