namespace Torlafen.DataTypes
{
    /// <summary>
    /// How fuel consumption is calculated: per distance or per engine hour.
    /// </summary>
    public enum EFuelCalc
    {
        None = 0,
        fcNotApplied = None,
        Brak = None,
        fcLitersPer100Km = 1,
        Qty_On__km = fcLitersPer100Km,
        LitrPerKm = fcLitersPer100Km,
        Distance = fcLitersPer100Km,
        l100km = fcLitersPer100Km,
        Dist = fcLitersPer100Km,
        Qty_On__mh = 2,
        LitrPerMh = Qty_On__mh,
        Time = Qty_On__mh,
        Real = 3,
    }
}
