/*
 * Sorts a list of MOInfo in place by a status table column chosen by index and by a direction.
 * Most columns pass a key selector to the private Sort overload, which turns it into a Comparison
 * through GetComparison. When two keys are equal, that Comparison orders the rows by Name,
 * ascending in both directions. The Counter column uses its own comparison built on odometer and
 * work timer readiness. Position and Rfid leave the list as it is, and unknown columns end up
 * ordered by Name alone because every key is 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Devices;
using Torlafen.Maps;
using DevComponents.DotNetBar;

namespace Torlafen.Status
{
    static class StatusContentSortHelper
    {
        /// <summary>
        /// The column index is cast to StatusTableColumnIndices with no range check, so an
        /// undefined value reaches the default branch. List.Sort is not stable, so rows that
        /// compare as equal may change places.
        /// </summary>
        public static void Sort(this List<MOInfo> list, int columnIndex, SortOrder order)
        {
            switch ((StatusTableColumnIndices)columnIndex)
            {
                case StatusTableColumnIndices.State:
                    Sort(list, x => StatusContent.GetStatusValue(x), order);
                    break;
                case StatusTableColumnIndices.SentGeo:
                    Sort(list, x => x.SentgeoStatus.State, order);
                    break;
                case StatusTableColumnIndices.eToll:
                    Sort(list, x => x.ETollState?.State, order);
                    break;
                case StatusTableColumnIndices.NetworkType:
                    Sort(list, x => x.NetworkType??"", order);
                    break;
				case StatusTableColumnIndices.VehicleName:
		            Sort(list, x => x.Name, order);
                    break;
				case StatusTableColumnIndices.OrgUnit:
					Sort(list, x => x.OwnerName, order);
					break;
				case StatusTableColumnIndices.LastMeasureTime:
					Sort(list, x => x.MaxParamTime, order);
					break;
				case StatusTableColumnIndices.Ignition:
                    Sort(list, x => StatusContent.GetIgnitionValue(x), order);
                    break;
				case StatusTableColumnIndices.Speed:
					Sort(list, x => x.SpeedValue, order);
					break;
				case StatusTableColumnIndices.EngineSpeed:
					Sort(list, x => x.RotationValue, order);
					break;
				case StatusTableColumnIndices.FuelLevel:
					Sort(list, x => x.FuelValue, order);
					break;
				case StatusTableColumnIndices.Events:
					Sort(list, x => GetBinaryParamValue(x.BinaryParamList), order);
					break;
				case StatusTableColumnIndices.Voltage:
					Sort(list, x => x.VoltageValue, order);
					break;
				case StatusTableColumnIndices.SatellitesAmount:
					Sort(list, x => x.SatelitesValue, order);
					break;
				case StatusTableColumnIndices.GsmLevel:
					Sort(list, x => x.GSMLevelValue, order);
                    break;
	            case StatusTableColumnIndices.Counter:
                    // Two rows are compared by value only when both have the same source: both
                    // have a ready odometer, or both have only a ready work timer. Any other pair
                    // is ordered by the ranks computed below. Rows of equal rank return 0 here,
                    // with no fallback to Name.
                    list.Sort((a, b) =>
                    {
                        if (a.Odometer.IsReadyToUse && b.Odometer.IsReadyToUse)
                        {
                            var odometerCompare = a.Odometer.Odometer.CompareTo(b.Odometer.Odometer);

                            return (order == SortOrder.Ascending) ? odometerCompare : -odometerCompare;
                        }
                        if (!a.Odometer.IsReadyToUse && a.WorkTimer.IsReadyToUse && !b.Odometer.IsReadyToUse &&
                            b.WorkTimer.IsReadyToUse)
                        {

                            var timerCompare = a.WorkTimer.WorkTime.CompareTo(b.WorkTimer.WorkTime);

                            return (order == SortOrder.Ascending) ? timerCompare : -timerCompare;

                        }

                        // Rank 1 means a ready odometer, 2 a ready work timer only, 3 neither.
                        // Ascending negates the rank comparison. For example, a at rank 1 and b at
                        // rank 3 give -1, which becomes 1, so in ascending order rows with no
                        // ready counter come first and odometer rows come last.
                        var aPriority = (a.Odometer.IsReadyToUse) ? 1 : ( a.WorkTimer.IsReadyToUse ? 2 : 3);
                        var bPriority = (b.Odometer.IsReadyToUse) ? 1 : ( b.WorkTimer.IsReadyToUse ? 2 : 3);
                        var priorityComapre = aPriority.CompareTo(bPriority);

                        return (order == SortOrder.Ascending) ? -priorityComapre : priorityComapre;
                    });
                    break;
                case StatusTableColumnIndices.Temperature:
                    // Empty or unparseable temperature text becomes Double.MinValue, so those rows
                    // sort as the lowest values.
                    Sort(list, x => ParseDouble(x.TempetatureString), order);
                    break;
                case StatusTableColumnIndices.TachoStateSlot1:
                    Sort(list, GetSortPropSlot1State, order);
                    break;
                case StatusTableColumnIndices.TachoIdCardSlot1:
                    Sort(list, GetSortPropTachoDriver, order);
                    break;
                case StatusTableColumnIndices.TachoDriveDayTimeSlot1:
                    Sort(list, GetSortPropDayDrive, order);
                    break;
                case StatusTableColumnIndices.TachoWorkDayTimeSlot1:
                    Sort(list, GetSortPropDayWork, order);
                    break;
                case StatusTableColumnIndices.TachoReadyDayTimeSlot1:
                    Sort(list, GetSortPropDayRedy, order);
                    break;
                case StatusTableColumnIndices.TachoRestDayTimeSlot1:
                    Sort(list, GetSortPropDayRest, order);
                    break;
                case StatusTableColumnIndices.Position:
                    break;
                case StatusTableColumnIndices.Rfid:
                    break;
                default:
                    Sort(list, x => 0, order);
                    break;
            }
        }

        private static double ParseDouble(string str)
        {
            if (string.IsNullOrEmpty(str)) return Double.MinValue;
            double result;
            // Double.TryParse without a format provider uses the current culture's number format.
            if (!Double.TryParse(str, out result)) return Double.MinValue;
            return result;
        }

        private static void Sort(this List<MOInfo> list, Func<MOInfo,IComparable> getSortPropery, SortOrder order)
        {
            // Wraps the selector and sorts the list in place.
            list.Sort(GetComparison(x=> getSortPropery(x), order));
        }

        private static Comparison<MOInfo> GetComparison(Func<MOInfo, IComparable> getSortPropery, SortOrder order)
        {
            return delegate(MOInfo m1, MOInfo m2)
            {
                var p1 = getSortPropery(m1);
                var p2 = getSortPropery(m2);
                // A null key compares equal to another null, which sends the pair to the Name
                // tie-break. A null key compared with a non-null one returns -1, so null keys come
                // first in ascending order and last in descending order.
                var v = (p1 == null) ? ((p2 == null) ? 0 : -1) : p1.CompareTo(p2);
                // The Name tie-break is returned before the direction is applied, so it stays
                // ascending even in a descending sort.
                if (v == 0) return GetStandardSortOrder(m1, m2);
                return (order == SortOrder.Ascending) ? v : -v;
            };
        }
   
        private static int GetStandardSortOrder(MOInfo moi1, MOInfo moi2)
		{
			return moi1.Name.CompareTo(moi2.Name);
		}

		/// <summary>
		/// Each true binary parameter adds 1000 and each false one adds 1. For example, 2 true and
		/// 3 false give 2003, so the true count decides the order unless a row has 1000 or more
		/// false parameters.
		/// </summary>
		private static int GetBinaryParamValue(Dictionary<int, ParameterBinary> pbList)
		{
			int result = 0;
			foreach (var pb in pbList.Values)
				if (pb.Value)
					result += 1000;
				else
					result++;
			return result;
		}

        /// <summary>
        /// Rows with no tachograph data or no slot 1 get double.MinValue, so they sort below rows
        /// with real values. The same sentinel is used by the three selectors that follow.
        /// </summary>
        private static IComparable GetSortPropDayRest(MOInfo a)
        {
            if (a.TachoData == null) return double.MinValue;
            if (a.TachoData.Slot1 == null) return double.MinValue;
            return a.TachoData.Slot1.DayTimeRest;
        }

        private static IComparable GetSortPropDayRedy(MOInfo a)
        {
            if (a.TachoData == null) return double.MinValue;
            if (a.TachoData.Slot1 == null) return double.MinValue;            
            return a.TachoData.Slot1.DayTimeReady;
        }

        private static IComparable GetSortPropDayWork(MOInfo a)
        {
            if (a.TachoData == null) return double.MinValue;
            if (a.TachoData.Slot1 == null) return double.MinValue;
            return a.TachoData.Slot1.DayTimeWork;
        }

        private static IComparable GetSortPropDayDrive(MOInfo a)
        {
            if (a.TachoData == null) return double.MinValue;
            if (a.TachoData.Slot1 == null) return double.MinValue;
            return a.TachoData.Slot1.DayTimeDrive;
        }

        private static IComparable GetSortPropTachoDriver(MOInfo a)
        {
            // A missing tachograph or slot 1 gives an empty driver name, so those rows group with
            // empty names at the low end.
            if (a.TachoData == null) return "";
            if (a.TachoData.Slot1 == null) return "";
            return a.TachoData.Slot1.DriverName;
        }

        private static IComparable GetSortPropSlot1State(MOInfo a)
        {
            // -1 marks a missing tachograph or slot 1. It sorts below a state whose cast value is
            // 0 or more.
            if (a.TachoData == null) return -1;
            if (a.TachoData.Slot1 == null) return -1;
            return (int)a.TachoData.Slot1.State;
        }

    }
}
