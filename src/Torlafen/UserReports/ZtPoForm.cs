/*
 * Runs the "ZT_PO" report as a dockable form. InitContent installs a ZtPoParams parameter panel.
 * Each new report gets a ZtPoDataSet and its own ZtPoTable document window, and that becomes the
 * active report. When background work finishes, the active table's header is rebuilt. The autogen
 * toolbar button passes the serialized parameters to a FormAutoGenParams dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;
using Torlafen.UserReports.Properties;
using DevComponents.DotNetBar;
using WeifenLuo.WinFormsUI.Docking;


namespace Torlafen.UserReports
{
    public partial class ZtPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so the Info property reads and writes one value shared by every instance of this
        /// form.
        /// </summary>
        private static FormInfo mFormInfo;
        private ZtPoTable mZtPoTable;
        /// <summary>
        /// Assigned only in InitContent, so it stays null until that has run.
        /// </summary>
        private ZtPoParams mZtPoParams = null;

        public ZtPoForm()
            : base("ZT_PO")
        {
            InitializeComponent();
            Localize();

            this.ButtonsMask = ((FBaseDockReport.EToolbarItems)49147);

            ((BaseItem)this.BItemCsv).Visible = false;

            // автоген
            ((BaseItem)this.BItemAutoGen).Visible = true;
            this.BItemAutoGen.Click += new EventHandler(BItemAutoGen_Click);
        }

        private void BItemAutoGen_Click(object sender, EventArgs e)
        {
            // If the panel holds null or another parameter type, the click does nothing.
            var prm = ParamPanel.Parameters as ZtPoParamsObj;
            if (prm == null)
                return;

            var f = new Torlafen.Reports.FormAutoGenParams(prm.Serialize(), Symbol);
            if ((f as FormAutoGenParams).ShowDialog() == DialogResult.OK)
            {
                // Reached only when the dialog returns OK; a cancelled dialog registers nothing.
                AutoRepParams.AddedRepMessageBox(f.AutoRepParams);
            }
        }

        public override bool InitContent()
        {
            this.ParamPanel = new ZtPoParams();
            var pp = this.ParamPanel as ZtPoParams;
            if (pp != null) mZtPoParams = pp;

            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                // Without a localizer, Text keeps whatever value it had after base.Localize.
                Text = LC.Localizer["StdReports.ZtPo_Title"];
            }
        }
        #region IFormPlugin
        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }
        public System.Drawing.Icon FormIcon { get { return Icon; } }
        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            get
            {
                // No images are supplied, so callers get null rather than an empty dictionary.
                return null;
            }
        }
        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            rep.DataSet = new ZtPoDataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;

            Reports.Add(rep);
            // Must be set before CreateNewDocument, because the tab caption there includes
            // rep.Index.
            rep.Index = LastIndex;
            #region Создаем отчетное окно
            // Set before the window exists; OnWorkCompleted later reads ActRepData.TableView,
            // which CreateNewDocument fills in.
            ActRepData = rep;
            CreateNewDocument(rep);
            #endregion Создаем отчетное окно

            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            var param = repData.DataSet.Parameters;
            return new RepViewHeader(repData, "", true);
        }
        #region CreateNewDocument() - Создание нового отчетного окна

        /// <summary>
        /// Создание нового отчетного окна
        /// </summary>
        protected override void CreateNewDocument(ReportElements rep)
        {
            var view = new ZtPoTable(this);
            view.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // OnNewReport always supplies a ZtPoDataSet, so this cast holds for reports created
            // here.
            view.ReportData = (ZtPoDataSet)rep.DataSet;
            view.InitContent();
            rep.TableView = view;
            // Holds only the most recently created view and is overwritten by each new report.
            mZtPoTable = view;
            view.Show(DocPanel);
        }


        protected override void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (ActRepData != null && ActRepData.TableView != null)
            {
                // Views of other types are skipped, but base.OnWorkCompleted still runs.
                var view = ActRepData.TableView as ZtPoTable;
                if (view != null)
                {
                    var activeitem = GetActiveRepData();
                    view.RepViewHead = FillActiveRepHead(activeitem);
                }
            }
            base.OnWorkCompleted(sender, e);
        }

        #endregion Создание нового отчетного окна
    }

    
}
