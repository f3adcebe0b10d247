using System;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.EyeTekOffline
{
    /// <summary>
    /// A block of records read from an EyeTek offline recorder's memory-card file: whole 32-byte
    /// records (EyeTekOfflineRecord) and the card's header. Empty slots end the records.
    /// </summary>
    public class EyeTekOfflineFrame : FrameBase, IFrame
    {
        public List<EyeTekOfflineRecord> Records = new List<EyeTekOfflineRecord>();
        public EyeTekMMCHeader Header;

        public DeviceType DevType { get { return DeviceType.EyeTekOffline; } }

        public override DateTime RecordTime { get { return Records.Count > 0 ? Records[0].RTCDate : CreationTime; } }

        /// <summary>Takes the first len bytes of buff, read from a card with this header.</summary>
        public void SetData(byte[] buff, int len, EyeTekMMCHeader header)
        {
            byte[] d = new byte[len];
            Array.Copy(buff, d, len);
            SetData(d);
            Header = header;
        }

        public override bool CheckFrame()
        {
            return mData != null && mData.Length > 0 && mData.Length % EyeTekOfflineRecord.Length == 0;
        }

        public override bool Parse()
        {
            Records.Clear();
            if (!CheckFrame())
            {
                mStatus = FrameStatus.ParseError;
                return false;
            }
            for (int o = 0; o < mData.Length; o += EyeTekOfflineRecord.Length)
            {
                EyeTekOfflineRecord r = EyeTekOfflineRecord.FromBuff(mData, o);
                if (r.Status == EyeTekOfflineRecord.RecordStatus.Empty)
                    break;
                Records.Add(r);
            }
            mStatus = FrameStatus.Complete;
            return true;
        }

        public override string ToString()
        {
            return string.Format("EyeTekOffline SN={0} {1} records={2}", SerialNr, mStatus, Records.Count);
        }
    }
}
