/*
 * Hosts the "RSLT_PO" report as a docked plugin form. InitContent installs an RsltPoParams panel.
 * Each OnNewReport call then adds a ReportElements entry holding a fresh RsltPoDataSet and opens
 * an RsltPoTable tab for it in DocPanel. CreateNewChart opens an RsltPoChart tab for the same
 * dataset. When the panel reports an engine-type change, the headers of every open table switch
 * between the electric and combustion variants.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
	/// <summary>
	/// Formularz ustawień paramterów dla raportu "Bilans paliwa"
	/// </summary>
	public class RsltPoForm : Torlafen.Reports.FBaseDockReport, IFormPlugin
	{
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Static, so a FormInfo assigned through Info on any instance is shared by every instance
        /// of this form.
        /// </summary>
        private static FormInfo mFormInfo;

        public RsltPoForm() : base("RSLT_PO")
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the localized title replaces the designer's Text
            // "RsltPoForm".
            Localize();
        }

        public override bool InitContent()
        {
            var parametersPanel = new RsltPoParams();
            // The handler walks all of Reports, so headers change in every open table tab, not
            // only the active one.
            parametersPanel.EngineTypeChangedToElectric += (isElectric) =>
            {
                if (isElectric)
                {
                    SwitchReportToElectricVehicle();
                }
                else
                {
                    SwitchReportToCombustionVehicle();
                }
            };
            ParamPanel = parametersPanel;
            return base.InitContent();
        }

        public override void Localize()
		{
			base.Localize();

			// Without a localizer the form keeps its designer title.
			if (null != LC.Localizer)
			{
				this.Text = LC.Localizer["StdReports.RsltPoForm"];
			}
		}

		#region IFormPlugin Members
		public FormInfo Info
		{
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}
		public System.Drawing.Icon FormIcon
		{
			get { return base.Icon; }
		}
		public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages
		{
			get { return null; }
		}
        #endregion

        protected override void OnNewReport(object sender, System.EventArgs e)
        {
            ReportElements ar = new ReportElements();
            ar.DataSet = new RsltPoDataSet();
            // Caption and Symbol both take the form's Symbol, which ParamPanel.SetDefaultDates and
            // the status label read below.
            ar.DataSet.Caption = Symbol;
            ar.DataSet.Symbol = Symbol;
            ar.DataSet.Title = null;
            Reports.Add(ar);

            // Index must be set before CreateNewDocument, which puts it in the tab title; Index 3
            // gives "<TableTab text> 3".
            ar.Index = LastIndex;
            ActRepData = ar;

            CreateNewDocument(ar);

            ParamPanel.SetDefaultDates(ar.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = ar.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RsltPoParamsObj rpo = repData.DataSet.Parameters as RsltPoParamsObj;
            // The header reads Parameters as RsltPoParamsObj and appends its VehicleName to the
            // localized vehicle label.
            return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] +
                                              rpo.VehicleName, true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RsltPoTable rm = new RsltPoTable(this);
            rm.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            rm.ReportData = (RsltPoDataSet)rep.DataSet;
            rm.InitContent();
            // Stored in TableView so the engine-type handlers can find this table later.
            rep.TableView = rm;
            rm.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            RsltPoChart rm = new RsltPoChart(this);
            rm.Text = String.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            rm.DataSet = (RsltPoDataSet)rep.DataSet;
            rm.InitContent();
            rep.ChartView = rm;
            // Unlike the table, the chart also gets the report parameters after InitContent and
            // before being shown.
            rm.SetContent(rep.DataSet.Parameters);
            rm.Show(DocPanel);
        }

        private void SwitchReportToElectricVehicle()
        {
            foreach (var report in Reports)
            {
                var rsltPoTable = report.TableView as RsltPoTable;
                // Table views of any other type are skipped.
                if (rsltPoTable != null)
                {
                    rsltPoTable.SetHeadersForElectricVehicle();
                }
            }
        }
        
        private void SwitchReportToCombustionVehicle()
        {
            foreach (var report in Reports)
            {
                var rsltPoTable = report.TableView as RsltPoTable;
                if (rsltPoTable != null)
                {
                    rsltPoTable.SetHeadersForCombustionVehicle();
                }
            }
        }
        
        protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The designer container is disposed only on an explicit Dispose, not during
				// finalization.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Kod generowany przez Projektanta formularzy systemu Windows

		/// <summary>
		/// This method is required by the Designer. 
		/// Do not use the code editor to modify the contents of this method.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RsltPoForm));
			this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(765, 25);
			// 
			// RsltPoForm
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(765, 552);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RsltPoForm";
			this.Text = "RsltPoForm";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
