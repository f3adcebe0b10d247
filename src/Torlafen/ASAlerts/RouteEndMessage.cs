/*
 * Carries a RouteSummary in an alert message typed RouteEnd for the given database name; Data
 * stays null until a caller sets it.
 */
using System.Collections.Generic;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    /// <summary>The end of a planned route's execution.</summary>
    class RouteEndMessage : AlertMessage
    {
        private RouteSummary mData = null;

        public RouteEndMessage(string dbName)
            : base(dbName, AlertMessageTypes.RouteEnd)
        {
        }

        public RouteSummary Data
        {
            get { return mData; }
            set { mData = value; }
        }
    }
}
