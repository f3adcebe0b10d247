using System;

namespace Torlafen.SharedObj.RPK
{
    /// <summary>
    /// One 16-byte record of an RPK recorder's memory card, big-endian: time as seconds from
    /// 2000-01-01 UTC (4, 0 = empty slot), seconds the record covers (2), status (1), reserved (1),
    /// inputs 1-4 (2 each). The values the server's sensor configuration reads.
    /// </summary>
    public class RPKRecord
    {
        public enum RecordStatus : byte
        {
            Valid = 0,
            Invalid = 1,
            Empty = 0xFF,
        }

        public const int Length = 16;

        public DateTime RTCDate;
        /// <summary>Analog inputs (the fuel probe and others), as the recorder measured them.</summary>
        public int[] Inputs = new int[8];
        public RecordStatus Status;
        public ushort RecTimeSpan;
        /// <summary>Offset of the record in its frame's bytes.</summary>
        public int PosInFrame;

        public static RPKRecord FromBuff(byte[] b, int o)
        {
            RPKRecord r = new RPKRecord();
            r.PosInFrame = o;
            uint t = DataIntepreter.AsUInt32Rev(b, o);
            r.Status = t == 0 ? RecordStatus.Empty : (RecordStatus)b[o + 6];
            r.RTCDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(t);
            r.RecTimeSpan = (ushort)(b[o + 4] << 8 | b[o + 5]);
            for (int i = 0; i < 4; i++)
                r.Inputs[i] = b[o + 8 + 2 * i] << 8 | b[o + 9 + 2 * i];
            return r;
        }
    }
}
