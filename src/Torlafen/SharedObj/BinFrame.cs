using System;
using System.Collections.Generic;

namespace Torlafen.SharedObj
{
    /// <summary>
    /// The binary frame form shared by the G626, Gosafe TK, SatDog, EyeTek online and VT300
    /// modules (the same form as the Stepp frames), big-endian:
    /// marker (1, one per device kind), frame type (1), frame length including the checksum (2),
    /// body, XOR of all the preceding bytes (1).
    /// </summary>
    public static class BinFrame
    {
        public const int HeaderLength = 4;
        public const int MaxFrame = 1024;
        static readonly DateTime Epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Cuts the next frame out of the connection's buffer: 1 with the frame, 0 when its bytes are
        /// not all there yet, -1 when the buffer does not start with a frame of this marker or the
        /// checksum is wrong (the buffer is then emptied).
        /// </summary>
        public static int Cut(List<byte> buffer, byte marker, out byte[] frame)
        {
            frame = null;
            if (buffer.Count < HeaderLength)
                return 0;
            int frameLen = (buffer[2] << 8) | buffer[3];
            if (buffer[0] != marker || frameLen <= HeaderLength || frameLen > MaxFrame)
            {
                buffer.Clear();
                return -1;
            }
            if (buffer.Count < frameLen)
                return 0;
            frame = buffer.GetRange(0, frameLen).ToArray();
            buffer.RemoveRange(0, frameLen);
            if (!Check(frame, marker))
            {
                buffer.Clear();
                frame = null;
                return -1;
            }
            return 1;
        }

        public static bool Check(byte[] data, byte marker)
        {
            if (data == null || data.Length < HeaderLength + 1 || data[0] != marker)
                return false;
            if (((data[2] << 8) | data[3]) != data.Length)
                return false;
            byte x = 0;
            for (int i = 0; i < data.Length - 1; i++)
                x ^= data[i];
            return x == data[data.Length - 1];
        }

        /// <summary>A whole frame of the given type around the body.</summary>
        public static byte[] Make(byte marker, byte type, byte[] body)
        {
            int len = HeaderLength + body.Length + 1;
            byte[] f = new byte[len];
            f[0] = marker;
            f[1] = type;
            f[2] = (byte)(len >> 8);
            f[3] = (byte)len;
            Array.Copy(body, 0, f, HeaderLength, body.Length);
            byte x = 0;
            for (int i = 0; i < len - 1; i++)
                x ^= f[i];
            f[len - 1] = x;
            return f;
        }

        /// <summary>Length of the body of a whole frame.</summary>
        public static int BodyLength(byte[] data)
        {
            return data.Length - HeaderLength - 1;
        }

        public static uint U16(byte[] d, int o) { return (uint)(d[o] << 8 | d[o + 1]); }
        public static uint U32(byte[] d, int o) { return (uint)d[o] << 24 | (uint)d[o + 1] << 16 | (uint)d[o + 2] << 8 | d[o + 3]; }
        public static ulong U64(byte[] d, int o) { return (ulong)U32(d, o) << 32 | U32(d, o + 4); }

        /// <summary>Time as seconds from 2000-01-01 UTC.</summary>
        public static DateTime Time(byte[] d, int o) { return Epoch.AddSeconds(U32(d, o)); }

        /// <summary>Latitude or longitude in millionths of a degree, signed.</summary>
        public static double Degrees(byte[] d, int o) { return (int)U32(d, o) / 1000000.0; }

        public static byte[] BE(uint v, int bytes)
        {
            byte[] b = new byte[bytes];
            for (int i = bytes - 1; i >= 0; i--, v >>= 8)
                b[i] = (byte)v;
            return b;
        }
    }
}
