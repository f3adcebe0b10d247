/*
 * A dockable report form that creates a table document for each new report and re-filters the
 * current table when its parameter panel signals a filter change. The constructor sets up layout,
 * icon, localized title and toolbar buttons. InitContent installs a JpJsWParams panel and hooks
 * its filter event before base initialization. Each new report gets a fresh JpJsWDataSet and
 * table, and that table is stored in mJpJsWTable, so later filtering acts on the newest table.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.Reports.Properties;

namespace Torlafen.UserReports
{
    public class JpJsWForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of this form shares the value set through Info.
        /// </summary>
        static FormInfo mFormInfo = null;
        /// <summary>
        /// Null until the first report is created, and filter changes are ignored while it is null.
        /// </summary>
        JpJsWTable mJpJsWTable = null;
        private IContainer components = null;

        public JpJsWForm()
            : base("JPJS_W")
        {
            InitializeComponent();
            Icon = Resources.ReportGPS16ico;
            Localize();
            ButtonsMask = EToolbarItems.ExportGroup | EToolbarItems.NewRep |
                EToolbarItems.Select | EToolbarItems.Delete |
                EToolbarItems.GenReport | EToolbarItems.Settings |
                EToolbarItems.UserText | EToolbarItems.Help | EToolbarItems.Close;
        }

        public override bool InitContent()
        {
            var par = new JpJsWParams();
            // The text argument of the event is not used by the handler.
            par.OnFilterChanged += par_OnFilterChanged;
            ParamPanel = par;
            return base.InitContent();
        }

        void par_OnFilterChanged(object sender, string txt)
        {
            // Re-filtering runs only when a table exists, its data already has calculated rows and
            // the panel has parameters.
            if (mJpJsWTable != null && mJpJsWTable.ReportData.AllCalculatedRows != null
                && ParamPanel.Parameters != null)
            {
                // The table is cleared first, then the data set takes the panel's current
                // parameters and reapplies filters, and only then is the table refilled with those
                // parameters.
                mJpJsWTable.ClearContent();
                mJpJsWTable.ReportData.Parameters = ParamPanel.Parameters;
                mJpJsWTable.ReportData.ApplyFilters();
                mJpJsWTable.SetContent(ParamPanel.Parameters);
            }
        }

        public override void Localize()
        {
            base.Localize();
            // Without a localizer the title keeps the text set in InitializeComponent.
            if (LC.Localizer != null)
                Text = LC.Localizer["StdReports.RslotPoForm"];
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return this.Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages 
        {
            get
            {
                return null;
            }
        }
        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements newRep = new ReportElements();
            newRep.DataSet = new JpJsWDataSet { Caption = Symbol, Symbol = Symbol, Title = null };
            Reports.Add(newRep);
            // The index is assigned from LastIndex after the report has been added to Reports.
            newRep.Index = LastIndex;
            ActRepData = newRep;
            CreateNewDocument(newRep);
            ParamPanel.SetDefaultDates(newRep.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = newRep.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // The parameters must be a JpJsWParamsObj; otherwise pp is null and reading WorkerName
            // throws.
            var pp = repData.DataSet.Parameters as JpJsWParamsObj;
            string subject = LC.Localizer["StdReports.Worker__"];
            string object1 = pp.WorkerName;           
            // The header is the localized label followed directly by the worker name, with no
            // separator added.
            return new RepViewHeader(repData, subject + object1, true)
            {
                FuelRound = 1          
            };       
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            // For report index 2 the tab reads the localized table label, a space, then 2.
            var table = new JpJsWTable(this)
            {
                Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index),
                ReportData = (JpJsWDataSet)rep.DataSet
            };
            table.InitContent();
            rep.TableView = table;
            // Each new report replaces this reference, so filter events reach only the latest
            // table.
            mJpJsWTable = table;
            table.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
           
        }

        protected override void OnGenerateReport(object sender, EventArgs e)
        {
            base.OnGenerateReport(sender, e);
        }

        void BItemAutoGen_Click(object sender, EventArgs e)
        {
            // No dialog opens when the parameters are not an RslotPoParamsObj.
            var par = ParamPanel.Parameters as RslotPoParamsObj;
            if (par == null)
                return;
            FormAutoGenParams frmAutoGen = new FormAutoGenParams(par.Serialize(), Symbol);
            if (frmAutoGen.ShowDialog() == DialogResult.OK)
                AutoRepParams.AddedRepMessageBox(frmAutoGen.AutoRepParams);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from the finalizer
            // path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((ISupportInitialize)ToolBar).BeginInit();
            SuspendLayout();
            ReportStatus.Size = new Size(765, 25);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(765, 552);
            Name = "RslotPoForm";
            Text = "RslotPoForm";
            ((ISupportInitialize)ToolBar).EndInit();
            ResumeLayout(false);
        }
    }
}
