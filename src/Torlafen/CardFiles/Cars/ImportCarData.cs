/*
 * Holds the state of one row during a vehicle data import, and lets table columns be compared per
 * vehicle property. ImportCarData ties an old and a new vehicle object to a connection status, the
 * raw cell texts of a file row, that row's index and a key text. VehicleExComparer maps column IDs
 * to delegates that compare two vehicles. A caller asks UseDefaultComparer whether a column has
 * its own rule, and Compare then runs the matching delegate. The delegates either pass the two
 * property values to Kernel.NullableComparer.Compare or call CompareTo on the first value.
 */
using System;
using System.Collections.Generic;

using Torlafen.Devices;
using Torlafen.Kernel;

namespace Torlafen.CardFiles.Cars
{
    public class ImportCarData
    {
        /// <summary>
        /// The two vehicle objects kept for this import entry; both start null until a caller
        /// assigns them.
        /// </summary>
        public BaseVehicleEx vehOld, vehNew;

        public EConnectStatus ConnectStatus;
        /// <summary>
        /// Cell texts from the source file row; the field starts null, so code that reads it must
        /// first check that it was set.
        /// </summary>
        public List<String> rowDataFromFile;
        /// <summary>
        /// -1 marks an entry with no file row yet, because valid list indices start at 0.
        /// </summary>
        public int FileRowIndex = -1;
        /// <summary>
        /// Starts as an empty string rather than null, so string calls on it need no null check.
        /// </summary>
        public string FileKeyText = "";
    }

    /// <summary>
    /// Внутригрупповое сравнение в редакторе данных по машинам.
    /// </summary>
    class VehicleExComparer
    {
        /// <summary>
        /// Returns true for any column that has no entry in Comparers, which tells the caller to
        /// use its own generic ordering instead of Compare.
        /// </summary>
        public bool UseDefaultComparer(ColumnID column)
        {
            return ! Comparers.ContainsKey( column ) ;
        }

        /// <summary>
        /// Follows the usual sign rule: a negative result puts vehA first, zero means equal and a
        /// positive result puts vehB first.
        /// </summary>
        public int Compare(ColumnID column, BaseVehicleEx vehA, BaseVehicleEx vehB)
        {
            // A column without a delegate falls through to 0, so every pair counts as equal;
            // callers must check UseDefaultComparer first or those rows will not be ordered.
            if (Comparers.ContainsKey(column))
            {
                // For example, with ColumnID.FuelTank and tanks of 50 and 70, the delegate returns
                // 50.CompareTo(70), a negative number, so vehA sorts first.
                return Comparers[column](vehA, vehB);
            }

            return 0;
        }

