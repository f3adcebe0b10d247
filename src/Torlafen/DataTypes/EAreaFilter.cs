namespace Torlafen.DataTypes
{
    /// <summary>
    /// Area filter of the refuel alarm (stored as a number in its XML parameters).
    /// </summary>
    public enum EAreaFilter
    {
        Off = 0,
        AreaFilterOff = Off,
        OnlyInArea = 1,
        Enter = OnlyInArea,
        OutOfArea = 2,
        Leave = OutOfArea
    }
}
