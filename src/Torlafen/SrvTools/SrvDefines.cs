namespace Torlafen.SrvTools
{
    /// <summary>Numbers the server shares with the clients.</summary>
    public static class SrvDefines
    {
        /// <summary>
        /// The card file whose change log (@cacheID) a server cache follows, the same numbers the
        /// client caches register under.
        /// </summary>
        public enum ClientLogTypes
        {
            Areas = (int)DataTypes.CardFiles.Areas,
            OrgUnits = (int)DataTypes.CardFiles.OrgUnits,
            ScheduleTasks = (int)DataTypes.CardFiles.ScheduleTasks,
        }
    }
}
