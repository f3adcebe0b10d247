using System.IO;
using Torlafen.Utils.DeviceSharedObj.TelemetricRecord.ITekV2;

namespace Torlafen.Utils.DeviceSharedObj.ITekV2
{
    /// <summary>
    /// Reads the archived iTek V2 frames one after another, each as the class of its type
    /// (telemetry records as FrV2RequestTelemetryRecord and its kinds), parsed.
    /// </summary>
    public class ITekV2FrameFactory
    {
        /// <summary>The next frame of the stream; null at its end.</summary>
        public ITekV2Frame FromStream(Stream stream)
        {
            ITekV2Frame raw = new ITekV2Frame();
            if (!raw.FromStream(stream))
                return null;
            ITekV2Frame frame = Create(raw.Data.Length > 1 ? (EITekV2FrameType)raw.Data[1] : EITekV2FrameType.Unknown);
            frame.SerialNr = raw.SerialNr;
            frame.CreationTime = raw.CreationTime;
            frame.SetData(raw.Data);
            frame.Parse();
            return frame;
        }

        static ITekV2Frame Create(EITekV2FrameType type)
        {
            switch (type)
            {
                case EITekV2FrameType.SintTelemetryRecordEx:
                    return new FrV2RequestTelemetryRecord();
                case EITekV2FrameType.SintTelemetryRecordDiff:
                    return new FrV2RequestTelemetryRecordDiff();
                case EITekV2FrameType.SintTelemetryRecordVirtual:
                    return new FrV2RequestTelemetryRecordVirtual();
                default:
                    return new ITekV2Frame();
            }
        }
    }
}
