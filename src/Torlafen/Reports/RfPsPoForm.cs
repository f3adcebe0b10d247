/*
 * Hosts the "RFPS_PO" report in a docking form. InitContent installs the parameter panel before
 * base initialization. Each new report gets its own ReportElements with a fresh RfPsPoDataSet,
 * which is registered in Reports and made active before a table document is opened. CreateNewChart
 * adds a chart view bound to the same data set. FillActiveRepHead builds the header text from the
 * data set's parameters.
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
    /// <summary>
    /// Summary description for RfPsPoForm.
    /// </summary>
    public class RfPsPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region variables
        /// <summary>
        /// Static, so one FormInfo is shared by every instance of this form.
        /// </summary>
        static private FormInfo mFormInfo;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Konstruktory
        public RfPsPoForm() : base ("RFPS_PO")
        {
            InitializeComponent();
            Localize();
        }
        #endregion

        #region Interface methods
        // IFormInitialize interface
        // IFormPlugin interface
        public override bool InitContent()
        {
            // The panel is assigned before base.InitContent, so the base runs with it in place.
            ParamPanel = new RfPsPoParams();
            return base.InitContent();
           
        }

        public override void Localize()
        {
            // Base localization runs first, then the form's own title is set when a localizer is
            // loaded.
            base.Localize();
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.RfPsPoForm"];
            }
        }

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
            // No extra images are supplied for this form.
            get { return null; }
        }
        #endregion

        #region Protected methods
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements repData = new ReportElements();
            // Caption and Symbol both take the form's symbol, and Title starts null.
            repData.DataSet = new RfPsPoDataSet();
            repData.DataSet.Caption = Symbol;
            repData.DataSet.Symbol = Symbol;
            repData.DataSet.Title = null;

            // Index is read from LastIndex after the report has been added to Reports, and then
            // the report becomes the active one.
            Reports.Add(repData);

            repData.Index = LastIndex;
            ActRepData = repData;

            // The table document is created before default dates for this symbol are applied to
            // the parameter panel.
            CreateNewDocument(repData);

            ParamPanel.SetDefaultDates(repData.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // If the data set holds another parameter type, param is null and the next line
            // throws.
            RfPsPoParamsObj param = repData.DataSet.Parameters as RfPsPoParamsObj;
            return new RepViewHeader(repData, LC.Localizer["StdReports.OrgUnit__"] + param.OrgUnitName);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RfPsPoTable newRepView = new RfPsPoTable(this);
            newRepView.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // ReportData is set before InitContent and Show, and the view is stored on rep so the
            // report keeps a reference to its table.
            newRepView.ReportData = (RfPsPoDataSet)rep.DataSet;
            newRepView.InitContent();
            rep.TableView = newRepView;
            newRepView.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            RfPsPoChart newRepView = new RfPsPoChart(this);
            newRepView.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            // DataSet must be set before InitContent, which binds the chart to its ChartTable;
            // SetContent then fills the header from the current parameters.
            newRepView.DataSet = (RfPsPoDataSet)rep.DataSet;
            newRepView.InitContent();
            rep.ChartView = newRepView;
            newRepView.SetContent(rep.DataSet.Parameters);
            newRepView.Show(DocPanel);
        }
        #endregion

        #region Dispose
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
        #endregion

        /// <summary>
        /// Sets only the status strip size and the form's own size, name and caption.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RfPsPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Name = "RfPsPoForm";
            this.Text = "RfPsPoForm";
            this.ResumeLayout(false);

        }
    }
}
