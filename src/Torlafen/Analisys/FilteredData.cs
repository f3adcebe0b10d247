/*
 * Holds the result of one filter pass: statistics per time bucket, per owner and per vehicle,
 * stored as StatObject subclasses in plain StatObject lists. AgCvDataSet fills the lists. SortData
 * can then reorder the owner and vehicle lists in descending order of one measure, while the time
 * list keeps the bucket order that Start and Stop read.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;

namespace Torlafen.Analisys
{
    public class FilteredData
    {
        /// <summary>
        /// Shared totals of route length, route hours and fuel; AgCvDataSet fills Cnt only for time
        /// buckets.
        /// </summary>
        public class StatObject
        {
            public string Name = "";
            public float RouteLength;
            public float RouteTime;
            public float TankValue;
            public int Cnt;

            public override string ToString()
            {
                return Name;
            }
        }
        public class TimeStatObject : StatObject
        {
            /// <summary>
            /// Stored in UTC by AgCvDataSet, with To set to the bucket's last second.
            /// </summary>
            public DateTime From;
            public DateTime To;
        }
        public class OwnerStatObject : StatObject
        {
            public int IDOwner;
        }
        public class VehicleStatObject : StatObject
        {
            public int IDVehicle;
            public string ShortName;
        }

        public enum ESortType
        {
            Unsorted,
            ByRouteLength,
            ByRouteTime,
            ByFuelTank
        }
        /// <summary>
        /// The order last applied, so SortData can skip a repeat of it.
        /// </summary>
        public ESortType SortType = ESortType.Unsorted;
        public List<StatObject> TimeStatistics = new List<StatObject>();
        public List<StatObject> OwnerStatistics = new List<StatObject>();
        public List<StatObject> VehicleStatistics = new List<StatObject>();

        public FilteredData() { }

        /// <summary>
        /// Sortowanie zawartości list OwnerStatistics i VehicleStatistics malejąco wg zadanego typu statystyk
        /// </summary>
        public void SortData(ESortType type)
        {
            // Unsorted does nothing and does not restore the original order; sorting again by the
            // current type is skipped.
            if (type == ESortType.Unsorted || type == SortType)
                return;
            OwnerStatistics.Sort(delegate(StatObject s1, StatObject s2)
            { 
                return GetSortOrder(s1, s2, type); 
            });
            VehicleStatistics.Sort(delegate(StatObject s1, StatObject s2)
            {
                return GetSortOrder(s1, s2, type);
            });
            SortType = type;
        }

        /// <summary>
        /// porównanie malejące dla zadanego typu
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private int GetSortOrder(StatObject s1, StatObject s2, ESortType type)
        {
            switch (type)
            {
                // Arguments are reversed to give descending order, largest first.
                case ESortType.ByRouteLength: return s2.RouteLength.CompareTo(s1.RouteLength);
                case ESortType.ByRouteTime: return s2.RouteTime.CompareTo(s1.RouteTime);
                case ESortType.ByFuelTank: return s2.TankValue.CompareTo(s1.TankValue);
            }
            // Unsorted, or any other value, compares as equal.
            return 0;
        }

        public DateTime Start
        {
            get
            {
                // The first bucket's From and, in Stop, the last bucket's To form the range
                // AgCvDataSet sums over; both are MinValue when there are no buckets.
                if (TimeStatistics.Count > 0)
                    return ((TimeStatObject)TimeStatistics[0]).From;
                return DateTime.MinValue;
            }
        }
        public DateTime Stop
        {
            get
            {
                if (TimeStatistics.Count > 0)
                    return ((TimeStatObject)TimeStatistics[TimeStatistics.Count - 1]).To;
                return DateTime.MinValue;
            }
        }

        public List<int> OrgUnitsIDs
        {
            get
            {
                List<int> l = new List<int>();
                foreach (StatObject so in OwnerStatistics)
                {
                    // The cast requires every entry to be an OwnerStatObject, as AgCvDataSet adds
                    // them.
                    l.Add(((OwnerStatObject)so).IDOwner);
                }
                return l;
            }
        }

        public List<int> VehiclesIDs
        {
            get
            {
                List<int> l = new List<int>();
                foreach (StatObject so in VehicleStatistics)
                {
                    l.Add(((VehicleStatObject)so).IDVehicle);
                }
                return l;
            }
        }
    }
}
