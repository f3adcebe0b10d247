/*
 * Runs a dockable cost report window: InitContent installs a CostPoParams panel whose filter text
 * goes to the current table, and OnNewReport builds a CostPoDataSet, makes it the active report
 * and opens a CostPoTable in the document panel. Only the most recently created table is kept, so
 * filtering and the add button act on that table alone.
 */
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DataSet = System.Data.DataSet;

namespace Torlafen.Analisys
{
    public class CostPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so the form info set through Info is shared by every instance of this form.
        /// </summary>
        private static FormInfo mFormInfo;
        private CostPoTable mCostPoTable = null;
        private ButtonItem BItemAddCost;
        private System.ComponentModel.IContainer components;

        public CostPoForm() :
            base("COST_PO")
        {
            InitializeComponent();
            Localize();
            ButtonsMask = (EToolbarItems)(65531);
            // The designer code creates the button hidden, so it is shown here and wired to the
            // table's add handler.
            BItemAddCost.Visible = true;
            BItemAddCost.Click += BItemAddCost_Click;
        }

        /// <summary>
        /// Does nothing if no report has been created yet, since the table is set only in
        /// CreateNewDocument.
        /// </summary>
        private void BItemAddCost_Click(object sender, EventArgs e) =>
            mCostPoTable?.MIAdd_Click(sender, e);

        public override bool InitContent()
        {
            ParamPanel = new CostPoParams();
            // The filter handler is attached before base.InitContent runs, so changes made during
            // base setup already reach it.
            if (ParamPanel as CostPoParams is CostPoParams par)
                par.OnFilterChanged += par_OnFilterChanged;
            return base.InitContent();
        }

        private void par_OnFilterChanged(object sender, string txt)
        {
            // Filter changes made before any report exists are dropped, not queued.
            if (mCostPoTable != null)
                mCostPoTable.FilterData(txt);
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
                Text = LC.Localizer["Analisys.FReportCostPo"];
        }

        public FormInfo Info { get => mFormInfo; set => mFormInfo = value; }
        public Icon FormIcon { get => Icon; }
        public Dictionary<EFormImage, Image> FormImages { get => null; }

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements
            {
                DataSet = new CostPoDataSet
                {
                    Caption = this.Symbol,
                    Symbol = this.Symbol,
                    Title = null
                }
            };
            // The index is assigned after the report is added to Reports.
            Reports.Add(rep);
            rep.Index = LastIndex;
            ActRepData = rep;

            // The table must exist before the parameter panel and status label are filled from the
            // data set symbol.
            CreateNewDocument(rep);

            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            Torlafen.Kernel.IReportParameters pars = repData.DataSet.Parameters;
            return new RepViewHeader(repData, "");
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            // The tab caption joins the localized table label and the report index, e.g. index 2
            // gives the label followed by " 2".
            CostPoTable repTable = new CostPoTable(this)
            {
                Text = string.Format("{0} {1}", Torlafen.LangTools.LC.Localizer["StdReports.TableTab"], rep.Index),
                ReportData = (CostPoDataSet)rep.DataSet
            };
            repTable.InitContent();
            rep.TableView = repTable;
            // Replaces any earlier table reference, so older tables no longer receive filter or
            // add requests.
            mCostPoTable = repTable;
            repTable.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CostPoForm));
            BItemAddCost = new ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(ToolBar)).BeginInit();
            SuspendLayout();
            // 
            // ReportStatus
            // 
            ReportStatus.Size = new System.Drawing.Size(758, 25);
            // 
            // ToolBar
            // 
            ToolBar.Items.Add(BItemAddCost);
            ToolBar.Size = new System.Drawing.Size(758, 25);
            // 
            // BItemAddCost
            // 
            BItemAddCost.Image = Torlafen.ResData.Properties.Resources.Add16;
            BItemAddCost.Name = "BItemAddCost";
            BItemAddCost.Tooltip = "Dodaj wydatek";
            BItemAddCost.Visible = false;
            // 
            // DocPanel
            // 
            DocPanel.Size = new System.Drawing.Size(758, 502);
            // 
            // CostPoForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(758, 552);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "CostPoForm";
            Text = "CostPoForm";
            ((System.ComponentModel.ISupportInitialize)(ToolBar)).EndInit();
            ResumeLayout(false);
        }
    }
}
