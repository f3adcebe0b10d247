using System;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.RPK
{
    /// <summary>
    /// A block of records read from an RPK recorder's memory-card file: whole 16-byte records
    /// (RPKRecord) and the card's header. Empty slots end the records.
    /// </summary>
    public class RPKFrame : FrameBase, IFrame
    {
        public List<RPKRecord> Records = new List<RPKRecord>();
        public RPKMMCHeader Header;

        public DeviceType DevType { get { return DeviceType.RPK; } }

        public override DateTime RecordTime { get { return Records.Count > 0 ? Records[0].RTCDate : CreationTime; } }

        /// <summary>Takes the first len bytes of buff, read from a card with this header.</summary>
        public void SetData(byte[] buff, int len, RPKMMCHeader header)
        {
            byte[] d = new byte[len];
            Array.Copy(buff, d, len);
            SetData(d);
            Header = header;
        }

        public override bool CheckFrame()
        {
            return mData != null && mData.Length > 0 && mData.Length % RPKRecord.Length == 0;
        }

        public override bool Parse()
        {
            Records.Clear();
            if (!CheckFrame())
            {
                mStatus = FrameStatus.ParseError;
                return false;
            }
            for (int o = 0; o < mData.Length; o += RPKRecord.Length)
            {
                RPKRecord r = RPKRecord.FromBuff(mData, o);
                if (r.Status == RPKRecord.RecordStatus.Empty)
                    break;
                Records.Add(r);
            }
            mStatus = FrameStatus.Complete;
            return true;
        }

        public override string ToString()
        {
            return string.Format("RPK SN={0} {1} records={2}", SerialNr, mStatus, Records.Count);
        }
    }
}
