namespace Torlafen.Reports
{
    /// <summary>
    /// What the next click in ROK_POO's areas tree does (RokPooParams): nothing pending, a tick
    /// already done, an untick to pass on to the area, or the ticks of a double-clicked group.
    /// </summary>
    public enum CheckTreeMode
    {
        None,
        NoMethod,
        Uncheck,
        MultiCheck
    }
}
