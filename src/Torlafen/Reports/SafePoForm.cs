/*
 * Provides a dockable report window for the "SAFE_PO" report. It configures its toolbar and
 * parameter panel, and creates one table tab for each new report. OnNewReport builds a
 * ReportElements holding a fresh SafePoDataSet and registers it in Reports. CreateNewDocument then
 * binds a new SafePoTable to that dataset and docks it into DocPanel. The parameter panel then
 * receives default dates for the report symbol. Localize sets the window title from the localizer.
 * Info is backed by a static field, so every instance of the form shares it.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;

namespace Torlafen.Reports
{
    public class SafePoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region private fields

        /// <summary>
        /// Static, so assigning Info on any instance changes the value every instance of this form
        /// returns.
        /// </summary>
        private static FormInfo mFormInfo;


        private SafePoTable mSafePoTable;
        private SafePoParams mSafePoParams;

        private System.ComponentModel.IContainer components;

        #endregion
        #region Init

        public SafePoForm()
            : base("SAFE_PO")
        {
            // InitializeComponent runs before Localize, so a localized title replaces the designer
            // text "SafePoForm". When LC.Localizer is null, the designer text stays.
            InitializeComponent();
            Localize();
            Icon = Resources.ReportFuel16_red1;
            // Flags are OR-combined into one mask that selects which toolbar items the base form
            // shows.
            ButtonsMask =
                EToolbarItems.BItemNew
                | EToolbarItems.BItemTable
                | EToolbarItems.BItemPreview
                | EToolbarItems.BItemPrint
                | EToolbarItems.BItemDoc
                | EToolbarItems.BItemExcel
                | EToolbarItems.BItemGenerate
                | EToolbarItems.BItemCancel
                | EToolbarItems.BItemHelp
                | EToolbarItems.BItemPrintAll
                | EToolbarItems.BItemExportAll
                | EToolbarItems.BItemGenerateAll
                | EToolbarItems.BItemMail
                | EToolbarItems.BItemCsv
                | EToolbarItems.BItmemXML1
            ;

        }

        public override bool InitContent()
        {
            // The panel is assigned before base.InitContent runs, so the base sees it. The pattern
            // match below then always succeeds and caches the typed reference.
            ParamPanel = new SafePoParams();

            if (ParamPanel is SafePoParams p)
                mSafePoParams = p;

            return base.InitContent();
        }


        private void Par_OnShowHideColumnsBTChanged(bool calcBTCols)
        {
        }

        void Params_OnUseShiftsChanged(object sender, bool useShifts)
        {
        }

        private void par_OnFilterChanged(object sender, string txt)
        {
        }


        #endregion
        #region ILocalizable

        public override void Localize()
        {
            base.Localize();

            // Without a localizer, the title set earlier is kept instead of being cleared.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["StdReports.SAFE_PO_Title"];
            }
        }

        #endregion
        #region IFormPlugin Members

        public FormInfo Info
        {
            get => mFormInfo;
            set => mFormInfo = value;
        }

        public System.Drawing.Icon FormIcon => Icon;

        /// <summary>
        /// Always null, so no images are supplied for the form.
        /// </summary>
        public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages => null;

        #endregion
        #region IStdRep

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements report = new ReportElements();
            // A fresh dataset is created for every new report. Both Caption and Symbol take the
            // form's symbol.
            report.DataSet = new SafePoDataSet();
            report.DataSet.Caption = Symbol;
            report.DataSet.Symbol = Symbol;
            report.DataSet.Title = null;

            Reports.Add(report);
            // The report is added to Reports before its index is assigned from LastIndex. That
            // index then appears in the tab caption built in CreateNewDocument.
            report.Index = LastIndex;
            ActRepData = report;

            // The table document is created before default dates are applied to the parameter
            // panel for the report's symbol.
            CreateNewDocument(report);
            ParamPanel.SetDefaultDates(report.DataSet.Symbol);

            ReportStatus.LabelCodeName.Text = report.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Заполнить параметры отображаемого отчета
        /// в котором указан транспорт группы, период и т д
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            var param = repData.DataSet.Parameters;
            return new RepViewHeader(repData, "", true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            SafePoTable table = new SafePoTable(this);

            table.Text = $"{LC.Localizer["StdReports.TableTab"]} {rep.Index}";

            // The cast throws if the dataset is not a SafePoDataSet. OnNewReport always supplies
            // one.
            table.ReportData = (SafePoDataSet)rep.DataSet;

            // ReportData is set first, so the table's own initialization can already use the
            // dataset.
            table.InitContent();
            rep.TableView = table;
            // Holds only the most recently created table. Earlier tables remain reachable through
            // their report's TableView.
            mSafePoTable = table;

            mSafePoTable.Show(DocPanel);
        }

        #endregion
        #region Designer

        /// <summary>
        /// Disposes the designer container when present, then lets the base release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            this.ReportStatus.Size = new System.Drawing.Size(773, 25);
            this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
            this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
            this.ToolBar.Size = new System.Drawing.Size(773, 36);
            this.DocPanel.Size = new System.Drawing.Size(773, 491);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(773, 552);
            this.Name = "SafePoForm";
            this.Text = "SafePoForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
