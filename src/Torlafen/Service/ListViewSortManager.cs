/*
 * Sorts a ListView's rows when a column header is clicked, using the comparer type that the
 * constructor's array gives for that column. Each sort builds a fresh comparer through
 * Activator.CreateInstance, so every type in the array must derive from ListViewSortBase and have
 * a parameterless constructor. The comparer reads the column's subitem text and parses it as its
 * kind of value. The last column and order are kept so that Sort() can repeat them.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace Torlafen.Service
{
    /// <summary>
    /// Sorts a details ListView by the clicked column. Each column has a comparer type
    /// (ListViewTextSort, ListViewInt32Sort, ...) that compares the column's text as its kind of
    /// value; a second click on the same column turns the order round. Texts that do not parse
    /// sort before those that do.
    /// </summary>
    public class ListViewSortManager
    {
        private readonly ListView mList;
        /// <summary>
        /// Indexed by column number; clicks on columns at or past its length are ignored.
        /// </summary>
        private readonly Type[] mComparers;
        /// <summary>
        /// -1 with SortOrder.None means no sort has been made yet, which Sort() checks before
        /// repeating.
        /// </summary>
        private int mColumn = -1;
        private SortOrder mOrder = SortOrder.None;

        public ListViewSortManager(ListView list, Type[] comparers)
        {
            mList = list;
            mComparers = comparers;
            mList.ColumnClick += OnColumnClick;
        }

        public int Column
        {
            get { return mColumn; }
        }

        public SortOrder SortOrder
        {
            get { return mOrder; }
        }

        /// <summary>
        /// Sorts the list again by the current column and order; does nothing before a column was
        /// chosen.
        /// </summary>
        public void Sort()
        {
            if (mColumn < 0 || mOrder == SortOrder.None)
                return;
            Sort(mColumn, mOrder);
        }

        /// <summary>
        /// Attaches a new comparer for this one sort and then detaches it; an order of None sorts
        /// ascending but leaves Sort() doing nothing afterwards.
        /// </summary>
        public void Sort(int column, SortOrder order)
        {
            mColumn = column;
            mOrder = order;
            ListViewSortBase cmp = (ListViewSortBase)Activator.CreateInstance(mComparers[column]);
            cmp.Column = column;
            cmp.Descending = order == SortOrder.Descending;
            mList.ListViewItemSorter = cmp;
            mList.Sort();
            mList.ListViewItemSorter = null;
        }

        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column >= mComparers.Length)
                return;
            // Only a repeat click on a column already sorted ascending flips it to descending:
            // clicking column 2 three times gives ascending, descending, ascending, and moving to
            // another column always starts ascending.
            SortOrder order = (e.Column == mColumn && mOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            Sort(e.Column, order);
        }
    }

    /// <summary>Compares one column of two ListView rows as values parsed from their text.</summary>
    public abstract class ListViewSortBase : IComparer
    {
        public int Column;
        public bool Descending;

        public int Compare(object x, object y)
        {
            int res = CompareText(ColumnText(x), ColumnText(y));
            // Negating the result reverses the whole order, so in descending order unparsed texts
            // come last.
            return Descending ? -res : res;
        }

        private string ColumnText(object item)
        {
            ListViewItem lvi = (ListViewItem)item;
            // A row with fewer subitems than Column compares as "", which every numeric, date and
            // duration comparer fails to parse.
            return Column < lvi.SubItems.Count ? lvi.SubItems[Column].Text : "";
        }

        protected abstract int CompareText(string x, string y);

        protected static int CompareParsed<T>(bool okX, T x, bool okY, T y) where T : IComparable<T>
        {
            if (okX && okY)
                return x.CompareTo(y);
            // false compares below true, so a failed parse is less than a successful one; two
            // failures compare equal.
            return okX.CompareTo(okY);
        }
    }

    public class ListViewTextSort : ListViewSortBase
    {
        protected override int CompareText(string x, string y)
        {
            return string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
        }
    }

    public class ListViewInt32Sort : ListViewSortBase
    {
        protected override int CompareText(string x, string y)
        {
            int a, b;
            // Integer style in the current culture, so a text with group separators such as "1
            // 000" fails to parse.
            bool okA = int.TryParse(x, out a), okB = int.TryParse(y, out b);
            return CompareParsed(okA, a, okB, b);
        }
    }

    public class ListViewDoubleSort : ListViewSortBase
    {
        protected override int CompareText(string x, string y)
        {
            double a, b;
            // The current culture sets the decimal separator; under a comma culture "1,5" parses
            // as 1.5.
            bool okA = double.TryParse(x, NumberStyles.Float, CultureInfo.CurrentCulture, out a);
            bool okB = double.TryParse(y, NumberStyles.Float, CultureInfo.CurrentCulture, out b);
            return CompareParsed(okA, a, okB, b);
        }
    }

    public class ListViewDateSort : ListViewSortBase
    {
        protected override int CompareText(string x, string y)
        {
            DateTime a, b;
            bool okA = DateTime.TryParse(x, out a), okB = DateTime.TryParse(y, out b);
            return CompareParsed(okA, a, okB, b);
        }
    }

    /// <summary>Compares durations written as days.hh:mm:ss.</summary>
    public class ListViewTimeSpanSort : ListViewSortBase
    {
        protected override int CompareText(string x, string y)
        {
            TimeSpan a, b;
            // Parsed the same under any UI culture: "1.02:03:04" is 1 day, 2 h, 3 min, 4 s.
            bool okA = TimeSpan.TryParse(x, CultureInfo.InvariantCulture, out a);
            bool okB = TimeSpan.TryParse(y, CultureInfo.InvariantCulture, out b);
            return CompareParsed(okA, a, okB, b);
        }
    }
}
