/*
 * Internal names for the columns of the vehicle card list. No member sets a value, so they count
 * from 0 in declaration order: UniqueName is 0, GlobalID 1, Mark 2.
 */
namespace Torlafen.CardFiles.Cars
{
    /// <summary>
    /// Adding a member anywhere except after RegistrationCountry shifts the number of every member
    /// that follows, so code that stores these as integers would then point at different columns.
    /// </summary>
    internal enum ColumnID
    {
        UniqueName, GlobalID, Mark, Model, Owner, ProductionYear, RegistrationCard,
        RegistrationNumber, Fuel, FuelTank, FuelCalc, Combustion, Vin, EngineNumber, FuelCard,
        WarrantyCard, MaxSpeed, IdleEngSpeed, MaxEngSpeed, EngineCapacity, InsuranceNumber, VehicleStatus,
        VehicleStatusDesc, SideNumber, CarOwner, VehicleGroup, VehicleType, VehicleSubType, VehicleSubSubType,
        CarBody, FirsRegistryDate, EnginePower, DMC, Capacity, DriveType, Fuel1Capacity, Fuel1Name,
        Fuel2Capacity, Fuel2Name, BuyDate, SellDate, CruNumber, WarrantyDate, WarrantyDistance, SeatsNumber,
        SatNumber, ControlingNumber, MPK, OwnTransport, PrivilegedCar, KeyCar, ViaTOLL, VatType, EuroNorm,
        PrivateUse, RentFrom, RentTo, VehicleGPS, GPSInstallationDate, FuelLevelMeasureType, FuelUsageMeasureType,
        DistanceMeasureType, UdtNumber, RoadCardType, BusinessCardNumber, FuelPrecision,
        HaveTacho, CarAdmin, Operators, SentGeoActive, CarArea,
        DateLeasingStart, LeasingPeriod, LeasingDistanceLimit, LeasingPaymentPer1km, LeasingBackPaymentPer1km,
        RegisterEToll, SendToEToll, RegisterSentGeo, EnvironmentalProtection, FkAccount, VatStart, VatOdometerStart, VatStop, VatOdometerStop, OwnTransportNumber,
        DevicePin, BusinessNumber, AdditionalDevices/*увълнителни устройства*/, Equipment/*оборудване*/, SerialNumber, Info/*Информация*/,
        /// <summary>
        /// Last member, so it holds the highest value.
        /// </summary>
        RegistrationCountry        
    };
}
