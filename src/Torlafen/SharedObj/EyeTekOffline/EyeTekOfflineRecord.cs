using System;

namespace Torlafen.SharedObj.EyeTekOffline
{
    /// <summary>
    /// One 32-byte record of an EyeTek offline recorder's memory card, big-endian: time as seconds
    /// from 2000-01-01 UTC (4), latitude and longitude in millionths of a degree (4 + 4), speed in
    /// 0.1 km/h (2), direction in degrees (2), satellites (1), flags (1: 1 = ignition), inputs 1-4
    /// (2 each), inner temperature in 0.1 °C (2, signed), status (1, at 28: 0 = empty slot),
    /// RFID (3). The values the server's sensor configuration reads (SensorCfg.ProcessSensor).
    /// </summary>
    public class EyeTekOfflineRecord
    {
        public enum RecordStatus : byte
        {
            Empty = 0,
            Data = 1,
            /// <summary>The recorder had no GPS fix: time and inputs only.</summary>
            NoGPS = 2,
        }

        public const int Length = 32;

        public DateTime RTCDate;
        public double LatitudeD;
        public double LongitudeD;
        public double SpeedF;
        public double DirectionF;
        public int Satelites;
        public bool Ignition;
        public long RFID;
        public double InnerTemperature;
        /// <summary>Analog inputs (the fuel probe and others), as the recorder measured them.</summary>
        public int[] Inputs = new int[8];
        public RecordStatus Status;
        /// <summary>Offset of the record in its frame's bytes.</summary>
        public int PosInFrame;

        public static EyeTekOfflineRecord FromBuff(byte[] b, int o)
        {
            EyeTekOfflineRecord r = new EyeTekOfflineRecord();
            r.PosInFrame = o;
            r.Status = (RecordStatus)b[o + 28];
            r.RTCDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(DataIntepreter.AsUInt32Rev(b, o));
            r.LatitudeD = (int)DataIntepreter.AsUInt32Rev(b, o + 4) / 1000000.0;
            r.LongitudeD = (int)DataIntepreter.AsUInt32Rev(b, o + 8) / 1000000.0;
            r.SpeedF = (b[o + 12] << 8 | b[o + 13]) / 10.0;
            r.DirectionF = b[o + 14] << 8 | b[o + 15];
            r.Satelites = b[o + 16];
            r.Ignition = (b[o + 17] & 1) != 0;
            for (int i = 0; i < 4; i++)
                r.Inputs[i] = b[o + 18 + 2 * i] << 8 | b[o + 19 + 2 * i];
            r.InnerTemperature = (short)(b[o + 26] << 8 | b[o + 27]) / 10.0;
            r.RFID = b[o + 29] << 16 | b[o + 30] << 8 | b[o + 31];
            return r;
        }

        /// <summary>
        /// Gives the records of a card block in their readable form. The recorder's own coding of
        /// its records is not known here, so records are taken as the card holds them.
        /// </summary>
        public static void Decrypt(ref byte[] dest, byte[] src, uint records)
        {
            int len = (int)Math.Min(records * Length, (uint)src.Length);
            if (dest == null || dest.Length < len)
                dest = new byte[len];
            Array.Copy(src, dest, len);
        }
    }
}
