/*
 * A docked report form that sets up this report's parameter panel. On each new report it creates
 * an empty data set, records it as the active report and opens a table tab for it in DocPanel.
 * Chart tabs are built on request from the same data set and are filled at once with its
 * parameters. Form metadata is stored in a static field, so every instance shares the same Info.
 * Localize runs from the constructor, and the window title changes only when a localizer is
 * present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Plugins;


namespace Torlafen.Reports
{
    public class RzzpdPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so a value assigned through Info on any instance can be read from every other
        /// instance.
        /// </summary>
        private static FormInfo mFormInfo;
        private System.ComponentModel.IContainer components;

        public RzzpdPoForm() :
            base("RZZPD_PO")
        {
            InitializeComponent();
            Icon = Torlafen.Reports.Properties.Resources.ReportFuel16ico;
            Localize();
        }

        public override bool InitContent()
        {
            // Sets this report's own parameter panel and then lets the base class finish
            // initialisation and return the result.
            ParamPanel = new RzzpdPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            // With no localizer the title keeps the designer text "RzzpdPoForm".
            if (LC.Localizer != null)
                Text = LC.Localizer["GpsReports.FReportRzzpdPo"];
        }

        #region FormPlagin Members

        public FormInfo Info
        {
            get { return RzzpdPoForm.mFormInfo; }
            set { RzzpdPoForm.mFormInfo = value; }
        }

        public System.Drawing.Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            get { return null; }
        }

        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            // Order matters here. The entry is added to Reports before its Index is read from
            // LastIndex, and it becomes ActRepData before the table tab is created for it.
            var repData = new ReportElements();
            repData.DataSet = new RzzpdPoDataSet { Caption = this.Symbol, Symbol = this.Symbol, Title = null };
            this.Reports.Add(repData);
            repData.Index = this.LastIndex;
            this.ActRepData = repData;
            this.CreateNewDocument(repData);

            // Default dates are keyed by the data set symbol, which comes from this form's Symbol.
            ParamPanel.SetDefaultDates(repData.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;
            
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            var par = repData.DataSet.Parameters;
            return new RepViewHeader(repData, String.Empty);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            var doc = new RzzpdPoTable(this);
            // The tab caption is the localized table word followed by the report index, for
            // example the word then "3" for index 3.
            doc.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // The cast succeeds only for RzzpdPoDataSet, which is the type OnNewReport creates.
            doc.ReportData = (RzzpdPoDataSet)rep.DataSet;
            doc.InitContent();
            rep.TableView = doc;

            doc.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            var chart = new RzzpdPoChart(this);
            chart.Text = String.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            chart.DataSet = (RzzpdPoDataSet)rep.DataSet;
            chart.InitContent();
            rep.ChartView = chart;
            // A chart is filled immediately from the data set's current parameters, right after
            // its InitContent.
            chart.SetContent(rep.DataSet.Parameters);
            chart.Show(DocPanel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.ReportStatus.Size = new System.Drawing.Size(765, 25);

            // 
            // RzzpdPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Name = "RzzpdPoForm";
            this.Text = "RzzpdPoForm";

            this.ResumeLayout(false);
        }
        #endregion
    }
}
