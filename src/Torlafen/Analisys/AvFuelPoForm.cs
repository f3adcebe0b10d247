/*
 * Dock report window for the fuel-fill report, registered as a form plugin under the key passed to
 * the base constructor. InitContent puts in the parameter panel. Each new report gets its own
 * AvFuelPoDataSet and a table view in the dock panel; no chart is created.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;
using System.Collections.Generic;
using System.Drawing;

namespace Torlafen.Analisys
{
	public class AvFuelPoForm : Torlafen.Reports.FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so every instance of this form shares the same plugin info.
		/// </summary>
		private static FormInfo mFormInfo = null;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public AvFuelPoForm():
			base("AV_FUEL_PO")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Localize();

			// Sets which toolbar buttons the base report form shows.
			ButtonsMask = EToolbarItems.Print | EToolbarItems.ToClipboard | EToolbarItems.General
				| EToolbarItems.CalendarsBtn | EToolbarItems.NewPrivateReport | EToolbarItems.Refresh | EToolbarItems.Settings;
		}
		public override bool InitContent()
		{
			// Must be set before base.InitContent so the base can use this panel; OnNewReport
			// later calls SetDefaultDates on it.
			ParamPanel = new AvFuelPoParams();
			return base.InitContent();
		}

		public override void Localize()
		{
			base.Localize();
			if (LC.Localizer != null)
				Text = LC.Localizer["Analisys.FReportAvFuelPo"];
		}

		#region Plugins
		public FormInfo Info
		{
			get{ return mFormInfo;}
			set{mFormInfo = value;}
		}

		public System.Drawing.Icon FormIcon
		{
			get{return this.Icon;}
		}

		public Dictionary<EFormImage, Image> FormImages
		{
			get { return null; }
		}
		#endregion

		/// <summary>
		/// Sets the index before CreateNewDocument, because the table tab's caption uses rep.Index.
		/// </summary>
		protected override void OnNewReport(object sender, System.EventArgs e)
		{

			ReportElements rep = new ReportElements();
			rep.DataSet = new AvFuelPoDataSet();
			rep.DataSet.Caption = Symbol;
			rep.DataSet.Symbol = Symbol;
			rep.DataSet.Title = null;
			Reports.Add(rep);
			rep.Index = LastIndex;

			ActRepData = rep;

			CreateNewDocument(rep);
			ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

			ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
			base.OnNewReport(sender, e);
		}

		protected override RepViewHeader FillActiveRepHead(ReportElements repData)
		{
			var aPar = repData.DataSet.Parameters;

			// The header uses only the report data; the parameters read above are not passed to
			// it.
			return new RepViewHeader(repData, "");
		}

		protected override void CreateNewDocument(ReportElements rep)
		{
			AvFuelPoTable tableView = new AvFuelPoTable(this);
			tableView.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			// The table view reads this report's own data set, so several reports in one form stay
			// separate.
			tableView.ReportData = (AvFuelPoDataSet)rep.DataSet;
			tableView.InitContent();
			rep.TableView = tableView;

			tableView.Show(DocPanel);
		}

		protected override void CreateNewChart(ReportElements rep)
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AvFuelPoForm));
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(758, 25);
			// 
			// ToolBar
			// 
			this.ToolBar.Size = new System.Drawing.Size(758, 25);
			// 
			// DocPanel
			// 
			this.DocPanel.Size = new System.Drawing.Size(758, 502);
			// 
			// AvFuelPoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(758, 552);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "AvFuelPoForm";
			this.Text = "AvFuelPoForm";
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
