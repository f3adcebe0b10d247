/*
 * Hosts the fuel report in a docking report window. The constructor sets the toolbar, and
 * InitContent attaches an RzzipPoParams panel. Each new report pairs a fresh RzzipPoDataSet with a
 * table view and, later, a chart view, both reading that same data set. mFormInfo is static, so
 * every instance shares the Info value set through the plugin interface.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    public class RzzipPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        static FormInfo mFormInfo;

        private IContainer components = null;

        public RzzipPoForm() : base("RZZIP_PO")
        {
            InitializeComponent();
            Localize();

            // Inicjalizacja obiektow

            ButtonsMask = EToolbarItems.BItemNew | EToolbarItems.BItemTable | EToolbarItems.BItemChart | EToolbarItems.BItemPreview | EToolbarItems.BItemPrint | EToolbarItems.BItemDoc | EToolbarItems.BItemGenerate | EToolbarItems.BItemCancel;
        }
        
        public override bool InitContent()
        {
            ParamPanel = new RzzipPoParams();

            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();

            if (LC.Localizer != null)
            {
                Text = LC.Localizer["StdReports.RzzipPoForm"];
            }
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            // No image set is offered, so callers always get null.
            get { return null; }
        }
        #endregion

        #region overrides
        protected override void OnViewTable(object sender, EventArgs e)
        {
            base.OnViewTable(sender, e);
            // After the table view opens, only New, Table, Preview, Print and Doc are passed to
            // EnableButtons.
            EnableButtons(EToolbarItems.BItemNew | EToolbarItems.BItemTable | EToolbarItems.BItemPreview | EToolbarItems.BItemPrint | EToolbarItems.BItemDoc);
        }

        protected override void StopGenerate(bool successful)
        {
            base.StopGenerate(successful);
            // The button mask is passed only after a successful run.
            if (successful)
            {
                EnableButtons(EToolbarItems.BItemNew | EToolbarItems.BItemTable | EToolbarItems.BItemPreview | EToolbarItems.BItemPrint | EToolbarItems.BItemDoc);
            }
        }

        protected override void OnNewReport(object sender, EventArgs e)
        {
            // Caption and Symbol both take the form's symbol, and Title is left null. The report
            // is added to Reports before its Index is taken from LastIndex and before its table
            // document is created. Default dates are then set for the symbol.
            var repData = new ReportElements();
            repData.DataSet = new RzzipPoDataSet();
            repData.DataSet.Caption = Symbol;
            repData.DataSet.Symbol = Symbol;
            repData.DataSet.Title = null;

            Reports.Add(repData);
            repData.Index = LastIndex;
            ActRepData = repData;

            CreateNewDocument(repData);

            ParamPanel.SetDefaultDates(repData.DataSet.Symbol);
            
            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            // The tab caption joins the localised tab name and the report's Index. The cast relies
            // on the data set being the RzzipPoDataSet that OnNewReport creates.
            var tab = new RzzipPoTable(this);
            tab.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);

            tab.ReportData = (RzzipPoDataSet) rep.DataSet;
            tab.InitContent();

            rep.TableView = tab;
            tab.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            // The chart shares the report's data set and gets its parameters through SetContent
            // after InitContent.
            var chart = new RzzipPoChart(this);
            chart.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            chart.DataSet = (RzzipPoDataSet) rep.DataSet;
            chart.InitContent();

            rep.ChartView = chart;

            chart.SetContent(rep.DataSet.Parameters);

            chart.Show(DocPanel);

        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RzzipPoParamsObj par = repData.DataSet.Parameters as RzzipPoParamsObj;
            // The header line shows the vehicle name taken from the report's RzzipPoParamsObj.
            return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + par.VehicleName, true);
        }
        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzzipPoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Location = new System.Drawing.Point(0, 542);
            this.ReportStatus.Size = new System.Drawing.Size(739, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(739, 517);
            // 
            // RzzipPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 567);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RzzipPoForm";
            this.Text = "RzzipPoForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
