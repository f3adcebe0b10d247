namespace Torlafen.DataTypes
{
    /// <summary>
    /// Kind of region a region-change alarm watches (alarm parameter region_type, stored as a
    /// number). The second names are other spellings of the same kinds (the map lookup's Rc names,
    /// the alarm description's names).
    /// </summary>
    public enum ERegionType
    {
        City = 0,
        RcCity = City,
        Commune = 1,
        Community = Commune,
        Country = 2,
        RcCountry = Country,
        District = 3,
        RcDistrict = District,
        Area = District,
        Voivodeship = 4,
        County = Voivodeship,
        RcCounty = Voivodeship,
    }
}
