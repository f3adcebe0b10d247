using System;

namespace Torlafen.SharedObj.GosafeTK
{
    /// <summary>
    /// One record of the Gosafe TK tracker: the values the server's sensor configuration reads
    /// (SensorCfg.ProcessSensor). The device's frame format that fills it is not written here.
    /// </summary>
    public class GosafeTKRecord
    {
        /// <summary>Bits of the status flags (StatusFlags), as the device list shows them.</summary>
        [Flags]
        public enum EStatusFlags : ushort
        {
            None = 0,
            GpsFix = 1,
            Moving = 2,
            Ignition = 4,
            MainPowerLost = 8,
            BatteryLow = 16,
            Sos = 32,
        }

        public DateTime RTCDate;
        public double? Latitude;
        public double? Longitude;
        public double? CurrentSpeed;
        public double? MaxSpeed;
        public double? Direction;
        public double? Distance;
        public int? SatelitesCount;
        public int? GSMLevel;
        public int? StatusFlags;
        public bool?[] Ins = new bool?[16];
        public bool?[] RS = new bool?[4];
        public ushort?[] Analogs = new ushort?[8];
        public long?[] Counters = new long?[8];
        public long?[] RFID = new long?[2];
        /// <summary>Metres above sea level.</summary>
        public double? Altitude;
        /// <summary>Values read from the vehicle's CAN bus.</summary>
        public ulong?[] Cans = new ulong?[0];
        /// <summary>Fuel probes: current and average level, temperature, movement.</summary>
        public ushort?[] FuelProbeAct = new ushort?[0];
        public ushort?[] FuelProbeAvg = new ushort?[0];
        public float?[] FuelProbeTemp = new float?[0];
        public byte?[] FuelProbeMove = new byte?[0];
    }
}
