using System;

namespace Torlafen.SharedObj.EyeTekOnline
{
    /// <summary>
    /// One record of the EyeTek online recorder: the values the server's sensor configuration reads
    /// (SensorCfg.ProcessSensor). The device's frame format that fills it is not written here.
    /// </summary>
    public class EyeTekOnlineRecord
    {
        /// <summary>Bits of the digital inputs (Inputs), as the device list shows them.</summary>
        [Flags]
        public enum InputState : byte
        {
            None = 0,
            In1 = 1, In2 = 2, In3 = 4, In4 = 8, In5 = 16, In6 = 32, In7 = 64, In8 = 128,
        }

        public DateTime? RTCDate;
        public double Latitude;
        public double Longitude;
        public double? Speed;
        public double? MaxSpeed;
        public double? Direction;
        public double DistanceD;
        /// <summary>Digital inputs, one bit an input.</summary>
        public int Inputs;
        /// <summary>Telemetric bytes the sensors read at their offsets.</summary>
        public byte[] Telemetric;
    }
}
