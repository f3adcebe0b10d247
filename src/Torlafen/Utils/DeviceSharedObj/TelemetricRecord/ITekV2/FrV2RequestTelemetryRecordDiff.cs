namespace Torlafen.Utils.DeviceSharedObj.TelemetricRecord.ITekV2
{
    /// <summary>
    /// A differential telemetry record of the iTek V2 recorder (SintTelemetryRecordDiff): the
    /// same body as the full record, carrying only the values changed since the previous record.
    /// </summary>
    public class FrV2RequestTelemetryRecordDiff : FrV2RequestTelemetryRecord
    {
    }
}
