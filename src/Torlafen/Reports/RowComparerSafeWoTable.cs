using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Data.SqlClient;
using DevComponents.DotNetBar;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using System.Windows.Forms;
using FentaTo.Log;

namespace Torlafen.Reports
{
	/// <summary>
	/// Orders the SAFE_WO grid rows for column sorting as RowComparerSafePoTable does the SAFE_PO
	/// ones: only the days of one worker are ranked, every other row keeps its place in the grid.
	/// </summary>
	public class RowComparerSafeWoTable : System.Collections.IComparer
	{
		/// <summary>
		/// These fields are static, so every instance shares them; creating a new comparer changes
		/// the column and direction used by any comparer already in use.
		/// </summary>
		static int sortOrderModifier = 1;
		static int mColumnIndex = 0;
		static DataGridViewColumn mCol = null;
		public RowComparerSafeWoTable(System.Windows.Forms.SortOrder sortOrder, DataGridViewColumn col)
		{
			mColumnIndex = col.Index;
			mCol = col;
			// Any sort order other than Ascending or Descending keeps the previous direction.
			if (sortOrder == System.Windows.Forms.SortOrder.Descending)
				sortOrderModifier = -1;
			else if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
				sortOrderModifier = 1;
		}
		public int Compare(object x, object y)
		{
			DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
			DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;
			int CompareResult = 0;

			if (DataGridViewRow1.Tag == null)
				return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
			if (DataGridViewRow2.Tag == null)
				return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);

			SafeWoItemRow itemRow1 = DataGridViewRow1.Tag as SafeWoItemRow;
			SafeWoItemRow itemRow2 = DataGridViewRow2.Tag as SafeWoItemRow;

			if (itemRow1 == null)
				return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
			if (itemRow2 == null)
				return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);

