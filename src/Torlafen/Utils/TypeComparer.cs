/*
 * Provides null-aware comparisons for sorting. A missing value sorts before any present value, two
 * missing values compare equal, and otherwise the type's own CompareTo decides. Only the sign of
 * each result carries meaning.
 */
using System;

namespace Torlafen.Utils
{
    public class TypeComparer
    {
        /// <summary>
        /// Treats null and "" alike, so CompareStr("", null) is 0 and CompareStr(null, "a") is -1.
        /// Two non-empty strings use String.CompareTo, which compares using the current culture.
        /// </summary>
        public int CompareStr(string value1, string value2)
        {
            if (String.IsNullOrEmpty(value1))
            {
                if (String.IsNullOrEmpty(value2)) return 0;
                return -1;
            }
            else
            {
                if (String.IsNullOrEmpty(value2)) return 1;
            }

            return value1.CompareTo(value2);
        }

        public int CompareDate(DateTime? dt1, DateTime? dt2)
        {
            if (!dt1.HasValue)
            {
                if (!dt2.HasValue) return 0;
                return -1;
            }
            else
            {
                if (!dt2.HasValue) return 1;
            }

            return dt1.Value.CompareTo(dt2.Value);
        }

        public int CompareTime(TimeSpan? dt1, TimeSpan? dt2)
        {
            if (!dt1.HasValue)
            {
                if (!dt2.HasValue) return 0;
                return -1;
            }
            else
            {
                if (!dt2.HasValue) return 1;
            }

            return dt1.Value.CompareTo(dt2.Value);
        }

        public int CompareInt(int? v1, int? v2)
        {
            if (!v1.HasValue)
            {
                if (!v2.HasValue) return 0;
                return -1;
            }
            else
            {
                if (!v2.HasValue) return 1;
            }

            return v1.Value.CompareTo(v2.Value);
        }

        /// <summary>
        /// Two present values use Double.CompareTo, which places NaN before every number.
        /// </summary>
        public int CompareDouble(double? v1, double? v2)
        {
            if (!v1.HasValue)
            {
                if (!v2.HasValue) return 0;
                return -1;
            }
            else
            {
                if (!v2.HasValue) return 1;
            }

            return v1.Value.CompareTo(v2.Value);
        }

        /// <summary>
        /// Compares only the time of day and ignores the date. For example, 10:00 on one day
        /// against 09:00 on an earlier day gives a positive result.
        /// </summary>
        public int CompareTimeOfDay(DateTime? dt1, DateTime? dt2)
        {
            if (!dt1.HasValue)
            {
                if (!dt2.HasValue) return 0;
                return -1;
            }
            else
            {
                if (!dt2.HasValue) return 1;
            }

            TimeSpan ts1 = dt1.Value.TimeOfDay;
            return ts1.CompareTo(dt2.Value.TimeOfDay);
        }

        /// <summary>
        /// Compares the DayOfWeek enum values, where Sunday is 0 and Saturday is 6. Sunday
        /// therefore sorts first, and dates in different weeks can compare equal.
        /// </summary>
        public int CompareDayOfWeek(DateTime? dt1, DateTime? dt2)
        {
            if (!dt1.HasValue)
            {
                if (!dt2.HasValue) return 0;
                return -1;
            }
            else
            {
                if (!dt2.HasValue) return 1;
            }

            int dow = (int) dt1.Value.DayOfWeek;
            return dow.CompareTo((int)dt2.Value.DayOfWeek);
        }
    }
}
