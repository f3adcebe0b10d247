namespace Torlafen.Utils.DeviceSharedObj
{
    /// <summary>
    /// One value a tracker record carries under its parameter id (the Teltonika IO elements, the
    /// record's own fields as 019's frame viewer lists them): a number (LValue) or, for the
    /// variable-length elements, its bytes (VarValue); ValueError marks a value the device flagged
    /// as wrong.
    /// </summary>
    public class ParamValue
    {
        public int ID;
        public long LValue;
        public byte[] VarValue;
        public bool ValueError;

        /// <summary>True when any bit of bitmask is set in the value (one input of a bit field).</summary>
        public bool GetBinaryValue(ulong bitmask)
        {
            return ((ulong)LValue & bitmask) != 0UL;
        }
    }
}
