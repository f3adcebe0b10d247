/*
 * Runs the eco cup report in a docked report window. The constructor picks the toolbar buttons. It
 * shows the comments button only to Admin, DataEntry and Manager users, and it wires the
 * auto-report button. InitContent installs an EcoCupParams panel before the base setup runs. Each
 * new report gets an EcoCupDataSet and its own EcoCupTable tab. When a background run completes,
 * the active table's header is rebuilt from the report parameters. ActRepData and mEcoCupTable
 * hold the report and table created most recently.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;

namespace Torlafen.UserReports
{
    public class EcoCupForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance returns the same value through Info.
        /// </summary>
        private static Torlafen.Plugins.FormInfo mFormInfo;
        private EcoCupTable mEcoCupTable;
        private EcoCupParams mEcoCupParams;

        private System.ComponentModel.IContainer components;

        public EcoCupForm() : base("ECO_CUP")
        {
            InitializeComponent();
            Localize();
            // The CSV item is not part of this mask and is also hidden explicitly just below.
            ButtonsMask = EToolbarItems.BItemSetParams |
                            EToolbarItems.BItemExec |
                            EToolbarItems.BItemCancelExec |
                            EToolbarItems.BItemPrint |
                            EToolbarItems.BItemNewReport |
                            EToolbarItems.BItemShowMap |
                            EToolbarItems.BItemCloseReport |
                            EToolbarItems.BItemExportViewToXls;
            BItemCsv.Visible = false;
            LabelItemSeparator2.Visible = true;
            // For any other user level the comments button is not made visible here and gets no
            // click handler.
            if ( Torlafen.Kernel.AGS.Glob.User.UserLevel == DataTypes.EUserRightLevel.Admin || 
                 Torlafen.Kernel.AGS.Glob.User.UserLevel == DataTypes.EUserRightLevel.DataEntry ||
                 Torlafen.Kernel.AGS.Glob.User.UserLevel == DataTypes.EUserRightLevel.Manager)
            {
                BItemEcoCup.Visible = true;
                BItemEcoCup.Click += BItemEcoCup_Click;
            }
            BItemAutoGen.Visible = true;
            BItemAutoGen.Click += BItemAutoGen_Click;
        }

        private void BItemEcoCup_Click(object sender, System.EventArgs e)
        {
            EcoCupCommentsForm form = new EcoCupCommentsForm();
            form.ShowDialog();
        }

        /// <summary>
        /// ParamPanel is assigned before base.InitContent runs. The typed reference is kept only if
        /// the panel really is an EcoCupParams; otherwise mEcoCupParams keeps its previous value.
        /// </summary>
        public override bool InitContent()
        {
            ParamPanel = new EcoCupParams();
            EcoCupParams RepParams = ((object)ParamPanel as EcoCupParams);
            if(RepParams != null)
            {
                mEcoCupParams = RepParams;
            }
            return base.InitContent();
        }

        /// <summary>
        /// Base localization runs first, so the title set here wins. Without a localizer the
        /// designer title "EcoCupForm" stays.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
                this.Text = LC.Localizer["StdReports.EcoCup_Title"];
        }

        public Torlafen.Plugins.FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public System.Drawing.Icon FormIcon
        {
            get { return this.Icon; }
        }

        /// <summary>
        /// Always returns null, so this form supplies no images.
        /// </summary>
        public Dictionary<Torlafen.Plugins.EFormImage,Image> FormImages
        {
            get 
            {
                return null;
            }
        }

        #region Implementation of FormBaseReport

        /// <summary>
        /// Order matters here. Index and ActRepData are set before CreateNewDocument, which puts
        /// rep.Index into the tab caption (index 3 gives "&lt;TableTab text&gt; 3"). The table must
        /// exist before default dates and the status code name are set.
        /// </summary>
        protected override void OnNewReport(object sender, System.EventArgs e)
        {
            ReportElements elements = new ReportElements();
            elements.DataSet = new EcoCupDataSet();
            elements.DataSet.Caption = Symbol;
            elements.DataSet.Symbol = Symbol;
            elements.DataSet.Title = null;
            Reports.Add(elements);
            elements.Index = LastIndex;
            ActRepData = elements;
            CreateNewDocument(elements);
            ParamPanel.SetDefaultDates(elements.DataSet.Symbol);
            ((Control)ReportStatus.LabelCodeName).Text = elements.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// The parameters must be an EcoCupParamsObj that can be cast to WorkersTreeParamsObj, or
        /// the cast throws. When all workers are selected the header gets an empty name; otherwise
        /// it gets ProfNames.
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            string workerName;
            if (((WorkersTreeParamsObj)((EcoCupParamsObj)repData.DataSet.Parameters)).AllWorkers)
                workerName = "";
            else workerName = ((WorkersTreeParamsObj)((EcoCupParamsObj)repData.DataSet.Parameters)).ProfNames;
            return new RepViewHeader(repData, workerName, false);
        }

        /// <summary>
        /// The table is bound to the report's dataset and initialized before it is shown in
        /// DocPanel. It is stored both on the report and in mEcoCupTable, which always points to
        /// the newest table.
        /// </summary>
        protected override void CreateNewDocument(ReportElements rep)
        {
            EcoCupTable table = new EcoCupTable(this);
            table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            table.ReportData = (EcoCupDataSet)rep.DataSet;
            table.InitContent();
            rep.TableView = table;
            mEcoCupTable = table;
            table.Show(DocPanel);
        }

        /// <summary>
        /// The header is refreshed only when the active view is an EcoCupTable. It is built from
        /// GetActiveRepData before the base completion handling runs.
        /// </summary>
        protected override void OnWorkCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (ActRepData != null && ActRepData.TableView != null)
            {
                EcoCupTable table = ((object)ActRepData.TableView as EcoCupTable);
                if (table != null)
                {
                    ReportElements repData = GetActiveRepData();
                    table.RepViewHead = FillActiveRepHead(repData);
                }
            }
            base.OnWorkCompleted(sender, e);
        }

        #endregion //FormBaseReport => ---end---

        #region Auto report

        /// <summary>
        /// Does nothing unless the current parameters are an EcoCupParamsObj. They are serialized
        /// and passed with Symbol to the dialog, and the result is registered only when the user
        /// confirms with OK.
        /// </summary>
        void BItemAutoGen_Click(object sender, EventArgs e)
        {
            EcoCupParamsObj pObj = ParamPanel.Parameters as EcoCupParamsObj;
            if (pObj == null)
                return;
            FormAutoGenParams form = new FormAutoGenParams(pObj.Serialize(), Symbol);
            if (form.ShowDialog() == DialogResult.OK)
                AutoRepParams.AddedRepMessageBox(form.AutoRepParams);
        }

        #endregion

        /// <summary>
        /// Frees the designer component container before the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The toolbar is 36 pixels high and DocPanel starts at y=36. Heights 36 + 491 + 25 add up
        /// to the 552-pixel client height.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            ((System.Windows.Forms.Control)(this.ReportStatus)).Size = new System.Drawing.Size(776, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
            this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
            this.ToolBar.Size = new System.Drawing.Size(776, 36);
            // 
            // DocPanel
            // 
            ((System.Windows.Forms.Control)(this.DocPanel)).Location = new System.Drawing.Point(0, 36);
            ((System.Windows.Forms.Control)(this.DocPanel)).Size = new System.Drawing.Size(776, 491);
            // 
            // BItemEcoCup
            // 
            this.BItemEcoCup.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.BItemEcoCup.ImagePaddingHorizontal = 20;
            // 
            // EcoCupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 552);
            this.Name = "EcoCupForm";
            this.Text = "EcoCupForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
