using System;
using System.Text;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj
{
    /// <summary>
    /// The header of a memory-card (MMC) file of a recorder. A card's serial string is letters
    /// followed by the serial number's digits (for example "EONX000042" is serial 42).
    /// </summary>
    public abstract class BaseMMCHeader
    {
        /// <summary>Length of the header at the start of a card and of its file.</summary>
        public const int HeaderLength = 1024;

        /// <summary>The header as read from the card.</summary>
        public byte[] HeaderBuff;

        /// <summary>The card's serial string (for example "EOFX00000042").</summary>
        public string SerialNumberFull = "";

        /// <summary>The recorder kind the header belongs to.</summary>
        public DeviceType DevType = DeviceType.Undefined;

        /// <summary>True when the recorder writes a check value into its records.</summary>
        public bool HasCRC;

        /// <summary>Offset of the first record in the file.</summary>
        public long StartPosition;

        /// <summary>True when the card is written round and the oldest records are overwritten.</summary>
        public bool IsLooped;

        /// <summary>Takes the header bytes; false when they are fewer than a header.</summary>
        public bool SetHeaderBuff(byte[] buff)
        {
            HeaderBuff = buff;
            return buff != null && buff.Length >= HeaderLength;
        }

        public abstract bool Parse();

        /// <summary>
        /// Reads the part of the header both recorders share (big-endian): serial string (16 bytes,
        /// zero padded), recorder kind (1: 'E' EyeTek, 'R' RPK), flags (1: 1 = check values,
        /// 2 = written round), offset of the first record (4, at 28). False for another kind.
        /// </summary>
        protected bool ParseCommon(char kind)
        {
            if (HeaderBuff == null || HeaderBuff.Length < HeaderLength || HeaderBuff[16] != kind)
                return false;
            SerialNumberFull = Encoding.ASCII.GetString(HeaderBuff, 0, 16).TrimEnd('\0');
            HasCRC = (HeaderBuff[17] & 1) != 0;
            IsLooped = (HeaderBuff[17] & 2) != 0;
            StartPosition = DataIntepreter.AsUInt32Rev(HeaderBuff, 28);
            return StartPosition >= HeaderLength;
        }

        /// <summary>A new header of the kind, as formatting writes it to a card.</summary>
        protected static byte[] CreateCommon(string serNum, char kind, bool hasCRC, DateTime? devRtc)
        {
            byte[] b = new byte[HeaderLength];
            byte[] sn = Encoding.ASCII.GetBytes(serNum ?? "");
            Array.Copy(sn, b, Math.Min(sn.Length, 16));
            b[16] = (byte)kind;
            b[17] = (byte)(hasCRC ? 1 : 0);
            if (devRtc.HasValue)
                PutUInt32Rev(b, 24, (uint)(devRtc.Value - new DateTime(2000, 1, 1)).TotalSeconds);
            PutUInt32Rev(b, 28, HeaderLength);
            return b;
        }

        protected static void PutUInt32Rev(byte[] b, int o, uint v)
        {
            b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v;
        }

        public static bool CheckSerialNumber(string sn)
        {
            if (string.IsNullOrEmpty(sn))
                return false;
            string digits = sn.Trim().TrimStart("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz".ToCharArray());
            uint v;
            return digits.Length > 0 && digits.Length < sn.Trim().Length && uint.TryParse(digits, out v);
        }

        /// <summary>The serial number a card's serial string holds; 0 when it holds none.</summary>
        public static uint GetSerialNumber(string sn)
        {
            if (!CheckSerialNumber(sn))
                return 0;
            return uint.Parse(sn.Trim().TrimStart("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz".ToCharArray()));
        }
    }
}
