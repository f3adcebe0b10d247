using System;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.ITek
{
    /// <summary>
    /// A frame of the iTek recorder in the binary frame form (BinFrame) with marker 'I' (0x49).
    /// Hello body: serial number (8), firmware version (2), then a record (ITekRecord) or nothing.
    /// Record and RAW body: frame number (4), record. RAW records carry the probes' raw readings
    /// that the fuel change chart draws.
    /// DIAG body: frame number (4), record time (4), diagnostic table version (1), entry count (2),
    /// then the entries (ITekRecord.Diagnostic); the first entry starts at byte 15 of the frame.
    /// Ack body (to the device): frame number (4). Command body (to the device): command text.
    /// </summary>
    public class ITekFrame : FrameBase, IFrame
    {
        public enum FrameType : byte
        {
            NONE = 0,
            Hello = 1,
            Record = 2,
            RAW = 3,
            DIAG = 4,
            CommandAnswer = 5,
            Ack = 0x80,
            Command = 0x81,
        }

        public const byte Marker = 0x49;

        public FrameType FrType = FrameType.NONE;
        public uint FrameNr;
        public ushort FirmwareVerssion;
        public ITekRecord Record;
        /// <summary>Time a DIAG frame was made by the device.</summary>
        public DateTime DiagTime = DateTime.MinValue;
        /// <summary>Values of a DIAG frame by their key (ITekRecord.Diagnostic.ParamInfo.Key).</summary>
        public Dictionary<uint, ITekRecord.Diagnostic.ParamData> DiagPData = new Dictionary<uint, ITekRecord.Diagnostic.ParamData>();

        public DeviceType DevType { get { return DeviceType.ITek; } }

        /// <summary>The frame's bytes as the device sent them.</summary>
        public byte[] Buffer { get { return mData; } }

        public override DateTime RecordTime
        {
            get
            {
                if (FrType == FrameType.DIAG)
                    return DiagTime;
                return Record != null ? Record.RTCDate : CreationTime;
            }
        }

        public static IEnumerable<FrameType> GetReceivingFrameTypes()
        {
            return new[] { FrameType.Hello, FrameType.Record, FrameType.RAW, FrameType.DIAG, FrameType.CommandAnswer };
        }

        public static IEnumerable<FrameType> GetSendingFrameTypes()
        {
            return new[] { FrameType.Ack, FrameType.Command };
        }

        public bool IsFrameFromDevice()
        {
            return Array.IndexOf((FrameType[])GetReceivingFrameTypes(), FrType) >= 0;
        }

        public override bool CheckFrame()
        {
            return BinFrame.Check(mData, Marker);
        }

        public override bool Parse()
        {
            return Parse(false);
        }

        /// <summary>Reads the frame; the values of a DIAG frame only when diag is set.</summary>
        public bool Parse(bool diag)
        {
            Record = null;
            DiagPData.Clear();
            FrType = (FrameType)mData[1];
            int b = BinFrame.HeaderLength, end = mData.Length - 1;
            try
            {
                switch (FrType)
                {
                    case FrameType.Hello:
                        SerialNr = BinFrame.U64(mData, b);
                        FirmwareVerssion = (ushort)BinFrame.U16(mData, b + 8);
                        if (end > b + 10)
                        {
                            Record = new ITekRecord();
                            Record.Read(mData, b + 10);
                        }
                        mStatus = FrameStatus.Connected;
                        return true;
                    case FrameType.Record:
                    case FrameType.RAW:
                        FrameNr = BinFrame.U32(mData, b);
                        Record = new ITekRecord();
                        if (Record.Read(mData, b + 4) != end)
                            break;
                        mStatus = FrameStatus.Complete;
                        return true;
                    case FrameType.DIAG:
                        FrameNr = BinFrame.U32(mData, b);
                        DiagTime = BinFrame.Time(mData, b + 4);
                        if (diag)
                            ITekRecord.Diagnostic.Read(mData, b + 11, end, DiagPData);
                        mStatus = FrameStatus.Complete;
                        return true;
                    case FrameType.Ack:
                        FrameNr = BinFrame.U32(mData, b);
                        mStatus = FrameStatus.Complete;
                        return true;
                    case FrameType.Command:
                    case FrameType.CommandAnswer:
                        mStatus = FrameStatus.Complete;
                        return true;
                }
            }
            catch (IndexOutOfRangeException)
            {
            }
            Record = null;
            mStatus = FrameStatus.ParseError;
            return false;
        }

        public override string ToString()
        {
            return string.Format("iTek SN={0} {1} Nr={2} {3}", SerialNr, FrType, FrameNr, mStatus);
        }
    }
}
