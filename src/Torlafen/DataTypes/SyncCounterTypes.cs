namespace Torlafen.DataTypes
{
    /// <summary>
    /// Where a counter synchronisation comes from.
    /// </summary>
    public enum SyncCounterTypes
    {
        User = 0,
        scCommon = 1,
        scFromCard = 2,
        scManual = 3,
    }
}
