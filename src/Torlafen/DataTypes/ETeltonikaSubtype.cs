namespace Torlafen.DataTypes
{
    /// <summary>
    /// Teltonika device models.
    /// </summary>
    public enum ETeltonikaSubtype
    {
        FMB003 = 0,
        FMC650 = 1,
        FMM130 = 2,
    }
}
