/*
 * Shows the RDP_PR result for one worker as a header above a daily table. InitContent defines the
 * date, start and stop, time, distance, effective-share, vehicle-count and fuel columns, and sets
 * the share's summary to a ratio of summed times instead of a sum. SetContent puts the period and
 * worker name into the header and appends the rows of ReportData.ResultTable. ReportData must be
 * set before SetContent is called. The title is rebuilt from the worker name each time.
 */
using System.Windows.Forms;
using XPTable.Models;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
	/// <summary>
	/// Table of the RDP_PR report: one row a day of the worker's routes (first start, last stop, work,
	/// route, vehicle work and effective work times, vehicles driven, fuel and distance).
	/// </summary>
	public class RdpPrTable : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		private RdpPrParamsObj mParams;
		private RepHeader RdpPrHead;
		private BrwsTableDs TableView;
		private RdpPrDataSet mReportData;

		public RdpPrTable()
		{
			InitializeComponent();
			this.Header = RdpPrHead;
			Localize();
		}

		public RdpPrTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
			InitializeComponent();
			this.Header = RdpPrHead;
			Localize();
		}

		public RdpPrDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RdpPrHead = new RepHeader();
			this.TableView = new BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			this.RdpPrHead.BackColor = System.Drawing.Color.White;
			this.RdpPrHead.Dock = DockStyle.Top;
			this.RdpPrHead.Name = "RdpPrHead";
			this.RdpPrHead.Size = new System.Drawing.Size(567, 79);
			this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.TableView.BackSummary = System.Drawing.Color.Beige;
			this.TableView.Dock = DockStyle.Fill;
			this.TableView.FullRowSelect = true;
			this.TableView.GridLines = GridLines.Both;
			this.TableView.IndexCol = -1;
			this.TableView.Name = "TableView";
			this.TableView.NoItemsText = "";
			this.TableView.ShowSummary = true;
			this.ClientSize = new System.Drawing.Size(567, 554);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RdpPrHead);
			this.Name = "RdpPrTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);
		}

		public override bool InitContent()
		{
			this.BrwsTable = this.TableView;
			this.Header = this.RdpPrHead;

			Column col;
			// Only the date part of WrkDay is shown, formatted as year-month-day, for example
			// 2000-01-31.
			col = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColDate"], 100), "WrkDay", false, "yyyy-MM-dd");
			// Start and stop times come already formatted as local-time strings. As text columns
			// they take no summary argument.
			col = AddColumn(new TextColumn(LC.Localizer["StdReports.ColBeginWrkTime"], 110), "StartTimeLocalStr");
			col = AddColumn(new TextColumn(LC.Localizer["StdReports.ColEndWrkTime"], 110), "StopTimeLocalStr");
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTime"], 100), "WorkerTime", true);
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColRouteTime"], 100), "RouteTime", true);
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColDistance"], 80), "Distance", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTimeMO"], 100), "WorkTimeMO", true);
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColEffectTime"], 100), "EffectTime", true);
			col.Alignment = ColumnAlignment.Center;
			// P0 shows the fraction as a whole percent, so a row value of 0.753 appears as 75%. In
			// the summary row, 6 hours of effective time over 8 hours of route time gives 0.75,
			// shown as 75%.
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColEffWork"], 80), "EffectWork", true, "P0");
			col.Alignment = ColumnAlignment.Center;
			// The summary's share is the summed effective time over the summed route time.
			this.TableView.ColumnAlgorithm(col, "EffectTime RouteTime /");
			// The vehicle count is passed false, unlike the time, distance and fuel columns, which
			// are passed true.
			col = AddColumn(new NumberColumn(LC.Localizer["StdReports.ColMOCnt"], 80), "MOCnt", false);
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelUse"], 60), "FuelUsage", true, "F1");
			col.Alignment = ColumnAlignment.Center;

			ReportElements.SetTableStyle(this.BrwsTable);
			// Rows are indexed by WrkDay, so each row is one day.
			TableView.IndexNames.Add("WrkDay");
			SetReportTitle();
			ClearContent();
			InitBrwsTableColumnsHints();
			return true;
		}

		public override void Localize()
		{
			if (LC.Localizer != null)
				RdpPrHead.MainDescName = LC.Localizer["StdReports.Worker"];
		}

		public override void ClearContent()
		{
			RdpPrHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		public override void SetContent(IReportParameters param)
		{
			// The cast throws for parameters of another report, and a null argument fails on the
			// next line.
			mParams = (RdpPrParamsObj)param;
			RdpPrHead.DateFrom = mParams.DateStart.ToLocalTime();
			RdpPrHead.DateTo = mParams.DateStop.ToLocalTime();
			RdpPrHead.MainName = mParams.WorkerName;

			TableView.BeginUpdate();
			// The rows come from ResultTable and are appended to what is already shown, so
			// ClearContent must run first.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();

			SetReportTitle();
		}

		private void SetReportTitle()
		{
			// The worker name follows the report label. Before any parameters are set, an empty
			// name is used.
			ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RDP_PR_Label"],
				mParams != null ? mParams.WorkerName : "");
		}
	}
}
