namespace Torlafen.DataTypes
{
    /// <summary>
    /// State of a position sent to an outside system.
    /// </summary>
    public enum SentGeoStatus
    {
        Active = 0,
        Error = 1,
        Inactive = 2,
        Waiting = 3,
    }
}
