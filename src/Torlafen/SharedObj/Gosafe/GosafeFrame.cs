using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Torlafen.SharedObj.Gosafe
{
    /// <summary>
    /// One position record of a Gosafe tracker. Optional values are null when the frame does not
    /// carry them; the analog block (IsAnalogs) is filled only by analog frames.
    /// </summary>
    public class GosafeRecord
    {
        /// <summary>Status word of the tracker (inputs and alarms), bit masks as the sensor configuration reads them.</summary>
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
            /// <summary>Ignition (the "Reed" input 1 shares this bit).</summary>
            FlagIGN = 0x00200000,
            /// <summary>Set by the tracker on records written on a privileged user's request.</summary>
            FlagPrivilegedUser = 0x80000000,
        }

        DateTime mRTCDate = DateTime.MinValue;

        /// <summary>Record time (UTC) from the tracker's clock.</summary>
        public DateTime RTCDate { get { return mRTCDate; } }
        public bool GPSValid;
        /// <summary>Degrees, south/west negative.</summary>
        public double Latitude;
        public double Longitude;
        /// <summary>km/h.</summary>
        public double? Speed;
        /// <summary>Degrees from north.</summary>
        public double? Direction;
        /// <summary>Metres counted by the tracker.</summary>
        public double? Distance;
        public FlagType? Alarms;

        public bool IsAnalogs;
        public int? AnalogInfo;
        public uint?[] Analogs = new uint?[4];
        public long?[] RFID = new long?[2];
        public uint? Frequency;
        public long? Counter;

        public void SetRTCDate(DateTime date)
        {
            mRTCDate = date;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1:0.000000},{2:0.000000} V={3} D={4} A={5}",
                mRTCDate, Latitude, Longitude, Speed, Direction, Alarms);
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
    /// A frame of a Gosafe tracker. Two forms arrive on the connection:
    /// binary, 32 bytes: '$', serial 10 BCD digits (5), time hhmmss BCD (3), date ddmmyy BCD (3),
    /// latitude ddmm.mmmm 8 BCD digits (4), battery (1), longitude dddmm.mmmm 9 BCD digits and a
    /// flag nibble (5: 1 = GPS valid, 2 = north, 4 = east in the low nibble), speed in knots 3 BCD
    /// digits and course 3 BCD digits (3), status word big-endian (4), record index (3);
    /// text: "*HQ,serial,V1,hhmmss,A|V,ddmm.mmmm,N|S,dddmm.mmmm,E|W,knots,course,ddmmyy,status hex#"
    /// (a position), "*HQ,serial,V4,S35,index,total,interval#" (flash state) or another
    /// "*HQ,serial,XX,...#" (an answer the module only archives).
    /// </summary>
    public partial class GosafeFrame : FrameBase
    {
        public enum FrameType
        {
            Unknown = 0,
            Login = 1,
            /// <summary>Text position (V1).</summary>
            GPS = 2,
            /// <summary>Binary position.</summary>
            Bin01V1 = 3,
            BIN_01 = Bin01V1,
            Bin01V2 = 4,
            BIN_1A = Bin01V2,
            /// <summary>Position read back from the flash store.</summary>
            Histo = 5,
            BIN_02 = Histo,
            AnalogData = 6,
            ANALOG_01 = AnalogData,
            /// <summary>Flash store state (answer to S35), carries V4_S35.</summary>
            BIN_1C = 7,
            OBDData = 8,
            Info = 9,
            Panic = 10,
        }

        public const int BinFrameLength = 32;
        const double KnotToKmh = 1.852;

        public FrameType FrType = FrameType.Unknown;
        public GosafeRecord Record;
        /// <summary>Content of a V4 answer (V4_S35 for S35).</summary>
        public object V4Data;

        public override DateTime RecordTime
        {
            get { return Record != null ? Record.RTCDate : CreationTime; }
        }

        public override bool CheckFrame()
        {
            if (mData == null || mData.Length == 0)
                return false;
            if (mData[0] == (byte)'$')
                return mData.Length == BinFrameLength;
            return mData[0] == (byte)'*' && mData[mData.Length - 1] == (byte)'#';
        }

        public override bool Parse()
        {
            Record = null;
            V4Data = null;
            FrType = FrameType.Unknown;
            try
            {
                if (mData.Length > 0 && mData[0] == (byte)'$')
                    ParseBinary();
                else if (mData.Length > 0 && mData[0] == (byte)'*')
                    ParseText();
                else
                    throw new FormatException("Unknown frame start");
                mStatus = FrameStatus.Complete;
                return true;
            }
            catch (Exception)
            {
                Record = null;
                mStatus = FrameStatus.ParseError;
                return false;
            }
        }

        void ParseBinary()
        {
            if (mData.Length != BinFrameLength)
                throw new FormatException("Binary frame length");
            FrType = FrameType.Bin01V1;
            SerialNr = FrameTools.BcdDigits(mData, 1, 10);

            GosafeRecord r = new GosafeRecord();
            r.SetRTCDate(new DateTime(2000 + FrameTools.Bcd(mData[11]), FrameTools.Bcd(mData[10]), FrameTools.Bcd(mData[9]),
                FrameTools.Bcd(mData[6]), FrameTools.Bcd(mData[7]), FrameTools.Bcd(mData[8]), DateTimeKind.Utc));

            double lat = FrameTools.NmeaToDegrees(FrameTools.BcdDigits(mData, 12, 8) / 10000.0);
            double lon = FrameTools.NmeaToDegrees(FrameTools.BcdDigits(mData, 17, 9) / 10000.0);
            int flags = mData[21] & 0x0F;
            r.GPSValid = (flags & 1) != 0;
            r.Latitude = (flags & 2) != 0 ? lat : -lat;
            r.Longitude = (flags & 4) != 0 ? lon : -lon;
            ulong speedCourse = FrameTools.BcdDigits(mData, 22, 6);
            r.Speed = (speedCourse / 1000) * KnotToKmh;
            r.Direction = speedCourse % 1000;
            r.Alarms = (GosafeRecord.FlagType)((uint)mData[25] << 24 | (uint)mData[26] << 16 | (uint)mData[27] << 8 | mData[28]);
            Record = r;
        }

        void ParseText()
        {
            if (mData[mData.Length - 1] != (byte)'#')
                throw new FormatException("Text frame end");
            string text = Encoding.ASCII.GetString(mData, 1, mData.Length - 2);
            string[] f = text.Split(',');
            if (f.Length < 3)
                throw new FormatException("Text frame fields");
            SerialNr = ulong.Parse(f[1], CultureInfo.InvariantCulture);

            switch (f[2])
            {
                case "V1":
                    ParseTextPosition(f);
                    break;
                case "V4":
                    if (f.Length >= 7 && f[3] == "S35")
                    {
                        FrType = FrameType.BIN_1C;
                        V4_S35 s35 = new V4_S35();
                        s35.RecordIndex = int.Parse(f[4], CultureInfo.InvariantCulture);
                        s35.TotalRecords = int.Parse(f[5], CultureInfo.InvariantCulture);
                        s35.StoreIntervalSek = int.Parse(f[6], CultureInfo.InvariantCulture);
                        V4Data = s35;
                    }
                    else
                    {
                        FrType = FrameType.Info;
                    }
                    break;
                default:
                    FrType = FrameType.Info;
                    break;
            }
        }

        void ParseTextPosition(string[] f)
        {
            if (f.Length < 13)
                throw new FormatException("V1 fields");
            FrType = FrameType.GPS;
            GosafeRecord r = new GosafeRecord();
            string t = f[3], d = f[11];
            r.SetRTCDate(new DateTime(2000 + int.Parse(d.Substring(4, 2)), int.Parse(d.Substring(2, 2)), int.Parse(d.Substring(0, 2)),
                int.Parse(t.Substring(0, 2)), int.Parse(t.Substring(2, 2)), int.Parse(t.Substring(4, 2)), DateTimeKind.Utc));
            r.GPSValid = f[4] == "A";
            double lat = FrameTools.NmeaToDegrees(double.Parse(f[5], CultureInfo.InvariantCulture));
            double lon = FrameTools.NmeaToDegrees(double.Parse(f[7], CultureInfo.InvariantCulture));
            r.Latitude = f[6] == "S" ? -lat : lat;
            r.Longitude = f[8] == "W" ? -lon : lon;
            r.Speed = double.Parse(f[9], CultureInfo.InvariantCulture) * KnotToKmh;
            r.Direction = double.Parse(f[10], CultureInfo.InvariantCulture);
            r.Alarms = (GosafeRecord.FlagType)uint.Parse(f[12], NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            Record = r;
        }

        /// <summary>Reset command (R1), the same text the module sends by SMS.</summary>
        public static byte[] MakeFrameR1()
        {
            return Encoding.ASCII.GetBytes("*HQ,0000000000,R1,130101#");
        }

        /// <summary>Asks for the flash store state; answered by a V4,S35 frame (BIN_1C).</summary>
        public static byte[] MakeFrameS35(int param1, int param2)
        {
            return Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "*HQ,0000000000,S35,{0},{1}#", param1, param2));
        }

        /// <summary>Asks for count records of the flash store from startIndex.</summary>
        public static byte[] MakeFrameS36(int mode, uint startIndex, uint count)
        {
            return Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "*HQ,0000000000,S36,{0},{1},{2}#", mode, startIndex, count));
        }

        public override string ToString()
        {
            return string.Format("Gosafe SN={0} {1} {2} {3}", SerialNr, FrType, mStatus, Record);
        }
    }

    /// <summary>
    /// Cuts the bytes of one connection into Gosafe frames. Bytes of an unfinished frame wait for
    /// the next call. Counts positions without a GPS fix while the ignition is on (GPSErrorCount);
    /// a position with a fix clears the count.
    /// </summary>
    public class GosafeFrameMgr
    {
        const int MaxTextFrame = 1024;
        List<byte> mBuffer = new List<byte>();

        public ulong SerialNumber;
        public int GPSErrorCount;

        public int ParseData(byte[] buff, int len, out List<GosafeFrame> frames)
        {
            frames = new List<GosafeFrame>();
            for (int i = 0; i < len; i++)
                mBuffer.Add(buff[i]);

            while (mBuffer.Count > 0)
            {
                int frameLen;
                byte first = mBuffer[0];
                if (first == (byte)'$')
                {
                    if (mBuffer.Count < GosafeFrame.BinFrameLength)
                        break;
                    frameLen = GosafeFrame.BinFrameLength;
                }
                else if (first == (byte)'*')
                {
                    int end = mBuffer.IndexOf((byte)'#');
                    if (end < 0)
                    {
                        if (mBuffer.Count > MaxTextFrame)
                            mBuffer.Clear();
                        break;
                    }
                    frameLen = end + 1;
                }
                else
                {
                    // not a frame start: skip to the next one
                    mBuffer.RemoveAt(0);
                    continue;
                }

                byte[] data = mBuffer.GetRange(0, frameLen).ToArray();
                mBuffer.RemoveRange(0, frameLen);

                GosafeFrame fr = new GosafeFrame();
                fr.SetData(data);
                if (fr.Parse())
                {
                    SerialNumber = fr.SerialNr;
                    if (fr.Record != null)
                    {
                        bool ignOn = fr.Record.Alarms != null && (fr.Record.Alarms.Value & GosafeRecord.FlagType.FlagIGN) != 0;
                        if (fr.Record.GPSValid)
                            GPSErrorCount = 0;
                        else if (ignOn)
                            GPSErrorCount++;
                    }
                }
                else
                {
                    fr.SerialNr = SerialNumber;
                }
                frames.Add(fr);
            }
            return frames.Count;
        }
    }
}
