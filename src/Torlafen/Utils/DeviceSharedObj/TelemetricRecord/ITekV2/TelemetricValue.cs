namespace Torlafen.Utils.DeviceSharedObj.TelemetricRecord.ITekV2
{
    /// <summary>
    /// A value read out of an iTek V2 telemetry record (the bits of one telemetric value, see
    /// ITelemetricValueInfo). A value whose bits are all set is one the device does not know.
    /// </summary>
    public class TelemetricValue
    {
        public ushort ID;
        public long LValue;
        public bool IsNAvalue;

        public override string ToString()
        {
            return IsNAvalue ? "N/A" : LValue.ToString();
        }
    }
}
