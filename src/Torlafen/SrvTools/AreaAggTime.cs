/*
 * Plain data record pairing a database name and a parameter identifier with a time.
 */
using System;
using Torlafen.DataTypes;


namespace Torlafen.SrvTools
{
    public class AreaAggTime
    {
        public string DBName    = "";// Nazwa bazy 
        public int IdParameter = 0;// Parametr MNP_RouteStateAreaTime.PMask+PGroup
        public DateTime Time;
    }
}
