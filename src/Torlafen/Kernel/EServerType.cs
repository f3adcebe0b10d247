namespace Torlafen.Kernel
{
    /// <summary>
    /// Where TorlafenServers takes the time from.
    /// </summary>
    public enum EServerType
    {
        TorlafenServer = 0,
    }
}
