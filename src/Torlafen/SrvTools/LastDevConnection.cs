using System;
using Torlafen.DataTypes;

namespace Torlafen.SrvTools
{
    /// <summary>
    /// Przechowuje datę i czas odebrania ostatniej, nie uszkodzonej ramki z danego urządzenia
    /// (urządzenie zidentyfikowane na podstawie DBName i IdDevice).
    /// </summary>
    public class LastDevConnection  
    {
        public string DBName = "";
        public int IdDevice = 0;
        /// <summary>
        /// MinValue stands for "no frame received yet".
        /// </summary>
        public DateTime LastFrame = DateTime.MinValue;
    
        /// <summary>
        /// Every field is set here, so the initializers above only apply until the constructor body
        /// runs.
        /// </summary>
        public LastDevConnection(string dbName, int idDev, DateTime lastFrm)
        {
            DBName = dbName;
            IdDevice = idDev;
            LastFrame = lastFrm;
        }
    }
}
