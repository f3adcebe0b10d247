using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
	/// <summary>
	/// Plugin form for the RZMP_PR report. Each new report opens a table page for a worker and date
	/// range.
	/// </summary>
	public class RzmpPrForm : FBaseDockReport, Torlafen.LangTools.ILocalizable, IFormPlugin, IFormInitialize {
		
		#region Constructors and destructor

		/// <summary>
		/// The symbol passed to the base becomes Symbol, which is used as the data set's caption
		/// and code name.
		/// </summary>
		public RzmpPrForm() : base("RZMP_PR") {
			InitializeComponent();
			Localize();
			// No chart item is listed, and CreateNewChart does nothing.
			ButtonsMask = EToolbarItems.BItemNew | EToolbarItems.BItemTable | EToolbarItems.BItemPreview | EToolbarItems.BItemPrint |
										EToolbarItems.BItemDoc | EToolbarItems.BItemExcel | EToolbarItems.BItemGenerate | EToolbarItems.BItemCancel |
										EToolbarItems.BItemHelp | EToolbarItems.BItemPrintAll | EToolbarItems.BItemExportAll | EToolbarItems.BItemGenerateAll |
										EToolbarItems.BItemMail | EToolbarItems.BItemCsv	| EToolbarItems.BItmemXML1;
		}

		#endregion

		private System.ComponentModel.IContainer components;

		#region FBaseReport abstract members implementation

		public override bool InitContent() {
			// The panel must exist before OnNewReport, which calls SetDefaultDates on it.
			ParamPanel = new RzmpPrParams();
			return base.InitContent();
		}

		/// <summary>
		/// Localize all strings stored in this form
		/// </summary>
		public override void Localize() {
			base.Localize();
			if (LC.Localizer == null) return;
			this.Text = LC.Localizer["StdReports.RzmpPrForm"];
		}
		#endregion

		#region Plugin system implementation

		#region Plugin descriptors
		/// <summary>
		/// Static, so every instance shares one descriptor.
		/// </summary>
		private static FormInfo mFormInfo = null;

		public FormInfo Info {
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		public Icon FormIcon {
			get { return this.Icon; }
		}

		public Dictionary<EFormImage, Image> FormImages {
			get { return null; }
		}

		#endregion

		#endregion

		/// <summary>
		/// Called when new report page has been requested by user.
		/// </summary>
		/// <param name="sender">Caller object</param>
		/// <param name="e">Event's arguments</param>
		protected override void OnNewReport(object sender, EventArgs e) {
			ReportElements rep = new ReportElements();
			// Must be an RzmpPrDataSet, because CreateNewDocument casts it to that type.
			rep.DataSet = new RzmpPrDataSet();
			rep.DataSet.Caption = Symbol;
			rep.DataSet.Symbol = Symbol;
			rep.DataSet.Title = null;
			Reports.Add(rep);
			rep.Index = LastIndex;
			ActRepData = rep;
			// Runs after the data set is set up and the report registered, since the new page
			// takes rep.Index and rep.DataSet.
			CreateNewDocument(rep);
			ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
			base.OnNewReport(sender, e);
		}

		/// <summary>
		/// Creates the header of report window to display parameters used
		/// </summary>
		/// <returns>Data panel with parameters description</returns>
		protected override RepViewHeader FillActiveRepHead(ReportElements repData) {
			RzmpPrParamsObj prm = (repData.DataSet.Parameters as RzmpPrParamsObj);
			return new RepViewHeader(repData, LC.Localizer["StdReports.Worker__"] + prm.WorkerName, true);
		}


		/// <summary>
		/// Creates the new document (tab) for report (calles by OnNewReport())
		/// </summary>
		/// <param name="rep">Rep.</param>
		protected override void CreateNewDocument(ReportElements rep) {
			RzmpPrTable tab = new RzmpPrTable(this);
			tab.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index); 
			// ReportData is set before InitContent so the page has its data set when it
			// initialises.
			tab.ReportData = (RzmpPrDataSet)rep.DataSet;
			tab.InitContent();
			rep.TableView = tab;
			tab.Show(this.DocPanel);
		}

		/// <summary>
		/// Creates the new document (tab) for chart.
		/// </summary>
		/// <param name="rep">Report data set (created by calling OnNewReport()).</param>
		protected override void CreateNewChart(ReportElements rep) {
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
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
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzmpPrForm));
			this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(765, 25);
			// 
			// RzmpPrForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(765, 552);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RzmpPrForm";
			this.Text = "RzmpPrForm";
			this.ResumeLayout(false);
		}
		#endregion
		
	}
}
