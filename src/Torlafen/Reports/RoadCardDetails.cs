using System;

namespace Torlafen.Reports
{
    /// <summary>
    /// One locked road card of a vehicle as RMPK_PO reads it: one row per cost centre, cost centre
    /// type and driver of its tasks, with the card's fuel (refuelled, cost and used).
    /// </summary>
    public class RoadCardDetails
    {
        public int idMeasureObject;
        public string RoadCardType = "";
        public string Number;
        public DateTime? DateFrom;
        public DateTime? DateTo;
        public string CostCentreCode;
        public string CostCentreType;
        /// <summary>Distance of the tasks, for cards metered in kilometres.</summary>
        public double? TotalDistancePerCostCentreCode;
        /// <summary>Engine hours of the tasks, for cards metered in engine hours.</summary>
        public double? TotalMTHPerCostCenteCode;
        public TimeSpan? WorkTimePerCostCentreCode;
        public TimeSpan? DriveTimePerCostCentreCode;
        public TimeSpan? WorkTimeUDPerCostCentreCode;
        public double? FuelAmount;
        public decimal? FuelCost;
        public double? FuelUsed;
        public string DriverPerCostCentreCode;
    }
}
