using System;

namespace Torlafen.Reports
{
    /// <summary>A stay of a vehicle in an area (ROK_POO), its times in UTC clipped to the report period.</summary>
    public class AreaVisit
    {
        public int IdVehicle;
        public int IdArea;
        public string AreaName = "";
        public DateTime EntryDate;
        public DateTime DepartureDate;
    }
}
