using System.Collections;
using System.Windows.Forms;
using Torlafen.Utils.CommonClasses.Fleet;

namespace Torlafen.CardFiles.Solrinia
{
    /// <summary>
    /// Sorts the transaction rows by whether they are matched to a vehicle (column 0) or by the
    /// amount taken (column 8); a second click on the same column turns the order.
    /// </summary>
    internal class StatusTransComparer : IComparer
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
            FuelBuyTransaction a = ((DataGridViewRow)x).Tag as FuelBuyTransaction;
            FuelBuyTransaction b = ((DataGridViewRow)y).Tag as FuelBuyTransaction;
            if (a == null || b == null)
                return 0;
            int result = mColumn == 8
                ? a.TransactionData.PobranaIlosc.CompareTo(b.TransactionData.PobranaIlosc)
                : a.IdMeasureObject.HasValue.CompareTo(b.IdMeasureObject.HasValue);
            return result * mOrder;
        }
    }
}
