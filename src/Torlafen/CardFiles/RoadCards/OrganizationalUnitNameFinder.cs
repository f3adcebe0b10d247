/*
 * Resolves a road-card driver's organizational unit name. It finds the matching worker in the
 * shared workers cache, by person id or else by name, and then looks up the unit that owns that
 * worker. Names it finds are memoized per person id for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using BradeZaWebApi.Application.Shared.RoadCards;

namespace Torlafen.CardFiles.RoadCards
{
    public class OrganizationalUnitNameFinder
    {
        private readonly WorkersCache workersCache;
        private readonly OrgUnitCache organizationUnitsCache;
        private readonly Dictionary<int, string> cachedOrganizationalUnitNames = new Dictionary<int, string>();

        public OrganizationalUnitNameFinder()
        {
            this.workersCache = (WorkersCache)CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Workers);
            this.organizationUnitsCache = (OrgUnitCache)CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.OrganizationUnits);
        }

        public string GetOrganizationalUnitNameForDriver(RoadCardDriverDto driverDto)
        {
            // The memo can only be hit once a person id is known.
            if (driverDto.PersonId.HasValue &&
                cachedOrganizationalUnitNames.TryGetValue(driverDto.PersonId.Value, out string cachedOrganizationalUnitName))
            {
                return cachedOrganizationalUnitName;
            }

            var matchedWorker = FindMatchingWorker(driverDto);
            if (matchedWorker == null)
            {
                // Misses are not memoized, so a missing worker or unit is looked up again on every
                // call.
                return "";
            }

            if (!driverDto.PersonId.HasValue)
            {
                // This writes the id back into the caller's DTO, so later calls for the same
                // driver take the id path and can hit the memo.
                driverDto.PersonId = matchedWorker.Index;
            }

            var organizationalUnitObj = organizationUnitsCache.TryGetItem(matchedWorker.IdOwner);
            if (organizationalUnitObj == null)
            {
                return "";
            }

            if (!cachedOrganizationalUnitNames.ContainsKey(driverDto.PersonId.Value))
            {
                cachedOrganizationalUnitNames[driverDto.PersonId.Value] = organizationalUnitObj.Name;
            }

            return organizationalUnitObj.Name;
        }

        private WorkerCacheObj FindMatchingWorker(RoadCardDriverDto driverDto)
        {
            if (!driverDto.PersonId.HasValue)
            {
                // Takes the first worker whose first and last names both match exactly.
                return workersCache.Items.FirstOrDefault(x => x.Name == driverDto.FirstName && x.LastName == driverDto.LastName);
            }

            return workersCache.TryGetItem(driverDto.PersonId.Value);
        }
    }
}
