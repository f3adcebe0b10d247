/*
 * Docked report form for the RAS_PO report: it puts a RasPo parameter panel in place, and on each
 * new-report command it builds a dataset, registers the report and opens a table view for it. The
 * report header shows the vehicle name from the report's parameters. A toolbar auto-generation
 * button turns the current parameters into an automatic report definition. No chart is created for
 * this report.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Utils;
using WeifenLuo.WinFormsUI.Docking;
using DundasChart = Dundas.Charting.WinControl.Chart;
using Torlafen.Plugins;

namespace Torlafen.Alarms
{
    public class RasPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of this form reads and writes the same plugin info through
        /// Info.
        /// </summary>
        private static FormInfo mFormInfo;

        public Torlafen.Plugins.FormInfo Info
        {
            get => mFormInfo;
            set => mFormInfo = value;
        }
        public Icon FormIcon => Icon;
        public Dictionary<Torlafen.Plugins.EFormImage, Image> FormImages => null;

        #region Form methods
        public RasPoForm()
            : base("RAS_PO")
        {
            InitializeComponent();
            Localize();
            // Enables every toolbar item except Settings.
            ButtonsMask = EToolbarItems.AllButtons & ~EToolbarItems.Settings;
            BItemAutoGen.Visible = true;
            BItemAutoGen.Click += BItemAutoGen_Click;
        }


        //Init all contents of this module
        public override bool InitContent()
        {
            // The panel is assigned before the base method runs, so it is already in place during
            // that call.
            ParamPanel = new RasPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            // Without a localizer the designer caption "RasPoForm" stays.
            if (LC.Localizer != null)
                Text = LC.Localizer["StdReports.RasPoForm"];
        }


        //FORMS METHODS

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements repElems = new ReportElements();
            repElems.DataSet = new RasPoDataSet();
            // The report symbol serves as both caption and symbol, and the title is left null.
            repElems.DataSet.Caption = Symbol;
            repElems.DataSet.Symbol = Symbol;
            repElems.DataSet.Title = null;
            Reports.Add(repElems);
            // Index is read from LastIndex only after the report is added to Reports.
            repElems.Index = LastIndex;
            ActRepData = repElems;
            // CreateNewDocument uses rep.Index in the tab caption, so the index must be set before
            // this call.
            CreateNewDocument(repElems);
            ParamPanel.SetDefaultDates(repElems.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = repElems.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RasPoParamsObj pars = repData.DataSet.Parameters as RasPoParamsObj;
            // Header text is the localized vehicle label followed directly by the vehicle name.
            return new RepViewHeader(repData, string.Format("{0}{1}", LC.Localizer["StdReports.Vehicle__"], pars.VehicleName), true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RasPoTable rpt = new RasPoTable(this);
            // With an index of 3, the caption is the localized table label, a space, then "3".
            rpt.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            rpt.ReportData = (RasPoDataSet)rep.DataSet;
            rpt.InitContent();
            rep.TableView = rpt;
            rpt.Show(DocPanel);
        }

        /// <summary>
        /// Left empty because this report has no chart view.
        /// </summary>
        protected override void CreateNewChart(ReportElements rep)
        {
        }

        private void BItemAutoGen_Click(object sender, EventArgs e)
        {
            // Returns when the panel's parameters are missing or are not RasPo parameters.
            if (!(ParamPanel.Parameters is RasPoParamsObj pars))
                return;
            FormAutoGenParams form = new FormAutoGenParams(pars.Serialize(), Symbol);
            // The new auto-report is reported only when the dialog closes with OK.
            if (form.ShowDialog() == DialogResult.OK)
                AutoRepParams.AddedRepMessageBox(form.AutoRepParams);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null) {
                    components.Dispose();
                }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RasPoForm));
            this.SuspendLayout();
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RasPoForm";
            this.Text = "RasPoForm";
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
