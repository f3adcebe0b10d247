using System;
using System.IO;

namespace Torlafen.Tacho
{
    /// <summary>
    /// One DDD file downloaded from a vehicle (a TachoVehicleFiles row); DirectoryPath is set only
    /// when the file is to be saved.
    /// </summary>
    class TachoVehicleFileRow : IComparable
    {
        public int Id;
        public int IdMo;
        public string MoName;
        public string FileName;
        public DateTime LoadDate;
        public DateTime? DateFrom;
        public DateTime? DateTo;

        public string DirectoryPath { get; set; }

        public string GetPathAndFileName()
        {
            if (string.IsNullOrEmpty(DirectoryPath))
                return "";

            string fileName = FileName.Trim();
            fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars()));
            return DirectoryPath + "\\" + fileName;
        }

        public int CompareTo(object obj)
        {
            TachoVehicleFileRow r2 = (TachoVehicleFileRow)obj;
            return string.Compare(MoName, r2.MoName);
        }
    }
}
