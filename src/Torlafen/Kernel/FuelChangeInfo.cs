/*
 * Groups the time ranges of one fuel change: a start-level range, a stop-level range and a list of
 * line ranges.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Kernel
{
    public class FuelChangeInfo
    {
        public class TimeRange
        {
            public DateTime Start;
            public DateTime Stop;
        }

        public TimeRange LevelStart;
        public TimeRange LevelStop;
        /// <summary>
        /// Starts as an empty list, so ranges can be added without a null check.
        /// </summary>
        public List<TimeRange> Lines = new List<TimeRange>();
    }
}
