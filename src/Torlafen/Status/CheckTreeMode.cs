namespace Torlafen.Status
{
    /// <summary>
    /// How StatusMapProperties follows checks in the areas tree: waiting (Idle), one node checked
    /// or unchecked by a click, or a node and its children checked at once (Mass).
    /// </summary>
    internal enum CheckTreeMode
    {
        Idle,
        Checking,
        Unchecking,
        Mass,
    }
}