        /// <summary>
        /// The dictionary is public and belongs to each instance, so adding or removing a key
        /// changes UseDefaultComparer and Compare together. The collection initializer calls Add
        /// for each entry, so a repeated ColumnID would throw ArgumentException when the comparer
        /// is created.
        /// </summary>
        public Dictionary<ColumnID, Func<BaseVehicleEx, BaseVehicleEx, int>> Comparers = new Dictionary<ColumnID, Func<BaseVehicleEx, BaseVehicleEx, int>>()
        {
            { ColumnID.BuyDate,             (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.BuyDate, vehB.BuyDate); }},
            { ColumnID.FirsRegistryDate,    (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.FirsRegistryDate, vehB.FirsRegistryDate); }},
            { ColumnID.SellDate,            (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.SellDate,vehB.SellDate); }},
            { ColumnID.WarrantyDate,        (vehA, vehB) => { return Kernel.NullableComparer.Compare(vehA.WarrantyDate, vehB.WarrantyDate); }},

            { ColumnID.ProductionYear,      (vehA,vehB) => { return vehA.ProdYear.CompareTo(vehB.ProdYear); }},
            { ColumnID.FuelTank,            (vehA,vehB) => { return vehA.FuelTank.CompareTo(vehB.FuelTank); }},
            { ColumnID.Combustion,          (vehA,vehB) => { return vehA.Combustion.CompareTo(vehB.Combustion); }},
            { ColumnID.MaxSpeed,            (vehA, vehB)  => { return vehA.MaxSpeed.CompareTo(vehB.MaxSpeed); }},
            { ColumnID.IdleEngSpeed,        (vehA,vehB) => { return vehA.IdleEngSpeed.CompareTo(vehB.IdleEngSpeed); }},
            { ColumnID.MaxEngSpeed,         (vehA,vehB) => { return vehA.MaxEngSpeed.CompareTo(vehB.MaxEngSpeed); }},
            { ColumnID.EngineCapacity,      (vehA, vehB)  => { return vehA.EngineCapacity.CompareTo(vehB.EngineCapacity); }},

            { ColumnID.VehicleStatus,       (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.VehicleStatus,vehB.VehicleStatus); }},
            { ColumnID.EnginePower,         (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.EnginePower,vehB.EnginePower); }},
            { ColumnID.DMC,                 (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.DMC,vehB.DMC); }},
            { ColumnID.Capacity,            (vehA, vehB)  => { return Kernel.NullableComparer.Compare(vehA.Capacity,vehB.Capacity); }},
            { ColumnID.Fuel1Capacity,       (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.Fuel1Capacity,vehB.Fuel1Capacity); }},
            { ColumnID.Fuel2Capacity,       (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.Fuel2Capacity,vehB.Fuel2Capacity); }},
            { ColumnID.WarrantyDistance,    (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.WarrantyDistance,vehB.WarrantyDistance); }},
            { ColumnID.SeatsNumber,         (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.SeatsNo,vehB.SeatsNo); }},

            { ColumnID.OwnTransport,        (vehA, vehB)  => { return Kernel.NullableComparer.Compare(vehA.OwnTransport, vehB.OwnTransport); }},
            { ColumnID.PrivilegedCar,       (vehA, vehB)  => { return Kernel.NullableComparer.Compare(vehA.PrivilegedCar, vehB.PrivilegedCar); }},
            { ColumnID.KeyCar,              (vehA, vehB)  => { return Kernel.NullableComparer.Compare(vehA.KeyCar, vehB.KeyCar); }},
            { ColumnID.ViaTOLL,             (vehA, vehB)  => { return Kernel.NullableComparer.Compare(vehA.ViaTOLL, vehB.ViaTOLL); }},
            { ColumnID.PrivateUse,          (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.PrivateUse,vehB.PrivateUse); }},
            { ColumnID.VehicleGPS,          (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.VehicleGPS,vehB.VehicleGPS); }},
            { ColumnID.GPSInstallationDate,  (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.GPSInstallationDate,vehB.GPSInstallationDate); }},
            { ColumnID.HaveTacho,           (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.HaveTacho,vehB.HaveTacho); }},
            { ColumnID.SentGeoActive,       (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.SentGeoActive,vehB.SentGeoActive); }},
            { ColumnID.FuelPrecision,       (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.FuelPrecision,vehB.FuelPrecision); }},
            { ColumnID.DateLeasingStart,    (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.DateLeasingStart, vehB.DateLeasingStart); }},

            { ColumnID.LeasingPeriod,       (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.LeasingPeriod,vehB.LeasingPeriod); }},
            { ColumnID.LeasingDistanceLimit, (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.LeasingDistanceLimit,vehB.LeasingDistanceLimit); }},
            { ColumnID.LeasingPaymentPer1km, (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.LeasingPaymentPer1km, vehB.LeasingPaymentPer1km); }},
            { ColumnID.LeasingBackPaymentPer1km, (vehA,vehB) => { return Kernel.NullableComparer.Compare(vehA.LeasingBackPaymentPer1km, vehB.LeasingBackPaymentPer1km); }},

        };

    }

}
