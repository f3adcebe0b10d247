using System;
using System.Collections.Generic;

namespace Torlafen.Reports
{
    /// <summary>
    /// A vehicle of the RMPK_PO report: its card data (ids as read from MOVehicles, names as the
    /// dictionaries give them) and its road cards.
    /// </summary>
    public class RmpkPoItemRow
    {
        public int IdMeasureObject;
        public int IdOwner;
        public string RegistrationNr, VIN, SATNumber, ControlingNumber;
        public int? IdMark, IdModel, IdVehicleGroup, IdVehicleType, IdVehicleSubType, IdVehicleSubSubType;
        public int? IdCarBody, IdDriveType, IdEuroNorm, IdFKAccount, IdDistanceMeasureType, IdFuelMeasureType;
        public int? IdVatType, IdEnvironmentalProtection;
        public short? IdFuel;
        public short? ProdYear;
        public int? EnginePower, EngineCapacity, DMC, Capacity, SeatsNumber;
        public DateTime? FirstRegistryDate, BuyDate;
        public double? FuelNormUsage;
        public bool? PersonalUse, PersonalTransport, KeyIgnition, EToll;
        public string Branch, Unit, Owner, Mark, Model, VehicleGroup, VehicleType, VehicleSubType, VehicleSubSubType;
        public string CarBody, DriveType, FuelType, EuroNorm, FKAccount, DistanceMeasureType, FuelMeasureType;
        public string VatType, EnvironmentalProtection;
        public List<RoadCardDetails> RoadCardDetails = new List<RoadCardDetails>();
    }
}
