namespace Torlafen.Status
{
    /// <summary>
    /// Vehicle icon sets of SGP.IconsLists: None has no list of its own.
    /// </summary>
    public enum EIconStates
    {
        None = 0,
        NotActive,
        Active,
        Alarm,
        Warning,
        Working,
    }
}
