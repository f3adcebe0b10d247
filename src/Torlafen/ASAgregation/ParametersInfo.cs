/*
 * Collects the parameter ids found for one measure object. Each single id starts as null and stays
 * null when no such parameter is set. Several speed ids can be held in Speeds, and IsCAN starts
 * false.
 */
namespace Torlafen.ASAgregation
{
    using System.Collections.Generic;

    class ParametersInfo
    {
        public int? FuelID;
        public int? MoveID;
        public int? VoltageID;
        public List<int> Speeds;
        public int? LocationID;
        public int? IgnitionID;
        public int? DistanceID;
        public int? FuelUsageID;
        public int? TemperatureID;

        public bool IsCAN = false;

        public ParametersInfo() {
            FuelID = null;
            MoveID = null;
            VoltageID = null;
            // Speeds starts as an empty list rather than null, so callers can add to it directly.
            Speeds = new List<int>();
            LocationID = null;
            IgnitionID = null;
            DistanceID = null;
            FuelUsageID = null;
            TemperatureID = null;
        }
    }
}
