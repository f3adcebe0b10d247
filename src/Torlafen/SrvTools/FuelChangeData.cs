/*
 * Plain data record of a changed value for an IdMO in a named database, with a change time
 * defaulting to construction in UTC and optional coordinates.
 */
using System;
using Torlafen.DataTypes;


namespace Torlafen.SrvTools
{
    /// <summary>
    /// Dane bloku bazy FuelChange
    /// </summary>
    public class FuelChangeData
    {
        public string DBName    = "";// Nazwa bazy 
        public int    IdMO      = 0;
        public double Value     = 0;
        public DateTime ChangeTime = DateTime.UtcNow;
        public double? Latitude = null;
        public double? Longitude = null;
    }
}
