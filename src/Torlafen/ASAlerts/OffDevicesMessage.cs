using System.Collections.Generic;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    /// <summary>The last connections of devices of one database that went silent.</summary>
    class OffDevicesMessage : AlertMessage
    {
        private List<LastDevConnection> mData = null;

        public OffDevicesMessage(string dbName)
            : base(dbName, AlertMessageTypes.OffDevices)
        {
        }

        public List<LastDevConnection> Data
        {
            get { return mData; }
            set { mData = value; }
        }
    }
}
