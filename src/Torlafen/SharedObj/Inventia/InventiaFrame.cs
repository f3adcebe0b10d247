using System;
using System.Collections.Generic;
using System.Net;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj.Inventia
{
    /// <summary>
    /// A frame of the Inventia recorder as the archive keeps it: the raw bytes, the serial number and the
    /// time received (FrameBase). The device's frame format is not written here, so Parse
    /// reads no record out of it and the record members stay empty.
    /// </summary>
    public class InventiaFrame : FrameBase, IFrame
    {
        /// <summary>Kinds of Inventia datagrams, as the device list shows the last one.</summary>
        public enum FrameType : ushort
        {
            Undefined = 0,
            Data = 1,
        }

        public List<InventiaRecord> Records = new List<InventiaRecord>();

        public DeviceType DevType { get { return DeviceType.Inventia; } }

        /// <summary>Address the datagram came from.</summary>
        public IPEndPoint Sender;

        public void SetData(byte[] data, IPEndPoint sender)
        {
            SetData(data);
            Sender = sender;
        }

        public override DateTime RecordTime { get { return CreationTime; } }

        public override bool Parse()
        {
            mStatus = FrameStatus.ParseError;
            return false;
        }
    }
}
