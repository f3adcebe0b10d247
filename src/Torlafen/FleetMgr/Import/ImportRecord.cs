/*
 * Defines the outcome codes an import row can end with and the record that carries one parsed row:
 * its vehicle, fuel, cost, counter and expense values, its row number and its current outcome.
 */
using System;
using Torlafen.DataTypes;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;

namespace Torlafen.FleetMgr.Import
{
    enum ImportRecordStatus
    {
        Ok,
        /// <summary>
        /// NewStatus shares value 0 with Ok, so a record set to NewStatus compares equal to Ok and
        /// is counted as accepted.
        /// </summary>
        NewStatus = Ok,
        VehicleNotFound,
        InvalidFuelCard,
        RefuelDateFail,
        RefuelValueFail,
        Skiped,
        RefuelExist,
        CounterStateExist,
        Unknown,

    };

    /// <summary>
    /// One parsed row. State starts as Unknown; the save step counts Ok and CounterStateExist as
    /// accepted and every other state as skipped.
    /// </summary>
    class ImportRecord
    {
        public int? IdMeasureObject;
        public FuelTypes FuelType;
        public DateTime? RefuelDate;
        public double? RefuelValue;
        public double? RefuelCosts;
        public int? CounterState;
        public int? ExpenseTag;
        public int? IdWorker;

        public ImportRecordStatus State = ImportRecordStatus.Unknown;
        /// <summary>
        /// Text fields start empty rather than null.
        /// </summary>
        public string FuelCard = "";
        public string VehicleRegNum = "";
        public string Invoice = "";
        /// <summary>
        /// Stays -1 until a row number is assigned.
        /// </summary>
        public int RecordNumber = -1;
        /// <summary>
        /// Defaults to Refuel unless set otherwise.
        /// </summary>
        public FMExpenseTypes ExpenseType = FMExpenseTypes.Refuel;
        public string ExpenseName = "";
        public string ExpenseDescription = "";
        public string Worker = "";
    }
}
