using System;

namespace Torlafen.Tacho
{
    /// <summary>
    /// A vehicle's download state as re-read from TachoVehicleStatus by the refresh timer.
    /// </summary>
    class StatusValue
    {
        public TachoStatus Status;
        public int downloadedBytes;
        public DateTime? NextLoadDate;

        public override string ToString()
        {
            return TachoGlobal.TachoStatusString(Status, downloadedBytes);
        }
    }
}
