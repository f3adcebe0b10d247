/*
 * Reads GosafePersonal tracker frames by passing each frame's bytes to a fresh GosafeFrame and
 * copying that frame's check and parse results into this file's own types. Parse maps the Gosafe
 * frame kind onto FrameType, copies a parsed position into a GosafePerRecord, and copies an S35
 * answer into V4_S35. GosafePerFrameMgr gives a connection's bytes to a GosafeFrameMgr, rebuilds
 * each cut frame as a GosafePerFrame and reports whether every frame was read. The S35 and S36
 * request builders hand their arguments straight to GosafeFrame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Torlafen.SharedObj.Gosafe;

namespace Torlafen.SharedObj.GosafePersonal
{
    /// <summary>One position of a GosafePersonal tracker.</summary>
    public class GosafePerRecord
    {
        /// <summary>Bits of the status word (Alarms), the same as GosafeRecord.FlagType.</summary>
        [Flags]
        public enum FlagType : uint
        {
            None = 0,
            FlagFrontProt = 0x00000020,
            FlagPTO = 0x00000040,
            FlagGyroscope = 0x00000080,
            FlagBrake = 0x00000800,
            FlagRelease = 0x00008000,
            FlagImmobilizer = 0x00010000,
            FlagDoorBell = 0x00040000,
            FlagIGN = 0x00200000,
            FlagPrivilegedUser = 0x80000000,
        }

        public DateTime RTCDate;
        public bool GPSValid;
        /// <summary>Degrees, south/west negative.</summary>
        public double Latitude;
        public double Longitude;
        /// <summary>km/h.</summary>
        public double? Speed;
        public double? Direction;
        /// <summary>Status word, bit masks as GosafeRecord.FlagType (0x200000 ignition).</summary>
        public uint Alarms;

        public override string ToString()
        {
            // Invariant culture keeps a '.' as the decimal point, and Alarms prints as eight hex
            // digits, so ignition alone (0x200000) shows as 00200000.
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1:0.000000},{2:0.000000} V={3} D={4} A={5:X8}",
                RTCDate, Latitude, Longitude, Speed, Direction, Alarms);
        }
    }

    /// <summary>Answer to the S35 request: where the tracker's flash store stands.</summary>
    public class V4_S35
    {
        public int RecordIndex;
        public int TotalRecords;
        public int StoreIntervalSek;
    }

    /// <summary>
    /// A frame of a GosafePersonal tracker. It speaks the Gosafe frames (see GosafeFrame): the
    /// 32-byte binary position is BIN1, a text V1 position BIN4, a "V4,S35" answer V4; BIN6 is
    /// the kind of the positions read back from the flash store.
    /// </summary>
    public partial class GosafePerFrame : FrameBase
    {
        public enum FrameType
        {
            Unknown = 0,
            BIN1 = 1,
            BIN4 = 4,
            BIN6 = 6,
            V4 = 7,
            Info = 8,
        }

        public FrameType FrType = FrameType.Unknown;
        public GosafePerRecord Record;
        public object V4Data;

        public override DateTime RecordTime
        {
            // Info frames and failed parses leave Record null, so their time falls back to
            // CreationTime.
            get { return Record != null ? Record.RTCDate : CreationTime; }
        }

        public override bool CheckFrame()
        {
            // The check keeps no state; a new GosafeFrame is built over the same bytes on each
            // call.
            GosafeFrame g = new GosafeFrame();
            g.SetData(mData);
            return g.CheckFrame();
        }

        public override bool Parse()
        {
            GosafeFrame g = new GosafeFrame();
            g.SetData(mData);
            bool ok = g.Parse();
            // These fields are cleared before the result is tested, so a failed parse leaves no
            // Record or V4Data from an earlier call. The status is copied even on failure.
            Record = null;
            V4Data = null;
            FrType = FrameType.Unknown;
            mStatus = g.Status;
            if (!ok)
                return false;

            // SerialNr is set only when the Gosafe parse succeeds.
            SerialNr = g.SerialNr;
            switch (g.FrType)
            {
                case GosafeFrame.FrameType.Bin01V1: FrType = FrameType.BIN1; break;
                case GosafeFrame.FrameType.GPS: FrType = FrameType.BIN4; break;
                case GosafeFrame.FrameType.BIN_1C: FrType = FrameType.V4; break;
                // Any Gosafe kind not listed becomes Info. Parse never assigns BIN6.
                default: FrType = FrameType.Info; break;
            }
            if (g.Record != null)
            {
                GosafePerRecord r = new GosafePerRecord();
                r.RTCDate = g.Record.RTCDate;
                r.GPSValid = g.Record.GPSValid;
                r.Latitude = g.Record.Latitude;
                r.Longitude = g.Record.Longitude;
                r.Speed = g.Record.Speed;
                r.Direction = g.Record.Direction;
                // A missing alarm word becomes 0, which reads the same as no flags set.
                r.Alarms = g.Record.Alarms.HasValue ? (uint)g.Record.Alarms.Value : 0;
                Record = r;
            }
            // V4Data is filled only for an S35 answer, and any other V4 payload leaves it null.
            Gosafe.V4_S35 s35 = g.V4Data as Gosafe.V4_S35;
            if (s35 != null)
                V4Data = new V4_S35 { RecordIndex = s35.RecordIndex, TotalRecords = s35.TotalRecords, StoreIntervalSek = s35.StoreIntervalSek };
            return true;
        }

        public static byte[] MakeFrameS35(byte param1, ushort param2)
        {
            return GosafeFrame.MakeFrameS35(param1, param2);
        }

        public static byte[] MakeFrameS36(byte mode, uint startIndex, uint count)
        {
            return GosafeFrame.MakeFrameS36(mode, startIndex, count);
        }

        public override string ToString()
        {
            // A null Record formats as empty text.
            return string.Format("GosafePersonal SN={0} {1} {2} {3}", SerialNr, FrType, mStatus, Record);
        }
    }

    /// <summary>
    /// Cuts the bytes of one connection into GosafePersonal frames (as GosafeFrameMgr does).
    /// False when a frame could not be read.
    /// </summary>
    public class GosafePerFrameMgr
    {
        readonly GosafeFrameMgr mMgr = new GosafeFrameMgr();

        public ulong SerialNumber { get { return mMgr.SerialNumber; } }

        public bool ParseData(byte[] buff, int len, out List<GosafePerFrame> frames)
        {
            List<GosafeFrame> cut;
            mMgr.ParseData(buff, len, out cut);
            frames = new List<GosafePerFrame>();
            bool allRead = true;
            foreach (GosafeFrame g in cut)
            {
                GosafePerFrame f = new GosafePerFrame();
                // The frame keeps the CreationTime the Gosafe manager gave the cut frame, which
                // RecordTime falls back to.
                f.SetData(g.Data);
                f.CreationTime = g.CreationTime;
                if (!f.Parse())
                {
                    // One unreadable frame makes the whole call return false, but that frame is
                    // still added to the list.
                    allRead = false;
                    // A failed Parse sets no SerialNr, so the frame takes the connection's serial
                    // number instead.
                    f.SerialNr = mMgr.SerialNumber;
                }
                frames.Add(f);
            }
            return allRead;
        }
    }
}
