using System;
using System.Collections;
using System.Windows.Forms;
using Torlafen.Devices;

namespace Torlafen.CardFiles.Canvas
{
    /// <summary>
    /// Sorts the attachment rows of a vehicle by the clicked column: the name as text, the date
    /// and the size by the attachment's own values (the cells hold formatted text).
    /// </summary>
    internal class RowComparerCarsAttachments : IComparer
    {
        private readonly int mSortOrderModifier;
        private readonly DataGridViewColumn mCol;

        public RowComparerCarsAttachments(SortOrder sortOrder, DataGridViewColumn col)
        {
            mCol = col;
            mSortOrderModifier = sortOrder == SortOrder.Descending ? -1 : 1;
        }

        public int Compare(object x, object y)
        {
            CarAttachment a = ((DataGridViewRow)x).Tag as CarAttachment;
            CarAttachment b = ((DataGridViewRow)y).Tag as CarAttachment;
            if (a == null || b == null)
                return 0;
            int result;
            switch (mCol.Name)
            {
                case "ColDateAtt":
                    result = a.FileAddDate.CompareTo(b.FileAddDate);
                    break;
                case "ColFilesize":
                    result = a.FileSize.CompareTo(b.FileSize);
                    break;
                default:
                    result = string.Compare(a.FileName, b.FileName, StringComparison.CurrentCultureIgnoreCase);
                    break;
            }
            return result * mSortOrderModifier;
        }
    }
}
