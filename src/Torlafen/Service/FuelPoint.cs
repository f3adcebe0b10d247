/*
 * Holds a fuel reading at one time, with optional Move, Work and Power.
 */
using System;
using System.Data.SqlTypes;

namespace Torlafen.Service
{
    class FuelPoint
    {
        public DateTime Time;
        public float Fuel;
        public float? Move;
        public float? Work;
        public float? Power;

    }
}
