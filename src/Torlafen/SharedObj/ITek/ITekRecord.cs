using System;
using System.Collections.Generic;

namespace Torlafen.SharedObj.ITek
{
    /// <summary>
    /// One record of the iTek recorder, as the frame viewers (ITekViewer, the device frames window)
    /// and the fuel change chart read it. A field the device sends with all its bytes 0xFF is not
    /// known and stays null. Record body (in the frame's big-endian form, see ITekFrame):
    /// record time (4, seconds from 2000-01-01 UTC; 0xFFFFFFFF = clock error), status flags (2),
    /// latitude and longitude (4 + 4, millionths of a degree), direction (2), max speed and speed
    /// (2 + 2, 0.1 km/h), distance (4, m), satellites (1), GSM level (1), altitude (2, signed, m),
    /// inputs (2, 16 bits), outputs (1, 8 bits), analog inputs (4 x 2), RS lines (1, 8 bits),
    /// fuel probes: count (1) then per probe level (2), average level (2), temperature (1, signed,
    /// C) and movement (1), supply and battery voltage (2 + 2, 0.1 V), CPU temperature (1, signed),
    /// RFID: count (1) then 8 bytes each, CAN: presence mask (4, bit i = value i) then 4 bytes
    /// (signed) for each value present, Bluetooth ids: count (1) then 8 bytes each, tires: count
    /// (1) then key (1) and pressure (2) each.
    /// </summary>
    public partial class ITekRecord
    {
        public const int CanCount = 26;
        public const int InputCount = 16;
        public const int OutputCount = 8;
        public const int AnalogCount = 4;
        public const int RSCount = 8;

        public DateTime RTCDate = DateTime.MinValue;
        /// <summary>What the device reported instead of a valid record time.</summary>
        public string TimeErrStr = "";
        public ushort? StatusFlags;
        public double? Latitude;
        public double? Longitude;
        public int? Direction;
        public double? MaxSpeed;
        public double? CurrentSpeed;
        /// <summary>Distance in km.</summary>
        public double? Distance;
        public int? SatelitesCount;
        public int? GSMLevel;
        public double? Altitude;
        public long?[] RFID = new long?[0];
        public bool?[] Ins = new bool?[InputCount];
        public bool?[] Outs = new bool?[OutputCount];
        public ushort?[] Analogs = new ushort?[AnalogCount];
        public bool?[] RS = new bool?[RSCount];
        public ushort?[] FuelProbeAct = new ushort?[0];
        public ushort?[] FuelProbeAvg = new ushort?[0];
        public double?[] FuelProbeTemp = new double?[0];
        public byte?[] FuelProbeMove = new byte?[0];
        public double? PowerLevel;
        public double? AcuLevel;
        public int? CPUTemp;
        public long?[] Cans = new long?[CanCount];
        public long?[] BlueIDs = new long?[0];
        /// <summary>Tire pressure by the tire's key (the tire-pressure window lists the keys).</summary>
        public Dictionary<byte, ushort> Tires;

        /// <summary>Reads the record at offset; returns the offset after it.</summary>
        internal int Read(byte[] d, int o)
        {
            uint t = BinFrame.U32(d, o);
            if (t == 0xFFFFFFFF)
            {
                RTCDate = DateTime.MinValue;
                TimeErrStr = "RTC error";
            }
            else
                RTCDate = BinFrame.Time(d, o);
            o += 4;
            StatusFlags = (ushort?)U(d, o, 2); o += 2;
            Latitude = Deg(d, o); o += 4;
            Longitude = Deg(d, o); o += 4;
            Direction = (int?)U(d, o, 2); o += 2;
            MaxSpeed = U(d, o, 2) / 10.0; o += 2;
            CurrentSpeed = U(d, o, 2) / 10.0; o += 2;
            Distance = U(d, o, 4) / 1000.0; o += 4;
            SatelitesCount = (int?)U(d, o, 1); o += 1;
            GSMLevel = (int?)U(d, o, 1); o += 1;
            Altitude = (short?)U(d, o, 2); o += 2;
            Ins = Bits(U(d, o, 2), InputCount); o += 2;
            Outs = Bits(U(d, o, 1), OutputCount); o += 1;
            for (int i = 0; i < AnalogCount; i++, o += 2)
                Analogs[i] = (ushort?)U(d, o, 2);
            RS = Bits(U(d, o, 1), RSCount); o += 1;

            int n = d[o++];
            FuelProbeAct = new ushort?[n];
            FuelProbeAvg = new ushort?[n];
            FuelProbeTemp = new double?[n];
            FuelProbeMove = new byte?[n];
            for (int i = 0; i < n; i++, o += 6)
            {
                FuelProbeAct[i] = (ushort?)U(d, o, 2);
                FuelProbeAvg[i] = (ushort?)U(d, o + 2, 2);
                FuelProbeTemp[i] = (sbyte?)U(d, o + 4, 1);
                FuelProbeMove[i] = (byte?)U(d, o + 5, 1);
            }
            PowerLevel = U(d, o, 2) / 10.0; o += 2;
            AcuLevel = U(d, o, 2) / 10.0; o += 2;
            CPUTemp = (sbyte?)U(d, o, 1); o += 1;

            n = d[o++];
            RFID = new long?[n];
            for (int i = 0; i < n; i++, o += 8)
                RFID[i] = (long?)U(d, o, 8);

            uint mask = BinFrame.U32(d, o); o += 4;
            for (int i = 0; i < CanCount; i++)
                if ((mask & (1u << i)) != 0)
                {
                    Cans[i] = (int)BinFrame.U32(d, o);
                    o += 4;
                }

            n = d[o++];
            BlueIDs = new long?[n];
            for (int i = 0; i < n; i++, o += 8)
                BlueIDs[i] = (long?)U(d, o, 8);

            n = d[o++];
            if (n > 0)
            {
                Tires = new Dictionary<byte, ushort>();
                for (int i = 0; i < n; i++, o += 3)
                    Tires[d[o]] = (ushort)BinFrame.U16(d, o + 1);
            }
            return o;
        }

        /// <summary>Unsigned big-endian value of size bytes; null when all its bytes are 0xFF.</summary>
        static ulong? U(byte[] d, int o, int size)
        {
            ulong v = 0;
            bool unknown = true;
            for (int i = 0; i < size; i++)
            {
                v = v << 8 | d[o + i];
                unknown &= d[o + i] == 0xFF;
            }
            return unknown ? (ulong?)null : v;
        }

        static double? Deg(byte[] d, int o)
        {
            return U(d, o, 4).HasValue ? BinFrame.Degrees(d, o) : (double?)null;
        }

        static bool?[] Bits(ulong? v, int count)
        {
            bool?[] r = new bool?[count];
            if (v.HasValue)
                for (int i = 0; i < count; i++)
                    r[i] = (v.Value & (1UL << i)) != 0;
            return r;
        }
    }
}
