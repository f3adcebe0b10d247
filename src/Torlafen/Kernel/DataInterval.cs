namespace Torlafen.Kernel
{
    /// <summary>
    /// Spacing the measurements of a parameter report are thinned to (AspPoParamsObj); None keeps
    /// every measurement.
    /// </summary>
    public enum DataInterval
    {
        None = 0,
        FiveMinutes = 5,
        TenMinutes = 10,
        FifteenMinutes = 15,
    }
}
