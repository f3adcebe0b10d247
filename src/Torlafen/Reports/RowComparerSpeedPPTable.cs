/*
 * Orders rows of the speed-report grid for DataGridView.Sort(IComparer) by the column and
 * direction given to the constructor. Only data rows of the same type, and within the same measure
 * object, are actually compared; any other pair keeps its grid order. Most columns compare values
 * from the row's SpeedPPItemRow tag. Missing values are treated as the minimum of their type. Name
 * columns compare cell text, and any other column compares the cell value as a double.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
	/// <summary>
	/// Klasa porównująca wiersze arkusza do sortowania.
	/// </summary>
	public class RowComparerSpeedPPTable : IComparer
	{
		/// <summary>
		/// These fields are static, so the most recently built comparer sets the column and
		/// direction for every instance.
		/// </summary>
		private static int sortOrderModifier = 1;
		private static int mColumnIndex = 0;
		private static DataGridViewColumn mCol = null;
		
		public RowComparerSpeedPPTable(SortOrder sortOrder, DataGridViewColumn col)
		{						
			mColumnIndex = col.Index;
			mCol = col;
			// SortOrder.None changes nothing and keeps whatever direction a previous comparer
			// left.
			if(sortOrder == SortOrder.Descending)
				sortOrderModifier = -1;
			else if(sortOrder == SortOrder.Ascending)
				sortOrderModifier = 1;
		}
		
	
		public int Compare(object x, object y)
		{
			DataGridViewRow row1 = (DataGridViewRow)x;
			DataGridViewRow row2 = (DataGridViewRow)y;
			int compareResult = 0;
				
			// Rows without a SpeedPPItemRow tag, error rows, "no items" rows and rows of different
			// types keep their grid places, before sortOrderModifier is applied, so the sort
			// direction does not flip them.
			if(row1.Tag == null)
				return row1.Index.CompareTo(row2.Index);
			if(row2.Tag == null)
				return row1.Index.CompareTo(row2.Index);
			
			SpeedPPItemRow ir1 = row1.Tag as SpeedPPItemRow;
			SpeedPPItemRow ir2 = row2.Tag as SpeedPPItemRow;
			if(ir1 == null)
				return row1.Index.CompareTo(row2.Index);
			if(ir2 == null)
				return row1.Index.CompareTo(row2.Index);
							
			if(ir1.RowType == ERowType.RowError)
				return row1.Index.CompareTo(row2.Index);
			if(ir2.RowType == ERowType.RowError)
				return row1.Index.CompareTo(row2.Index);
			
			if(ir1.RowType == ERowType.RowNoItems)
				return row1.Index.CompareTo(row2.Index);
			if(ir2.RowType == ERowType.RowNoItems)
				return row1.Index.CompareTo(row2.Index);
		
			if(ir1.RowType != ir2.RowType)
				return row1.Index.CompareTo(row2.Index);
			
			// Rows of two different measure objects are not reordered, so sorting moves rows only
			// inside one object's group.
			if(ir1.RowType == ERowType.RowMo && ir2.RowType == ERowType.RowMo && ir1.IdMo != ir2.IdMo)
				return row1.Index.CompareTo(row2.Index);

			switch(mCol.Name)
			{
				default:
					
					try
					{
						// A null cell counts as double.MinValue. A non-null value that is not a
						// boxed double makes the cast throw; the exception is swallowed and
						// compareResult stays 0, so the pair counts as equal.
						double val1 = row1.Cells[mColumnIndex].Value == null ? double.MinValue : (double)row1.Cells[mColumnIndex].Value;
						double val2 = row2.Cells[mColumnIndex].Value == null ? double.MinValue : (double)row2.Cells[mColumnIndex].Value;
						compareResult = val1.CompareTo(val2);
					}
					catch (Exception)
					{
					}
					break;
				case "ColWorker":
				case "ColOrgUnit":
				case "ColumnCar":
					// Types are already equal here, so text is compared only for car,
					// function-result and head rows. Other row types compare as equal and keep
					// their order under a name column.
					if(ir1.RowType == ERowType.RowCar && ir2.RowType == ERowType.RowCar
					|| ir1.RowType == ERowType.RowVarFunRes && ir2.RowType == ERowType.RowVarFunRes
					|| ir1.RowType == ERowType.RowHead && ir2.RowType == ERowType.RowHead)
					{
						string val1 = row1.Cells[mColumnIndex].Value.ToString();
						string val2 = row2.Cells[mColumnIndex].Value.ToString();

						compareResult = val1.CompareTo(val2);
					}
					break;
				case "ColDriveTime":
					// A missing value maps to MinValue: WorkTime 120 against null gives 120 vs
					// int.MinValue = 1, which becomes -1 when descending, so empty rows sort first
					// ascending and last descending.
					int intVal1 = ir1.WorkTime.HasValue ? ir1.WorkTime.Value : int.MinValue;
					int intVal2 = ir2.WorkTime.HasValue ? ir2.WorkTime.Value : int.MinValue;
					compareResult = intVal1.CompareTo(intVal2);
					break;
				case "ColRoutesLen":
					double doubleVal1 = ir1.RoutesLen.HasValue ? ir1.RoutesLen.Value : double.MinValue;
					double doubleVal2 = ir2.RoutesLen.HasValue ? ir2.RoutesLen.Value : double.MinValue;
					compareResult = doubleVal1.CompareTo(doubleVal2);
					break;
				case "ColMaxSpeedCard":
					double doubleVal3 = ir1.SpeedLimit.HasValue ? ir1.SpeedLimit.Value : double.MinValue;
					double doubleVal4 = ir2.SpeedLimit.HasValue ? ir2.SpeedLimit.Value : double.MinValue;
					compareResult = doubleVal3.CompareTo(doubleVal4);
					break;
				case "ColEventsCnt":
					int intVal3 = ir1.OSLimitCnt.HasValue ? ir1.OSLimitCnt.Value : int.MinValue;
					int intVal4 = ir2.OSLimitCnt.HasValue ? ir2.OSLimitCnt.Value : int.MinValue;
					compareResult = intVal3.CompareTo(intVal4);
					break;
				case "ColEventsTime":
					int intVal5 = ir1.OSLTime.HasValue ? ir1.OSLTime.Value : int.MinValue;
					int intVal6 = ir2.OSLTime.HasValue ? ir2.OSLTime.Value : int.MinValue;
					compareResult = intVal5.CompareTo(intVal6);
					break;
				case "ColEventsLen":
					double doubleVal5 = ir1.OSLLen.HasValue ? ir1.OSLLen.Value : double.MinValue;
					double doubleVal6 = ir2.OSLLen.HasValue ? ir2.OSLLen.Value : double.MinValue;
					compareResult = doubleVal5.CompareTo(doubleVal6);
					break;
				case "ColEventsAvgSpeed":
					double doubleVal7 = ir1.GetOSLAvgSpeed() == null ? double.MinValue : ir1.GetOSLAvgSpeed().Value;
					double doubleVal8 = ir2.GetOSLAvgSpeed() == null ? double.MinValue : ir2.GetOSLAvgSpeed().Value;
					compareResult = doubleVal7.CompareTo(doubleVal8);
					break;
				case "ColMaxSpeed":
					double doubleVal9 = ir1.MaxSpeed.HasValue ? ir1.MaxSpeed.Value : double.MinValue;
					double doubleVal10 = ir2.MaxSpeed.HasValue ? ir2.MaxSpeed.Value : double.MinValue;
					compareResult = doubleVal9.CompareTo(doubleVal10);
					break;
				case "ColOverSpeedCnt20BA":
					int intVal7 = ir1.BulidAreaCnt.HasValue ? ir1.BulidAreaCnt.Value : int.MinValue;
					int intVal8 = ir2.BulidAreaCnt.HasValue ? ir2.BulidAreaCnt.Value : int.MinValue;
					compareResult = intVal7.CompareTo(intVal8);
					break;
				case "ColOverSpeedCnt20nBA":
					int intVal9 = ir1.NoBulidAreaCnt.HasValue ? ir1.NoBulidAreaCnt.Value : int.MinValue;
					int intVal10 = ir2.NoBulidAreaCnt.HasValue ? ir2.NoBulidAreaCnt.Value : int.MinValue;
					compareResult = intVal9.CompareTo(intVal10);
					break;
				case "ColOverSpeedLen20BA":
					double doubleVal11 = ir1.BulidAreaLen.HasValue ? ir1.BulidAreaLen.Value : double.MinValue;
					double doubleVal12 = ir2.BulidAreaLen.HasValue ? ir2.BulidAreaLen.Value : double.MinValue;
					compareResult = doubleVal11.CompareTo(doubleVal12);
					break;
				case "ColOverSpeedLen20nBA":
					double doubleVal13 = ir1.NoBulidAreaLen.HasValue ? ir1.NoBulidAreaLen.Value : double.MinValue;
					double doubleVal14 = ir2.NoBulidAreaLen.HasValue ? ir2.NoBulidAreaLen.Value : double.MinValue;
					compareResult = doubleVal13.CompareTo(doubleVal14);
					break;
			}
			
			// Only this result is flipped by the direction; the index-based returns above bypass
			// it.
			return compareResult * sortOrderModifier;
		}
	}
}
