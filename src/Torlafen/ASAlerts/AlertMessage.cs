namespace Torlafen.ASAlerts
{
    /// <summary>
    /// A message queued to the alert block: what happened (Type) in which client database
    /// (DBName). The subclass of each Type carries its data.
    /// </summary>
    abstract class AlertMessage
    {
        private string mDBName;
        private AlertMessageTypes mType;

        protected AlertMessage(string dbName, AlertMessageTypes type)
        {
            mDBName = dbName;
            mType = type;
        }

        public string DBName
        {
            get { return mDBName; }
        }

        public AlertMessageTypes Type
        {
            get { return mType; }
        }
    }
}
