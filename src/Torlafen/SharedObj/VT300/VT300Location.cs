using System;

namespace Torlafen.SharedObj.VT300
{
    /// <summary>
    /// One location of the VT300 tracker: the values the server's sensor configuration reads
    /// (SensorCfg.ProcessSensor) and the frame viewer shows.
    /// </summary>
    public class VT300Location
    {
        public DateTime RTCDate;
        public double Latitude;
        public double Longitude;
        public double Speed;
        public double Direction;
        /// <summary>Digital inputs, one bit an input.</summary>
        public byte? Input;
        /// <summary>Digital outputs, one bit an output.</summary>
        public byte? Output;
        public uint? Analog1;
        public uint? Analog2;
        /// <summary>Status word of the tracker.</summary>
        public int? Status;
        /// <summary>True when the GPS fix of the location is valid.</summary>
        public bool StatusValid;
    }
}
