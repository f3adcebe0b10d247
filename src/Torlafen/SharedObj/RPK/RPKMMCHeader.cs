using System;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.RPK
{
    /// <summary>
    /// Header of an RPK recorder's memory card (BaseMMCHeader, kind 'R'): measurement interval in
    /// seconds (2, at 18). Serial strings are "EOFR" and 8 digits. Records are 16 bytes (RPKRecord).
    /// </summary>
    public class RPKMMCHeader : BaseMMCHeader
    {
        public ushort MeasInterval;

        public RPKMMCHeader()
        {
            DevType = DeviceType.RPK;
        }

        public override bool Parse()
        {
            if (!ParseCommon('R'))
                return false;
            MeasInterval = (ushort)(HeaderBuff[18] << 8 | HeaderBuff[19]);
            return CheckSerialNumber(SerialNumberFull) && MeasInterval > 0;
        }

        public static new bool CheckSerialNumber(string sn)
        {
            if (sn == null)
                return false;
            sn = sn.Trim().ToUpper();
            uint v;
            return sn.Length == 12 && sn.StartsWith("EOFR") && uint.TryParse(sn.Substring(4), out v);
        }

        public static byte[] CreateFormatHeader(string serNum, ushort measInt, bool hasCRC, DateTime? devRtc)
        {
            byte[] b = CreateCommon(serNum, 'R', hasCRC, devRtc);
            b[18] = (byte)(measInt >> 8);
            b[19] = (byte)measInt;
            return b;
        }
    }
}
