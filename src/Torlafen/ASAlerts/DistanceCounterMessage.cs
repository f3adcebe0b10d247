/*
 * Wraps a DistanceCounter value in an alert message whose type is fixed to DistanceCounter by the
 * constructor; Data stays null until a caller assigns it.
 */
using System.Collections.Generic;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    /// <summary>A vehicle's new distance counter value.</summary>
    class DistanceCounterMessage : AlertMessage
    {
        private DistanceCounter mData = null;

        public DistanceCounterMessage(string dbName)
            : base(dbName, AlertMessageTypes.DistanceCounter)
        {
        }

        public DistanceCounter Data
        {
            get { return mData; }
            set { mData = value; }
        }
    }
}
