using System.Collections.Generic;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    /// <summary>Fuel used by a vehicle over a distance or a time.</summary>
    class FuelUsageMessage : AlertMessage
    {
        private FuelUsage mData = null;

        public FuelUsageMessage(string dbName)
            : base(dbName, AlertMessageTypes.FuelUsage)
        {
        }

        public FuelUsage Data
        {
            get { return mData; }
            set { mData = value; }
        }
    }
}
