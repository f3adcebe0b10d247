/*
 * Hosts the report window for symbol "RDP_PR". InitContent installs the parameter panel. Each new
 * report gets its own RdpPrDataSet and a table document docked in DocPanel. The header shows the
 * worker name from the parameters, and charts are not created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;

using FentaTo;
using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using System.Data.SqlClient;


namespace Torlafen.Reports
{
	public class RdpPrForm : FBaseDockReport, Torlafen.LangTools.ILocalizable, IFormPlugin, IFormInitialize
	{

		/// <summary>
		/// Static, so Info is shared by every instance of this form.
		/// </summary>
		static FormInfo mFormInfo;
		private System.ComponentModel.IContainer components;

		public RdpPrForm() : base("RDP_PR") {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Localize();

			// Bit flags selecting which toolbar items the base form shows.
			ButtonsMask =
					EToolbarItems.BItemNew |
					EToolbarItems.BItemTable |
					EToolbarItems.BItemPreview |
					EToolbarItems.BItemPrint |
					EToolbarItems.BItemDoc |
					EToolbarItems.BItemExcel |
					EToolbarItems.BItemGenerate |
					EToolbarItems.BItemCancel |
					EToolbarItems.BItemHelp |
					EToolbarItems.BItemPrintAll |
					EToolbarItems.BItemExportAll |
					EToolbarItems.BItemGenerateAll |
					EToolbarItems.BItemMail |
					EToolbarItems.BItemCsv |
					EToolbarItems.BItmemXML1;
		}

		#region Init, localize and set views

		public override bool InitContent()
		{
			// The panel is set before the base initialization runs.
			ParamPanel = new RdpPrParams();
			return base.InitContent();
		}

		public override void Localize() {
			base.Localize();
			// Without a localizer the title keeps the designer text.
			if (LC.Localizer != null) {				
				Text = LC.Localizer["StdReports.RdpPrForm"];
			}
		}
		#endregion

		#region IFormPlugin Members
		public FormInfo Info {
			get {
				return mFormInfo;
			}
			set {
				mFormInfo = value;
			}
		}

		public Icon FormIcon {
			get {
				return this.Icon;
			}
		}

		public Dictionary<EFormImage, Image> FormImages {
			get {
				// No images are supplied; callers get null.
				return null;
			}
		}
		#endregion

		#region Form manipulation methods
		protected override void OnNewReport(object sender, EventArgs e) {
			ReportElements rep = new ReportElements();
			rep.DataSet = new RdpPrDataSet();
			rep.DataSet.Caption = Symbol;
			rep.DataSet.Symbol = Symbol;
			rep.DataSet.Title = null;
			Reports.Add(rep);
			// Index must be set before CreateNewDocument, which puts it in the tab title.
			rep.Index = LastIndex;
			ActRepData = rep;

			CreateNewDocument(rep);
			ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
			base.OnNewReport(sender, e);
		}

		protected override RepViewHeader FillActiveRepHead(ReportElements repData) {
			// Parameters is null until the data set's setter has run, so par would then be null.
			RdpPrParamsObj par = (RdpPrParamsObj)repData.DataSet.Parameters;			
			return new RepViewHeader(repData,
									 LC.Localizer["StdReports.Worker__"] + par.WorkerName,
									 true);
		}

		protected override void CreateNewDocument(ReportElements rep) {
			RdpPrTable table_document = new RdpPrTable(this);
			table_document.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			// The cast holds because OnNewReport always creates an RdpPrDataSet.
			table_document.ReportData = (RdpPrDataSet)rep.DataSet;
			table_document.InitContent();

			rep.TableView = table_document;
			table_document.Show(DocPanel);
		}

		/// <summary>
		/// Empty override: this report has no chart view.
		/// </summary>
		protected override void CreateNewChart(ReportElements rep) { }

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Designer components are disposed before the base form.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RdpPrForm));
			this.SuspendLayout();
			// 
			// reportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(765, 25);
			// 
			// RdpPrForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(765, 552);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RdpPrForm";
			this.Text = "RdpPrForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
