using System;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.EyeTekOffline
{
    /// <summary>
    /// Header of an EyeTek offline recorder's memory card (BaseMMCHeader, kind 'E'): measurement
    /// interval in 0.1 s (2, at 18) and GPS reset interval (2, at 20). Serial strings are "EOFX"
    /// (or "EOFI" for recorders with an RFID reader) and 8 digits. Records are 32 bytes
    /// (EyeTekOfflineRecord).
    /// </summary>
    public class EyeTekMMCHeader : BaseMMCHeader
    {
        public double MeasIntervalF;
        public ushort ResetGPSTime;

        public EyeTekMMCHeader()
        {
            DevType = DeviceType.Eyetek;
        }

        public override bool Parse()
        {
            if (!ParseCommon('E'))
                return false;
            MeasIntervalF = (HeaderBuff[18] << 8 | HeaderBuff[19]) / 10.0;
            ResetGPSTime = (ushort)(HeaderBuff[20] << 8 | HeaderBuff[21]);
            return CheckSerialNumber(SerialNumberFull) && MeasIntervalF > 0;
        }

        public static new bool CheckSerialNumber(string sn)
        {
            if (sn == null)
                return false;
            sn = sn.Trim().ToUpper();
            uint v;
            return sn.Length == 12 && (sn.StartsWith("EOFX") || sn.StartsWith("EOFI")) && uint.TryParse(sn.Substring(4), out v);
        }

        /// <summary>True for the serials of recorders with an RFID reader.</summary>
        public static bool HaveRFID(string sn)
        {
            return CheckSerialNumber(sn) && sn.Trim().ToUpper().StartsWith("EOFI");
        }

        public static byte[] CreateFormatHeader(string serNum, double measInt, ushort resetGPSInt, bool hasCRC, DateTime? devRtc)
        {
            byte[] b = CreateCommon(serNum, 'E', hasCRC, devRtc);
            int iv = (int)Math.Round(measInt * 10);
            b[18] = (byte)(iv >> 8);
            b[19] = (byte)iv;
            b[20] = (byte)(resetGPSInt >> 8);
            b[21] = (byte)resetGPSInt;
            return b;
        }
    }
}
