/*
 * Plain data record of a value for an IdMO in a named database, with a time defaulting to
 * construction in UTC, optional coordinates and an IdAgg identifier.
 */
using System;
using Torlafen.DataTypes;


namespace Torlafen.SrvTools
{
    /// <summary>
    /// Dane czasu pracy
    /// </summary>
    public class WorkTime
    {
        public string DBName    = "";// Nazwa bazy 
        public int    IdMO      = 0;
        public double Value     = 0;
        public DateTime Time    = DateTime.UtcNow;
        public double? Latitude = null;
        public double? Longitude = null;
        public int IdAgg = 0;
    }
}
