using System;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.Teltonica
{
    /// <summary>
    /// A frame of the Teltonika tracker as the archive keeps it: the raw bytes, the serial number and the
    /// time received (FrameBase). The device's frame format is not written here, so Parse
    /// reads no record out of it and the record members stay empty.
    /// </summary>
    public class TelFrame : FrameBase, IFrame
    {
        /// <summary>Kinds of Teltonika frames: the IMEI that opens the connection, data, the server's acknowledgement.</summary>
        public enum FrameType : byte
        {
            unknown = 0,
            Imei = 1,
            Data = 2,
            Ack = 3,
        }

        public FrameType FrType = FrameType.unknown;
        public List<TelRecord> Records = new List<TelRecord>();

        public DeviceType DevType { get { return DeviceType.TelWin; } }

        public override DateTime RecordTime { get { return CreationTime; } }

        public override bool Parse()
        {
            mStatus = FrameStatus.ParseError;
            return false;
        }
    }
}
