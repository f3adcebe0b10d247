using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Torlafen.Reports
{
    /// <summary>
    /// The visits of areas of one vehicle, or of one worker in the vehicles he drove (ROK_POO), with
    /// the routes (work events) of the period: a visit's standing time is its time in the area not
    /// covered by a route. The visits are grouped by local day and area once, when first asked for.
    /// </summary>
    internal class RokPooItem
    {
        private readonly List<AreaVisit> mVisits = new List<AreaVisit>();
        private readonly List<TimePeriod> mRoutes = new List<TimePeriod>();
        private readonly TimePeriod mPeriod;
        private List<RokPooItemRow> mDays;

        public int IdMeasureObject { get; private set; }
        public int? IdWorker { get; private set; }
        public string VehicleName { get; private set; }
        public string WorkerName { get; private set; }

        /// <summary>A worker's item, its routes and visits added later.</summary>
        public RokPooItem(int idMo, int idWorker, string workerName, TimePeriod period)
        {
            IdMeasureObject = idMo;
            IdWorker = idWorker;
            WorkerName = workerName;
            VehicleName = "";
            mPeriod = period;
        }

        /// <summary>A vehicle's item with its first visit.</summary>
        public RokPooItem(int idMo, string vehicleName, TimePeriod period, AreaVisit visit)
        {
            IdMeasureObject = idMo;
            VehicleName = vehicleName;
            WorkerName = "";
            mPeriod = period;
            AddAreaVisit(visit);
        }

        public void AddAreaVisit(AreaVisit visit)
        {
            if (visit.IdVehicle == 0)
                visit.IdVehicle = IdMeasureObject;
            mVisits.Add(visit);
            mDays = null;
        }

        /// <summary>A route of the vehicle (idVehicle -1: the item's own vehicle).</summary>
        public void AddRoute(DateTime start, DateTime stop, int idVehicle)
        {
            mRoutes.Add(new TimePeriod(start, stop, idVehicle < 0 ? IdMeasureObject : idVehicle));
        }

        /// <summary>
        /// A visit is the worker's when one of his routes in the visit's vehicle reaches it: he
        /// drove the vehicle into or out of the area.
        /// </summary>
        public void AddAreaWhenBelong(AreaVisit visit)
        {
            if (mRoutes.Any(r => r.IdVehicle == visit.IdVehicle && r.Start <= visit.DepartureDate && r.Stop >= visit.EntryDate))
                AddAreaVisit(visit);
        }

        /// <summary>The routes, all added, in time order and cut to the period (a vehicle's last one may run past it).</summary>
        public void CheckLastRoute()
        {
            List<TimePeriod> routes = mRoutes.OrderBy(r => r.Start)
                .Select(r => new TimePeriod(r.Start < mPeriod.Start ? mPeriod.Start : r.Start, r.Stop > mPeriod.Stop ? mPeriod.Stop : r.Stop, r.IdVehicle))
                .Where(r => r.Stop > r.Start).ToList();
            mRoutes.Clear();
            mRoutes.AddRange(routes);
        }

        /// <summary>The same for a worker's routes, gathered from every vehicle he drove.</summary>
        public void SetStops()
        {
            CheckLastRoute();
        }

        /// <summary>
        /// One row a local day and area: the first entry, the last departure, the time between,
        /// the summed time in the area and the part of it no route of the vehicle covers.
        /// </summary>
        public List<RokPooItemRow> GroupVisitsByDays()
        {
            if (mDays != null)
                return mDays;
            mDays = new List<RokPooItemRow>();
            foreach (var group in mVisits.GroupBy(v => new { Day = v.EntryDate.ToLocalTime().Date, v.IdArea }))
            {
                TimeSpan visitTime = TimeSpan.Zero;
                TimeSpan drivenTime = TimeSpan.Zero;
                foreach (AreaVisit v in group)
                {
                    visitTime += v.DepartureDate - v.EntryDate;
                    foreach (TimePeriod r in mRoutes.Where(r => r.IdVehicle == v.IdVehicle && r.Start < v.DepartureDate && r.Stop > v.EntryDate))
                        drivenTime += (r.Stop < v.DepartureDate ? r.Stop : v.DepartureDate) - (r.Start > v.EntryDate ? r.Start : v.EntryDate);
                }
                DateTime first = group.Min(v => v.EntryDate);
                DateTime last = group.Max(v => v.DepartureDate);
                mDays.Add(new RokPooItemRow
                {
                    RowType = Kernel.ERowType.AreaData,
                    IdMeasureObject = group.First().IdVehicle,
                    AreaName = group.First().AreaName,
                    Date = group.Key.Day.ToUniversalTime(),
                    DayOfWeek = group.Key.Day.DayOfWeek,
                    DayOfWeekName = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(group.Key.Day.DayOfWeek),
                    FirstEntryDate = first,
                    LastDepartureDate = last,
                    DiffTime = last - first,
                    VisitTime = visitTime,
                    StopTime = visitTime - drivenTime,
                    Vehicles = new HashSet<int>(group.Select(v => v.IdVehicle))
                });
            }
            return mDays;
        }

        /// <summary>Drops the visits once grouped; the grouped rows stay.</summary>
        public void AreaVisitsClear()
        {
            GroupVisitsByDays();
            mVisits.Clear();
        }
    }
}