			// Headers, sums, captions and the days of other workers keep their place.
			if (itemRow1.RowType != ERowType.WoDailySummaryItem || itemRow2.RowType != ERowType.WoDailySummaryItem || itemRow1.IdWo != itemRow2.IdWo)
				return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);

			switch (mCol.Name)
			{
				case "ColWorkers":
				case "ColCars":
					{
						string FName = DataGridViewRow1.Cells[mColumnIndex].Value == null ? "" : DataGridViewRow1.Cells[mColumnIndex].Value.ToString();
						string SName = DataGridViewRow2.Cells[mColumnIndex].Value == null ? "" : DataGridViewRow2.Cells[mColumnIndex].Value.ToString();
						CompareResult = FName.CompareTo(SName);
					}
					break;
				case "ColProgressRating":
					{
						// A missing value becomes MinValue, so empty cells sort first ascending
						// and last descending.
						double rating1 = itemRow1.Rating.HasValue ? itemRow1.Rating.Value : double.MinValue;
						double rating2 = itemRow2.Rating.HasValue ? itemRow2.Rating.Value : double.MinValue;
						CompareResult = rating1.CompareTo(rating2);
					}
					break;
				case "ColRoutesLen":
					{
						double routesLen1 = itemRow1.RoutesLen.HasValue ? itemRow1.RoutesLen.Value : double.MinValue;
						double routesLen2 = itemRow2.RoutesLen.HasValue ? itemRow2.RoutesLen.Value : double.MinValue;
						CompareResult = routesLen1.CompareTo(routesLen2);
					}
					break;
				case "ColRoutesCount":
					{
						// int.MinValue stands in for a missing count, the same rule as for the
						// doubles.
						int routesCount1 = itemRow1.RoutesCount.HasValue ? itemRow1.RoutesCount.Value : int.MinValue;
						int routesCount2 = itemRow2.RoutesCount.HasValue ? itemRow2.RoutesCount.Value : int.MinValue;
						CompareResult = routesCount1.CompareTo(routesCount2);
					}
					break;
				case "ColAvgSpeed":
					{
						double avgSpeed1 = itemRow1.AvgSpeed.HasValue ? itemRow1.AvgSpeed.Value : double.MinValue;
						double avgSpeed2 = itemRow2.AvgSpeed.HasValue ? itemRow2.AvgSpeed.Value : double.MinValue;
						CompareResult = avgSpeed1.CompareTo(avgSpeed2);
					}
					break;
				case "ColAvgRouteLen":
					{
						double avgRouteLen1 = itemRow1.AvgRouteLen.HasValue ? itemRow1.AvgRouteLen.Value : double.MinValue;
						double avgRouteLen2 = itemRow2.AvgRouteLen.HasValue ? itemRow2.AvgRouteLen.Value : double.MinValue;
						CompareResult = avgRouteLen1.CompareTo(avgRouteLen2);
					}
					break;
				case "ColMaxSpeed":
					{
						double MaxSpeed1 = itemRow1.MaxSpeed.HasValue ? itemRow1.MaxSpeed.Value : double.MinValue;
						double MaxSpeed2 = itemRow2.MaxSpeed.HasValue ? itemRow2.MaxSpeed.Value : double.MinValue;
						CompareResult = MaxSpeed1.CompareTo(MaxSpeed2);
					}
					break;
				case "ColTurnsRating":
					{
						double turnsRating1 = itemRow1.TurnsRating.HasValue ? itemRow1.TurnsRating.Value : double.MinValue;
						double turnsRating2 = itemRow2.TurnsRating.HasValue ? itemRow2.TurnsRating.Value : double.MinValue;
						CompareResult = turnsRating1.CompareTo(turnsRating2);
					}
					break;
				case "ColTurnsCnt":
					{
						int turnsCnt1 = itemRow1.TurnsCnt.HasValue ? itemRow1.TurnsCnt.Value : int.MinValue;
						int turnsCnt2 = itemRow2.TurnsCnt.HasValue ? itemRow2.TurnsCnt.Value : int.MinValue;
						CompareResult = turnsCnt1.CompareTo(turnsCnt2);
					}
					break;
				case "ColBrakingRating":
					{
						double receptRating1 = itemRow1.BrakingRating.HasValue ? itemRow1.BrakingRating.Value : double.MinValue;
						double receptRating2 = itemRow2.BrakingRating.HasValue ? itemRow2.BrakingRating.Value : double.MinValue;
						CompareResult = receptRating1.CompareTo(receptRating2);
					}
					break;
				case "ColBrakingCnt":
					{
						int receptCnt1 = itemRow1.BrakingCnt.HasValue ? itemRow1.BrakingCnt.Value : int.MinValue;
						int receptCnt2 = itemRow2.BrakingCnt.HasValue ? itemRow2.BrakingCnt.Value : int.MinValue;
						CompareResult = receptCnt1.CompareTo(receptCnt2);
					}
					break;
				case "ColSpeedLimitRaiting":
					{
						double speedLimitRaiting1 = itemRow1.SpeedLimitRaiting.HasValue ? itemRow1.SpeedLimitRaiting.Value : double.MinValue;
						double speedLimitRaiting2 = itemRow2.SpeedLimitRaiting.HasValue ? itemRow2.SpeedLimitRaiting.Value : double.MinValue;
						CompareResult = speedLimitRaiting1.CompareTo(speedLimitRaiting2);
					}
					break;
				case "ColSpeedLimitCnt":
					{
						int speedLimitCnt1 = itemRow1.SpeedLimitCnt.HasValue ? itemRow1.SpeedLimitCnt.Value : int.MinValue;
						int speedLimitCnt2 = itemRow2.SpeedLimitCnt.HasValue ? itemRow2.SpeedLimitCnt.Value : int.MinValue;
						CompareResult = speedLimitCnt1.CompareTo(speedLimitCnt2);
					}
					break;

				default:
					try
					{
						// Falls back to the cell value, which must be a boxed double; any other
						// type makes the cast throw, and the catch leaves the result at 0 (equal).
						double valueA = DataGridViewRow1.Cells[mColumnIndex].Value == null ? double.MinValue : (double)DataGridViewRow1.Cells[mColumnIndex].Value;
						double valueB = DataGridViewRow2.Cells[mColumnIndex].Value == null ? double.MinValue : (double)DataGridViewRow2.Cells[mColumnIndex].Value;
						CompareResult = valueA.CompareTo(valueB);
					}
					catch (Exception) { }
					break;
			}
			// Multiplying by -1 reverses the order for descending sorts.
			return CompareResult * sortOrderModifier;
		}
	}
}
