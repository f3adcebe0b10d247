/*
 * Shows a per-shift distance report in a grid, with a header that carries the report's date range.
 * SetContent stores the parameters, fills the header dates and rebuilds the grid from
 * ReportData.MainList, adding one grid row per item and styling it by its RowType. Each grid row
 * keeps its item in Tag. The cell painter reads that Tag to drop side borders, and the comparer
 * reads it to decide which rows may be compared on values. Clicking a column header flips that
 * column's sort glyph, clears the glyph on every other column, and sorts with
 * RowComparerShiftDetTable. ReportData must be assigned before SetContent runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace Torlafen.Reports
{
	/// <summary>
	/// Summary description for ShiftDetTable.
	/// </summary>
	public class ShiftDetTable : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Parameters of the last SetContent call; they supply the header's DateStart/DateStop.
		/// </summary>
		private ShiftDetParamsObj mParams;
		private RepHeader ShiftDetHead;
		private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
		private DataGridViewTextBoxColumn ColumnMO;
		private DataGridViewTextBoxColumn ColumnDate;
		private DataGridViewTextBoxColumn ColumnShift1;
		private DataGridViewTextBoxColumn ColumnShift2;
		private DataGridViewTextBoxColumn ColumnShift3;
		private DataGridViewTextBoxColumn ColumnFreeTime;
		private DataGridViewTextBoxColumn ColumnTotal;
		/// <summary>
		/// Report result read by SetContent; its MainList is the row source for the grid.
		/// </summary>
		private ShiftDetDataSet		mReportData;
		
		public ShiftDetTable()
		{
			InitializeComponent();
			Header = ShiftDetHead;
			Localize();
		}

		/// <summary>
		/// Hosted variant: passes the parent and ContentType.Table to the base, then hides the
		/// header's label name and the header itself.
		/// </summary>
		public ShiftDetTable(FBaseDockReport parent):
			base(parent, ContentType.Table)
		{
			InitializeComponent();
			Header = ShiftDetHead;
			ShiftDetHead.ShowLabelName(false);
			ShiftDetHead.HideHeader();
			Localize();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Результат выполнения отчета.
		/// </summary>
		public ShiftDetDataSet ReportData
		{
			get{ return mReportData;}
			set{mReportData = value;}
		}

		/// <summary>
		/// Параметры для построения отчета.
		/// </summary>
		public ShiftDetParamsObj Params
		{
			get{return mParams;}
			set{mParams = value;}
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
			this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
			this.ShiftDetHead = new Torlafen.Reports.RepHeader();
			this.ColumnMO = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnShift1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnShift2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnShift3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnFreeTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			// 
			// Grid
			// 
			this.Grid.AllowUserToAddRows = false;
			this.Grid.AllowUserToDeleteRows = false;
			this.Grid.AllowUserToResizeRows = false;
			this.Grid.BackgroundColor = System.Drawing.Color.White;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnMO,
            this.ColumnDate,
            this.ColumnShift1,
            this.ColumnShift2,
            this.ColumnShift3,
            this.ColumnFreeTime,
            this.ColumnTotal});
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Green;
			dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Grid.DefaultCellStyle = dataGridViewCellStyle5;
			this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
			this.Grid.HighlightSelectedColumnHeaders = false;
			this.Grid.Location = new System.Drawing.Point(0, 26);
			this.Grid.MultiSelect = false;
			this.Grid.Name = "Grid";
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Green;
			dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
			this.Grid.RowHeadersVisible = false;
			dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.Green;
			this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle7;
			this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.Grid.ShowCellToolTips = false;
			this.Grid.ShowEditingIcon = false;
			this.Grid.ShowRowErrors = false;
			this.Grid.Size = new System.Drawing.Size(1676, 500);
			this.Grid.TabIndex = 6;
			this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
			this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
			// 
			// ShiftDetHead
			// 
			this.ShiftDetHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ShiftDetHead.BackColor = System.Drawing.Color.White;
			this.ShiftDetHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.ShiftDetHead.Location = new System.Drawing.Point(0, 0);
			this.ShiftDetHead.MainDescName = "Jednostka";
			this.ShiftDetHead.MinimumSize = new System.Drawing.Size(596, 26);
			this.ShiftDetHead.Name = "ShiftDetHead";
			this.ShiftDetHead.ReportTitle = null;
			this.ShiftDetHead.Size = new System.Drawing.Size(1676, 26);
			this.ShiftDetHead.TabIndex = 5;
			// 
			// ColumnMO
			// 
			this.ColumnMO.HeaderText = "Pojazd";
			this.ColumnMO.Name = "ColumnMO";
			this.ColumnMO.ReadOnly = true;
			this.ColumnMO.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.ColumnMO.Width = 200;
			// 
			// ColumnDate
			// 
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle8.Format = "yyyy-MM-dd  ddd";
			this.ColumnDate.DefaultCellStyle = dataGridViewCellStyle8;
			this.ColumnDate.HeaderText = "Data";
			this.ColumnDate.Name = "ColumnDate";
			this.ColumnDate.ReadOnly = true;
			this.ColumnDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColumnShift1
			// 
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle9.Format = "F1";
			this.ColumnShift1.DefaultCellStyle = dataGridViewCellStyle9;
			this.ColumnShift1.HeaderText = "Zmiana I (km)";
			this.ColumnShift1.Name = "ColumnShift1";
			this.ColumnShift1.ReadOnly = true;
			this.ColumnShift1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.ColumnShift1.Width = 80;
			// 
			// ColumnShift2
			// 
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle10.Format = "F1";
			this.ColumnShift2.DefaultCellStyle = dataGridViewCellStyle10;
			this.ColumnShift2.HeaderText = "Zmiana II (km)";
			this.ColumnShift2.Name = "ColumnShift2";
			this.ColumnShift2.ReadOnly = true;
			this.ColumnShift2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.ColumnShift2.Width = 80;
			// 
			// ColumnShift3
			// 
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle11.Format = "F1";
			this.ColumnShift3.DefaultCellStyle = dataGridViewCellStyle11;
			this.ColumnShift3.HeaderText = "Zmiana III (km)";
			this.ColumnShift3.Name = "ColumnShift3";
			this.ColumnShift3.ReadOnly = true;
			this.ColumnShift3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.ColumnShift3.Width = 80;
			// 
			// ColumnFreeTime
			// 
			dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle12.Format = "F1";
			this.ColumnFreeTime.DefaultCellStyle = dataGridViewCellStyle12;
			this.ColumnFreeTime.HeaderText = "Czas wolny (km)";
			this.ColumnFreeTime.Name = "ColumnFreeTime";
			this.ColumnFreeTime.ReadOnly = true;
			this.ColumnFreeTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.ColumnFreeTime.Width = 80;
			// 
			// ColumnTotal
			// 
			dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle13.Format = "F1";
			this.ColumnTotal.DefaultCellStyle = dataGridViewCellStyle13;
			this.ColumnTotal.HeaderText = "Suma (km)";
			this.ColumnTotal.Name = "ColumnTotal";
			this.ColumnTotal.ReadOnly = true;
			this.ColumnTotal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.ColumnTotal.Width = 80;
			// 
			// ShiftDetTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1676, 526);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.ShiftDetHead);
			this.DoubleBuffered = true;
			this.Name = "ShiftDetTable";
			this.Text = "ShiftDetTable";
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Метод отвечает за действия, которые нужно произвести, перед помещением экземпляра контроля
		/// ReportContent в DockingPanel.
		/// </summary>
		/// <returns></returns>
		public override bool InitContent()
		{
			// Header, title and grid setup run in this order before the base receives the grid
			// through GridTable; the method always returns true.
			Header = ShiftDetHead;
			//установить тайтл
			this.ReportTitle = LC.Localizer["StdReports.SHIFTDET_Title"];
			this.ClearContent();
			SetProgrammaticSort();
			Grid.InitiateExtension();
			GridTable = Grid;		

			return true;
		}

		/// <summary>
		/// Programmatic mode keeps the grid from sorting on its own, so only
		/// Grid_ColumnHeaderMouseClick sorts rows.
		/// </summary>
		public void SetProgrammaticSort()
		{
			foreach(DataGridViewColumn col in Grid.Columns)
			{
				col.SortMode = DataGridViewColumnSortMode.Programmatic;
			}
		}

		public void FilterData(string txt)
		{
		}

		//перекраска colorprogressBar в соответсвии с cоответсвующим значением k100
		private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
		{
			DataGridViewProgressBarXColumn col = sender as DataGridViewProgressBarXColumn;
			if (col != null)
			{
				double k100 = col.Value / 10d;
				col.Text = k100.ToString("F1") + " %";
				col.ColorTable = eProgressBarItemColor.Normal;
			}
		}

        /// <summary>
        /// Runs only when LC.Localizer exists. Only the header description comes from the
        /// localizer; the column headers get fixed strings.
        /// </summary>
        public override void Localize()
        {
            if (null != LC.Localizer)
            {
                ShiftDetHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
                ColumnMO.HeaderText = "Pojazd";
                ColumnDate.HeaderText = "Data";
				ColumnShift1.HeaderText = "Zmiana I (km)";
				ColumnShift2.HeaderText = "Zmiana II (km)";
				ColumnShift3.HeaderText = "Zmiana III (km)";
				ColumnFreeTime.HeaderText = "Czas wolny (km)";
				ColumnTotal.HeaderText = "Suma (km)";
            }
        }

        //очистить контент
        public override void ClearContent()
        {
			// Clears only the header; grid rows are cleared in ShowResult.
			ShiftDetHead.ClearContent();
        }
        

        public override void SetContent(IReportParameters param)
        {
			// The cast throws InvalidCastException if param is not a ShiftDetParamsObj.
			mParams = (ShiftDetParamsObj)param;
			// Both parameter dates are converted to local time for display.
			ShiftDetHead.DateFrom = mParams.DateStart.ToLocalTime();
			ShiftDetHead.DateTo = mParams.DateStop.ToLocalTime();
			ShiftDetHead.MainName = "";
			// Reads mReportData.MainList, so ReportData must be set before this call or it throws
			// NullReferenceException. The filter argument is always empty here.
			ShowResult(mReportData.MainList, "");
		}

		/// <summary>
		/// Rebuilds the grid from scratch, adding rows in list order. Items whose RowType matches
		/// no case add no grid row.
		/// </summary>
		private void ShowResult(List<ShiftDetItemRow> list, string filter)
		{
			this.Grid.PerformLayout();

			// Removes any earlier rows so that a repeated SetContent does not append to them.
			Grid.Rows.Clear();
			foreach (ShiftDetItemRow item in list)
			{
				switch (item.RowType)
				{
					case ERowType.DataRow ://строка с данными пробега
						FillDataRow(item);
						break;
					case ERowType.CarRow ://строка с группой
						FillCarRow(item);
						break;
					case ERowType.EmptyRow: //пустая строка перед agr строками
						FillEmptyRow(item);
						break;
					case ERowType.SumRow:// строка с суммарными данными
						FillSumRow(item);
						break;
					case ERowType.InfoRow:
						FillInfoRow(item);
						break;
				}
			}
			Grid.ResumeLayout();

			Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}
		
		/// <summary>
		/// заполняем строку Datarow
		/// </summary>
		/// <param name="item"></param>
		private void FillDataRow(ShiftDetItemRow item)
		{
			// Each row gets its own style object, black 8.25 pt text in the grid's font family, so
			// row types can differ in look.
			int idx = Grid.Rows.Add();
			DataGridViewRow row = Grid.Rows[idx];

			DataGridViewCellStyle dataCellStyle = new DataGridViewCellStyle();
			float fontSize = 8.25f;

			dataCellStyle.Font = new Font(Grid.Font.FontFamily.Name, fontSize);
			dataCellStyle.ForeColor = Color.Black;
			row.DefaultCellStyle = dataCellStyle;

			// Cells 0 to 6 follow the column order MO, Date, Shift1, Shift2, Shift3, FreeTime,
			// Total. The Total column's F1 format shows 12.345 as 12.3.
			Grid.Rows[idx].Cells[0].Value = item.MOName;
			Grid.Rows[idx].Cells[1].Value = item.Date;
			Grid.Rows[idx].Cells[2].Value = item.Shift1Distance;
			Grid.Rows[idx].Cells[3].Value = item.Shift2Distance;
			Grid.Rows[idx].Cells[4].Value = item.Shift3Distance;
			Grid.Rows[idx].Cells[5].Value = item.FreeTimeDistance;
			Grid.Rows[idx].Cells[6].Value = item.TotalDistance;
		

			// The Tag carries the item that Grid_CellPainting and RowComparerShiftDetTable read.
			Grid.Rows[idx].Tag = item;
		}

		/// <summary>
		/// заполняем строку CarRow
		/// </summary>
		/// <param name="item"></param>
		private void FillCarRow(ShiftDetItemRow item)
		{
			// Fills the same seven cells as a data row, on the sum-row background at a fixed
			// height of 20.
			int idx = Grid.Rows.Add();
			DataGridViewRow row = Grid.Rows[idx];

			DataGridViewCellStyle dataCellStyle = new DataGridViewCellStyle();
			float fontSize = 8.25f;

			dataCellStyle.Font = new Font(Grid.Font.FontFamily.Name, fontSize);
			dataCellStyle.BackColor = Const.SumRowReportTableColor;
			row.DefaultCellStyle = dataCellStyle;
			row.Height = 20;

			Grid.Rows[idx].Cells[0].Value = item.MOName;
			Grid.Rows[idx].Cells[1].Value = item.Date;
			Grid.Rows[idx].Cells[2].Value = item.Shift1Distance;
			Grid.Rows[idx].Cells[3].Value = item.Shift2Distance;
			Grid.Rows[idx].Cells[4].Value = item.Shift3Distance;
			Grid.Rows[idx].Cells[5].Value = item.FreeTimeDistance;
			Grid.Rows[idx].Cells[6].Value = item.TotalDistance;

			Grid.Rows[idx].Tag = item;
		}

		/// <summary>
		/// заполняем строку SumRow
		/// </summary>
		/// <param name="item"></param>
		private void FillSumRow(ShiftDetItemRow item)
		{
			// Bold version of the grid font on the sum background with a height of 20. Its values
			// stay in place during sorting.
			int idx = Grid.Rows.Add();
			DataGridViewRow row = Grid.Rows[idx];

			DataGridViewCellStyle summCellStyle = new DataGridViewCellStyle();
			summCellStyle.BackColor = Const.SumRowReportTableColor;
			summCellStyle.Font = new Font(Grid.Font, FontStyle.Bold);
			row.DefaultCellStyle = summCellStyle;
			row.Height = 20;

			Grid.Rows[idx].Cells[0].Value = item.MOName;
			Grid.Rows[idx].Cells[1].Value = item.Date;
			Grid.Rows[idx].Cells[2].Value = item.Shift1Distance;
			Grid.Rows[idx].Cells[3].Value = item.Shift2Distance;
			Grid.Rows[idx].Cells[4].Value = item.Shift3Distance;
			Grid.Rows[idx].Cells[5].Value = item.FreeTimeDistance;
			Grid.Rows[idx].Cells[6].Value = item.TotalDistance;

			Grid.Rows[idx].Tag = item;
		}

		private int GetRowHeight(int linesCnt)
		{
			if (linesCnt > 5)
				linesCnt = 5;

			if (linesCnt <= 0)
				linesCnt = 1;

			if (linesCnt == 1)
				return 20;

			return linesCnt*15;
		}

		/// <summary>
		/// заполняем строку InfoRow
		/// </summary>
		/// <param name="item"></param>
		private void FillInfoRow(ShiftDetItemRow item)
		{
			// Writes only the first cell. Its left alignment and missing side borders let the text
			// run across the row.
			int idx = Grid.Rows.Add();
			DataGridViewRow row = Grid.Rows[idx];

			DataGridViewCellStyle summCellStyle = new DataGridViewCellStyle();
			summCellStyle.BackColor = Const.InfoRowReportTableColor;
			summCellStyle.Font = new Font(Grid.Font.FontFamily.Name, 7f, FontStyle.Bold);
			row.DefaultCellStyle = summCellStyle;

			DataGridViewCellStyle descCellStyle = new DataGridViewCellStyle();
			descCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			descCellStyle.Format = "F2";
			descCellStyle.SelectionBackColor = Color.Red;
			row.Cells[0].Style = descCellStyle;

			Grid.Rows[idx].Cells[0].Value = item.MOName;
			Grid.Rows[idx].Tag= item;
		}

		/// <summary>
		/// заполняем EmptyRow
		/// </summary>
		/// <param name="item"></param>
		private void FillEmptyRow(ShiftDetItemRow item)
		{
			// Adds a blank row. Its Tag still holds the item, so the painter can drop its side
			// borders and the comparer can keep it ordered by index.
			int idx = Grid.Rows.Add();
			Grid.Rows[idx].Tag = item;
		}

		private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			Grid.AllowUserToAddRows = true;
			DataGridViewColumn col = Grid.Columns[e.ColumnIndex];
			// Ascending and None both go to Ascending only from None; Ascending goes to Descending
			// and Descending goes back to Ascending. A header is therefore never left unsorted
			// after a click.
			SortOrder sort = col.HeaderCell.SortGlyphDirection;
			
			switch (sort)
			{
				case SortOrder.None:
					col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
					break;
				case SortOrder.Ascending:
					col.HeaderCell.SortGlyphDirection = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
					break;
				default:
					col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
					break;
			}

			// Leaves a glyph only on the clicked column, matched by Name.
			foreach(DataGridViewColumn column in Grid.Columns)
			{
				if (!column.Name.Equals(col.Name))
				{
					column.HeaderCell.SortGlyphDirection = SortOrder.None;
				}
			}
			
			// A new comparer is built on every click from the glyph just set.
			Grid.Sort(new RowComparerShiftDetTable(col.HeaderCell.SortGlyphDirection, col));

			Grid.AllowUserToAddRows = false;
		}

		private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (Grid.Columns[e.ColumnIndex].Name.Contains("ColLocation"))
				return;

			// Header cells have RowIndex -1 and are skipped.
			if (e.RowIndex >= 0 && e.RowIndex < Grid.Rows.Count)
			{
				ShiftDetItemRow item = Grid.Rows[e.RowIndex].Tag as ShiftDetItemRow;

				if (item != null)
				{
					// Info and empty rows lose their left and right cell borders, so each one
					// draws as one band.
					if (item.RowType == ERowType.InfoRow)
					{
						e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
						e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
					}

					if (item.RowType == ERowType.EmptyRow)
					{
						e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
						e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
					}
				}
			}
		}
	}

	//компаратор для сортировки строк
	public class RowComparerShiftDetTable : System.Collections.IComparer
	{
		/// <summary>
		/// These fields are static, so each constructor call sets them for every instance. When
		/// sortOrder is None, sortOrderModifier keeps its previous value.
		/// </summary>
		private static int sortOrderModifier = 1;
		private static int mColumnIndex = 0;
		private static DataGridViewColumn mCol = null;

		public RowComparerShiftDetTable(SortOrder sortOrder, DataGridViewColumn col)
		{
			mColumnIndex = col.Index;
			mCol = col;

			if (sortOrder == SortOrder.Descending)
				sortOrderModifier = -1;
			else if (sortOrder == SortOrder.Ascending)
				sortOrderModifier = 1;
		}

		/// <summary>
		/// Rows without a ShiftDetItemRow tag, and empty, sum and info rows, are compared only by
		/// their current index, never by cell values.
		/// </summary>
		public int Compare(object x, object y)
		{
			DataGridViewRow rowX = (DataGridViewRow)x;
			DataGridViewRow rowY = (DataGridViewRow)y;

			int rslt = 0;

			if (rowX.Tag == null)
				return rowX.Index.CompareTo(rowY.Index);
			if (rowY.Tag == null)
				return rowX.Index.CompareTo(rowY.Index);

			ShiftDetItemRow itmX = rowX.Tag as ShiftDetItemRow;
			ShiftDetItemRow itmY = rowY.Tag as ShiftDetItemRow;

			if (itmX == null)
				return rowX.Index.CompareTo(rowY.Index);
			if (itmY == null)
				return rowX.Index.CompareTo(rowY.Index);

			//если это пустая строка, пропускаем
			if (itmX.RowType == ERowType.EmptyRow)
				return rowX.Index.CompareTo(rowY.Index);
			if (itmY.RowType == ERowType.EmptyRow)
				return rowX.Index.CompareTo(rowY.Index);

			//если это строка с суммой, пропускаем
			if (itmX.RowType == ERowType.SumRow)
				return rowX.Index.CompareTo(rowY.Index);
			if (itmY.RowType == ERowType.SumRow)
				return rowX.Index.CompareTo(rowY.Index);

			//если это инфо-строка, пропускаем
			if (itmX.RowType == ERowType.InfoRow)
				return rowX.Index.CompareTo(rowY.Index);
			if (itmY.RowType == ERowType.InfoRow)
				return rowX.Index.CompareTo(rowY.Index);

			// On the MO column, two car rows are compared by the ordinal text of their cell, for
			// example "A1" before "B2". Equal names fall back to index order.
			if(mCol.Name.Trim().Equals("ColumnMO") && itmX.RowType == ERowType.CarRow && itmY.RowType == ERowType.CarRow)
			{
				string txtX = rowX.Cells[mColumnIndex].Value.ToString();
				string txtY = rowY.Cells[mColumnIndex].Value.ToString();

				rslt = txtX.CompareTo(txtY);

				if( rslt == 0)
					return rowX.Index.CompareTo(rowY.Index);

				return rslt*sortOrderModifier;

			}

			//если это не datarow, не сортируем
			if (itmX.RowType != ERowType.DataRow && itmX.RowType != ERowType.CarRow)
				return rowX.Index.CompareTo(rowY.Index);
			// Beyond this point both rows are of the same type, either DataRow or CarRow.
			if (itmY.RowType != ERowType.DataRow && itmY.RowType != ERowType.CarRow)
				return rowX.Index.CompareTo(rowY.Index);

			//можно сортировать только строки одного типа
			if (itmX.RowType != itmY.RowType)
				return rowX.Index.CompareTo(rowY.Index);

			//если это datarow, можно сортировать только внутри блоков
			if (itmX.RowType == ERowType.DataRow && itmY.RowType == ERowType.DataRow)
				if (itmX.MOName != itmY.MOName)
					return rowX.Index.CompareTo(rowY.Index);

			// Data rows reach this switch only when their MOName values match, so values are
			// compared within one block.
			switch (mCol.Name)
			{
				case "ColumnDate":
					// A null Date counts as DateTime.MinValue, so it sorts first when ascending.
					DateTime tStartX = itmX.Date == null ? DateTime.MinValue : itmX.Date.Value;
					DateTime tStartY = itmY.Date == null ? DateTime.MinValue : itmY.Date.Value;
					rslt = tStartX.CompareTo(tStartY);
					break;
				case "ColumnMO":
					// On the MO column, car rows keep their index order and data rows are ordered
					// by Date. The result is returned without sortOrderModifier.
					if (itmX.RowType != ERowType.DataRow)
						return rowX.Index.CompareTo(rowY.Index);
					DateTime tEnd = itmX.Date == null ? DateTime.MinValue : itmX.Date.Value;
					DateTime tEndY = itmY.Date == null ? DateTime.MinValue : itmY.Date.Value;
					rslt = tEnd.CompareTo(tEndY);
					return rslt;
				default://другие параметры
					try
					{
						// The default case casts the cell value to double, and a null value counts
						// as double.MinValue. If the cast throws, the catch leaves rslt at 0.
						double val1 = rowX.Cells[mColumnIndex].Value == null ? double.MinValue : (double)rowX.Cells[mColumnIndex].Value;
						double val2 = rowY.Cells[mColumnIndex].Value == null ? double.MinValue : (double)rowY.Cells[mColumnIndex].Value;
						rslt = val1.CompareTo(val2);
					}
					catch (Exception)
					{

					}
					break;
			}

			// Example: Shift1 values 12.5 and 7.0 give CompareTo = 1. Multiplied by -1 for
			// Descending, this returns -1, so 12.5 comes first.
			return rslt*sortOrderModifier;
		}
	}
}
