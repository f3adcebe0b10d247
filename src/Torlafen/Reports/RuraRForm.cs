/*
 * Dockable window of the RURA_R report that connects the parameter panel, the data set, the table
 * tab and the chart tab. Each OnNewReport creates a fresh RuraRDataSet inside a ReportElements
 * entry, registers the entry in Reports and opens a table tab bound to it. CreateNewChart binds a
 * chart tab to the same data set and passes it the parameters that the data set holds. The form
 * description behind Info is static, so every instance of this window shares it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using System.Data;


namespace Torlafen.Reports
{
    /// <summary>
    /// Report usage statistics - how often reports were generated
    /// </summary>
    public class RuraRForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shared by all instances of the form and set through Info.
        /// </summary>
        private static FormInfo mFormInfo;
        public RuraRForm()
            : base("RURA_R")
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Runs after InitializeComponent, so the localized caption replaces the designer text.
            Localize();
        }

        public override bool InitContent()
        {
            // The parameter panel is created here, before the base initialization runs.
            ParamPanel = new RuraRParams();
            return base.InitContent();
        }
        #region ILocalizable Members

        //Metoda localizuje tylko elementy nie zależne od raportu.
        public override void Localize()
        {
            base.Localize();
            // Without a localizer, the designer caption "RuraRForm" stays in place.
            if (LC.Localizer != null)
                Text = LC.Localizer["StdReports.RuraRForm"];
        }

        #endregion
        #region IFromPlugin Members

        public FormInfo Info
        {
            get { return RuraRForm.mFormInfo; }
            set { RuraRForm.mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return base.Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            // No extra form images are supplied; only FormIcon provides a picture.
            get { return null; }
        }

        #endregion
        /// <summary>
        /// Creation of new report result - table and chart.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements RepData = new ReportElements();
            // Each new report gets its own data set, so tabs opened earlier keep their results.
            RepData.DataSet = new RuraRDataSet();
            RepData.DataSet.Caption = Symbol;
            RepData.DataSet.Symbol = Symbol;
            RepData.DataSet.Title = null; // static title will be used
            Reports.Add(RepData);
            // The index is read after the entry has been added to Reports. It numbers the tab
            // captions built in CreateNewDocument and CreateNewChart.
            RepData.Index = LastIndex;
            ActRepData = RepData;
            CreateNewDocument(RepData);
            // Default dates are looked up by the data set symbol, which is also the text shown in
            // the status bar.
            ParamPanel.SetDefaultDates(RepData.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = RepData.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Create content of heading.
        /// </summary>
        /// <param name="repData">Description of report</param>
        /// <returns>Filled header</returns>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            //Wypełnia nagłówek raportu
            return new RepViewHeader(repData, LC.Localizer["StdReports.AllReports"]);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RuraRTable t = new RuraRTable((FBaseDockReport)this);
            t.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // The cast requires the entry's data set to be a RuraRDataSet, which OnNewReport
            // ensures for the entries it creates.
            t.ReportData = (RuraRDataSet)rep.DataSet;
            // InitContent defines the table columns before the tab is shown.
            t.InitContent();
            rep.TableView = t;
            t.Show(this.DocPanel);
        }
        
        protected override void CreateNewChart(ReportElements rep)
        {
            RuraRChart t = new RuraRChart((FBaseDockReport)this);
            t.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            t.DataSet = (RuraRDataSet)rep.DataSet;
            t.InitContent();
            rep.ChartView = t;
            // The chart receives the parameters held by the data set, which is the copy made when
            // they were assigned to it.
            t.SetContent(rep.DataSet.Parameters);
            t.Show(this.DocPanel);
            
        }
        

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuraRForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(755, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(755, 502);
            // 
            // RuraRForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(755, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RuraRForm";
            this.Text = "RuraRForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
