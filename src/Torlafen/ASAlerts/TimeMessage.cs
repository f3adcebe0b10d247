namespace Torlafen.ASAlerts
{
    /// <summary>The alert block's periodic tick, sent to every database's alert object.</summary>
    class TimeMessage : AlertMessage
    {
        public TimeMessage(string dbName)
            : base(dbName, AlertMessageTypes.Time)
        {
        }
    }
}
