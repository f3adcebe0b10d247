/*
 * Holds one report's data set, its table and chart views, generation and cancel flags and an
 * index, exposes each view's underlying grid or chart, and applies one fixed visual style to a
 * grid.
 */
using System;
using System.Drawing;

namespace Torlafen.Reports {
	public class ReportElements {
		#region Properties
		public ReportDataSet     DataSet;
		
		public ReportContent     TableView;
		public ReportContent     ChartView;
		public bool              OnGenerate = false;
		public bool              IsCanceled = false;
		
		public int               Index;
		public int?              SeriesId;
		
		/// <summary>
		/// Null when no table view is set, so callers must check the result before use.
		/// </summary>
		public CommonComp.BrwsTableDs  BrwsTable {
			get {
				return TableView == null ? null : TableView.BrwsTable;
			}
		}

		/// <summary>
		/// Like BrwsTable, null when no chart view is set.
		/// </summary>
		public Dundas.Charting.WinControl.Chart  BrwsChart {
			get {
				return ChartView == null ? null : ChartView.ChartView;
			}
		} 
		#endregion
		
		public static void SetTableStyle(CommonComp.BrwsTableDs  tab)
		{	
			if (tab == null)
				throw new ArgumentNullException();
			
		    tab.AlternatingRowColor = Color.WhiteSmoke;
		    tab.BackSummary = Color.Gold;
            tab.FontSummary = new Font("Microsoft Sans Serif", 8.25F, 
                FontStyle.Bold, GraphicsUnit.Point, (byte)0xEE);
            tab.ForeSummary = Color.Navy;
            tab.FullRowSelect = true;
            tab.GridLines   = XPTable.Models.GridLines.Both;
            tab.HeaderFont  = new Font("Microsoft Sans Serif", 8.25F, 
                FontStyle.Regular, GraphicsUnit.Point, (byte)0xEE);
            tab.SortedColumnBackColor = Color.Transparent;
            tab.NoItemsText = "";
            tab.ColumnModel.HeaderHeight = 32;
            
            // Refresh comes last so the grid repaints once with every setting above in place.
            tab.Refresh();
        }
	}
}
