/*
 * Shows the RCPP_PO result as a header above a summary-enabled table. InitContent defines the
 * worker, route-time and distance columns and empties the view. SetContent fills the header from
 * the RcppPoParamsObj and appends the rows of the dataset held in ReportData. ReportData must be
 * assigned before SetContent, which reads EntryTable without a null check.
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
	/// Table of the RCPP_PO report: the drivers of the vehicle in the period, each with the time and
	/// distance of the routes they drove (RcppPoDataSet.EntryTable).
	/// </summary>
	public class RcppPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		private RcppPoParamsObj mParams;
		private RepHeader RcppPoHead;
		private BrwsTableDs TableView;
		private RcppPoDataSet mReportData;

		public RcppPoTable()
		{
			InitializeComponent();
			this.Header = RcppPoHead;
			Localize();
		}

		public RcppPoTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
			InitializeComponent();
			this.Header = RcppPoHead;
			Localize();
		}

		public RcppPoDataSet ReportData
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
			this.RcppPoHead = new RepHeader();
			this.TableView = new BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			this.RcppPoHead.BackColor = System.Drawing.Color.White;
			this.RcppPoHead.Dock = DockStyle.Top;
			this.RcppPoHead.Name = "RcppPoHead";
			this.RcppPoHead.Size = new System.Drawing.Size(567, 79);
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
			this.Controls.Add(this.RcppPoHead);
			this.Name = "RcppPoTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// This method defines columns, so it is meant to run once. It ends with ClearContent, so
		/// the view starts empty until SetContent arrives.
		/// </summary>
		public override bool InitContent()
		{
			this.BrwsTable = this.TableView;
			this.Header = this.RcppPoHead;

			Column col;
			// The second argument of each AddColumn names the source column in EntryTable that
			// feeds it.
			col = AddColumn(new TextColumn(LC.Localizer["StdReports.ColWorker"], 200), "WorkerName");
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColRouteTime"], 100), "RouteTime", true);
			col.Alignment = ColumnAlignment.Right;
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColDistance"], 80), "Distance", true, "F1");
			col.Alignment = ColumnAlignment.Right;

			ReportElements.SetTableStyle(this.BrwsTable);
			// Rows are indexed by the idUser column of EntryTable.
			TableView.IndexNames.Add("idUser");
			SetReportTitle();
			ClearContent();
			InitBrwsTableColumnsHints();
			return true;
		}

		public override void Localize()
		{
			if (LC.Localizer != null)
				RcppPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
		}

		public override void ClearContent()
		{
			RcppPoHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		public override void SetContent(IReportParameters param)
		{
			// The cast throws for a parameters object of another report, and a null argument fails
			// at the next line.
			mParams = (RcppPoParamsObj)param;
			RcppPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RcppPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RcppPoHead.MainName = mParams.VehicleName;

			TableView.BeginUpdate();
			// AddRows appends to the existing rows, so ClearContent must run first or rows from an
			// earlier run remain.
			TableView.AddRows(mReportData.EntryTable);
			TableView.EndUpdate();

			SetReportTitle();
		}

		private void SetReportTitle()
		{
			// Before any parameters arrive, the title is the label followed by a space and an
			// empty name.
			ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RCPP_PO_Label"],
				mParams != null ? mParams.VehicleName : "");
		}
	}
}
