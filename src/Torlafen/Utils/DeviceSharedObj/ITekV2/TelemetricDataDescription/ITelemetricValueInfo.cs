namespace Torlafen.Utils.DeviceSharedObj.ITekV2.TelemetricDataDescription
{
    /// <summary>
    /// Description of one telemetric value of the iTek V2 records: its id, where its bits lie in
    /// the value the id carries (BitsShift, BitsCount; 0 = the whole value) and how it is scaled
    /// (value * Multiplier + Offset, in Unit).
    /// </summary>
    public interface ITelemetricValueInfo
    {
        int ID { get; }
        int BitsShift { get; }
        int BitsCount { get; }
        string Name { get; }
        ETelemetricValueType ValueType { get; }
        ulong DefaultValue { get; }
        double Multiplier { get; }
        double Offset { get; }
        string Unit { get; }
        string Description { get; }
        /// <summary>Which device models send it ("" = all).</summary>
        string DevSupport { get; }
    }
}
