/*
 * Hosts the report as a docked plugin form. Each new report gets its own RecpPoDataSet, wrapped in
 * ReportElements and registered with the base form, and the table and chart views are built around
 * that data set. InitContent must install the parameter panel before the base setup runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Plugins;


namespace Torlafen.Reports
{
    public class RecpPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// This field is static, so a FormInfo set through any instance is shared by every
        /// RecpPoForm.
        /// </summary>
        private static FormInfo mFormInfo = null;
        private IContainer components = null;

        /// <summary>
        /// The base constructor receives the report code. Localize runs after InitializeComponent,
        /// so the localized title replaces the designer text.
        /// </summary>
        public RecpPoForm()
            : base("RECP_PO")
        {
            InitializeComponent();
            Localize();
        }

        #region FBaseDockReport Members

        public override bool InitContent()
        {
            ParamPanel = new RecpPoParams();

            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();

            if (LC.Localizer != null)
            {
                // Название формы берем из локализованного текста
                Text = LC.Localizer["StdReports.FReportFuel"];
            }
        }

        #endregion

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
            // No extra images are supplied; callers get null, not an empty dictionary.
            get { return null; }
        }

        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements repE = new ReportElements();
            repE.DataSet = new RecpPoDataSet();
            repE.DataSet.Caption = Symbol;
            repE.DataSet.Symbol = Symbol;
            repE.DataSet.Title = null;
            Reports.Add(repE);
            // Index is read from LastIndex after the report is added to Reports. It numbers the
            // tab captions built in CreateNewDocument and CreateNewChart.
            repE.Index = LastIndex;

            ActRepData = repE;

            CreateNewDocument(repE);

            // ParamPanel was installed by InitContent. The default dates are keyed by the data
            // set's symbol, which is the form's Symbol.
            ParamPanel.SetDefaultDates(repE.DataSet.Symbol);
            // Пишем параметры у статусной панели
            ReportStatus.LabelCodeName.Text = repE.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {

            IReportParameters prm = repData.DataSet.Parameters;
            string stubTitle = string.Empty;

            // The header gets an empty title; only the report data is passed on.
            return new RepViewHeader(repData, stubTitle);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RecpPoTable grid = new RecpPoTable(this);
            grid.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // This cast and the one in CreateNewChart expect the RecpPoDataSet that OnNewReport
            // creates; any other data set type throws InvalidCastException.
            grid.ReportData = (RecpPoDataSet)rep.DataSet;
            grid.InitContent();
            rep.TableView = grid;
            grid.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            RecpPoChart ch = new RecpPoChart(this);
            ch.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            ch.DataSet = (RecpPoDataSet)rep.DataSet;
            ch.InitContent();
            rep.ChartView = ch;
            ch.SetContent(rep.DataSet.Parameters);
            ch.Show(DocPanel);
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RecpPoForm));
            this.SuspendLayout();
            this.ReportStatus.Size = new Size(765, 25);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(765, 552);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "RecpPoForm";
            this.Text = "RecpPoForm";
            this.ResumeLayout(false);
        }
    }
}
