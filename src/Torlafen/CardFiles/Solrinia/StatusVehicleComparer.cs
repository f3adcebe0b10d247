using System;
using System.Collections;
using System.Windows.Forms;
using Torlafen.Utils.CommonClasses.Fleet;

namespace Torlafen.CardFiles.Solrinia
{
    /// <summary>
    /// Sorts the vehicle rows by the clicked column (name, registration number, or whether any
    /// transaction is matched); a second click on the same column turns the order. The
    /// all-vehicles row (no tag) stays first.
    /// </summary>
    internal class StatusVehicleComparer : IComparer
    {
        private int mColumn = -1;
        private int mOrder = 1;

        public void ColumnClick(int column)
        {
            mOrder = column == mColumn ? -mOrder : 1;
            mColumn = column;
        }

        public int Compare(object x, object y)
        {
            VehicleTransationsInfo a = ((DataGridViewRow)x).Tag as VehicleTransationsInfo;
            VehicleTransationsInfo b = ((DataGridViewRow)y).Tag as VehicleTransationsInfo;
            if (a == null || b == null)
                return a == b ? 0 : (a == null ? -1 : 1);
            int result;
            switch (mColumn)
            {
                case 1:
                    result = string.Compare(a.Vehicle.RegistrationNumber, b.Vehicle.RegistrationNumber, StringComparison.CurrentCultureIgnoreCase);
                    break;
                case 2:
                    result = (a.SavedTransactions > 0).CompareTo(b.SavedTransactions > 0);
                    break;
                default:
                    result = string.Compare(a.Vehicle.Name, b.Vehicle.Name, StringComparison.CurrentCultureIgnoreCase);
                    break;
            }
            return result * mOrder;
        }
    }
}
