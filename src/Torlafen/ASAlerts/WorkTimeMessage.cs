/*
 * Carries a WorkTime value in an alert message typed WorkTime for the given database name; Data
 * stays null until a caller assigns it.
 */
using System.Collections.Generic;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    /// <summary>A vehicle's new engine hours counter value.</summary>
    class WorkTimeMessage : AlertMessage
    {
        private WorkTime mData = null;

        public WorkTimeMessage(string dbName)
            : base(dbName, AlertMessageTypes.WorkTime)
        {
        }

        public WorkTime Data
        {
            get { return mData; }
            set { mData = value; }
        }
    }
}
