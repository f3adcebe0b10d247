using System;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.GosafeTK
{
    /// <summary>
    /// A frame of the Gosafe TK tracker in the binary frame form (BinFrame) with marker 'K' (0x4B).
    /// Initialization body: serial number (8); the server answers with the accept-header frame.
    /// Measure body: frame number (4), time (4), latitude and longitude (4 + 4), speed and maximum
    /// speed in 0.1 km/h (2 + 2), direction in degrees (2), distance in metres (4), satellites (1),
    /// GSM level (1), status flags (1), inputs (2, bit i = input i + 1), analog count n (1),
    /// n analogs (2 each). The server confirms stored measures with the accept-data frame carrying
    /// the number of the last frame.
    /// </summary>
    public class GosafeTKFrame : FrameBase, IFrame
    {
        public enum FrameType : byte
        {
            Unknown = 0,
            Initialization = 1,
            Header = Initialization,
            Measure = 2,
            Record = Measure,
            AcceptHeader = 0x81,
            AcceptData = 0x82,
        }

        public const byte Marker = 0x4B;

        public FrameType FrType = FrameType.Unknown;
        public uint FrameNr;
        public GosafeTKRecord Record;

        public DeviceType DevType { get { return DeviceType.GosafeTK; } }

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
                case FrameType.Initialization:
                    if (n != 8) break;
                    SerialNr = BinFrame.U64(mData, b);
                    mStatus = FrameStatus.Valid;
                    return true;
                case FrameType.Measure:
                    if (n < 32 || n != 32 + 2 * mData[b + 31]) break;
                    FrameNr = BinFrame.U32(mData, b);
                    GosafeTKRecord r = new GosafeTKRecord();
                    r.RTCDate = BinFrame.Time(mData, b + 4);
                    r.Latitude = BinFrame.Degrees(mData, b + 8);
                    r.Longitude = BinFrame.Degrees(mData, b + 12);
                    r.CurrentSpeed = BinFrame.U16(mData, b + 16) / 10.0;
                    r.MaxSpeed = BinFrame.U16(mData, b + 18) / 10.0;
                    r.Direction = BinFrame.U16(mData, b + 20);
                    r.Distance = BinFrame.U32(mData, b + 22);
                    r.SatelitesCount = mData[b + 26];
                    r.GSMLevel = mData[b + 27];
                    r.StatusFlags = mData[b + 28];
                    uint ins = BinFrame.U16(mData, b + 29);
                    for (int i = 0; i < r.Ins.Length; i++)
                        r.Ins[i] = (ins & (1u << i)) != 0;
                    int cnt = Math.Min((int)mData[b + 31], r.Analogs.Length);
                    for (int i = 0; i < cnt; i++)
                        r.Analogs[i] = (ushort)BinFrame.U16(mData, b + 32 + 2 * i);
                    Record = r;
                    mStatus = FrameStatus.Valid;
                    return true;
            }
            mStatus = FrameStatus.ParseError;
            return false;
        }

        public override string ToString()
        {
            return string.Format("GosafeTK SN={0} {1} Nr={2} {3} {4}", SerialNr, FrType, FrameNr, mStatus,
                Record == null ? "" : string.Format("{0:yyyy-MM-dd HH:mm:ss} {1:0.000000},{2:0.000000}", Record.RTCDate, Record.Latitude, Record.Longitude));
        }
    }
}
