/*
 * Holds one downloaded driver file row as read by TachoDrDataSet, builds its local path from
 * DirectoryPath, and sorts rows by the cached worker name.
 */
using System;
using System.IO;

using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.Tacho
{
    class TachoDriverFileRow : IComparable
    {
        public int Id;
        public int IdWorker;
        public string FileName;
        public DateTime LoadDate;
        public DateTime? DateFrom;
        public DateTime? DateTo;

        public string DirectoryPath { get; set; } //ścieżka do folderu na lokalnej maszynie gdzie ściągnięty został plik

        public string GetPathAndFileName()
        {
            // Without a directory no path can be built, so an empty string is returned.
            if (string.IsNullOrEmpty(DirectoryPath))
                return "";

            string fileName = FileName.Trim();
            // Characters invalid in file names are removed by splitting on them and joining the
            // pieces; for example "a:b.ddd" becomes "ab.ddd".
            fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars()));
            return DirectoryPath + "\\" + fileName;
        }

        public int CompareTo(object obj)
        {
            TachoDriverFileRow r2 = (TachoDriverFileRow)obj;

            // Rows are ordered by worker name in FIRST_LAST_MID format from the worker cache, not
            // by file or date; comparing with any other type fails the cast.
            string sname1 = AGS.GetWorkerNameFromCache(EWorkerNameFormat.FIRST_LAST_MID, IdWorker);
            string sname2 = AGS.GetWorkerNameFromCache(EWorkerNameFormat.FIRST_LAST_MID, r2.IdWorker);
            return sname1.CompareTo(sname2);
        }

    }
}
