using System;
using System.Collections.Generic;
using System.Globalization;

namespace Torlafen.SharedObj.Stepp
{
    /// <summary>One record of a Stepp (StEasyBox) tracker.</summary>
    public class SteppRecord
    {
        /// <summary>Input states, one bit an input (1 = input 1 ... 128 = ignition).</summary>
        [Flags]
        public enum FlagType : byte
        {
            None = 0,
            In1 = 1, In2 = 2, In3 = 4, In4 = 8, In5 = 16, In6 = 32, In7 = 64,
            Ignition = 128,
        }

        public DateTime RTCDate;
        /// <summary>Degrees, south/west negative.</summary>
        public double Latitude;
        public double Longitude;
        /// <summary>km/h.</summary>
        public double Speed;
        /// <summary>Degrees from north.</summary>
        public double Direction;
        /// <summary>Metres counted by the tracker.</summary>
        public double Distance;
        public FlagType Alarms;
        public uint[] Analogs = new uint[0];

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1:0.000000},{2:0.000000} V={3} D={4} A={5}",
                RTCDate, Latitude, Longitude, Speed, Direction, Alarms);
        }
    }

    /// <summary>
    /// A frame of a Stepp tracker, big-endian:
    /// 'S' (0x53), frame type (1), frame length including the checksum (2), body, XOR of all the
    /// preceding bytes (1).
    /// Login body: serial number (8).
    /// Position body: time as seconds from 2000-01-01 UTC (4), latitude and longitude in
    /// millionths of a degree (4 + 4, signed), speed in 0.1 km/h (2), direction in degrees (2),
    /// distance in metres (4), inputs (1), analog count n (1), n analogs (2 each).
    /// A frame that was read keeps the status Undefined; a frame whose body does not fit its type
    /// gets ParseError.
    /// </summary>
    public partial class SteppFrame : FrameBase
    {
        public enum FrameType : byte
        {
            Unknown = 0,
            Login = 1,
            Position = 2,
        }

        public const byte Marker = 0x53;
        public const int HeaderLength = 4;
        static readonly DateTime Epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public FrameType FrType = FrameType.Unknown;
        public SteppRecord Record;

        public override DateTime RecordTime
        {
            get { return Record != null ? Record.RTCDate : CreationTime; }
        }

        public override bool CheckFrame()
        {
            if (mData == null || mData.Length < HeaderLength + 1 || mData[0] != Marker)
                return false;
            if (((mData[2] << 8) | mData[3]) != mData.Length)
                return false;
            byte x = 0;
            for (int i = 0; i < mData.Length - 1; i++)
                x ^= mData[i];
            return x == mData[mData.Length - 1];
        }

        public override bool Parse()
        {
            Record = null;
            FrType = (FrameType)mData[1];
            int body = HeaderLength, end = mData.Length - 1;
            switch (FrType)
            {
                case FrameType.Login:
                    if (end - body != 8) break;
                    SerialNr = ReadU64(body);
                    mStatus = FrameStatus.Undefined;
                    return true;
                case FrameType.Position:
                    if (end - body < 22) break;
                    SteppRecord r = new SteppRecord();
                    r.RTCDate = Epoch.AddSeconds(ReadU32(body));
                    r.Latitude = (int)ReadU32(body + 4) / 1000000.0;
                    r.Longitude = (int)ReadU32(body + 8) / 1000000.0;
                    r.Speed = ReadU16(body + 12) / 10.0;
                    r.Direction = ReadU16(body + 14);
                    r.Distance = ReadU32(body + 16);
                    r.Alarms = (SteppRecord.FlagType)mData[body + 20];
                    int n = mData[body + 21];
                    if (end - body != 22 + 2 * n) break;
                    r.Analogs = new uint[n];
                    for (int i = 0; i < n; i++)
                        r.Analogs[i] = ReadU16(body + 22 + 2 * i);
                    Record = r;
                    mStatus = FrameStatus.Undefined;
                    return true;
            }
            mStatus = FrameStatus.ParseError;
            return false;
        }

        uint ReadU16(int o) { return (uint)(mData[o] << 8 | mData[o + 1]); }
        uint ReadU32(int o) { return (uint)mData[o] << 24 | (uint)mData[o + 1] << 16 | (uint)mData[o + 2] << 8 | mData[o + 3]; }
        ulong ReadU64(int o) { return (ulong)ReadU32(o) << 32 | ReadU32(o + 4); }

        public override string ToString()
        {
            return string.Format("Stepp SN={0} {1} {2} {3}", SerialNr, FrType, mStatus, Record);
        }
    }

    /// <summary>
    /// Cuts the bytes of one connection into Stepp frames; bytes of an unfinished frame wait for
    /// the next call. The serial number comes from the Login frame and is given to the frames
    /// after it.
    /// </summary>
    public class SteppFrameMgr
    {
        const int MaxFrame = 1024;
        readonly List<byte> mBuffer = new List<byte>();

        public ulong SerialNumber;

        /// <summary>
        /// Frames with a record go to frames (a Login frame only sets SerialNumber). False when the
        /// bytes are not Stepp frames (wrong start, length or checksum): the connection is to be
        /// dropped.
        /// </summary>
        public bool ParseData(byte[] buff, int len, out List<SteppFrame> frames)
        {
            frames = new List<SteppFrame>();
            for (int i = 0; i < len; i++)
                mBuffer.Add(buff[i]);

            while (mBuffer.Count >= SteppFrame.HeaderLength)
            {
                int frameLen = (mBuffer[2] << 8) | mBuffer[3];
                if (mBuffer[0] != SteppFrame.Marker || frameLen <= SteppFrame.HeaderLength || frameLen > MaxFrame)
                {
                    mBuffer.Clear();
                    return false;
                }
                if (mBuffer.Count < frameLen)
                    break;

                SteppFrame fr = new SteppFrame();
                fr.SetData(mBuffer.GetRange(0, frameLen).ToArray());
                mBuffer.RemoveRange(0, frameLen);
                if (!fr.CheckFrame())
                {
                    mBuffer.Clear();
                    return false;
                }
                fr.SerialNr = SerialNumber;
                if (!fr.Parse())
                    continue;
                if (fr.FrType == SteppFrame.FrameType.Login)
                    SerialNumber = fr.SerialNr;
                else
                    frames.Add(fr);
            }
            return true;
        }
    }
}
