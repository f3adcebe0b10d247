using System;

namespace Torlafen.SharedObj.SatDog
{
    /// <summary>
    /// One record of the SatDog tracker: the values the server's sensor configuration reads
    /// (SensorCfg.ProcessSensor). The device's frame format that fills it is not written here.
    /// </summary>
    public class SatDogRecord
    {
        public DateTime RTCDate;
        /// <summary>Time of the GPS fix the record carries.</summary>
        public DateTime GPSDate;
        public double Latitude;
        public double Longitude;
        public double SpeedGPS;
        public double? SpeedVeh;
        public double Direction;
        public double? DistanceGPS;
        public double? DistanceVeh;
        public int SatelitesCount;
        /// <summary>Digital inputs, one bit an input.</summary>
        public byte? In;
        /// <summary>Digital outputs, one bit an output.</summary>
        public byte? Out;
        public int? Fuel;
        public uint? Rotation;
        public long? RFID;
        public double Voltage;
        public float?[] Temperatures;
    }
}
