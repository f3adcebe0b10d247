using System;

namespace Torlafen.SrvTools
{
    /// <summary>
    /// Identification with a database ID and an unique ID in that database
    /// </summary>
    public class ByDBID
    {
        private int DatabaseID;
        private int IDinDB;

        public ByDBID(int databaseID, int idInDB)
        {
            DatabaseID = databaseID;
            IDinDB = idInDB;
        }

        public override bool Equals(object obj)
        {
            // Objects of another type and a null argument are not equal.
            ByDBID b = obj as ByDBID;
            if (b != null && b.DatabaseID == DatabaseID && b.IDinDB == IDinDB)
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            // XOR makes swapped pairs collide, e.g. (1,2) and (2,1) both give 3; equality still
            // tells them apart.
            return DatabaseID ^ IDinDB;
        }

        public override string ToString()
        {
            return String.Format("{0} - {1}", DatabaseID, IDinDB);
        }
    }
}
