using System;

namespace Torlafen.SharedObj.Teltonica
{
    /// <summary>
    /// One record of the Teltonika tracker: the values the server's sensor configuration reads
    /// (SensorCfg.ProcessSensor). The device's frame format that fills it is not written here.
    /// </summary>
    public class TelRecord
    {
        public DateTime RTCDate;
        public double? Latitude;
        public double? Longitude;
        public double? SpeedGPS;
        public double? Direction;
        public int? SatelitesCount;
        public int? GSMLevel;
        public bool? Movement;
        public double? Voltage;
        public double? VirtualOdometer;
        public long? RFID;
        public int? Accelerometer;
        public int? AccelerationX;
        public int? AccelerationY;
        public int? AccelerationZ;
        public bool?[] In = new bool?[4];
        public bool?[] Out = new bool?[4];
        public int? GSMOperatorCode;
        /// <summary>The record's priority as the device sends it (0 = low).</summary>
        public byte Priority;
        public uint?[] Analog = new uint?[4];
        public double?[] Temperature = new double?[4];
        /// <summary>CAN values by their index.</summary>
        public long?[] Can = new long?[32];
    }
}
