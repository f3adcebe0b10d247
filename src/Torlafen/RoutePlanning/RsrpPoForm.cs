/*
 * Dockable form for the RSRP_PO report. It installs RsrpPoParams as the parameter panel and
 * creates an RsrpPoDataSet for each new report. Each dataset is shown in an RsrpPoTable docked as
 * a tab, and every view is titled with the vehicle name from its parameters. Chart creation does
 * nothing, and the chart toolbar button is hidden.
 */
using System.Windows.Forms;
using Torlafen.LangTools;

namespace Torlafen.RoutePlanning
{
	// Форма отчёта RSRP_PO
	public class RsrpPoForm : Torlafen.Reports.FBaseDockReport, ILocalizable, Torlafen.Plugins.IFormPlugin, Torlafen.Plugins.IFormInitialize
	{
		private System.ComponentModel.IContainer components;

		public RsrpPoForm() : base("RSRP_PO")
		{
			InitializeComponent();
			this.Icon = Torlafen.Reports.Properties.Resources.ReportEvent16ico;
			Localize();
			// Shows every toolbar item except the chart.
			ButtonsMask = EToolbarItems.ALL & ~EToolbarItems.CHART;
		}

		public override bool InitContent()
		{
			// OnNewReport later sets default dates on this panel.
			this.ParamPanel = new RsrpPoParams();
			return base.InitContent();
		}

		// мультиязычность
		public override void Localize()
		{
			base.Localize();
			if (LC.Localizer == null) return;
			Text = LC.Localizer["StdReports.RsrpPoForm"];
		}

		#region IFormPlugin Members

		/// <summary>
		/// The field is static, so all instances of this form share the plugin info.
		/// </summary>
		private static Torlafen.Plugins.FormInfo mFormInfo;

		public Torlafen.Plugins.FormInfo Info
		{
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		public System.Drawing.Icon FormIcon
		{
			get { return this.Icon; }
		}

		public System.Collections.Generic.Dictionary<Torlafen.Plugins.EFormImage, System.Drawing.Image> FormImages
		{
			get { return null; }
		}

		#endregion

		#region Overrides of FBaseDockReport

		protected override void OnNewReport(object sender, System.EventArgs e)
		{
			// The report is registered and made active before its table is created; then the dates
			// default to the full month from its first day, the status bar shows the symbol, and
			// the base handler runs last.
			Torlafen.Reports.ReportElements rep = new Torlafen.Reports.ReportElements();
			rep.DataSet = new RsrpPoDataSet();
			rep.DataSet.Caption = Symbol;
			rep.DataSet.Symbol = Symbol;
			rep.DataSet.Title = null;
			Reports.Add(rep);
			rep.Index = LastIndex;
			ActRepData = rep;
			CreateNewDocument(rep);

			ParamPanel.SetDefaultDates(rep.DataSet.Symbol,
																 Torlafen.Kernel.EReportDefDates.FirstDayMonth,
																 Torlafen.Reports.EPeriods.FullMonth);
			ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

			base.OnNewReport(sender, e);
		}

		protected override Torlafen.Reports.RepViewHeader FillActiveRepHead(Torlafen.Reports.ReportElements repData)
		{
			RsrpPoParamsObj parms = repData.DataSet.Parameters as RsrpPoParamsObj;
			// The header is the localized vehicle label followed by the vehicle name from the
			// report's parameters.
			return new Torlafen.Reports.RepViewHeader(repData, Torlafen.LangTools.LC.Localizer["StdReports.Vehicle__"] + parms.VehicleName, true);
		}

		protected override void CreateNewDocument(Torlafen.Reports.ReportElements rep)
		{
			RsrpPoTable table = new RsrpPoTable(this);
			// The tab caption is the localized table label followed by the report's index.
			table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			table.ReportData = (RsrpPoDataSet)rep.DataSet;
			table.InitContent();
			rep.TableView = table;
			table.Show(DocPanel);
		}

		protected override void CreateNewChart(Torlafen.Reports.ReportElements rep)
		{
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(765, 25);
			// 
			// RsrpPoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(765, 552);
			this.Name = "RsrpPoForm";
			this.Text = "RsrpPoForm";
			this.ResumeLayout(false);
		}
	}
}
