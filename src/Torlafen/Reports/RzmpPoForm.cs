/*
 * Hosts the RZMP_PO report: the base form is created with that symbol, and each new report gets a
 * RzmpPoDataSet and a RzmpPoTable document bound to it. InitContent creates the parameter panel as
 * RzmpPoParams. Its RzmpPoParamsObj supplies the vehicle name for the report header and is what
 * the auto-generation button serializes.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Kernel;



namespace Torlafen.Reports
{
    public class RzmpPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Shared by every instance of the form, since the Info property reads and writes this
        /// static field.
        /// </summary>
        private static FormInfo mFormInfo;
        private System.ComponentModel.IContainer components;

        public RzmpPoForm()
            : base("RZMP_PO")
        {
            InitializeComponent();
            Localize();

            ButtonsMask = EToolbarItems.BItemNew | EToolbarItems.BItemTable | EToolbarItems.BItemPreview
                    | EToolbarItems.BItemPrint | EToolbarItems.BItemDoc | EToolbarItems.BItemExcel
                    | EToolbarItems.BItemGenerate | EToolbarItems.BItemCancel | EToolbarItems.BItemHelp
                    | EToolbarItems.BItemPrintAll | EToolbarItems.BItemExportAll | EToolbarItems.BItemGenerateAll
                    | EToolbarItems.BItemMail | EToolbarItems.BItemCsv | EToolbarItems.BItmemXML1;

            BItemAutoGen.Visible = true;
            BItemAutoGen.Click += BItemAutoGen_Click;
        }

        /// <summary>
        /// Does nothing if the panel's parameters are not a RzmpPoParamsObj; AddedRepMessageBox is
        /// called only when the dialog returns OK.
        /// </summary>
        void BItemAutoGen_Click(object sender, EventArgs e)
        {
            var par = ParamPanel.Parameters as RzmpPoParamsObj;
            if (par == null)
                return;

            var frm = new FormAutoGenParams(par.Serialize(), Symbol);
            if (frm.ShowDialog() == DialogResult.OK)
                AutoRepParams.AddedRepMessageBox(frm.AutoRepParams);
        }

        public override bool InitContent()
        {
            ParamPanel = new RzmpPoParams();

            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();

            // Without a localizer the title stays "RzmpPoForm", as set in InitializeComponent.
            if (LC.Localizer != null)
                this.Text = LC.Localizer["StdReports.RzmpPoForm"];
        }

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        #region IFormPlugin Members

        public System.Drawing.Icon FormIcon
        {
            get { return Icon; }
        }

        #endregion

        #region IFormInitialize Members

        public System.Collections.Generic.Dictionary<Plugins.EFormImage, System.Drawing.Image> FormImages
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        /// The data set takes the form's symbol as both caption and symbol. The report is
        /// registered, given the last index and made active, and its table view is opened before
        /// the default dates for that symbol are set.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            var newReport = new ReportElements();
            newReport.DataSet = new RzmpPoDataSet();
            newReport.DataSet.Caption = Symbol;
            newReport.DataSet.Symbol = Symbol;
            newReport.DataSet.Title = null;

            this.Reports.Add(newReport);
            newReport.Index = LastIndex;

            ActRepData = newReport;
            CreateNewDocument(newReport);

            ParamPanel.SetDefaultDates(newReport.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = newReport.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            var param = repData.DataSet.Parameters as RzmpPoParamsObj;

            // Header text is the localized vehicle label followed by the parameter's vehicle name.
            return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + param.VehicleName, true);
        }

        /// <summary>
        /// The table panel is titled with the localized tab name and the report index, bound to the
        /// report's RzmpPoDataSet, initialized, and shown in DocPanel.
        /// </summary>
        protected override void CreateNewDocument(ReportElements rep)
        {
            var rtPanel = new RzmpPoTable(this);
            rtPanel.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            rtPanel.ReportData = (RzmpPoDataSet)rep.DataSet;
            rtPanel.InitContent();

            rep.TableView = rtPanel;
            rtPanel.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzmpPoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RzmpPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RzmpPoForm";
            this.Text = "RzmpPoForm";
            this.ResumeLayout(false);
        }
    }
}
