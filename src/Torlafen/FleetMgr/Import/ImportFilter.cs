/*
 * Holds an import settings object, eleven integer fields that each start at -1, and a list of
 * filter items, with no logic of its own.
 */
using System.Collections.Generic;


namespace Torlafen.FleetMgr.Import
{
    internal class ImportFilter
    {
        public ImportFilterSettings CurrentSettings;
        public int FuelCard = -1;
        public int VehicleRegNum = -1;
        public int RefuelDateTime = -1;
        public int RefuelTime = -1;
        public int RefuelValue = -1;
        public int RefuelCosts = -1;
        public int CounterState = -1;
        public int Filter = -1;
        public int Invoice = -1;
        public int Worker = -1;
        public int ExpenseDescription = -1;

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<FilterItem> FilterValues = new List<FilterItem>();
    }
}
