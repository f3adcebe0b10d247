/*
 * Holds one driver status row as read by TachoDrDataSet and sorts rows by the cached worker name.
 */
using System;

using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.Tacho
{
    class TachoDriverItemRow : IComparable
    {
        public int IdWorker;
        public int Count;
        public DateTime? LastLoad;
        public DateTime? NextLoad;
        public TachoStatus Status;
        public int DownloadedBytesCount;

        public bool AutoDownload;
        public long RFID;

        public int CompareTo(object obj)
        {
            TachoDriverItemRow r2 = (TachoDriverItemRow)obj;

            // Both names come from the worker cache in FIRST_LAST_MID format, so rows for the same
            // worker compare as equal.
            string sname1 = AGS.GetWorkerNameFromCache(EWorkerNameFormat.FIRST_LAST_MID, IdWorker);
            string sname2 = AGS.GetWorkerNameFromCache(EWorkerNameFormat.FIRST_LAST_MID, r2.IdWorker);
            return sname1.CompareTo(sname2);
        }

    }
}
