/*
 * Column kinds a saved import profile position can hold; the save step tags each mapped column
 * with one of them.
 */
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.FleetMgr
{
    public enum ImportFilterPosTypes
    {
        Unknown,
        FuelCard,
        VehicleRegNr,
        RefuelDate,
        RefuelTime,
        RefuelValue,
        RefuelCosts,
        CounterState,
        RecordFilter,
        InvoiceFilter,
        RefuelWorker,
        RefuelDescription
    }
}
