using System;
using MeasureUnits = BradeZaWebApi.Application.Shared.VehicleExpenses.MeasureUnits;

namespace Torlafen.Utils.CommonClasses.Expences
{
    /// <summary>
    /// An expense of a vehicle as it is written to FMVehicleExpenses (addFMVehicleExpenses):
    /// the vehicle, the time, the amount and its unit, the cost, the worker and the extra
    /// parameters as XML.
    /// </summary>
    public interface IVehicleExpense
    {
        int VehicleID { get; set; }
        DateTime Time { get; set; }
        float Value { get; set; }
        decimal? Cost { get; set; }
        int? IdWorker { get; set; }
        MeasureUnits? JM { get; set; }

        string GetExtraParamsXml();
    }
}
