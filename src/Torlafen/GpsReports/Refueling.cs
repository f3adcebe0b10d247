/*
 * Holds one refueling's start and stop times and its amount.
 */
using System;

namespace Torlafen.GpsReports
{
    internal class Refueling
    {
        public DateTime Start;
        public DateTime Stop;
        public double Value;
    }
}
