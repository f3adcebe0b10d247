using System;
using System.IO;

namespace Torlafen.SharedObj
{
    /// <summary>
    /// State of a frame after it was cut out of the received bytes and parsed. The device modules
    /// use several names for the same states.
    /// </summary>
    public enum FrameStatus
    {
        Undefined = 0,
        /// <summary>The bytes do not hold the whole frame yet.</summary>
        IncompleteData = 1,
        /// <summary>The frame is whole but its content could not be read.</summary>
        ParseError = 2,
        /// <summary>The frame was parsed; its record (if any) is valid.</summary>
        Complete = 3,
        Success = Complete,
        OK = Complete,
        Valid = Complete,
        /// <summary>A connection (login) frame: it carries the serial number only.</summary>
        Connected = 4,
    }

    /// <summary>
    /// What every device frame has: the raw bytes as the device sent them, the serial number of
    /// the device, the time the server received it, and its archive form.
    /// Archive form (ToStream/FromStream, Serialize/DeSerialize), little-endian:
    /// CreationTime ticks (8), serial number (8), data length (4), data.
    /// </summary>
    public abstract class FrameBase
    {
        protected byte[] mData = new byte[0];
        protected FrameStatus mStatus = FrameStatus.Undefined;

        public ulong SerialNr { get; set; }
        public DateTime CreationTime { get; set; }

        protected FrameBase()
        {
            CreationTime = DateTime.UtcNow;
        }

        public byte[] Data { get { return mData; } }
        public FrameStatus Status { get { return mStatus; } set { mStatus = value; } }

        /// <summary>Serial number as the archive names the device's folder.</summary>
        public string DevName { get { return SerialNr.ToString(); } }

        /// <summary>Time of the record the frame carries; CreationTime when it carries none.</summary>
        public abstract DateTime RecordTime { get; }

        /// <summary>Reads the record out of Data; false when the bytes are not a valid frame.</summary>
        public abstract bool Parse();

        public virtual void SetData(byte[] data)
        {
            mData = data ?? new byte[0];
            mStatus = FrameStatus.Undefined;
        }

        /// <summary>Checks that the archived bytes still form one frame.</summary>
        public virtual bool CheckFrame()
        {
            return mData != null && mData.Length > 0;
        }

        public void Serialize(BinaryWriter bw)
        {
            bw.Write(CreationTime.Ticks);
            bw.Write(SerialNr);
            bw.Write(mData.Length);
            bw.Write(mData);
        }

        public void DeSerialize(BinaryReader br)
        {
            CreationTime = new DateTime(br.ReadInt64(), DateTimeKind.Utc);
            SerialNr = br.ReadUInt64();
            int len = br.ReadInt32();
            if (len < 0 || len > 0x100000)
                throw new InvalidDataException("Frame length out of range: " + len);
            byte[] data = br.ReadBytes(len);
            if (data.Length != len)
                throw new EndOfStreamException();
            SetData(data);
        }

        /// <summary>Appends the frame at the end of the stream; returns the position it starts at.</summary>
        public long ToStream(Stream stream)
        {
            long pos = stream.Seek(0, SeekOrigin.End);
            BinaryWriter bw = new BinaryWriter(stream);
            Serialize(bw);
            bw.Flush();
            return pos;
        }

        /// <summary>Reads the next archived frame; false at the end of the stream or on a torn tail.</summary>
        public bool FromStream(Stream stream)
        {
            if (stream.Length - stream.Position < 20)
                return false;
            try
            {
                DeSerialize(new BinaryReader(stream));
                return true;
            }
            catch (EndOfStreamException)
            {
                return false;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} SN={1} Status={2} Data={3}", GetType().Name, SerialNr, mStatus, BitConverter.ToString(mData));
        }
    }

    /// <summary>Reading of the packed decimal (BCD) fields and text numbers that the devices send.</summary>
    public static class FrameTools
    {
        public static int Bcd(byte b)
        {
            return (b >> 4) * 10 + (b & 0x0F);
        }

        public static byte ToBcd(int v)
        {
            return (byte)(((v / 10) % 10) << 4 | (v % 10));
        }

        /// <summary>Digits of count nibbles starting at the high nibble of buff[offset].</summary>
        public static ulong BcdDigits(byte[] buff, int offset, int count)
        {
            ulong v = 0;
            for (int i = 0; i < count; i++)
            {
                byte b = buff[offset + i / 2];
                int d = (i % 2 == 0) ? (b >> 4) : (b & 0x0F);
                if (d > 9)
                    throw new FormatException("Not a BCD digit");
                v = v * 10 + (ulong)d;
            }
            return v;
        }

        /// <summary>ddmm.mmmm (or dddmm.mmmm) as degrees.</summary>
        public static double NmeaToDegrees(double ddmm)
        {
            double deg = Math.Floor(ddmm / 100);
            return deg + (ddmm - deg * 100) / 60.0;
        }
    }
}
