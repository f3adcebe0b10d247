/*
 * Hosts RWF_PO reports in a docked window. InitContent installs an RwfPoParams panel before the
 * base initialisation runs. Each new report gets its own RwfPoDataSet, registered in Reports, and
 * its own RwfPoTable tab in DocPanel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Docked report window of RWF_PO (the vehicles' work against a daily norm): the parameters
    /// come from RwfPoParams, the data from RwfPoDataSet and each report gets its RwfPoTable tab.
    /// </summary>
    public class RwfPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// This is static, so every RwfPoForm instance shares one FormInfo.
        /// </summary>
        private static FormInfo mFormInfo;

        public RwfPoForm() : base("RWF_PO")
        {
            InitializeComponent();
            Localize();
            // XOR with btnAll clears the Options bit and keeps every other toolbar button, as long
            // as btnAll includes that bit.
            base.ButtonsMask = EToolbarItems.btnAll ^ EToolbarItems.btnOptions;
        }

        public override bool InitContent()
        {
            // The panel must be set before base.InitContent, which works with ParamPanel.
            base.ParamPanel = new RwfPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
                Text = LC.Localizer["StdReports.Rwf_PO_Title"];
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
            get { return null; }
        }

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements prep = new ReportElements();
            prep.DataSet = new RwfPoDataSet();
            prep.DataSet.Caption = Symbol;
            prep.DataSet.Symbol = Symbol;
            prep.DataSet.Title = null;

            Reports.Add(prep);
            // Index is read from LastIndex only after the report is added to Reports. It must be
            // set before CreateNewDocument, which puts it in the tab title.
            prep.Index = LastIndex;
            ActRepData = prep;

            CreateNewDocument(prep);

            // Sets the panel's period to the defaults stored for this report symbol.
            ParamPanel.SetDefaultDates(prep.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = prep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RwfPoTable table = new RwfPoTable(this);
            table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // The cast relies on OnNewReport having created an RwfPoDataSet for this report.
            table.ReportData = (RwfPoDataSet)rep.DataSet;
            table.InitContent();
            rep.TableView = table;
            table.Show(DocPanel);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(776, 552);
            this.Name = "RwfPoForm";
            this.Text = "RwfPoForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
