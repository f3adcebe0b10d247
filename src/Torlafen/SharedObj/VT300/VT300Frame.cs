using System;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.VT300
{
    /// <summary>
    /// A frame of the VT300 tracker, big-endian: "$$" (2), frame length including the checksum (2),
    /// serial number (8), command (2), body, XOR of all the preceding bytes (1).
    /// Location body (the logger, report and alert commands): time (4), latitude and longitude in
    /// millionths of a degree (4 + 4), speed in 0.1 km/h (2), direction in degrees (2), inputs (1),
    /// outputs (1), analogs 1 and 2 (2 + 2), status word (2), GPS fix valid (1: 'A' valid).
    /// Other commands carry a flag body (VT300Flag). The Header command opens the connection.
    /// A frame that was read keeps the status Undefined; one whose body does not fit gets ParseError.
    /// </summary>
    public class VT300Frame : FrameBase, IFrame
    {
        public enum FrameCmd : ushort
        {
            Header = 0x5000,
            Power = 0x5100,
            Measure1 = (ushort)CSrvCommands.SC_LOGGER,
            MeasureAsk = (ushort)CSrvCommands.SC_VT300_HOME,
            Measure2 = (ushort)CSrvCommands.SC_REPORT,
            Alert = (ushort)CSrvCommands.SC_ALERTING,
        }

        public const int HeaderLength = 14;
        public const int LocationLength = 25;

        public UInt16 FrameCommand;

        /// <summary>The parsed content (VT300Logger, VT300Report, VT300Alert or VT300Flag by FrameCommand).</summary>
        public new object Data;

        public DeviceType DevType { get { return DeviceType.VT300; } }

        public override DateTime RecordTime
        {
            get
            {
                VT300Location loc = Location;
                return loc != null ? loc.RTCDate : CreationTime;
            }
        }

        VT300Location Location
        {
            get
            {
                if (Data is VT300Logger) return ((VT300Logger)Data).Location;
                if (Data is VT300Report) return ((VT300Report)Data).Location;
                if (Data is VT300Alert) return ((VT300Alert)Data).Location;
                return null;
            }
        }

        public override bool CheckFrame()
        {
            byte[] d = base.Data;
            if (d == null || d.Length < HeaderLength + 1 || d[0] != '$' || d[1] != '$')
                return false;
            if (BinFrame.U16(d, 2) != d.Length)
                return false;
            byte x = 0;
            for (int i = 0; i < d.Length - 1; i++)
                x ^= d[i];
            return x == d[d.Length - 1];
        }

        public override bool Parse()
        {
            byte[] d = base.Data;
            Data = null;
            SerialNr = BinFrame.U64(d, 4);
            FrameCommand = (UInt16)BinFrame.U16(d, 12);
            int b = HeaderLength, n = d.Length - HeaderLength - 1;
            switch ((FrameCmd)FrameCommand)
            {
                case FrameCmd.Measure1:
                case FrameCmd.MeasureAsk:
                case FrameCmd.Measure2:
                case FrameCmd.Alert:
                    if (n != LocationLength) break;
                    VT300Location l = new VT300Location();
                    l.RTCDate = BinFrame.Time(d, b);
                    l.Latitude = BinFrame.Degrees(d, b + 4);
                    l.Longitude = BinFrame.Degrees(d, b + 8);
                    l.Speed = BinFrame.U16(d, b + 12) / 10.0;
                    l.Direction = BinFrame.U16(d, b + 14);
                    l.Input = d[b + 16];
                    l.Output = d[b + 17];
                    l.Analog1 = BinFrame.U16(d, b + 18);
                    l.Analog2 = BinFrame.U16(d, b + 20);
                    l.Status = (int)BinFrame.U16(d, b + 22);
                    l.StatusValid = d[b + 24] == 'A';
                    if ((FrameCmd)FrameCommand == FrameCmd.Measure2)
                        Data = new VT300Report { Location = l };
                    else if ((FrameCmd)FrameCommand == FrameCmd.Alert)
                        Data = new VT300Alert { Location = l };
                    else
                        Data = new VT300Logger { Location = l };
                    mStatus = FrameStatus.Undefined;
                    return true;
                default:
                    byte[] v = new byte[n];
                    Array.Copy(d, b, v, 0, n);
                    Data = new VT300Flag { Value = v };
                    mStatus = FrameStatus.Undefined;
                    return true;
            }
            mStatus = FrameStatus.ParseError;
            return false;
        }

        /// <summary>
        /// The answer the tracker waits for (the Power and MeasureAsk commands): a frame of the same
        /// command with an empty body; false when the frame gets no answer.
        /// </summary>
        public bool GetConfirmationFrame(out byte[] reply)
        {
            reply = null;
            if ((FrameCmd)FrameCommand != FrameCmd.Power && (FrameCmd)FrameCommand != FrameCmd.MeasureAsk)
                return false;
            reply = Make(SerialNr, FrameCommand, new byte[0]);
            return true;
        }

        /// <summary>A whole frame of the command around the body.</summary>
        public static byte[] Make(ulong serial, UInt16 command, byte[] body)
        {
            int len = HeaderLength + body.Length + 1;
            byte[] f = new byte[len];
            f[0] = (byte)'$';
            f[1] = (byte)'$';
            Array.Copy(BinFrame.BE((uint)len, 2), 0, f, 2, 2);
            Array.Copy(BinFrame.BE((uint)(serial >> 32), 4), 0, f, 4, 4);
            Array.Copy(BinFrame.BE((uint)serial, 4), 0, f, 8, 4);
            Array.Copy(BinFrame.BE(command, 2), 0, f, 12, 2);
            Array.Copy(body, 0, f, HeaderLength, body.Length);
            byte x = 0;
            for (int i = 0; i < len - 1; i++)
                x ^= f[i];
            f[len - 1] = x;
            return f;
        }

        public override string ToString()
        {
            VT300Location l = Location;
            return string.Format("VT300 SN={0} Cmd={1:X4} {2} {3}", SerialNr, FrameCommand, mStatus,
                l == null ? "" : string.Format("{0:yyyy-MM-dd HH:mm:ss} {1:0.000000},{2:0.000000}", l.RTCDate, l.Latitude, l.Longitude));
        }
    }
}
