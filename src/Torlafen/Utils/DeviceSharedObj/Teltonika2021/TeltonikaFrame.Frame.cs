using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Torlafen.DataTypes;
using Torlafen.SharedObj;

namespace Torlafen.Utils.DeviceSharedObj.Teltonika2021
{
    /// <summary>
    /// The frame of the Teltonika TCP protocol as the device frames window reads it from the
    /// archive (FrameBase's archive form), big-endian:
    /// IMEI: length (2), the IMEI's digits. Acknowledgement: number of records taken (4).
    /// AVL data: zero (4), length from the codec id to the second record count (4), codec id (1:
    /// 0x08 Codec 8, 0x8E Codec 8 Extended, 0x0C Codec 12), record count (1), records, record
    /// count (1), CRC-16/IBM of the bytes from the codec id (4).
    /// Record: time (8, ms from 1970 UTC), priority (1), longitude and latitude (4 + 4, signed,
    /// 1e-7 degree), altitude (2, signed, m), direction (2), satellites (1), speed (2, km/h), event
    /// I/O id, I/O count and then the groups of 1, 2, 4 and 8-byte values: count and id/value pairs
    /// (ids and counts are 1 byte in Codec 8, 2 bytes in Codec 8 Extended, which adds a group of
    /// variable-length values: id (2), length (2), bytes).
    /// Codec 12 holds one message: type (1: 0x05 command, 0x06 answer), length (4), text.
    /// </summary>
    public partial class TeltonikaFrame : FrameBase
    {
        /// <summary>Where the records and their I/O ids lie in Buffer (the frame window colours them).</summary>
        public class FrameDiagnosticInfo
        {
            public List<int> RecordsStartIndexes = new List<int>();
            public List<int> ParamIDStartIndexes = new List<int>();
            public int IDsize;
        }

        static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        readonly ETeltonikaSubtype mSubtype;

        public EFrameType FrameType = EFrameType.UNUSED_PRIHIBITED;
        public EMessageType MessageType = EMessageType.UNKNOWN;
        public List<TeltonikaRecord> Records;
        public FrameDiagnosticInfo DiagnosticInfo;
        /// <summary>Text of a Codec 12 command or answer.</summary>
        public string Message;

        public TeltonikaFrame(ulong serialNr, byte[] data, ETeltonikaSubtype subtype)
        {
            SerialNr = serialNr;
            mSubtype = subtype;
            if (data != null)
                SetData(data);
        }

        /// <summary>The frame's bytes as the device sent them.</summary>
        public byte[] Buffer { get { return mData; } }

        public override DateTime RecordTime
        {
            get { return Records != null && Records.Count > 0 ? Records[Records.Count - 1].RTCDate : CreationTime; }
        }

        public override bool Parse()
        {
            Records = null;
            DiagnosticInfo = null;
            try
            {
                if (ParseFrame())
                {
                    mStatus = FrameStatus.Complete;
                    return true;
                }
            }
            catch (IndexOutOfRangeException)
            {
            }
            catch (ArgumentException)
            {
            }
            mStatus = FrameStatus.ParseError;
            return false;
        }

