using System;
using System.Collections.Generic;
using Torlafen.SharedObj;
using Torlafen.Utils.DeviceSharedObj.ITekV2;

namespace Torlafen.Utils.DeviceSharedObj.TelemetricRecord.ITekV2
{
    /// <summary>
    /// A virtual telemetry record (SintTelemetryRecordVirtual): a record the server completes.
    /// Form: marker (1), type (1), length of what follows up to the CRC (2), the device's record
    /// frame as it came (full or diff, with its own 8-byte header and CRC: its body length is at
    /// byte 6), the values the server added (id, length, bytes, as in the record), CRC (2).
    /// The record's values are looked up in the device's frame first.
    /// </summary>
    public class FrV2RequestTelemetryRecordVirtual : FrV2RequestTelemetryRecord
    {
        readonly Dictionary<ushort, int> mVirtualIndexes = new Dictionary<ushort, int>();

        /// <summary>Kind of the device's record inside.</summary>
        public EITekV2FrameType SubframeType = EITekV2FrameType.Unknown;

        public override bool CheckFrame()
        {
            return mData.Length >= 4 + HeaderLength + 2 + 2 && mData[0] == Marker
                && BitConverter.ToUInt16(mData, 2) + 4 + 2 == mData.Length
                && CrcOk(mData, 0, mData.Length);
        }

        public override bool Parse()
        {
            if (!CheckFrame())
            {
                mStatus = FrameStatus.ParseError;
                return false;
            }
            FrameType = (EITekV2FrameType)mData[1];
            SubframeType = (EITekV2FrameType)mData[5];
            FrameId = BitConverter.ToUInt32(mData, 8);
            int subLen = BitConverter.ToUInt16(mData, 6) + HeaderLength + 2;
            mVirtualIndexes.Clear();
            if (4 + subLen > mData.Length - 2 || !CrcOk(mData, 4, subLen)
                || !ReadRecord(4 + HeaderLength, 4 + subLen - 2)
                || !ReadValues(4 + subLen, mData.Length - 2, mVirtualIndexes))
            {
                mStatus = FrameStatus.ParseError;
                return false;
            }
            mStatus = FrameStatus.Complete;
            return true;
        }

        protected override bool FindValue(ushort id, out int index)
        {
            return mValueIndexes.TryGetValue(id, out index) || mVirtualIndexes.TryGetValue(id, out index);
        }

        public override bool IsVirtualValue(ushort id)
        {
            return !mValueIndexes.ContainsKey(id) && mVirtualIndexes.ContainsKey(id);
        }
    }
}
