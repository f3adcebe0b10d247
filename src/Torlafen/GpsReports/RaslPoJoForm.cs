/*
 * Hosts the report window for this data set: it builds the parameter panel, creates a
 * RaslPoJoDataSet with a table view for each new report, and builds the header from the stop date
 * and counter type. OnNewReport registers the report elements and sets LastIndex-based numbering
 * before it creates the table document and sets the default dates. Chart views are created on
 * demand, bound to the same data set and given its parameters.
 */
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.GpsReports
{
    public class RaslPoJoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region IPlugin

        /// <summary>
        /// Static, so the plugin info set through Info is shared by every instance of this form.
        /// </summary>
        private static FormInfo mFormInfo;

        #endregion

        public RaslPoJoForm()
            : base("RASL_PO_JO")
        {
            InitializeComponent();
            Icon = Torlafen.Reports.Properties.Resources.Counter16ico;
            Localize();
        }

        public override bool InitContent()
        {
            // The panel is assigned before the base initialization is called.
            ParamPanel = new RaslPoJoParams() as IReportParams;
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                // The title is changed only when a localizer exists; otherwise the designer text
                // remains.
                this.Text = LC.Localizer["StdReports.RaslPoJoForm"];
            }
        }

        #region IPlugin
        /// <summary>
        /// Интерфейс IFormPlugin
        /// </summary>
        public FormInfo Info { get => mFormInfo; set => mFormInfo = value; }
        /// <summary>
        /// Интерфейс IFormPlugin
        /// </summary>
        public Icon FormIcon { get => Icon; }

        /// <summary>
        /// Массив иконок плагина
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages { get => null; }

        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            var reportElements = new ReportElements();

            reportElements.DataSet = new RaslPoJoDataSet();
            // Both Caption and Symbol take the form's Symbol, which is the code passed to the base
            // constructor.
            reportElements.DataSet.Caption = Symbol;
            reportElements.DataSet.Symbol = Symbol;
            reportElements.DataSet.Title = null;

            // The report is added to Reports before its index is read from LastIndex, and the new
            // report becomes the active one.
            Reports.Add(reportElements);
            reportElements.Index = LastIndex;
            ActRepData = reportElements;

            CreateNewDocument(reportElements);

            // Default dates are chosen by the data set's symbol.
            ParamPanel.SetDefaultDates(reportElements.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = reportElements.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RaslPoJoParamsObj par = repData.DataSet.Parameters as RaslPoJoParamsObj;
            // The stop date is shown in local time as yyyy-MM-dd HH:mm:ss.
            RepViewHeader visibleHeader =
                new RepViewHeader(repData, LC.Localizer["StdReports.ReportTime"] +
                    ' ' + par.DateStop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));

            String counterName = "";
            // For a counter type other than distance or motohours, the label stays empty.
            switch (par.CounterType)
            {
                case Torlafen.DataTypes.CounterTypes.distance:
                    counterName = LC.Localizer["FleetMgr.CounterTypeKm"];
                break;
                case Torlafen.DataTypes.CounterTypes.motohours:
                    counterName = LC.Localizer["FleetMgr.CounterTypeMh"];
                break;
            }
            visibleHeader.RepParamsLine2 = LC.Localizer["FleetMgr.CounterType"] + ": " + counterName;

            return visibleHeader;
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            // Таблица
            RaslPoJoTable t = new RaslPoJoTable(this);
            // The tab title is the localized table label followed by the report index, for example
            // index 2 gives the label then " 2".
            t.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            t.ReportData = rep.DataSet as RaslPoJoDataSet;

            t.InitContent();
            rep.TableView = t;
            t.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            RaslPoJoChart c = new RaslPoJoChart(this);
            c.Text = String.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            c.DataSet = rep.DataSet as RaslPoJoDataSet;

            c.InitContent();
            rep.ChartView = c;
            // The chart receives the report parameters after its own InitContent has run.
            c.SetContent(rep.DataSet.Parameters);
            c.Show(DocPanel);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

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
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(762, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(762, 502);
            // 
            // RaslPoJoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(762, 552);
            this.Name = "RaslPoJoForm";
            this.Text = "RaslPoJoForm";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
