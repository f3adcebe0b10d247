namespace Torlafen.Utils.DeviceSharedObj.ITekV2.TelemetricDataDescription
{
    /// <summary>How the bits of a telemetric value are read.</summary>
    public enum ETelemetricValueType
    {
        Unsigned = 0,
        Signed = 1,
        Binary = 2,
        ASCII = 3,
    }
}
