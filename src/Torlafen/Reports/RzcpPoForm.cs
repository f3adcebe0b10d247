/*
 * Hosts the RZCP_PO report in a docking window. InitContent installs the RzcpPoParams panel, and
 * each new report gets a fresh RzcpPoDataSet and a table tab, with a chart tab built by
 * CreateNewChart. OnNewReport relies on InitContent having run, since it sets default dates on
 * ParamPanel. Plugin metadata lives in a static FormInfo shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    public class RzcpPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so setting Info on one instance changes it for all instances.
        /// </summary>
        private static FormInfo mFormInfo;

        #region Private Members

        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructors

        /// <summary>
        /// Passes the report code to the base constructor, then localizes the caption.
        /// </summary>
        public RzcpPoForm() : base("RZCP_PO")
        {
            InitializeComponent();
            Localize();
        }

        #endregion

        #region IReportForm

        public override bool InitContent()
        {
            // The panel must exist before base.InitContent runs and before any OnNewReport call
            // uses it.
            ParamPanel = new RzcpPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.FReportFuel"];
            }
        }

        #endregion

        #region IFormPlugin

        // public properties
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }

        }//Info

        public Icon FormIcon { get { return base.Icon; } }

        public Dictionary<EFormImage, Image> FormImages
        {
            // No form images are supplied.
            get { return null; }

        }//IFormPlugin.FormImages
        #endregion

        #region FBaseDockReport - abstract overrides

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            rep.DataSet = new RzcpPoDataSet();
            rep.DataSet.Caption = this.Symbol;
            rep.DataSet.Symbol = this.Symbol;
            rep.DataSet.Title = null;
            // The report is added before LastIndex is read, so the index given to the new element
            // counts it; the tab captions later show this index.
            Reports.Add(rep);           // ADD
            rep.Index = LastIndex;
            ActRepData = rep;

            // The table tab is created first, then default dates are set for the symbol and the
            // status bar shows the symbol.
            CreateNewDocument(rep);
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }//OnNewReport

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            return new RepViewHeader(repData, "");
        }

        #endregion

        #region FBaseDockReport - abstract

        protected override void CreateNewDocument(ReportElements rep)
        {
            RzcpPoTable ii = new RzcpPoTable(this);
            ii.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // The dataset is assigned before InitContent, so the table has data to bind to.
            ii.ReportData = rep.DataSet as RzcpPoDataSet;
            ii.InitContent();
            rep.TableView = ii;
            ii.Show(this.DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            RzcpPoChart ii = new RzcpPoChart(this);
            ii.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            // DataSet must be set before InitContent, which binds ChartTable. SetContent then
            // fills the header from the dataset's parameters and binds again.
            ii.DataSet = rep.DataSet as RzcpPoDataSet;
            ii.InitContent();
            rep.ChartView = ii;
            ii.SetContent(rep.DataSet.Parameters);
            ii.Show(this.DocPanel);
        }

        #endregion FBaseDockReport - abstract

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RzcpPoForm));
            
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RzcpPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RzcpPoForm";
            this.Text = "RzcpPoForm";
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code
    }
}
