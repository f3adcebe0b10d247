using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Utils.CommonClasses.Solrinia.Models;

namespace Torlafen.Utils.CommonClasses.Solrinia
{
    /// <summary>
    /// Finds the vehicle of a Solrinia fuel transaction among the given vehicles: by fuel card
    /// number, else by registration number (both compared without case and outer spaces).
    /// </summary>
    public class DefaultSolriniaVehicleFinder
    {
        private readonly List<IVehicleDto> mVehicles;

        public DefaultSolriniaVehicleFinder(IEnumerable<IVehicleDto> vehicles)
        {
            mVehicles = vehicles.ToList();
        }

        /// <summary>The vehicle, or null when none matches.</summary>
        public IVehicleDto Find(string fuelCardNr, string registrationNr)
        {
            return mVehicles.FirstOrDefault(v => Same(v.FuelCardNr, fuelCardNr))
                ?? mVehicles.FirstOrDefault(v => Same(v.RegistrationNr, registrationNr));
        }

        private static bool Same(string a, string b)
        {
            return !String.IsNullOrWhiteSpace(a) && !String.IsNullOrWhiteSpace(b)
                && String.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
