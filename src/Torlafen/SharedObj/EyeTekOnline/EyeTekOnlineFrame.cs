using System;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.EyeTekOnline
{
    /// <summary>
    /// A frame of the EyeTek online recorder in the binary frame form (BinFrame) with marker 'E'
    /// (0x45), as it stands after decoding (EyeOnFrameMngr).
    /// Initialization body: serial number (8), coding key (1), telemetric length n (1), n bytes of
    /// telemetric data; the server answers with ConfirmInit.
    /// MeasureFrame body: time (4), latitude and longitude (4 + 4), speed and maximum speed in
    /// 0.1 km/h (2 + 2), direction in degrees (2), distance in metres (4), inputs (4), telemetric
    /// length n (1), n bytes the sensors read at their offsets. Stored measures are confirmed by
    /// their count (ConfirmMeas, body: count (2)).
    /// </summary>
    public class EyeTekOnlineFrame : FrameBase, IFrame
    {
        public const byte Marker = 0x45;

        public FrameDataType FrameType = FrameDataType.Unknown;
        public EyeTekOnlineRecord Record;
        /// <summary>Telemetric data of an Initialization frame.</summary>
        public byte[] TelemetricData;
        /// <summary>Coding key the Initialization frame announces.</summary>
        public byte Key;

        public DeviceType DevType { get { return DeviceType.EyeTekOnline; } }

        public override DateTime RecordTime { get { return Record != null && Record.RTCDate.HasValue ? Record.RTCDate.Value : CreationTime; } }

        public override bool CheckFrame()
        {
            return BinFrame.Check(mData, Marker);
        }

        public override bool Parse()
        {
            Record = null;
            TelemetricData = null;
            FrameType = (FrameDataType)mData[1];
            int b = BinFrame.HeaderLength, n = BinFrame.BodyLength(mData);
            switch (FrameType)
            {
                case FrameDataType.Initialization:
                    if (n < 10 || n != 10 + mData[b + 9]) break;
                    SerialNr = BinFrame.U64(mData, b);
                    Key = mData[b + 8];
                    TelemetricData = new byte[mData[b + 9]];
                    Array.Copy(mData, b + 10, TelemetricData, 0, TelemetricData.Length);
                    mStatus = FrameStatus.Complete;
                    return true;
                case FrameDataType.MeasureFrame:
                    if (n < 27 || n != 27 + mData[b + 26]) break;
                    EyeTekOnlineRecord r = new EyeTekOnlineRecord();
                    r.RTCDate = BinFrame.Time(mData, b);
                    r.Latitude = BinFrame.Degrees(mData, b + 4);
                    r.Longitude = BinFrame.Degrees(mData, b + 8);
                    r.Speed = BinFrame.U16(mData, b + 12) / 10.0;
                    r.MaxSpeed = BinFrame.U16(mData, b + 14) / 10.0;
                    r.Direction = BinFrame.U16(mData, b + 16);
                    r.DistanceD = BinFrame.U32(mData, b + 18);
                    r.Inputs = (int)BinFrame.U32(mData, b + 22);
                    r.Telemetric = new byte[mData[b + 26]];
                    Array.Copy(mData, b + 27, r.Telemetric, 0, r.Telemetric.Length);
                    Record = r;
                    mStatus = FrameStatus.Complete;
                    return true;
            }
            mStatus = FrameStatus.ParseError;
            return false;
        }

        /// <summary>The answer to an Initialization frame (uncoded); false for other frames.</summary>
        public bool GetConfirmationFrame(out byte[] frame)
        {
            frame = null;
            if (FrameType != FrameDataType.Initialization)
                return false;
            frame = BinFrame.Make(Marker, (byte)FrameDataType.ConfirmInit, new byte[0]);
            return true;
        }

        public override string ToString()
        {
            return string.Format("EyeTekOnline SN={0} {1} {2} {3}", SerialNr, FrameType, mStatus,
                Record == null ? "" : string.Format("{0:yyyy-MM-dd HH:mm:ss} {1:0.000000},{2:0.000000}", Record.RTCDate, Record.Latitude, Record.Longitude));
        }
    }
}
