/*
 * One timestamped fuel sample with movement, work and voltage values.
 */
namespace Torlafen.ASAgregation
{
    using System;
    struct FuelMeasure
    {
        public DateTime Stamp;
        public bool Move;
        public bool Work;
        public float Fuel;
        public float Voltage;
    }
}