        bool ParseFrame()
        {
            byte[] d = mData;
            if (d.Length == 4)
            {
                FrameType = EFrameType.FRAMEACK;
                return true;
            }
            if (d.Length >= 2 && U(d, 0, 2) == (ulong)d.Length - 2 && d.Length > 2)
            {
                FrameType = EFrameType.IMEI;
                string imei = Encoding.ASCII.GetString(d, 2, d.Length - 2);
                ulong sn;
                if (!ulong.TryParse(imei, out sn))
                    return false;
                SerialNr = sn;
                return true;
            }
            if (d.Length < 12 + 3 || U(d, 0, 4) != 0 || (long)U(d, 4, 4) != d.Length - 12)
                return false;
            if (Crc16(d, 8, d.Length - 12) != (ushort)U(d, d.Length - 4, 4))
                return false;
            byte codec = d[8];
            int count = d[9];
            if (d[d.Length - 5] != count)
                return false;
            int o = 10;
            switch (codec)
            {
                case 0x08:
                    FrameType = EFrameType.FRAMEDATA;
                    return ReadRecords(d, o, count, 1);
                case 0x8E:
                    FrameType = EFrameType.FRAMEDATAWITHENCODED;
                    return ReadRecords(d, o, count, 2);
                case 0x0C:
                    FrameType = EFrameType.FRAMECOMMAND;
                    if (d[o] == 0x05)
                        MessageType = EMessageType.GPRSCOMMAND;
                    else if (d[o] == 0x06)
                        MessageType = EMessageType.GPRSCOMMANDANSWER;
                    else
                        return false;
                    int len = (int)U(d, o + 1, 4);
                    Message = Encoding.ASCII.GetString(d, o + 5, len);
                    return o + 5 + len == d.Length - 5;
            }
            return false;
        }

        bool ReadRecords(byte[] d, int o, int count, int idSize)
        {
            var info = new FrameDiagnosticInfo { IDsize = idSize };
            var records = new List<TeltonikaRecord>();
            var paramInfos = TeltonikaParametersInfo.GetInstance().GetParamInfoList((int)mSubtype).ToDictionary(p => p.ID);
            for (int r = 0; r < count; r++)
            {
                info.RecordsStartIndexes.Add(o);
                var rec = new TeltonikaRecord();
                rec.RTCDate = UnixEpoch.AddMilliseconds(U(d, o, 8));
                rec.Priority = d[o + 8];
                rec.Longitude = (int)U(d, o + 9, 4) / 1e7;
                rec.Latitude = (int)U(d, o + 13, 4) / 1e7;
                rec.Altitude = (short)U(d, o + 17, 2);
                rec.Direction = (int)U(d, o + 19, 2);
                rec.SatelitesCount = d[o + 21];
                rec.SpeedGPS = (int)U(d, o + 22, 2);
                o += 24;
                rec.EventID = (int)U(d, o, idSize);
                o += 2 * idSize;
                foreach (int size in new[] { 1, 2, 4, 8 })
                {
                    int n = (int)U(d, o, idSize);
                    o += idSize;
                    for (int i = 0; i < n; i++)
                    {
                        info.ParamIDStartIndexes.Add(o);
                        int id = (int)U(d, o, idSize);
                        long v = (long)U(d, o + idSize, size);
                        TeltonikaParamInfo pi;
                        if (paramInfos.TryGetValue(id, out pi) && pi.Sign == ESignType.SIGNED && size < 8)
                            v = v << (64 - 8 * size) >> (64 - 8 * size);
                        rec.AddParamValue(new ParamValue { ID = id, LValue = v });
                        o += idSize + size;
                    }
                }
                if (idSize == 2)
                {
                    int n = (int)U(d, o, 2);
                    o += 2;
                    for (int i = 0; i < n; i++)
                    {
                        info.ParamIDStartIndexes.Add(o);
                        int id = (int)U(d, o, 2);
                        int len = (int)U(d, o + 2, 2);
                        byte[] var = new byte[len];
                        Array.Copy(d, o + 4, var, 0, len);
                        rec.AddParamValue(new ParamValue { ID = id, VarValue = var });
                        o += 4 + len;
                    }
                }
                records.Add(rec);
            }
            if (o != d.Length - 5)
                return false;
            Records = records;
            DiagnosticInfo = info;
            return true;
        }

        static ulong U(byte[] d, int o, int size)
        {
            ulong v = 0;
            for (int i = 0; i < size; i++)
                v = v << 8 | d[o + i];
            return v;
        }

        /// <summary>CRC-16/IBM (polynomial 0xA001 reflected, start 0) as the AVL packets end with it.</summary>
        public static ushort Crc16(byte[] d, int start, int count)
        {
            int crc = 0;
            for (int i = start; i < start + count; i++)
            {
                crc ^= d[i];
                for (int b = 0; b < 8; b++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return (ushort)crc;
        }
    }
}
