using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Index of a kernel cache. The cache manager looks caches up by the integer value of the card
    /// file (SpecCacheMngr.GetCache(CardFiles)), so each id is its card file's number.
    /// </summary>
    public enum CacheID
    {
        eAppointment = DataTypes.CardFiles.Appointments,
        eBrand = DataTypes.CardFiles.TradeMark,
        eCountry = DataTypes.CardFiles.Countries,
        eEmployee = DataTypes.CardFiles.Workers,
        eOrgUnit = DataTypes.CardFiles.OrgUnits,
        eUser = DataTypes.CardFiles.Users,
        eVehicleModel = DataTypes.CardFiles.VehicleModels,
        eVehicleType = DataTypes.CardFiles.VehicleTypes,
    }
}
