/*
 * Hosts the RSCP_KPO report window. The constructor fixes the toolbar set and wires the
 * auto-generate button, and InitContent installs an RscpKpoParams panel. Each new report gets an
 * RscpKpoDataSet and an RscpKpoTable tab docked into DocPanel. The base report class calls the
 * overrides. OnNewReport must set the element's Index before CreateNewDocument, because that index
 * goes into the tab caption. Headers and auto-generation read their parameters from the panel as
 * RscpKpoParamsObj.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    // =======================================================================
    // Szczegolowe dane pracy rozrywarek

    public class RscpKpoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so the FormInfo assigned through Info is shared by every RscpKpoForm instance
        /// rather than held per window.
        /// </summary>
        private static FormInfo mFormInfo;
        private System.ComponentModel.IContainer components;

        // =======================================================================
        // Konstruktorrrr!
        
        public RscpKpoForm() : base("RSCP_KPO")
        {
            InitializeComponent();

            // Localize runs after InitializeComponent so the localized title replaces the
            // designer's fixed Text.
            Localize();

	        ButtonsMask = EToolbarItems.BItemNew |
		        EToolbarItems.BItemTable |
		        EToolbarItems.BItemPreview |
		        EToolbarItems.BItemPrint |
		        EToolbarItems.BItemDoc |
		        EToolbarItems.BItemExcel |
		        EToolbarItems.BItemGenerate |
		        EToolbarItems.BItemCancel |
		        EToolbarItems.BItemHelp |
		        EToolbarItems.BItemPrintAll |
		        EToolbarItems.BItemExportAll |
		        EToolbarItems.BItemGenerateAll | 
                EToolbarItems.BItemMail | 
                EToolbarItems.BItemCsv | 
                EToolbarItems.BItmemXML1;
	        // The auto-generate button is made visible and wired here; its handler builds an
	        // auto-generation entry from the current panel parameters.
	        BItemAutoGen.Visible = true;
	        BItemAutoGen.Click += new System.EventHandler(this.BItemAutoGen_Click);
        }

        // =======================================================================
        // Inicjalizacja

        public override bool InitContent()
        {
            // The panel is assigned before base.InitContent is called, so the base initialization
            // already has this report's parameter panel in place.
            ParamPanel = new RscpKpoParams();
            
            return base.InitContent();
        }

        // =======================================================================
        // Lokalizacja

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.RscpKpoForm"];
            }
        }

        // =======================================================================
        // Interface IFormInitialize

        public FormInfo Info
        {
            get
            {
                return mFormInfo;
            }
            set
            {
                mFormInfo = value;
            }
        }

        // =======================================================================
        // Interface IFormPlugin

        public Icon FormIcon
        {
            get
            {
                // Returns the icon loaded from the form's resources in InitializeComponent.
                return this.Icon;
            }
        }

        /// <summary>
        /// No per-form images are supplied; callers get null.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        // =======================================================================
        // Obsluga zdarzen przycisków

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements reelement = new ReportElements();
            reelement.DataSet = new RscpKpoDataSet();
            // Caption and Symbol both take the form's symbol, which the constructor passes to the
            // base as RSCP_KPO.
            reelement.DataSet.Caption = Symbol;
            reelement.DataSet.Symbol = Symbol;
            reelement.DataSet.Title = null;
            Reports.Add(reelement);
            // Index is read from LastIndex only after the element has been added to Reports, and
            // it must be set before CreateNewDocument, which writes it into the tab caption.
            reelement.Index = LastIndex;
            ActRepData = reelement;
            CreateNewDocument(reelement);
            // Resets the panel's date range to the defaults for this symbol.
            ParamPanel.SetDefaultDates(reelement.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = reelement.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        // =======================================================================
        // Tworzenie nowego naglowka raportu

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RscpKpoParamsObj prm = repData.DataSet.Parameters as RscpKpoParamsObj;

            // Header text is the localized vehicle label followed by the vehicle name and the
            // aggregate name in brackets, e.g. vehicle "V1" with aggregate "A1" gives the label
            // plus "V1 [A1]". FuelRound is fixed at 1 for this header.
            RepViewHeader hdr = new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + prm.VehicleName + " [" + prm.AggName + "]", true);
            hdr.FuelRound = 1;
            return hdr;
        }

        // =======================================================================
        // Tworzenie nowego dokumentu

        protected override void CreateNewDocument(ReportElements rep)
        {
            RscpKpoTable doc = new RscpKpoTable(this);
            // Tab caption is the localized table label plus the report index, e.g. index 3 gives
            // "<label> 3".
            doc.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // ReportData is assigned before doc.InitContent, so the table already holds its data
            // set when it later receives parameters in SetContent.
            doc.ReportData = (RscpKpoDataSet)rep.DataSet;
            doc.InitContent();
            rep.TableView = doc;

            // Przypiecie sekcji raportu do DockPanel
            doc.Show(DocPanel);
        }

        // =======================================================================
        // Tworzenie nowego wykresu

        protected override void CreateNewChart(ReportElements rep)
        {
        }

        // =======================================================================
        // Automatyczne generowanie raportu

        #region Autogenerowanie
        private void BItemAutoGen_Click(object sender, EventArgs e)
        {
            // Reading Parameters runs the panel's validation, which shows a warning and yields
            // null when no vehicle or aggregate is chosen; no dialog is opened then.
            RscpKpoParamsObj pars = ParamPanel.Parameters as RscpKpoParamsObj;
            if (pars == null)
                return;

            FormAutoGenParams form = new FormAutoGenParams(
                pars.Serialize(),
                Symbol);
            // The entry built from the serialized parameters and the symbol is registered only
            // when the dialog is confirmed.
            if (form.ShowDialog() == DialogResult.OK)
            {
                AutoRepParams.AddedRepMessageBox(form.AutoRepParams);
            }
        }
        #endregion Autogenerowanie

        // =======================================================================
        // Deinstalator

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialize

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RscpKpoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RscpKpoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RscpKpoForm";
            this.Text = "RscpKpoForm";
            this.ResumeLayout(false);
        }
        #endregion Initialize

    }
}
