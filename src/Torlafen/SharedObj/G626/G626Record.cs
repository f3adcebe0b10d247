using System;

namespace Torlafen.SharedObj.G626
{
    /// <summary>
    /// One record of the G626 tracker: the values the server's sensor configuration reads
    /// (SensorCfg.ProcessSensor). The device's frame format that fills it is not written here.
    /// </summary>
    public class G626Record
    {
        public DateTime RTCDate;
        public double Latitude;
        public double Longitude;
        public double? Speed;
        public double? Direction;
        public double? Distance;
        public bool? Movement;
        public bool SOS;
    }
}
