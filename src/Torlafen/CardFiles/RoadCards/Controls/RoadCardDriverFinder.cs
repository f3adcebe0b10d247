/*
 * Builds the list of driver choices for a road card, sorted by full name. The first GetDrivers
 * call fetches the worker, organisational-unit and measure-object caches, and every later lookup
 * uses them. When the trimmed FilterText is shorter than three characters, the list holds the
 * workers of the unit that owns the card's vehicle plus the drivers already named on the card.
 * Otherwise it holds the workers from the whole cache whose names contain the filter, plus the
 * matching card drivers. In both cases, card drivers whose lowercased full name is already in the
 * list are dropped.
 */
using FentaTo;
using Torlafen.CardFiles.RoadCards.Controls;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using BradeZaWebApi.Application.Shared.RoadCards;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace Torlafen.CardFiles.RoadCards.Controls
{
    public class RoadCardDriverFinder : IRoadCardDriverFinder
    {
        /// <summary>
        /// Filters of 0–2 characters choose the unit-based list; 3 or more choose the name search
        /// over all workers.
        /// </summary>
        private const int MinFilterLenght = 3;
        private string filterText = "";
        private bool isInitialized = false;

        private WorkersCache workersCache;
        private OrgUnitCache organizationUnitsCache;
        private MeasureObjectsCache measureObjectsCache;

        public RoadCardDetailsDto RoadCardDetails { get; set; }

        /// <summary>
        /// The setter trims the value and turns null into "", so "  abc " is stored as "abc"
        /// (length 3, the search path).
        /// </summary>
        public string FilterText
        {
            get { return filterText; }
            set
            {
                var newText = (value ?? "").Trim();
                if (filterText == newText)
                    return;

                filterText = newText;
            }
        }

        /// <summary>
        /// The private helpers below read the three cache fields, so they only work after this
        /// method has set them on its first call. The result is lazy, so FilterText and
        /// RoadCardDetails are read when the caller enumerates it, not when the call is made.
        /// </summary>
        public IEnumerable<IDriverInfo> GetDrivers(RoadCardDriverDto selectedDrivers = null)
        {
            if (!isInitialized)
            {
                workersCache = (WorkersCache)AGS.CacheMgr.GetCache(DataTypes.CardFiles.Worker);
                organizationUnitsCache = (OrgUnitCache)AGS.CacheMgr.GetCache(DataTypes.CardFiles.OrgUnit);
                measureObjectsCache = (MeasureObjectsCache)AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject);
                isInitialized = true;
            }

            var drivers = FilterText.Length < MinFilterLenght ? GetDriversFromRoadCardAndOrganizationUnit(selectedDrivers) : GetMatchDriversFromRoadCardAndCache(selectedDrivers);
            return drivers.OrderBy(x => x.Driver.FullName);
        }

        private IEnumerable<IDriverInfo> GetDriversFromRoadCardAndOrganizationUnit(RoadCardDriverDto selectedDriver)
        {
            return Combine(GetDriverInfosFromOrganizationUnit(), GetDriversFromRoadCard(selectedDriver));
        }

        /// <summary>
        /// Card drivers are kept only if their FullName contains the filter. Cache workers are
        /// matched on name and last name joined by a space.
        /// </summary>
        private IEnumerable<IDriverInfo> GetMatchDriversFromRoadCardAndCache(RoadCardDriverDto selectedDriver)
        {
            var roadCardDrivers = GetDriversFromRoadCard(selectedDriver).Where(x => ContainsFilterText(x.FullName));
            return Combine(GetCatchMatchDrivers(), roadCardDrivers);
        }

        /// <summary>
        /// Every cache driver is yielded, even one whose name repeats an earlier one. A card driver
        /// is yielded only if its lowercased full name has not been seen. For example, a card
        /// driver "A B" is skipped when the cache already gave "a b".
        /// </summary>
        private IEnumerable<IDriverInfo> Combine(IEnumerable<DriverInfo> driversFromCache, IEnumerable<RoadCardDriverDto> driversFromRoadCardDetails)
        {
            var names = new HashSet<string>();
            foreach (var driver in driversFromCache)
            {
                var fullName = driver.Driver.FullName.ToLower();
                names.Add(fullName);
                yield return driver;
            }
            foreach (var driver in driversFromRoadCardDetails)
            {
                var fullName = driver.FullName.ToLower();
                if (!names.Add(fullName))
                    continue;

                yield return CreateDriverInfo(driver);
            }
        }

        /// <summary>
        /// Returns an empty list when the card, its vehicle, the vehicle's measure object or that
        /// object's owning unit cannot be found. Archived workers are left out.
        /// </summary>
        private IEnumerable<DriverInfo> GetDriverInfosFromOrganizationUnit()
        {
            var unit = GetOrganizationUnit();
            if (unit == null)
                return Enumerable.Empty<DriverInfo>();

            return workersCache.Items.Where(x => !x.IsArchived && x.IdOwner == unit.Index).Select(x => CreateDriverInfo(x, unit));
        }

        private OrgUnitObj GetOrganizationUnit()
        {
            if (RoadCardDetails == null || RoadCardDetails.Vehicle == null)
                return null;

            var measureObject = measureObjectsCache.TryGetItem(RoadCardDetails.Vehicle.IdMeasureObject);
            if (measureObject == null)
                return null;

            return organizationUnitsCache.TryGetItem(measureObject.IdOwner);
        }

        /// <summary>
        /// Collects the drivers from the driver list, the refuels and the work schedule, in that
        /// order. The selected driver is added last, so it appears even if the card does not name
        /// it. Null entries from refuels and the schedule are dropped.
        /// </summary>
        private IEnumerable<RoadCardDriverDto> GetDriversFromRoadCard(RoadCardDriverDto selectedDriver)
        {
            if (RoadCardDetails == null)
                return Enumerable.Empty<RoadCardDriverDto>();

            var driversFromDrivers = RoadCardDetails.Drivers;
            var driversFromRefueling = RoadCardDetails.Refuels != null ? RoadCardDetails.Refuels.Select(x => x.Driver).Where(x => x != null) : Enumerable.Empty<RoadCardDriverDto>();
            var driversFromWorkSchedule = RoadCardDetails.WorkSchedule != null ? RoadCardDetails.WorkSchedule.Select(x => x.Driver).Where(x => x != null) : Enumerable.Empty<RoadCardDriverDto>();
            var additionSelectedDriver = selectedDriver != null ? new[] { selectedDriver } : Enumerable.Empty<RoadCardDriverDto>();

            var result = driversFromDrivers.Concat(driversFromRefueling).Concat(driversFromWorkSchedule).Concat(additionSelectedDriver).Distinct();

            return result;
        }

        /// <summary>
        /// The Trim covers workers with an empty first or last name, so the joined text has no
        /// stray space around it.
        /// </summary>
        private IEnumerable<DriverInfo> GetCatchMatchDrivers()
        {
            return workersCache.Items.Where(x => !x.IsArchived && ContainsFilterText((x.Name + " " + x.LastName).Trim())).Select(x => new DriverInfo
            {
                Worker = x,
                Driver = new RoadCardDriverDto
                {
                    FirstName = x.Name,
                    LastName = x.LastName,
                    PersonId = x.Index
                },
                OrganizationUnit = organizationUnitsCache.GetItem(x.IdOwner)
            });
        }

        private DriverInfo CreateDriverInfo(WorkerCacheObj worker, OrgUnitObj unit)
        {
            return new DriverInfo
            {
                Driver = new RoadCardDriverDto
                {
                    FirstName = worker.Name,
                    LastName = worker.LastName,
                    PersonId = worker.Index
                },
                OrganizationUnit = unit,
                Worker = worker
            };
        }

        /// <summary>
        /// The unit is set only when a cache worker is found for this driver; otherwise both Worker
        /// and OrganizationUnit stay null.
        /// </summary>
        private DriverInfo CreateDriverInfo(RoadCardDriverDto driver)
        {
            var driverInfo = new DriverInfo
            {
                Driver = driver,
                Worker = TryFindWorkerCacheObj(driver),
            };
            if (driverInfo.Worker != null)
                driverInfo.OrganizationUnit = organizationUnitsCache.GetItem(driverInfo.Worker.IdOwner);

            return driverInfo;
        }

        /// <summary>
        /// A driver with no name never matches. A PersonId match wins. If none is found, the first
        /// worker whose first and last names match, ignoring case, is used, whether or not that
        /// worker is archived.
        /// </summary>
        private WorkerCacheObj TryFindWorkerCacheObj(RoadCardDriverDto driver)
        {
            if (driver == null || string.IsNullOrEmpty(driver.FullName))
                return null;

            if (driver.PersonId.HasValue)
            {
                var worker2 = workersCache.Items.FirstOrDefault(x => x.Index == driver.PersonId);
                if (worker2 != null)
                    return worker2;
            }

            return workersCache.Items.FirstOrDefault(x => string.Equals(x.Name, driver.FirstName, StringComparison.OrdinalIgnoreCase) && string.Equals(x.LastName, driver.LastName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The match is a case-insensitive substring test, so the filter "now" matches the name
        /// "Nowak".
        /// </summary>
        private bool ContainsFilterText(string text)
        {
            return text.IndexOf(FilterText, 0, StringComparison.OrdinalIgnoreCase) > -1;
        }

        private class DriverInfo : IDriverInfo
        {
            public RoadCardDriverDto Driver { get; set; }
            public WorkerCacheObj Worker { get; set; }
            public OrgUnitObj OrganizationUnit { get; set; }
        }
    }
}
