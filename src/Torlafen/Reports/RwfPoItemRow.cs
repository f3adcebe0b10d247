using System;
using System.Collections.Generic;
using BradeZa.VehicleEvent;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// One vehicle of the fleet use report (RWF_PO): its card data (read by RwfPoDataSet.ReadItem,
    /// names of the dictionaries filled in), what ReadData loads for the period (routes, fuel,
    /// odometer, additional devices' work, costs) and what Recalculate derives from it.
    /// </summary>
    public class RwfPoItemRow
    {
        public ERowType RowType = ERowType.Data;

        public int IdMeasureObject;
        public int IdOwner;
        public string RegistrationNr;
        public int? IdMark;
        public int? IdModel;
        public short? ProdYear;
        public string VIN;
        public int? DMC;
        public int? IdVehicleGroup;
        public int? IdVehicleType;
        public int? IdVehicleSubType;
        public int? IdFKAccount;
        public string ControlingNumber;
        public int? IdVATType;
        public DateTime? FirstRegistryDate;
        public int? IdEuroNorm;
        public int? IdEnvironmentalProtection;
        public short? IdFuel;
        public int? Fuel1Capacity;
        public int? Fuel2Capacity;
        /// <summary>Norm consumption [l/100 km].</summary>
        public double? Combustion;

        public string Branch;
        public string Unit;
        public string Mark;
        public string Model;
        public string VehicleGroup;
        public string VehicleType;
        public string VehicleSubType;
        public string FKAccount;
        public string VATType;
        public string EuroNorm;
        public string EnvironmentalProtection;
        public string FuelType;
        /// <summary>Both tanks together; null without any.</summary>
        public int? FuelCapacity;
        /// <summary>Working days of the vehicle's calendar in the period.</summary>
        public int WorkingDaysCount;

        /// <summary>Routes of the period (ReadData); empty when it had none.</summary>
        public List<IVehicleEvent> Routes = new List<IVehicleEvent>();
        public double? FuelUsage;
        public double? OdometerStart;
        public double? OdometerStop;
        public TimeSpan? AddDevWorkingHoursTime;
        /// <summary>Fuel bought in the period and its net cost (vehicle expenses).</summary>
        public double? Fuel;
        public double? FuelCosts;

        public double? Distance;
        public TimeSpan? RoutesTime;
        public TimeSpan WorkingTime;
        public int? VehicleUsedDaysCount;
        public int? VehicleRealUsedDaysCount;
        public double? DailyUsage;
        public double? FuelNormUsage;
        public double? WorkingHoursUsage;
        public double? AddDevUsage;
        public double? FuelUsageAvg100Km;
    }
}
