/*
 * Sorts a list of sync counters in place by the property behind a grid column name, in the
 * requested direction. The public Sort maps a column constant to a property selector. The private
 * overload turns that selector into a Comparison through GetComparison. Ties on the chosen
 * property fall back to ReadTime ascending.
 */
using System.Collections.Generic;
using System.Windows.Forms;


namespace Torlafen.FleetMgr
{
    internal static class SynchCounterSortHelper
    {
        public const string ColImg = "ColImg";
        public const string ColText_ReadDate = "ColText_ReadDate";
        public const string ColText_Counter = "ColText_Counter";
        public const string ColText_User = "ColText_User";
        public const string ColText_WriteDate = "ColText_WriteDate";
        public const string ColText_SynType = "ColText_SynType";

        /// <summary>
        /// Column names with no branch here, ColImg among them, leave the list untouched.
        /// </summary>
        public static void Sort(this List<BaseSyncCounter> list, string columnName, SortOrder order)
        {
            if (columnName == ColText_ReadDate)
            {
                list.Sort(x => x.ReadTime, order);
            }
            else if (columnName == ColText_Counter)
            {
                list.Sort(x => x.Counter, order);
            }
            else if (columnName == ColText_User)
            {
                list.Sort(x => x.IdUser, order);
            }
            else if (columnName == ColText_WriteDate)
            {
                list.Sort(x => x.WriteTime, order);
            }
            else if (columnName == ColText_SynType)
            {
                list.Sort(x => x.IdSyncType, order);
            }
        }

        private static void Sort(this List<BaseSyncCounter> list
            , System.Func<BaseSyncCounter, System.IComparable> getSortPropery
            , SortOrder order)
        {
            list.Sort(GetComparison(x => getSortPropery(x), order));
        }

        private static System.Comparison<BaseSyncCounter> GetComparison(
            System.Func<BaseSyncCounter, System.IComparable> getSortPropery
            , SortOrder order)
        {
            return (m1, m2) => {
                // Each selected value is handled as IComparable, so dates, counters and ids all
                // share this one comparison path.
                int c = getSortPropery(m1).CompareTo(getSortPropery(m2));
                if (c == 0)
                {
                    // The ReadTime tie-break is always ascending, even when the sort order is
                    // descending.
                    return GetStandardSortOrder(m1, m2);
                }
                else if (order != SortOrder.Ascending)
                {
                    // Any order other than Ascending, including None, reverses the result; e.g. c
                    // = 1 under Descending returns -1, so m1 sorts first.
                    return -c;
                }
                return c;
            };
        }

        private static int GetStandardSortOrder(BaseSyncCounter bs1, BaseSyncCounter bs2)
        {
            return bs1.ReadTime.CompareTo(bs2.ReadTime);
        }
    }
}
