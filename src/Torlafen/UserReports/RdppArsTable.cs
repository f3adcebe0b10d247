/*
 * Shows the RDPP_ARS report as a header above a grid. InitContent must run first: it binds the
 * grid, defines the fifteen columns that map onto ResultTable columns and empties the view.
 * SetContent expects ReportData to be assigned beforehand. It fills the header from the parameters
 * and adds ResultTable's rows to the grid. ClearContent empties both header and rows. The report
 * title is rebuilt from the vehicle name after setup and after each SetContent.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.CommonComp;
using XPTable.Models;

namespace Torlafen.UserReports
{
	/// <summary>
	/// Table view of the RDPP_ARS report (working days of a vehicle per project), built as
	/// RdArsTable: one row per entry of RdppArsDataSet's result table.
	/// </summary>
	public class RdppArsTable : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components = null;
		private RdppArsParamsObj mParams;
		private RepHeader RdppArsHead;
		private BrwsTableDs TableView;
		private RdppArsDataSet mReportData;

		public RdppArsTable()
		{
			InitializeComponent();
			base.Header = RdppArsHead;
			Localize();
		}

		public RdppArsTable(FBaseDockReport parent)
			: base(parent, ContentType.History)
		{
			InitializeComponent();
			base.Header = RdppArsHead;
			Localize();
		}

		public RdppArsDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		public RdppArsParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RdppArsHead = new Torlafen.Reports.RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// RdppArsHead
			this.RdppArsHead.BackColor = System.Drawing.Color.White;
			this.RdppArsHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RdppArsHead.Location = new System.Drawing.Point(0, 0);
			this.RdppArsHead.MainDescName = "Pojazd";
			this.RdppArsHead.Name = "RdppArsHead";
			this.RdppArsHead.Size = new System.Drawing.Size(572, 79);
			// TableView
			this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.TableView.BackSummary = System.Drawing.Color.Beige;
			this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
			this.TableView.FullRowSelect = true;
			this.TableView.GridLines = XPTable.Models.GridLines.Both;
			this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TableView.IndexCol = -1;
			this.TableView.IndexNameCol = null;
			this.TableView.Location = new System.Drawing.Point(0, 79);
			this.TableView.Name = "TableView";
			this.TableView.NoItemsText = "";
			this.TableView.ShowSummary = true;
			this.TableView.Size = new System.Drawing.Size(572, 475);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			// RdppArsTable
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(572, 554);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RdppArsHead);
			this.DoubleBuffered = true;
			this.Name = "RdppArsTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);
		}

		public override bool InitContent()
		{
			// SetTableStyle further down receives BrwsTable, so the grid has to be assigned before
			// that call.
			BrwsTable = TableView;
			base.Header = RdppArsHead;

			// The second argument of each AddColumn names the RdppArsDataSet result-table column.
			base.AddColumn(new TextColumn(LC.Localizer["UserReports.ColWeekNo"], 70), "WeekNo", false);
			// The same WrkDay value feeds two columns: this one shows year-month-day, and the next
			// one uses "dddd" to show the full weekday name.
			base.AddColumn(new UTCColumn(LC.Localizer["UserReports.ColDate"], 80), "WrkDay", false, "yyyy-MM-dd");
			base.AddColumn(new UTCColumn(LC.Localizer["UserReports.ColDayName"], 80), "WrkDay", false, "dddd");
			base.AddColumn(new TextColumn(LC.Localizer["UserReports.ColProject"], 120), "Project", false);
			base.AddColumn(new NumberColumn(LC.Localizer["UserReports.ColNoDays"], 60), "NoDays", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new NumberColumn(LC.Localizer["UserReports.ColNoShifts"], 60), "NoShifts", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new NumberColumn(LC.Localizer["UserReports.ColHourPerShift"], 60), "HourPerShift", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new NumberColumn(LC.Localizer["UserReports.ColHourPerDay"], 60), "HourPerDay", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new XPTable.Models.DateTimeColumn(LC.Localizer["UserReports.ColStartTime"], 90), "StartTime", false, "HH:mm").Alignment = ColumnAlignment.Center;
			base.AddColumn(new XPTable.Models.DateTimeColumn(LC.Localizer["UserReports.ColStopTime"], 90), "StopTime", false, "HH:mm").Alignment = ColumnAlignment.Center;
			base.AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColWorkTime"], 90), "WorkTime", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColBreakTime"], 90), "BreakTime", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColOperBreak"], 70), "OperBreak", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColServBreak"], 70), "ServBreak", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColRestBreak"], 70), "RestBreak", false).Alignment = ColumnAlignment.Center;
			ReportElements.SetTableStyle(BrwsTable);
			TableView.ContextMenuStrip = this.ContextPopMenu;
			TableView.IndexNames.Add("WrkDay");
			SetReportTitle();
			// Starts from an empty header and grid. SetReportTitle above ran with mParams possibly
			// still null, which gives just the label and a trailing space.
			ClearContent();
			InitBrwsTableColumnsHints();
			return true;
		}

		public override void Localize()
		{
			// Localize runs from both constructors. Without a localizer, the header keeps the
			// label set in InitializeComponent.
			if (LC.Localizer != null)
			{
				RdppArsHead.MainDescName = LC.Localizer["UserReports.Vehicle"];
			}
		}

		public override void ClearContent()
		{
			RdppArsHead.ClearContent();
			// The row clearing is wrapped in BeginUpdate/EndUpdate so the grid is redrawn once
			// rather than per row.
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		public override void SetContent(IReportParameters param)
		{
			// Any other parameter type throws InvalidCastException here, and a null param fails on
			// the next line.
			mParams = (RdppArsParamsObj)param;
			// The parameter panels store UTC dates, so they are converted to local time for
			// display.
			RdppArsHead.DateFrom = mParams.DateStart.ToLocalTime();
			RdppArsHead.DateTo = mParams.DateStop.ToLocalTime();
			RdppArsHead.MainName = mParams.VehicleName;

			TableView.BeginUpdate();
			// This method does not call ClearRows, so callers use ClearContent to drop earlier
			// rows. If ReportData was never set, this line throws NullReferenceException.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();
			SetReportTitle();
		}

		private void SetReportTitle()
		{
			// Before SetContent, mParams is null and the vehicle name part is left empty.
			ReportTitle = String.Format("{0} {1}", LC.Localizer["UserReports.RDPP_ARS_Label"], mParams == null ? "" : mParams.VehicleName);
		}
	}
}
