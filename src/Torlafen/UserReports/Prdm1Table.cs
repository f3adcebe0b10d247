/*
 * Shows the PRDM1 results in a grid under a report header. SetContent stores the parameters,
 * writes the period into the header and rebuilds every row from ReportData.MainList, choosing a
 * fill method and a style by each row's type. Every row except a plain separator keeps its RowData
 * in the row's Tag. A header click sorts the rows through RowComparerPrdm1Table, which turns the
 * grid column index into a RowData column key and compares the tags rather than the cell text.
 * ReportData has to be assigned before SetContent; InitContent hands the header and the grid to
 * the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.LangTools;

namespace Torlafen.UserReports
{
	public class Prdm1Table : ReportContent
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only stored here; the grid changes only when SetContent next rebuilds the rows from it.
		/// </summary>
		public Prdm1DataSet ReportData
		{
			get {return mReportData; }
			set {mReportData = value; }
		}

		/// <summary>
		/// SetContent overwrites this with the parameters it receives.
		/// </summary>
		public Prdm1ParamsObj Params
		{
			get { return mParams; }
			set {mParams = value; }
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
			this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
			this.ColCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColCombustionHrs = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColCombustion = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColFuelUsageHrsReal = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColFuelUsageReal = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColFuelUsage = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColFuelUsageNorm = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColFuelDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColFuelDiffPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTimeNorm = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTimeReal = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTimeDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTimeDiffPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTimeWorkIdle = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Prdm1Head = new Torlafen.Reports.RepHeader();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			// 
			// Grid
			// 
			this.Grid.AllowUserToAddRows = false;
			this.Grid.AllowUserToDeleteRows = false;
			this.Grid.AllowUserToResizeRows = false;
			this.Grid.BackgroundColor = System.Drawing.Color.White;
			dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.Green;
			dataGridViewCellStyle13.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
			this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColCar,
            this.ColCombustionHrs,
            this.ColCombustion,
            this.ColFuelUsageHrsReal,
            this.ColFuelUsageReal,
            this.ColFuelUsage,
            this.ColFuelUsageNorm,
            this.ColFuelDiff,
            this.ColFuelDiffPercent,
            this.ColTimeNorm,
            this.ColTimeReal,
            this.ColTimeDiff,
            this.ColTimeDiffPercent,
            this.ColTimeWorkIdle});
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.Green;
			dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Grid.DefaultCellStyle = dataGridViewCellStyle10;
			this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(132)))), ((int)(((byte)(132)))));
			this.Grid.HighlightSelectedColumnHeaders = false;
			this.Grid.Location = new System.Drawing.Point(0, 26);
			this.Grid.MultiSelect = false;
			this.Grid.Name = "Grid";
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.Green;
			dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle11;
			this.Grid.RowHeadersVisible = false;
			dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.Green;
			this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle12;
			this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.Grid.ShowCellToolTips = false;
			this.Grid.ShowEditingIcon = false;
			this.Grid.ShowRowErrors = false;
			this.Grid.Size = new System.Drawing.Size(1108, 500);
			this.Grid.TabIndex = 6;
			this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
			// 
			// ColCar
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.ColCar.DefaultCellStyle = dataGridViewCellStyle2;
			this.ColCar.Frozen = true;
			this.ColCar.HeaderText = "";
			this.ColCar.Name = "ColCar";
			this.ColCar.ReadOnly = true;
			this.ColCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.ColCar.Width = 140;
			// 
			// ColCombustionHrs
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle3.Format = "F1";
			this.ColCombustionHrs.DefaultCellStyle = dataGridViewCellStyle3;
			this.ColCombustionHrs.HeaderText = "Norma zużycia paliwa [l/mh]";
			this.ColCombustionHrs.Name = "ColCombustionHrs";
			this.ColCombustionHrs.ReadOnly = true;
			this.ColCombustionHrs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColCombustion
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle4.Format = "F1";
			this.ColCombustion.DefaultCellStyle = dataGridViewCellStyle4;
			this.ColCombustion.HeaderText = "Norma zużycia paliwa [l/100km]";
			this.ColCombustion.Name = "ColCombustion";
			this.ColCombustion.ReadOnly = true;
			this.ColCombustion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColFuelUsageHrsReal
			// 
			dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle18.Format = "F1";
			this.ColFuelUsageHrsReal.DefaultCellStyle = dataGridViewCellStyle18;
			this.ColFuelUsageHrsReal.HeaderText = "Rzeczywiste zużycie paliwa [l/mh] ";
			this.ColFuelUsageHrsReal.Name = "ColFuelUsageHrsReal";
			this.ColFuelUsageHrsReal.ReadOnly = true;
			// 
			// ColFuelUsageReal
			// 
			dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle19.Format = "F1";
			this.ColFuelUsageReal.DefaultCellStyle = dataGridViewCellStyle19;
			this.ColFuelUsageReal.HeaderText = "Rzeczywiste zużycie paliwa [l/100km] ";
			this.ColFuelUsageReal.Name = "ColFuelUsageReal";
			this.ColFuelUsageReal.ReadOnly = true;
			this.ColFuelUsageReal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColFuelUsage
			// 
			dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle20.Format = "F1";
			this.ColFuelUsage.DefaultCellStyle = dataGridViewCellStyle20;
			this.ColFuelUsage.HeaderText = "Zużycie paliwa [l]";
			this.ColFuelUsage.Name = "ColFuelUsage";
			this.ColFuelUsage.ReadOnly = true;
			this.ColFuelUsage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColFuelUsageNorm
			// 
			dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle21.Format = "F1";
			this.ColFuelUsageNorm.DefaultCellStyle = dataGridViewCellStyle21;
			this.ColFuelUsageNorm.HeaderText = "Zużycie paliwa wg. normy [l]";
			this.ColFuelUsageNorm.Name = "ColFuelUsageNorm";
			this.ColFuelUsageNorm.ReadOnly = true;
			this.ColFuelUsageNorm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColFuelDiff
			// 
			dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle22.Format = "F1";
			this.ColFuelDiff.DefaultCellStyle = dataGridViewCellStyle22;
			this.ColFuelDiff.HeaderText = "Różnica [l]";
			this.ColFuelDiff.Name = "ColFuelDiff";
			this.ColFuelDiff.ReadOnly = true;
			this.ColFuelDiff.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColFuelDiffPercent
			// 
			dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle23.Format = "F1";
			this.ColFuelDiffPercent.DefaultCellStyle = dataGridViewCellStyle23;
			this.ColFuelDiffPercent.HeaderText = "Różnica [%]";
			this.ColFuelDiffPercent.Name = "ColFuelDiffPercent";
			this.ColFuelDiffPercent.ReadOnly = true;
			this.ColFuelDiffPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColTimeNorm
			// 
			dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.ColTimeNorm.DefaultCellStyle = dataGridViewCellStyle24;
			this.ColTimeNorm.HeaderText = "Norma czasu pracy [h]";
			this.ColTimeNorm.Name = "ColTimeNorm";
			this.ColTimeNorm.ReadOnly = true;
			this.ColTimeNorm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColTimeReal
			// 
			dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.ColTimeReal.DefaultCellStyle = dataGridViewCellStyle25;
			this.ColTimeReal.HeaderText = "Rzeczywisty czas pracy [h]";
			this.ColTimeReal.Name = "ColTimeReal";
			this.ColTimeReal.ReadOnly = true;
			this.ColTimeReal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColTimeDiff
			// 
			dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.ColTimeDiff.DefaultCellStyle = dataGridViewCellStyle26;
			this.ColTimeDiff.HeaderText = "Różnica [h]";
			this.ColTimeDiff.Name = "ColTimeDiff";
			this.ColTimeDiff.ReadOnly = true;
			this.ColTimeDiff.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColTimeDiffPercent
			// 
			dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle27.Format = "F1";
			this.ColTimeDiffPercent.DefaultCellStyle = dataGridViewCellStyle27;
			this.ColTimeDiffPercent.HeaderText = "Różnica [%]";
			this.ColTimeDiffPercent.Name = "ColTimeDiffPercent";
			this.ColTimeDiffPercent.ReadOnly = true;
			this.ColTimeDiffPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ColTimeWorkIdle
			// 
			dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.ColTimeWorkIdle.DefaultCellStyle = dataGridViewCellStyle31;
			this.ColTimeWorkIdle.HeaderText = "Czas pracy na biegu jałowym [h]";
			this.ColTimeWorkIdle.Name = "ColTimeWorkIdle";
			this.ColTimeWorkIdle.ReadOnly = true;
			this.ColTimeWorkIdle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// Prdm1Head
			// 
			this.Prdm1Head.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Prdm1Head.BackColor = System.Drawing.Color.White;
			this.Prdm1Head.Dock = System.Windows.Forms.DockStyle.Top;
			this.Prdm1Head.Location = new System.Drawing.Point(0, 0);
			this.Prdm1Head.MainDescName = "Jednostka";
			this.Prdm1Head.MinimumSize = new System.Drawing.Size(596, 26);
			this.Prdm1Head.Name = "Prdm1Head";
			this.Prdm1Head.Size = new System.Drawing.Size(1108, 26);
			this.Prdm1Head.TabIndex = 5;
			// 
			// Prdm1Table
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1108, 526);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.Prdm1Head);
			this.DoubleBuffered = true;
			this.Name = "Prdm1Table";
			this.Text = "Prdm1Table";
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		public override bool InitContent()
		{
			// The header is assigned again here, on top of the assignment made in the
			// constructors.
			Header = Prdm1Head;

			ReportTitle = LC.Localizer["UserReports.PRDM1_Label"];

			// The header is cleared and every column is set to programmatic sort before the grid
			// extension is started.
			ClearContent();
			SetProgrammaticSort();
			Grid.InitiateExtension();
			GridTable = Grid;
			return true;
		}

		/// <summary>
		/// Programmatic sort stops the grid's own sorting, so header clicks go only through
		/// Grid_ColumnHeaderMouseClick.
		/// </summary>
		public void SetProgrammaticSort()
		{
			foreach (DataGridViewColumn col in Grid.Columns)
				col.SortMode = DataGridViewColumnSortMode.Programmatic;
		}

		public override void Localize()
		{
			// The header label is set only when a localizer exists.
			if (LC.Localizer != null)
			{
				Prdm1Head.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
			}
		}

		/// <summary>
		/// Only the header is cleared; the grid rows stay until ShowResult clears them.
		/// </summary>
		public override void ClearContent()
		{
			Prdm1Head.ClearContent();
		}

		public override void SetContent(IReportParameters param)
		{
			// The cast throws if the parameters are of another type. mReportData must be set
			// before this is called.
			mParams = (Prdm1ParamsObj)param;

			// The dates are converted with ToLocalTime before they are shown in the header.
			Prdm1Head.DateFrom = mParams.DateStart.ToLocalTime();
			Prdm1Head.DateTo = mParams.DateStop.ToLocalTime();

			// The header's main name is left empty, so it shows only the dates.
			Prdm1Head.MainName = "";

			ShowResult(mReportData.MainList);
		}

		private void ShowResult(IEnumerable<Prdm1DataSet.RowData> list)
		{
			Grid.PerformLayout();
			// Rows are cleared first, so a repeated SetContent replaces the rows instead of adding
			// to them.
			Grid.Rows.Clear();

			foreach (Prdm1DataSet.RowData item in list)
			{
				// Row types not listed here add no row.
				switch (item.RowType)
				{
				case ERowType.Day:
					FillDataRow(item);
					break;
				// Car title rows and total rows share the same fill method and therefore the same
				// look.
				case ERowType.CarTitle:
				case ERowType.TotalSumm:
					FillCarRow(item);
					break;
				case ERowType.EmptyRow:
					FillEmptyRow(item);
					break;
				case ERowType.Info:
					FillInfoRow(item);
					break;
				}
			}

			Grid.ResumeLayout();
			// Setting the selection mode to another value and back reapplies full-row selection
			// after the rows are rebuilt.
			Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}

		private void FillDataRow(Prdm1DataSet.RowData item)
		{
			// Rows.Add() returns the index of the new row, which is used to fetch it.
			int indx = Grid.Rows.Add();

			DataGridViewRow r = Grid.Rows[indx];

			DataGridViewCellStyle dataCellStyle = new DataGridViewCellStyle();
			float fontSizeBig = 8.25f;
			// The grid's font family at 8.25 pt with black text; only day rows set a text colour.
			dataCellStyle.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, fontSizeBig);
			dataCellStyle.ForeColor = Color.Black;
			r.DefaultCellStyle = dataCellStyle;

			SetRowCells(r, item);
		}

		private void FillCarRow(Prdm1DataSet.RowData item)
		{
			int indx = Grid.Rows.Add();

			DataGridViewRow r = Grid.Rows[indx];
			DataGridViewCellStyle dataCellStyle = new DataGridViewCellStyle();
			float fontSizeBig = 8.25f;
			dataCellStyle.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, fontSizeBig);
			// The sum-row colour marks both car title rows and total rows.
			dataCellStyle.BackColor = AGS.Const.SumRowReportTableColor;
			r.DefaultCellStyle = dataCellStyle;

			SetRowCells(r, item);
			// Name rows are left-aligned, while the column default is right.
			r.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
		}

		private void FillSumRow(Prdm1DataSet.RowData item)
		{
			int indx = Grid.Rows.Add();

			DataGridViewRow r = Grid.Rows[indx];
			DataGridViewCellStyle dataCellStyle = new DataGridViewCellStyle();
			dataCellStyle.BackColor = AGS.Const.SumRowReportTableColor;
			dataCellStyle.Font = new System.Drawing.Font(Grid.Font, FontStyle.Bold);
			r.DefaultCellStyle = dataCellStyle;
			r.Height = 20;

			SetRowCells(r, item);
		}

		private void FillInfoRow(Prdm1DataSet.RowData item)
		{
			int indx = Grid.Rows.Add();

			DataGridViewRow r = Grid.Rows[indx];
			DataGridViewCellStyle dataCellStyle = new DataGridViewCellStyle();
			dataCellStyle.BackColor = AGS.Const.InfoRowReportTableColor;			
			// Info rows use a smaller 7 pt bold font of the grid's family on the info-row colour.
			dataCellStyle.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, 7, FontStyle.Bold);
			r.DefaultCellStyle = dataCellStyle;

			DataGridViewCellStyle dataPairDescStyle = new DataGridViewCellStyle();
			dataPairDescStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataPairDescStyle.Format = "F2";
			dataPairDescStyle.SelectionBackColor = Color.Red;
			// Info rows fill only the first cell, and they also store the item in the Tag so they
			// take part in sorting.
			r.Cells[0].Style = dataPairDescStyle;
			r.Cells[0].Value = item.RowName;

			r.Tag = item;
		}

		private void FillEmptyRow(Prdm1DataSet.RowData item)
		{
			int indx = Grid.Rows.Add();
			// Empty rows still carry their item, so the comparer does not push them to the end.
			Grid.Rows[indx].Tag = item;
		}

		private void SetRowCells(DataGridViewRow r, Prdm1DataSet.RowData item)
		{
			// Cell indexes here must follow the column order in Columns.AddRange: 0 is the name, 1
			// to 8 are fuel values, and 9 to 13 are time values.
			r.Cells[0].Value = item.RowName;

			// FuelCalc equal to 1 fills the per-100 km columns (2 and 4); any other value fills
			// the per-hour columns (1 and 3), so one pair always stays empty.
			if (item.FuelCalc == 1) 
			{
				r.Cells[2].Value = item.Combustion;
				r.Cells[4].Value = item.FUsageKM;
			}
			else
			{
				r.Cells[1].Value = item.Combustion;
				r.Cells[3].Value = item.FUsageHrs;
			}
			r.Cells[5].Value = item.FuelUsage;
			r.Cells[6].Value = item.FuelUsageNorm;
			r.Cells[7].Value = item.FuelDiff;
			r.Cells[8].Value = item.FuelDiffPercent;
			// Time columns hold formatted text rather than numbers; sorting goes through the Tag,
			// not the cell value.
			r.Cells[9].Value = TimeSpanFormat(item.TimeNorm);
			r.Cells[10].Value = TimeSpanFormat(item.WorkTimeMo);
			r.Cells[11].Value = TimeSpanFormat(item.TimeDiff);
			// TimeDiffPercent stays a number, so the column's F1 format applies to it.
			r.Cells[12].Value = item.TimeDiffPercent;
			r.Cells[13].Value = TimeSpanFormat(item.IdleTime);

			// The Tag carries the RowData that RowComparerPrdm1Table reads when sorting.
			r.Tag = item;
		}

		/// <summary>
		/// Takes a number of seconds and returns the text shown in a time cell.
		/// </summary>
		private string TimeSpanFormat(int? sec)
		{
			if (!sec.HasValue) return "";

			// The absolute value is formatted and a minus sign is prefixed, so -90 gives "-"
			// followed by the text for 90. A null value gives an empty cell.
			return sec.Value >= 0 ? AGS.TimeSpanFormat(sec.Value, true, false) :
				"-" + AGS.TimeSpanFormat(-sec.Value, true, false);
		}

		private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Add-row is allowed only while sorting and is turned off again right after Grid.Sort.
			Grid.AllowUserToAddRows = true;
			// The column is taken from the clicked header's index.
			DataGridViewColumn newColumn = Grid.Columns[e.ColumnIndex];
			// The clicked column toggles between ascending and descending; a column with no glyph
			// yet starts ascending.
			newColumn.HeaderCell.SortGlyphDirection = newColumn.HeaderCell.SortGlyphDirection ==
				SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;

			// Only the clicked column keeps a sort glyph; all others are reset to None.
			foreach (DataGridViewColumn col in Grid.Columns)
			{
				if (!col.Name.Equals(newColumn.Name))
				{
					col.HeaderCell.SortGlyphDirection = SortOrder.None;    
				}
			}

			// Grid.Sort with an IComparer orders the rows through the comparer; the toggled glyph
			// passes on the sort direction.
			Grid.Sort(new RowComparerPrdm1Table(newColumn.HeaderCell.SortGlyphDirection, newColumn.Index));
			Grid.AllowUserToAddRows = false;
		}

		public class RowComparerPrdm1Table : IComparer
		{
			private IComparer<Prdm1DataSet.RowData> mCmpr;
	
			/// <summary>
			/// The grid index is turned into a column key once here, so every Compare call uses the
			/// same key.
			/// </summary>
			public RowComparerPrdm1Table(SortOrder sortOrder, int col)
			{
				mCmpr = new Prdm1DataSet.ReportData.RowComparer(GetCol(col), sortOrder);
			}

			public int Compare(object x, object y)
			{
				// Rows that are not DataGridViewRow instances sort after real rows; two such rows
				// compare equal.
				DataGridViewRow xRow = (x as DataGridViewRow);
				DataGridViewRow yRow = (y as DataGridViewRow);

				if (xRow == null)
				{
					return yRow == null ? 0 : 1;
				}
				if (yRow == null)
				{
					return -1;
				}

				// The tags are the RowData objects that SetRowCells, FillInfoRow and FillEmptyRow
				// stored.
				Prdm1DataSet.RowData first = xRow.Tag as Prdm1DataSet.RowData;
				Prdm1DataSet.RowData second = yRow.Tag as Prdm1DataSet.RowData;

				// Rows without a RowData tag sort to the end whatever the direction, because the
				// result is not negated here.
				if (first == null)
				{
					return second == null ? 0 : 1;
				}
				if (second == null)
				{
					return -1;
				}

				// The column comparer's result is negated, so its sense is reversed before the
				// grid applies it.
				return mCmpr.Compare(first, second) * -1;
			}

			/// <summary>
			/// Maps a grid column index to the RowData column key; the case order must match the
			/// column order in InitializeComponent. Unknown indexes fall back to RowName.
			/// </summary>
			private Prdm1DataSet.RowData.ECol GetCol(int indx)
			{
				switch (indx) 
				{
					case 0: return Prdm1DataSet.RowData.ECol.RowName;
					// Indexes 3 and 4 map to FUsageHrs and FUsageKM, the same values that
					// SetRowCells writes into cells 3 and 4.
					case 1: return Prdm1DataSet.RowData.ECol.CombustionHrs;
					case 2: return Prdm1DataSet.RowData.ECol.Combustion;
					case 3: return Prdm1DataSet.RowData.ECol.FUsageHrs;
					case 4: return Prdm1DataSet.RowData.ECol.FUsageKM;
					case 5: return Prdm1DataSet.RowData.ECol.FuelUsage;
					case 6: return Prdm1DataSet.RowData.ECol.FuelUsageNorm;
					case 7: return Prdm1DataSet.RowData.ECol.FuelDiff;
					case 8: return Prdm1DataSet.RowData.ECol.FuelDiffPercent;
					case 9: return Prdm1DataSet.RowData.ECol.TimeNorm;
					case 10: return Prdm1DataSet.RowData.ECol.WorkTime;
					case 11: return Prdm1DataSet.RowData.ECol.TimeDiff;
					case 12: return Prdm1DataSet.RowData.ECol.TimeDiffPercent;
					case 13: return Prdm1DataSet.RowData.ECol.IdleTime;
					default: return Prdm1DataSet.RowData.ECol.RowName;
				}
			}
		}		

		/// <summary>
		/// The grid's column order is fixed by InitializeComponent, and SetRowCells and GetCol both
		/// rely on it.
		/// </summary>
		private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
		private DataGridViewTextBoxColumn ColCar;
		private DataGridViewTextBoxColumn ColCombustionHrs;
		private DataGridViewTextBoxColumn ColCombustion;
		private DataGridViewTextBoxColumn ColFuelUsageHrsReal;
		private DataGridViewTextBoxColumn ColFuelUsageReal;
		private DataGridViewTextBoxColumn ColFuelUsage;
		private DataGridViewTextBoxColumn ColFuelUsageNorm;
		private DataGridViewTextBoxColumn ColFuelDiff;
		private DataGridViewTextBoxColumn ColFuelDiffPercent;
		private DataGridViewTextBoxColumn ColTimeNorm;
		private DataGridViewTextBoxColumn ColTimeReal;
		private DataGridViewTextBoxColumn ColTimeDiff;
		private DataGridViewTextBoxColumn ColTimeDiffPercent;
		private DataGridViewTextBoxColumn ColTimeWorkIdle;
		private IContainer components;

		private RepHeader Prdm1Head;
		/// <summary>
		/// Set by SetContent and read for the header dates.
		/// </summary>
		private Prdm1ParamsObj mParams;
		private Prdm1DataSet mReportData;

		/// <summary>
		/// Without a parent the header stays visible together with its name label.
		/// </summary>
		public Prdm1Table()
		{
			InitializeComponent();
			Header = Prdm1Head;
			Localize();
		}

		public Prdm1Table(FBaseDockReport parent) :
			base(parent, Torlafen.Reports.ContentType.Table)
		{
			// The header is hidden only after InitializeComponent has created it.
			InitializeComponent();
			Header = Prdm1Head;
			// When a parent is given, the header's name label and header are hidden.
			Prdm1Head.ShowLabelName(false);
			Prdm1Head.HideHeader();
			Localize();
		}
	}
}
