using System;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.SatDog
{
    /// <summary>
    /// A frame of the SatDog tracker in the binary frame form (BinFrame) with marker 'D' (0x44).
    /// Login body: serial number (8).
    /// GroundMetric and MidAirMetric body: frame number (4), record time (4), GPS fix time (4),
    /// latitude and longitude (4 + 4), GPS speed in 0.1 km/h (2), direction in degrees (2),
    /// satellites (1), inputs (1), outputs (1), supply voltage in 0.01 V (2).
    /// Every metric frame is confirmed by its number (Confirm frame, body: frame number (4)).
    /// </summary>
    public class SatDogFrame : FrameBase, IFrame
    {
        public enum FrameType : byte
        {
            Unknown = 0,
            Login = 1,
            Header = Login,
            Init = Login,
            GroundMetric = 2,
            MidAirMetric = 3,
            Confirm = 0x80,
        }

        public const byte Marker = 0x44;

        public FrameType FrType = FrameType.Unknown;
        public uint FrameNr;
        public SatDogRecord Record;

        public DeviceType DevType { get { return DeviceType.SatDog; } }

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
                case FrameType.GroundMetric:
                case FrameType.MidAirMetric:
                    if (n != 29) break;
                    FrameNr = BinFrame.U32(mData, b);
                    SatDogRecord r = new SatDogRecord();
                    r.RTCDate = BinFrame.Time(mData, b + 4);
                    r.GPSDate = BinFrame.Time(mData, b + 8);
                    r.Latitude = BinFrame.Degrees(mData, b + 12);
                    r.Longitude = BinFrame.Degrees(mData, b + 16);
                    r.SpeedGPS = BinFrame.U16(mData, b + 20) / 10.0;
                    r.Direction = BinFrame.U16(mData, b + 22);
                    r.SatelitesCount = mData[b + 24];
                    r.In = mData[b + 25];
                    r.Out = mData[b + 26];
                    r.Voltage = BinFrame.U16(mData, b + 27) / 100.0;
                    r.Temperatures = new float?[0];
                    Record = r;
                    mStatus = FrameStatus.Complete;
                    return true;
            }
            mStatus = FrameStatus.ParseError;
            return false;
        }

        public override string ToString()
        {
            return string.Format("SatDog SN={0} {1} Nr={2} {3} {4}", SerialNr, FrType, FrameNr, mStatus,
                Record == null ? "" : string.Format("{0:yyyy-MM-dd HH:mm:ss} {1:0.000000},{2:0.000000}", Record.RTCDate, Record.Latitude, Record.Longitude));
        }
    }
}
