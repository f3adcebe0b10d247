/*
 * Provides the dockable RZZDA_PO report window. InitContent installs the RzzdaPoParams panel.
 * OnNewReport creates a RzzdaPoDataSet, registers it in Reports and opens a table tab for it.
 * CreateNewChart wires a RzzdaPoChart to the same data set in the order the chart needs: DataSet,
 * then InitContent, then SetContent.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;

namespace Torlafen.Reports {
	public class RzzdaPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize {
		#region interface IFormPlugin
		/// <summary>
		/// Static, so one FormInfo is shared by every instance of this form.
		/// </summary>
		private static FormInfo mFormInfo;
		public FormInfo Info {
			get {return mFormInfo;}
			set {mFormInfo = value;}
		}
		public System.Drawing.Icon FormIcon { get { return this.Icon;}}
		public System.Collections.Generic.Dictionary<EFormImage,System.Drawing.Image> FormImages
		{ get { return null;}}
		#endregion
		private IContainer components;
		
		public RzzdaPoForm() : base("RZZDA_PO") {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Localize();
		}
		
		
		public override bool InitContent()
		{
            // The panel must exist before base.InitContent runs and before OnNewReport calls
            // SetDefaultDates on it.
            ParamPanel = new RzzdaPoParams();
            
			return base.InitContent();
		}

		public override void Localize() {
			base.Localize();
			if(LC.Localizer!=null) {
				Text = LC.Localizer["StdReports.RzzdaPoForm"];
			}
		}

		protected override void OnNewReport(object sender, EventArgs e) {
			ReportElements tr = new ReportElements();
			// Caption and Symbol both come from the form's Symbol, and Title is left null.
			tr.DataSet			= new RzzdaPoDataSet();

			tr.DataSet.Caption	= Symbol;
			tr.DataSet.Symbol	= Symbol;
			tr.DataSet.Title	= null;

			Reports.Add(tr);
			// Index is read after the report is added, and it must be set before
			// CreateNewDocument, which puts it in the tab text.
			tr.Index		= LastIndex;
			ActRepData		= tr;
			
			CreateNewDocument(tr);

            ParamPanel.SetDefaultDates(tr.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = tr.DataSet.Symbol;
                
            base.OnNewReport(sender, e);
		}

		protected override RepViewHeader FillActiveRepHead(ReportElements repData)
		{
			IReportParameters par = repData.DataSet.Parameters;
			return new RepViewHeader(repData,String.Empty);
		}

		protected override void CreateNewDocument(ReportElements rep)
		{
            var reportTable = new RzzdaPoTable(this);
			reportTable.Text	= LC.Localizer["StdReports.TableTab"];
			reportTable.Text	+= " " + rep.Index;
			// The cast assumes the data set created in OnNewReport.
			reportTable.ReportData = (RzzdaPoDataSet)rep.DataSet;
			reportTable.InitContent(); 
			rep.TableView = reportTable;
			reportTable.Show(DocPanel);
		}

		protected override void CreateNewChart(ReportElements rep)
		{
			RzzdaPoChart reportChart = new RzzdaPoChart(this);
			reportChart.Text		= LC.Localizer["StdReports.ChartTab"];
			reportChart.Text		+= " " + rep.Index;
			reportChart.DataSet 	= (RzzdaPoDataSet)rep.DataSet;
			// InitContent sets the DataSource that the DataBind call in SetContent relies on, so
			// it must come first.
			reportChart.InitContent();   
			rep.ChartView		= reportChart;
			reportChart.SetContent(rep.DataSet.Parameters);
			reportChart.Show(DocPanel);
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzzdaPoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RzzdaPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RzzdaPoForm";
            this.Text = "RzzdaPoForm";
            this.ResumeLayout(false);

        }
	}
}
