/*
 * Carries FuelChangeData in an alert message typed FuelChange for the given database name; Data
 * stays null until a caller sets it.
 */
using System.Collections.Generic;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    /// <summary>A fuel change found by the aggregation.</summary>
    class FuelMessage : AlertMessage
    {
        private FuelChangeData mData = null;

        public FuelMessage(string dbName)
            : base(dbName, AlertMessageTypes.FuelChange)
        {
        }

        public FuelChangeData Data
        {
            get { return mData; }
            set { mData = value; }
        }
    }
}
