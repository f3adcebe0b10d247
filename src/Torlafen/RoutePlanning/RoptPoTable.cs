/*
 * Shows the ROPT_PO results as a table under a report header. InitContent defines the columns and
 * binds each one to a field of the result rows. SetContent copies the period and selection into
 * the header and loads RoptPoDataSet.ResultTable, and ClearContent empties both. The dataset is
 * not built here: a caller assigns ReportData and SetContent only reads it. Constructor order
 * matters, because Localize writes to the header control, which exists only after
 * InitializeComponent.
 */
namespace Torlafen.RoutePlanning
{
	using System;
	using System.Windows.Forms;

	using XPTable.Models;

	using Torlafen.CommonComp;
	using Torlafen.Plugins;
	using Torlafen.LangTools;
	using Torlafen.Kernel;
	using Torlafen.Reports;

	/// <summary>
	/// Table view of ROPT_PO: one row per vehicle with its planned routes, points visited and
	/// missed, stop times, clients and planned against driven distance (RoptPoDataSet.ResultTable).
	/// </summary>
	public class RoptPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;

		private RoptPoParamsObj mParams = null;

		private RepHeader RoptPoHead;
		private BrwsTableDs TableView;

		private RoptPoDataSet mReportData;

		public RoptPoTable()
			: base()
		{
			InitializeComponent();

			// Hands the header control to the base class as this content's header, which is only
			// possible once InitializeComponent has created it.
			this.Header = RoptPoHead;
			Localize();
		}

		/// <summary>
		/// Ties the table to the given report window and passes ContentType.Table to the base,
		/// while the parameterless constructor leaves both to the base defaults.
		/// </summary>
		public RoptPoTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
			InitializeComponent();

			this.Header = RoptPoHead;
			Localize();
		}

		public RoptPoDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		public RoptPoParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RoptPoHead = new Torlafen.Reports.RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// RoptPoHead
			// 
			this.RoptPoHead.BackColor = System.Drawing.Color.White;
			this.RoptPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RoptPoHead.Location = new System.Drawing.Point(0, 0);
			this.RoptPoHead.MainDescName = "Jednostka";
			this.RoptPoHead.Name = "RoptPoHead";
			this.RoptPoHead.Size = new System.Drawing.Size(736, 79);
			this.RoptPoHead.TabIndex = 5;
			// 
			// TableView
			// 
			this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.TableView.BackSummary = System.Drawing.Color.Beige;
			this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
			this.TableView.FullRowSelect = true;
			this.TableView.GridLines = XPTable.Models.GridLines.Both;
			this.TableView.IndexCol = -1;
			this.TableView.IndexNameCol = null;
			this.TableView.Location = new System.Drawing.Point(0, 79);
			this.TableView.Name = "TableView";
			this.TableView.NoItemsText = "";
			this.TableView.ShowSummary = true;
			this.TableView.Size = new System.Drawing.Size(736, 603);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableView.TabIndex = 6;
			// 
			// RoptPoTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(736, 682);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RoptPoHead);
			this.DoubleBuffered = true;
			this.Name = "RoptPoTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);
		}

		public override bool InitContent()
		{
			// SetTableStyle below is given BrwsTable, so BrwsTable must point at TableView first.
			this.BrwsTable = TableView;

			// Each column is bound by name to a field of the result rows. The third argument is
			// true for the count, value and distance columns and false for the averages and the
			// percentage. The last argument is a number format, so F1 shows 12.345 as 12.3.
			AddColumn(new TextColumn(LC.Localizer["StdReports.Vehicle"], 140), "MOName");
			AddColumn(new NumberColumn(LC.Localizer["RoutePlan.ColRoutesCnt"], 70), "RoutesCnt", true);
			AddColumn(new NumberColumn(LC.Localizer["RoutePlan.ColPointsCnt"], 70), "PointsCnt", true);
			AddColumn(new NumberColumn(LC.Localizer["RoutePlan.ColVisited"], 70), "Visited", true);
			AddColumn(new NumberColumn(LC.Localizer["RoutePlan.ColNotVisited"], 70), "NotVisited", true);
			AddColumn(new DoubleColumn(LC.Localizer["RoutePlan.ColAvgPktRoute"], 70), "AvgPktRoute", false, "F1");
			AddColumn(new TimeSpanColumn(LC.Localizer["RoutePlan.ColAvgTime"], 70), "AvgTime");
			AddColumn(new TimeSpanColumn(LC.Localizer["RoutePlan.ColMinTime"], 70), "MinTime");
			AddColumn(new TimeSpanColumn(LC.Localizer["RoutePlan.ColMaxTime"], 70), "MaxTime");
			AddColumn(new DoubleColumn(LC.Localizer["RoutePlan.ColValue"], 90), "SumValue", true, "F2");
			AddColumn(new NumberColumn(LC.Localizer["RoutePlan.ColClientsCnt"], 70), "ClientsCnt", true);
			AddColumn(new NumberColumn(LC.Localizer["RoutePlan.ColClientsVisited"], 70), "ClientsVisited", true);
			AddColumn(new NumberColumn(LC.Localizer["RoutePlan.ColClientsDiff"], 70), "ClientsDiff", true);
			AddColumn(new DoubleColumn(LC.Localizer["RoutePlan.ColPlanDistance"], 80), "PlanDistance", true, "F1");
			AddColumn(new DoubleColumn(LC.Localizer["RoutePlan.ColRealDistance"], 80), "RealDistance", true, "F1");
			AddColumn(new DoubleColumn(LC.Localizer["RoutePlan.ColDiffDistance"], 80), "DiffDistance", true, "F1");
			AddColumn(new DoubleColumn(LC.Localizer["RoutePlan.ColDiffPercent"], 70), "DiffPercent", false, "F1");

			// Registers idMeasureObject as the index name for the rows.
			TableView.IndexNames.Add("idMeasureObject");

			ReportElements.SetTableStyle(BrwsTable);
			SetReportTitle();
			// The table starts empty, and data arrives only through SetContent.
			ClearContent();

			return true;
		}

		public override void Localize()
		{
			if (LC.Localizer != null)
			{
				RoptPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
			}
		}

		public override void ClearContent()
		{
			RoptPoHead.ClearContent();

			// BeginUpdate and EndUpdate bracket the change so the table redraws once instead of
			// once per row.
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		/// <summary>
		/// Expects the parameters and ReportData to be filled before the call.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			// A parameter object of another type, or null, leaves the header and rows as they
			// were.
			mParams = param as RoptPoParamsObj;
			if (mParams == null)
				return;

			// Parameters hold UTC times, and the header shows them in local time.
			RoptPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RoptPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RoptPoHead.MainName = mParams.SelParams;

			TableView.BeginUpdate();
			// Rows are added to whatever the table already holds, and only ClearContent empties
			// it.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();

			SetReportTitle();
		}

		private void SetReportTitle()
		{
			ReportTitle = LC.Localizer["StdReports.ROPT_PO_Label"];
		}
	}
}
