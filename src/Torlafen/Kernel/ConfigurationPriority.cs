namespace Torlafen.Kernel
{
    /// <summary>
    /// Where a configuration value comes from; of the values present the highest priority wins.
    /// Values from the server override the local file, and those set for this client override the
    /// global ones.
    /// </summary>
    public enum ConfigurationPriority
    {
        Default = 0,
        Local = 1,
        GlobalFromServer = 2,
        ClientFromServer = 3,
    }
}
