/*
 * Settable record of a vehicle's tax settings: VAT type, optional settlement start and stop with
 * odometer readings, an account key and a private-use flag.
 */
using System;
using Torlafen.Kernel;

namespace BradeZa.Vehicle
{
    internal class TaxInformations : ITaxInformations
    {
        #region ITaxInformations Members

        public EVATType VatType { get; set; }

        public DateTime? SettlementStart { get; set; }

        public int? OdometerOnStart { get; set; }

        public DateTime? SettlementStop { get; set; }

        public int? OdometerOnStop { get; set; }

        public string AccountFK { get; set; }

        public bool PrivateUse { get; set; }

        #endregion
    }
}
