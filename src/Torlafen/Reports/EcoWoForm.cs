/*
 * Builds a docked fuel-economy report window: the constructor sets the icon and toolbar buttons,
 * InitContent creates the parameter panel, and each OnNewReport call adds one report with its own
 * table tab. OnNewReport registers a new EcoWoDataSet in Reports and makes it the active report.
 * It then builds the tab through CreateNewDocument and applies default dates on ParamPanel.
 * InitContent must therefore run before the first new report. Info is static, so every open
 * instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Torlafen.Plugins;
using Torlafen.LangTools;

using Torlafen.ResData;
using Torlafen.Kernel;
using Torlafen.Reports;

namespace Torlafen.Reports
{
    /// <summary>
    /// Docked report window. Each new report opens its own EcoWoTable tab in DocPanel, and
    /// EcoWoParams is the parameter panel.
    /// </summary>
    public class EcoWoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        EcoWoTable mEcoWoTable;
        EcoWoParams mEcoWoParams;
        /// <summary>
        /// Static, so Info is shared by every open instance of this form.
        /// </summary>
        private static FormInfo mFormInfo;

        public EcoWoForm() : base("Eco_WO")
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the localized title replaces the designer's Text.
            Localize();

            this.Icon = Torlafen.ResData.Properties.Resources.ReportFuel16_red1;

            // The flags are combined with bitwise OR into one mask.
            ButtonsMask = EToolbarItems.BItemNew 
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
                | EToolbarItems.BItmemXML1;
        }

        public override bool InitContent()
        {
            // ParamPanel is assigned before base.InitContent runs.
            ParamPanel = new EcoWoParams();

            EcoWoParams par = ParamPanel as EcoWoParams;
            // mEcoWoParams stays null if ParamPanel does not return an EcoWoParams.
            if (par != null)
                mEcoWoParams = par;
            
            // The base result is returned unchanged.
            return base.InitContent();
        }

        void Par_OnShowHideColumnsBTChanged(bool calcBTCols)
        {
           
        }

        void Params_OnUseShiftsChanged(object sender, bool useShifts)
        {
        }

        void par_OnFilterChanged(object sender, string txt)
        {}

        public override void Localize()
        {
            base.Localize();

            // Without a localizer, the window keeps the designer title "EcoWoForm".
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.Eco_WO_Title"];
            }
        }


        #region IFormPlugin

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public System.Drawing.Icon FormIcon
        {
            get { return this.Icon; }
        }

        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            // Callers get null rather than an empty dictionary.
            get { return null; }
        }

        #endregion

        /// <summary>
        /// Index must be set before CreateNewDocument, because the tab caption uses it. The dataset
        /// must be an EcoWoDataSet, or the cast in CreateNewDocument throws.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            rep.DataSet = new EcoWoDataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;

            // The report is added to Reports before Index is read from LastIndex.
            Reports.Add(rep);
            rep.Index = LastIndex;
            // Becomes the active report before its tab is created.
            ActRepData = rep;

            CreateNewDocument(rep);

            // Needs the ParamPanel that InitContent created.
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

            // The base handler runs last, after the tab and status label are set.
            base.OnNewReport(sender, e);
        }

        #region Pic

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            IReportParameters selParams = repData.DataSet.Parameters;
            return new RepViewHeader(repData, "", true);
        }

        #endregion

        protected override void CreateNewDocument(ReportElements rep)
        {
            EcoWoTable table = new EcoWoTable(this);
            // The caption is the localized tab text, a space, then the index. Index 3 gives that
            // text followed by " 3".
            table.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            table.ReportData = (EcoWoDataSet)rep.DataSet;
            // Runs only after the caption and ReportData are set.
            table.InitContent();
            rep.TableView = table;
            // Only the newest table is kept here. Earlier tabs stay open, reachable through their
            // ReportElements.
            this.mEcoWoTable = table;
            // Runs last, after rep.TableView points at this table.
            table.Show(DocPanel);
        }

        #region Designer
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true. The base Dispose is
            // called in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ToolBar changes sit between BeginInit and EndInit. ResumeLayout(false) resumes
        /// layout without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(772, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
            this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
            this.ToolBar.Size = new System.Drawing.Size(772, 36);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(772, 491);
            // 
            // EcoWoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(772, 552);
            this.Name = "EcoWoForm";
            this.Text = "EcoWoForm";
           
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);


        }

        #endregion
    }
}
