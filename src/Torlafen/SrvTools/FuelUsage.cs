/*
 * Plain data record for an IdMO in a named database: a float usage, a calculation mode defaulting
 * to Real, a duration, a date defaulting to UTC now, and a distance.
 */
using System;
using Torlafen.DataTypes;

namespace Torlafen.SrvTools
{
    /// <summary>
    /// Dane bloku FuelUsage
    /// </summary>
    public class FuelUsage
    {
        public string DBName    = "";// Nazwa bazy 
        public int    IdMO      = 0;
        public float  Usage     = 0;
        public EFuelCalc FuelCalc   = EFuelCalc.Real;
        public TimeSpan Time    = TimeSpan.Zero;
        public DateTime Date    = DateTime.UtcNow;
        public float Distance   = 0;
    }
}
