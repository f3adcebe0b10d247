namespace Torlafen.DataTypes
{
    /// <summary>
    /// Driver filter of the refuel alarm (stored as a number in its XML parameters).
    /// </summary>
    public enum EDriverFilter
    {
        Off = 0,
        DriverFilterOff = Off,
        DriverLogged = 1,
        NoDriverLogged = 2,
        NoDriver = NoDriverLogged,
        ExclusiveDriver = 3
    }
}
