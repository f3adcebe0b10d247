using System;
using Torlafen.SharedObj;

namespace Torlafen.Utils.DeviceSharedObj.ITekV2
{
    /// <summary>
    /// A frame of the iTek V2 recorder as the device frames window reads it from the archive
    /// (FrameBase's archive form). Frame form, little-endian: marker 'V' (0x56), frame type (1, an
    /// EITekV2FrameType), length of the body (2), frame id (4), body, CRC-16/CCITT (2) of all the
    /// preceding bytes. A virtual telemetry record (FrV2RequestTelemetryRecordVirtual) has a
    /// header of its own; see there. Frames other than the telemetry records are listed with their
    /// header only.
    /// </summary>
    public class ITekV2Frame : FrameBase
    {
        public const byte Marker = 0x56;
        public const int HeaderLength = 8;

        public EITekV2FrameType FrameType = EITekV2FrameType.Unknown;
        public uint FrameId;

        /// <summary>The frame's bytes as the device sent them.</summary>
        public byte[] Buffer { get { return mData; } }

        public override DateTime RecordTime { get { return CreationTime; } }

        public override bool CheckFrame()
        {
            return mData.Length >= HeaderLength + 2 && mData[0] == Marker
                && BitConverter.ToUInt16(mData, 2) + HeaderLength + 2 == mData.Length
                && CrcOk(mData, 0, mData.Length);
        }

        public override bool Parse()
        {
            if (!CheckFrame())
            {
                mStatus = FrameStatus.ParseError;
                return false;
            }
            FrameType = (EITekV2FrameType)mData[1];
            FrameId = BitConverter.ToUInt32(mData, 4);
            if (!ParseBody())
            {
                mStatus = FrameStatus.ParseError;
                return false;
            }
            mStatus = FrameStatus.Complete;
            return true;
        }

        /// <summary>Reads the body of a frame whose header was read.</summary>
        protected virtual bool ParseBody()
        {
            return true;
        }

        /// <summary>A line about the frame for the window's frame details.</summary>
        public virtual string GetInfo()
        {
            return string.Format("{0} Id={1} {2} bytes, {3}", FrameType, FrameId, mData.Length, mStatus);
        }

        /// <summary>Whether the last two bytes of data[start, start + len) are the CRC of the ones before.</summary>
        public static bool CrcOk(byte[] data, int start, int len)
        {
            return Crc(data, start, len - 2) == BitConverter.ToUInt16(data, start + len - 2);
        }

        /// <summary>CRC-16/CCITT (polynomial 0x1021, start 0xFFFF).</summary>
        public static ushort Crc(byte[] data, int start, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int b = 0; b < 8; b++)
                    crc = (crc & 0x8000) != 0 ? (ushort)(crc << 1 ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }
    }
}
