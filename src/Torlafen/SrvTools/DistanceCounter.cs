/*
 * Plain data record of a counter value for an IdMO in a named database, with a time defaulting to
 * construction in UTC and optional coordinates.
 */
using System;
using Torlafen.DataTypes;


namespace Torlafen.SrvTools
{
    /// <summary>
    /// Dane licznika przebiegu
    /// </summary>
    public class DistanceCounter
    {
        public string DBName    = "";// Nazwa bazy 
        public int    IdMO      = 0;
        public double Value     = 0;
        public DateTime Time    = DateTime.UtcNow;
        public double? Latitude = null;
        public double? Longitude = null;
    }
}
