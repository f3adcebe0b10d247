using System;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.G626
{
    /// <summary>
    /// A frame of the G626 tracker in the binary frame form (BinFrame) with marker 'G' (0x47).
    /// Login body: serial number (8).
    /// Binary and TrailerBinary body (a record of the tracker or of its trailer unit): time (4),
    /// latitude and longitude (4 + 4), speed in 0.1 km/h (2), direction in degrees (2), distance
    /// in metres (4), flags (1: 1 = moving, 2 = SOS).
    /// </summary>
    public class G626Frame : FrameBase, IFrame
    {
        public enum FrameType : byte
        {
            Unknown = 0,
            Login = 1,
            Binary = 2,
            TrailerBinary = 3,
        }

        public const byte Marker = 0x47;

        public FrameType FrType = FrameType.Unknown;
        public G626Record Record;

        public DeviceType DevType { get { return DeviceType.G626; } }

        public override DateTime RecordTime { get { return Record != null ? Record.RTCDate : CreationTime; } }

        public override bool CheckFrame()
        {
            return BinFrame.Check(mData, Marker);
        }

        public override bool Parse()
        {
            Record = null;
            FrType = (FrameType)mData[1];
            int b = BinFrame.HeaderLength, n = BinFrame.BodyLength(mData);
            switch (FrType)
            {
                case FrameType.Login:
                    if (n != 8) break;
                    SerialNr = BinFrame.U64(mData, b);
                    mStatus = FrameStatus.Connected;
                    return true;
                case FrameType.Binary:
                case FrameType.TrailerBinary:
                    if (n != 21) break;
                    G626Record r = new G626Record();
                    r.RTCDate = BinFrame.Time(mData, b);
                    r.Latitude = BinFrame.Degrees(mData, b + 4);
                    r.Longitude = BinFrame.Degrees(mData, b + 8);
                    r.Speed = BinFrame.U16(mData, b + 12) / 10.0;
                    r.Direction = BinFrame.U16(mData, b + 14);
                    r.Distance = BinFrame.U32(mData, b + 16);
                    r.Movement = (mData[b + 20] & 1) != 0;
                    r.SOS = (mData[b + 20] & 2) != 0;
                    Record = r;
                    mStatus = FrameStatus.Complete;
                    return true;
            }
            mStatus = FrameStatus.ParseError;
            return false;
        }

        public override string ToString()
        {
            return string.Format("G626 SN={0} {1} {2} {3}", SerialNr, FrType, mStatus,
                Record == null ? "" : string.Format("{0:yyyy-MM-dd HH:mm:ss} {1:0.000000},{2:0.000000}", Record.RTCDate, Record.Latitude, Record.Longitude));
        }
    }
}
