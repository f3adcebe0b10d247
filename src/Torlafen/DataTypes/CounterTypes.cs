namespace Torlafen.DataTypes
{
    /// <summary>
    /// Counter kinds of a vehicle, as FMSyncCounter.idCounterType stores them (FEditSync lists
    /// them from 1: kilometres, then motor hours; motor hours are kept in milliseconds).
    /// </summary>
    public enum CounterTypes
    {
        Odometer = 1,
        Km = Odometer,
        distance = Odometer,
        Odometr = Odometer,
        MotoHours = 2,
        MILLIS = MotoHours,
        Mh = MotoHours,
        motohours = MotoHours,
        MoHours = MotoHours,
    }
}
