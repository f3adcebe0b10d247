namespace Torlafen.Reports
{
    /// <summary>
    /// Module ids the report windows address their form messages to (high word of FormMessageArgs.GetId).
    /// </summary>
    public enum EMessages : ushort
    {
        /// <summary>Module of FormClientAreasMap (the route planners send there with 7000 too).</summary>
        FormWithParam = 7000,
    }
}
