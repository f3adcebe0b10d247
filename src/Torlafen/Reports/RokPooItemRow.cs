using System;
using System.Collections.Generic;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// A row of the visits of areas by day report (ROK_POO): a vehicle (Car) or worker (Worker)
    /// heading, or the visits of one area on one day (AreaData): first entry, last departure, the
    /// time between them, the time in the area and the part of it standing.
    /// </summary>
    public class RokPooItemRow
    {
        public ERowType RowType = ERowType.AreaData;
        public int IdMeasureObject;
        public string CarName = "";
        public string WorkerName = "";
        public string AreaName = "";
        /// <summary>The local day of the visits, as UTC.</summary>
        public DateTime Date;
        public DayOfWeek DayOfWeek;
        public string DayOfWeekName = "";
        public DateTime FirstEntryDate;
        public DateTime LastDepartureDate;
        public TimeSpan? DiffTime;
        public TimeSpan? VisitTime;
        public TimeSpan? StopTime;
        /// <summary>The vehicles of the visits (a worker's report may name several).</summary>
        public HashSet<int> Vehicles = new HashSet<int>();

        public string RowName
        {
            get
            {
                if (RowType == ERowType.Car)
                    return CarName;
                if (RowType == ERowType.Worker)
                    return WorkerName;
                return AreaName;
            }
        }
    }
}
