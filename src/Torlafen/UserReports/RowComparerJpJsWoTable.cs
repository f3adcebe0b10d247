/*
 * Orders DataGridView rows for a column sort through the IComparer contract. The constructor
 * stores the column and direction in static fields, so the most recently built comparer's settings
 * drive Compare on every instance. Compare sends most row pairs back to their current grid-index
 * order, which keeps summary rows and mismatched rows in place. It compares the remaining pairs by
 * the column's value, taken from the JpJsWoDataRow tag or the cell, and breaks ties by date.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Torlafen.Kernel;

namespace Torlafen.UserReports
{    
	public class RowComparerJpJsWoTable : System.Collections.IComparer
	{
		/// <summary>
		/// The column index is cached here. When sortOrder is None, neither branch runs, so the
		/// modifier keeps whatever value an earlier instance left, which starts at 1.
		/// </summary>
		public RowComparerJpJsWoTable(System.Windows.Forms.SortOrder sortOrder, DataGridViewColumn col)
		{
			mColumnIndex = col.Index;
			mCol = col;
			if(sortOrder == System.Windows.Forms.SortOrder.Descending)
				sortOrderModifier = -1;
			else if(sortOrder == System.Windows.Forms.SortOrder.Ascending)
				sortOrderModifier = 1;
		}				
		/// <summary>
		/// Rows with no JpJsWoDataRow tag, summary row types, and rows of different types or
		/// workers keep their places in the grid. Only pairs of data rows of the same type reach
		/// the column comparison.
		/// </summary>
		public int Compare(System.Object x, System.Object y)
		{
			System.Windows.Forms.DataGridViewRow row1 = (System.Windows.Forms.DataGridViewRow) x;
			System.Windows.Forms.DataGridViewRow row2 = (System.Windows.Forms.DataGridViewRow) y;
			int compareResult = 0;
			// Every early return uses this result. It is never multiplied by the sort modifier, so
			// rows that leave here keep their relative grid order in either direction.
			int byPlace = row1.Index.CompareTo(row2.Index);
			
			if(row1.Tag == null)
				return byPlace;
			if(row2.Tag == null)
				return byPlace;
			// as yields null for tags of another type, so those rows also fall back to grid order.
			JpJsWoDataRow jpjswoRow1 = row1.Tag as JpJsWoDataRow;
			JpJsWoDataRow jpjswoRow2 = row2.Tag as JpJsWoDataRow;
			if (jpjswoRow1 == null)
				return byPlace;
			if (jpjswoRow2 == null)
				return byPlace;
			
			if(jpjswoRow1.RowType == ERowType.day)
				return byPlace;
			if(jpjswoRow2.RowType == ERowType.day)
				return byPlace;
			if(jpjswoRow1.RowType == ERowType.jsjp)
				return byPlace;
			if(jpjswoRow2.RowType == ERowType.jsjp)
				return byPlace;
			if(jpjswoRow1.RowType == ERowType.month)
				return byPlace;
			if(jpjswoRow2.RowType == ERowType.month)
				return byPlace;
			if(jpjswoRow1.RowType == ERowType.jpjs)
				return byPlace;
			if(jpjswoRow2.RowType == ERowType.jpjs)
				return byPlace;
			if(jpjswoRow1.RowType == ERowType.vehicle)
				return byPlace;
			if(jpjswoRow2.RowType == ERowType.vehicle)
				return byPlace;
			
			// Past this point both rows share one type that is none of the five listed above.
			if(jpjswoRow1.RowType != jpjswoRow2.RowType)
				return byPlace;
			
			// Rows of different workers are never compared by column value, so they keep their
			// grid order.
			if( jpjswoRow1.RowType == ERowType.worker && jpjswoRow2.RowType == ERowType.worker &&
			   jpjswoRow1.IdWorker.Value != jpjswoRow2.IdWorker.Value)
				return byPlace;
			if( jpjswoRow1.RowType == ERowType.worker && jpjswoRow2.RowType != ERowType.worker)
				return -1;
			if( jpjswoRow1.RowType == ERowType.workerMonth && jpjswoRow2.RowType != ERowType.workerMonth)
				return -1;
			
			// A column value is read only when both ids are present and non-negative.
			if(!(jpjswoRow1.IdWorker.HasValue && jpjswoRow2.IdWorker.HasValue))
				return byPlace;
			if( jpjswoRow1.IdWorker.Value < 0 || jpjswoRow2.IdWorker.Value < 0) //do not group this vehicle to maintain original order
				return byPlace;
			
			int idWorker = jpjswoRow1.IdWorker.Value;
			int idWorker2 = jpjswoRow2.IdWorker.Value;
			
			if(jpjswoRow1.IdWorker.Value == jpjswoRow2.IdWorker.Value)
			{
				//day
				if(jpjswoRow1.RowType == ERowType.day)
					return -1;
				if(jpjswoRow2.RowType == ERowType.day)
					return 1;
				
				//month
				if(jpjswoRow1.RowType == ERowType.month)
					return -1;
				if(jpjswoRow2.RowType == ERowType.month)
					return 1;
				//jsjp
				if(jpjswoRow1.RowType == ERowType.jsjp)
					return 1;
				if(jpjswoRow2.RowType == ERowType.jsjp)
					return -1;
			}
			
			string colName = mCol.Name;
			switch(colName)
			{
				case "ColCar":
					// The car column sorts by the row's Date rather than its cell text. A missing
					// date becomes DateTime.MinValue and comes first in ascending order.
					DateTime dt1 = jpjswoRow1.Date.HasValue ? jpjswoRow1.Date.Value : DateTime.MinValue;
					DateTime dt2 = jpjswoRow2.Date.HasValue ? jpjswoRow2.Date.Value : DateTime.MinValue;
					compareResult = dt1.CompareTo(dt2);
					break;
				
				case "ColMPK":
				case "ColWeekDay":
				case "ColOrgUnit":
				case "ColWorkerName":
				case "ColEwidenceNr":
				case "ColMainOrgUnit":
				case "ColDriveMode":
					// Text columns compare the cell values as strings, with null treated as empty,
					// so blank cells sort before any text in ascending order.
					string s1 = ((row1.Cells[mColumnIndex].Value == null) ? "" : row1.Cells[mColumnIndex].Value.ToString());
					string s2 = ((row2.Cells[mColumnIndex].Value == null) ? "" : row2.Cells[mColumnIndex].Value.ToString());
					compareResult = s1.CompareTo(s2);
					break;
				
				case "ColRoutesCnt":
					// A missing number maps to its type's MinValue, which places it before every
					// real value in ascending order.
					int r1 = jpjswoRow1.RoutesCnt.HasValue ? jpjswoRow1.RoutesCnt.Value : int.MinValue;
					int r2 = jpjswoRow2.RoutesCnt.HasValue ? jpjswoRow2.RoutesCnt.Value : int.MinValue;
					compareResult = r1.CompareTo(r2);
					break;
				
				case "ColRoutesLen":
					double d1 = jpjswoRow1.RoutesLen.HasValue ? jpjswoRow1.RoutesLen.Value : double.MinValue;
					double d2 = jpjswoRow2.RoutesLen.HasValue ? jpjswoRow2.RoutesLen.Value : double.MinValue;
					compareResult = d1.CompareTo(d2);
					break;
				
				case "ColCost1km":
					double cost1km1 = jpjswoRow1.Cost1km.HasValue ? jpjswoRow1.Cost1km.Value : double.MinValue;
					double cost1km2 = jpjswoRow2.Cost1km.HasValue ? jpjswoRow2.Cost1km.Value : double.MinValue;
					compareResult = cost1km1.CompareTo(cost1km2);
					break;
					
				case "ColCost":
					double cost1 = jpjswoRow1.Cost.HasValue ? jpjswoRow1.Cost.Value : double.MinValue;
					double cost2 = jpjswoRow2.Cost.HasValue ? jpjswoRow2.Cost.Value : double.MinValue;
					compareResult = cost1.CompareTo(cost2);
					break;
				
				case "ColRoutesTime":
					int t1 = jpjswoRow1.RoutesTime.HasValue ? jpjswoRow1.RoutesTime.Value : int.MinValue;
					int t2 = jpjswoRow2.RoutesTime.HasValue ? jpjswoRow2.RoutesTime.Value : int.MinValue;
					compareResult = t1.CompareTo(t2);
					break;
				
				default:
					try
					{
						// Other columns must hold boxed doubles. A cell holding another type makes
						// the unboxing cast throw; the catch leaves compareResult at 0, and the
						// date tie-break decides.
						double d = (row1.Cells[mColumnIndex].Value == null) ? double.MinValue : (System.Double)row1.Cells[mColumnIndex].Value;
						double dOther = (row2.Cells[mColumnIndex].Value == null) ? double.MinValue : (System.Double)row2.Cells[mColumnIndex].Value;
						compareResult = d.CompareTo(dOther);
					}
					catch(Exception ex)
					{
						string s = ex.Message;
					}
					break;
			}
			
			// Ties fall back to Date. The flip for descending cancels the modifier below, so dates
			// always sort ascending: a descending sort with date1 earlier gives -1, flipped to 1,
			// then times -1 gives -1, so the earlier row comes first.
			if(compareResult == 0)
			{
				DateTime date1 = jpjswoRow1.Date.HasValue ? jpjswoRow1.Date.Value : DateTime.MinValue;
				DateTime date2 = jpjswoRow2.Date.HasValue ? jpjswoRow2.Date.Value : DateTime.MinValue;
				compareResult = date1.CompareTo(date2);
				
				//if descending order
				if(sortOrderModifier < 0)
					compareResult *= -1;
			}
			
			return compareResult*sortOrderModifier;
		}

		#region private fields		
		/// <summary>
		/// Static, so all instances share it; each constructor call overwrites this field and the
		/// two below.
		/// </summary>
		private static int sortOrderModifier = 1;
		private static int	   mColumnIndex = 0;
		private static System.Windows.Forms.DataGridViewColumn mCol = null;
		#endregion private fields
	}
}
