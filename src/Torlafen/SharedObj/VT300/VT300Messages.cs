namespace Torlafen.SharedObj.VT300
{
    /// <summary>
    /// Commands of the VT300 frames that carry a location, by their codes in the frame (the codes
    /// the frame viewer shows).
    /// </summary>
    public enum CSrvCommands : ushort
    {
        SC_LOGGER = 0x4101,
        SC_VT300_HOME = 0x9016,
        SC_REPORT = 0x9955,
        SC_ALERTING = 0x9999
    }

    /// <summary>Logger (and home) frame content: the location it carries.</summary>
    public class VT300Logger
    {
        public VT300Location Location;
    }

    /// <summary>Report frame content: the location it carries.</summary>
    public class VT300Report
    {
        public VT300Location Location;
    }

    /// <summary>Alert frame content: the location it carries.</summary>
    public class VT300Alert
    {
        public VT300Location Location;
    }
}
