using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.SharedObj;
using Torlafen.Utils.DeviceSharedObj.ITekV2;

namespace Torlafen.Utils.DeviceSharedObj.TelemetricRecord.ITekV2
{
    /// <summary>
    /// A telemetry record of the iTek V2 recorder (SintTelemetryRecordEx: every value). Body,
    /// little-endian: record time (4, seconds from 2000-01-01 UTC), generate reason (1), then the
    /// values: id (2), length (1), the value's bytes (least significant first).
    /// </summary>
    public class FrV2RequestTelemetryRecord : ITekV2Frame
    {
        static readonly DateTime Epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        protected readonly Dictionary<ushort, int> mValueIndexes = new Dictionary<ushort, int>();
        DateTime mRecordTime = DateTime.MinValue;

        /// <summary>Why the device made the record (its code).</summary>
        public byte GenerateReason;

        /// <summary>Where each value (its id) starts in Buffer.</summary>
        public List<int> TelemetryValueStartIndexes = new List<int>();

        public override DateTime RecordTime { get { return mRecordTime; } }

        protected override bool ParseBody()
        {
            return ReadRecord(HeaderLength, mData.Length - 2);
        }

        /// <summary>Reads the record body at [start, end) of Buffer.</summary>
        protected bool ReadRecord(int start, int end)
        {
            mValueIndexes.Clear();
            TelemetryValueStartIndexes.Clear();
            if (end - start < 5)
                return false;
            mRecordTime = Epoch.AddSeconds(BitConverter.ToUInt32(mData, start));
            GenerateReason = mData[start + 4];
            return ReadValues(start + 5, end, mValueIndexes);
        }

        /// <summary>Reads value entries at [o, end) into the ids' start indexes.</summary>
        protected bool ReadValues(int o, int end, Dictionary<ushort, int> into)
        {
            while (o < end)
            {
                if (o + 3 > end || o + 3 + mData[o + 2] > end)
                    return false;
                into[BitConverter.ToUInt16(mData, o)] = o;
                TelemetryValueStartIndexes.Add(o);
                o += 3 + mData[o + 2];
            }
            return true;
        }

        /// <summary>
        /// The bitsCount bits from bitsShift of the value with the id (bitsCount 0: the whole
        /// value, at most 64 bits); null when the record does not carry the value or its bits.
        /// </summary>
        public TelemetricValue GetValue(ushort id, ushort bitsShift, ushort bitsCount)
        {
            int o;
            if (!FindValue(id, out o))
                return null;
            int len = mData[o + 2];
            int count = bitsCount == 0 ? Math.Min(len * 8, 64) : Math.Min((int)bitsCount, 64);
            if (bitsShift + count > len * 8)
                return null;
            ulong v = 0;
            for (int i = 0; i < count; i++)
            {
                int bit = bitsShift + i;
                if ((mData[o + 3 + bit / 8] >> (bit % 8) & 1) != 0)
                    v |= 1UL << i;
            }
            bool na = count == 64 ? v == ulong.MaxValue : v == (1UL << count) - 1;
            return new TelemetricValue { ID = id, LValue = (long)v, IsNAvalue = na };
        }

        /// <summary>Where the value with the id starts in Buffer.</summary>
        protected virtual bool FindValue(ushort id, out int index)
        {
            return mValueIndexes.TryGetValue(id, out index);
        }

        /// <summary>Whether the value with the id was added to the record by the server (a virtual record's own values).</summary>
        public virtual bool IsVirtualValue(ushort id)
        {
            return false;
        }

        public override string GetInfo()
        {
            StringBuilder sb = new StringBuilder(base.GetInfo());
            sb.AppendFormat(", {0:G}, reason {1}", mRecordTime.ToLocalTime(), GenerateReason);
            return sb.ToString();
        }
    }
}
