using System;
using MeasureUnits = BradeZaWebApi.Application.Shared.VehicleExpenses.MeasureUnits;

namespace Torlafen.Utils.CommonClasses.Expences
{
    /// <summary>
    /// A refuel: an FMVehicleExpenses row of the fuel type with its FuelExpenceParams.
    /// </summary>
    public interface IFuelExpence
    {
        int ID { get; set; }
        int VehicleID { get; set; }
        /// <summary>UTC time of the refuel.</summary>
        DateTime Time { get; set; }
        float Value { get; set; }
        decimal? Cost { get; set; }
        int? IdWorker { get; set; }
        MeasureUnits? JM { get; set; }
        FuelExpenceParams ExtraParams { get; }

        /// <summary>Reads ExtraParams from the info XML.</summary>
        void SetExtraParams(string xml);
        /// <summary>ExtraParams as the info XML.</summary>
        string GetExtraParamsXml();
    }
}
