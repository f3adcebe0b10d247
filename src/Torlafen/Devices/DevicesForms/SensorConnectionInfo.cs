/*
 * Describes where a sensor reads its value and serializes to a connInfo XML element whose values
 * are all attributes.
 */
using System;
using System.Xml.Serialization;

namespace Torlafen.Devices.DevicesForms
{
    [Serializable]
    [XmlRoot("connInfo")]
    public class SensorConnectionInfo
    {
        [XmlAttribute("kind")]
        public Kinds Kind { get; set; }

        [XmlAttribute("devInIndex")]
        public int DeviceInIndex { get; set; }

        [XmlAttribute("devSubIndex")]
        public int DeviceSubIndex { get; set; }

        [XmlAttribute("tlmStartPos")]
        public Int32 StartPos { get; set; }

        [XmlAttribute("tlmLength")]
        public Int32 Length { get; set; }

        [XmlAttribute("bitmask")]
        public UInt64 BitMask { get; set; }

        /// <summary>
        /// -1 and 0 serve as unset markers.
        /// </summary>
        public SensorConnectionInfo()
        {
            Kind = Kinds.Extension;
            DeviceSubIndex = -1;
            StartPos = -1;
            Length = -1;
            BitMask = 0;
        }

        /// <summary>
        /// XmlSerializer calls these by name; kind and devInIndex are always written, a default
        /// instance omits the other four, and StartPos 0 is still written while Length 0 is not.
        /// </summary>
        public bool ShouldSerializeDeviceSubIndex()
        {
            return DeviceSubIndex > 0;
        }
        public bool ShouldSerializeStartPos()
        {
            return StartPos >= 0;
        }
        public bool ShouldSerializeLength()
        {
            return Length > 0;
        }
        public bool ShouldSerializeBitMask()
        {
            return BitMask != 0;
        }
    }
}
