using System;
using System.IO;
using Torlafen.DataTypes;

namespace Torlafen.SharedObj
{
    /// <summary>
    /// A frame as the device modules hand it to archiving (Msg.ArchiveData) and archiving reads it
    /// back (DeviceDataStreamBase).
    /// </summary>
    public interface IFrame
    {
        DeviceType DevType { get; }
        string DevName { get; }
        ulong SerialNr { get; }
        DateTime CreationTime { get; }
        DateTime RecordTime { get; }
        FrameStatus Status { get; }
        byte[] Data { get; }

        void SetData(byte[] data);
        bool CheckFrame();
        bool Parse();
        long ToStream(Stream stream);
        bool FromStream(Stream stream);
    }
}
