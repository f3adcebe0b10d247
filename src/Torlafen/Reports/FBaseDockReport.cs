using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.BaseForms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using WeifenLuo.WinFormsUI.Docking;

namespace Torlafen.Reports
{
    /// <summary>
    /// Base of every report window: a toolbar (new report, table, chart, preview, print, exports,
    /// generate, cancel), a dock panel holding the parameter panel (ParamPanel) and each report's
    /// table and chart (ReportContent), and a status bar (ReportStatus). Each report made by
    /// OnNewReport is a ReportElements in Reports; generating reads its ReportDataSet on a
    /// background worker with the parameters of the panel, then shows them (SetDataToView).
    /// </summary>
    public class FBaseDockReport : CFBaseForm, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Buttons of a report window's toolbar (FBaseDockReport.ButtonsMask). The other names some
        /// report forms use stand for the same buttons; names of buttons the base has not are 0.
        /// </summary>
        [Flags]
        public enum EToolbarItems
        {
            None = 0,
            BItemNew = 0x1,
            BItemTable = 0x2,
            BItemChart = 0x4,
            BItemPreview = 0x8,
            BItemPrint = 0x10,
            BItemDoc = 0x20,
            BItemExcel = 0x40,
            BItemCsv = 0x80,
            BItmemXML1 = 0x100,
            BItemGenerate = 0x200,
            BItemCancel = 0x400,
            BItemHelp = 0x800,
            BItemPrintAll = 0x1000,
            BItemExportAll = 0x2000,
            BItemGenerateAll = 0x4000,
            BItemMail = 0x8000,
            All = 0xFFFF,

            ALL = All, AllButtons = All, MASK = All, MASK_ALL = All, btnAll = All, NewReportDefaultCaption = All,
            AllExceptXls = All & ~BItemExcel,
            New = BItemNew, NEW = BItemNew, NewReport = BItemNew, NewRep = BItemNew, BtnNew = BItemNew, bNew = BItemNew,
            ttbNew = BItemNew, AddReport = BItemNew, BItemNewReport = BItemNew, NewPrivateReport = BItemNew,
            resBtnFirst = BItemNew,
            TableTab = BItemTable, TableReport = BItemTable, ttbTable = BItemTable, TBitBrwsTable = BItemTable,
            TBitViewTable = BItemTable, tableView = BItemTable, TableDetailed = BItemTable, TableCondensed = BItemTable,
            NewTable = BItemTable, bView = BItemTable,
            Chart = BItemChart, CHART = BItemChart, ChartTab = BItemChart, Graph = BItemChart, Graf = BItemChart,
            Bcharts = BItemChart, buttonChart = BItemChart, ttbChart = BItemChart, TBitBrwsChart = BItemChart,
            TBitViewChart = BItemChart, NewChart = BItemChart, chartColumns = BItemChart, chartRows = BItemChart,
            Preview = BItemPreview, PreView = BItemPreview, PREVIEW = BItemPreview, PrintPreview = BItemPreview,
            ttbPageSetup = BItemPreview,
            Print = BItemPrint, PRINT = BItemPrint, PrintReport = BItemPrint, bPrint = BItemPrint,
            ttbPrintDirect = BItemPrint, ttbExportPrint = BItemPrint,
            ExportToWord = BItemDoc, WordPage = BItemDoc, ttbDOC = BItemDoc, ExportToRtf = BItemDoc,
            Html = BItemDoc, ExportToHTML = BItemDoc, EmailHTML = BItemDoc,
            Excel = BItemExcel, ExportToExcel = BItemExcel, ttbXLS = BItemExcel, BItemExportViewToXls = BItemExcel,
            CSV = BItemCsv, SaveCSV = BItemCsv, ExportToCsv = BItemCsv, TableCsv = BItemCsv, ExportToText = BItemCsv,
            KML = BItmemXML1,
            Generate = BItemGenerate, GENERATE = BItemGenerate, GenerateReport = BItemGenerate, GenReport = BItemGenerate,
            Actualize = BItemGenerate, Refresh = BItemGenerate, refresh = BItemGenerate, BItemExec = BItemGenerate,
            Cancel = BItemCancel, BItemCancelExec = BItemCancel,
            TBitIntShowReportParams = BItemGenerate | BItemCancel,
            Help = BItemHelp,
            Export = BItemExportAll, ExportGroup = BItemExportAll, ExportReport = BItemExportAll, bExp = BItemExportAll,
            SEND = BItemMail, SEND_BY_EMAIL = BItemMail,

            ACK = 0, AccCostEditElements = 0, AccCostTbEditElements = 0, BItemCloseReport = 0, BItemSetParams = 0,
            BItemShowMap = 0, Bonus = 0, Bvehicle = 0, CalendarsBtn = 0, Close = 0, Cloud = 0, Database = 0, Delete = 0,
            Details = 0, DetailsAdd = 0, DetailsDelete = 0, DetailsEdit = 0, Edit = 0, GISTT = 0, General = 0, Map = 0,
            MapGE = 0, MapGM = 0, MapIVS2 = 0, MapPMS = 0, NoNewMap = 0, OpenFileDb = 0, Protocol = 0, RESIZE = 0,
            ReportSave = 0, ReportSaveAs = 0, Save = 0, SaveAs = 0, SaveReport = 0, Select = 0, Settings = 0,
            ShowDescOff = 0, ShowPinnedDates = 0, Shredder = 0, Statistic = 0, TBitIntMapMarking = 0,
            TBitIntShowReportDataParams = 0, ToClipboard = 0, Tool = 0, UserText = 0,
            bFile = 0, bSave = 0, btnOptions = 0, dateTimeEnd = 0, dateTimeStart = 0, filter = 0, filterButtons = 0,
            pageToolbars = 0, pagesGoto = 0, sortable = 0, totalRows = 0, ttbAdd = 0, ttbClear = 0, ttbSelectAll = 0,
        }

        private EToolbarItems mButtonsMask = EToolbarItems.All;
        private IReportParams mParamPanel;
        private readonly BackgroundWorker mWorker;
        /// <summary>When the generation under way started (its time goes into the report statistics).</summary>
        private DateTime mGenStart;

        protected Bar ToolBar;
        protected PanelEx BackPanel;
        protected DockPanel DocPanel;
        protected ReportMetrics ReportStatus;

        protected ButtonItem BItemNew;
        protected ButtonItem BItemTable;
        protected ButtonItem BItemChart;
        protected ButtonItem BItemPreview;
        protected ButtonItem BItemPrint;
        protected ButtonItem BItemDoc;
        protected ButtonItem BItemExcel;
        protected ButtonItem BItemCsv;
        protected ButtonItem BItemXML1;
        protected ButtonItem BItemGenerate;
        protected ButtonItem BItemCancel;
        protected ButtonItem BItemHelp;
        protected ButtonItem BItemPrintAll;
        protected ButtonItem BItemExportAll;
        protected ButtonItem BItemGenerateAll;
        protected ButtonItem BItemMail;
        protected ButtonItem BItemAutoGen;
        /// <summary>Adds an area from the report (zone reports show it and handle its click).</summary>
        protected ButtonItem BItemAddArea;
        /// <summary>The detail views of a report (shown by the report to debug users).</summary>
        protected ButtonItem BItemDIW;
        /// <summary>Report-specific buttons (040): the 4Trans export and the EcoCup comments editor, hidden until a report shows them.</summary>
        protected ButtonItem BItem4Trans;
        protected ButtonItem BItemEcoCup;
        /// <summary>Separator a report shows before its own buttons.</summary>
        protected LabelItem LabelItemSeparator2;
        /// <summary>Tooltips of the toolbar buttons.</summary>
        protected SuperTooltip Tooltips = new SuperTooltip();

        /// <summary>Reports made in this window, each with its data set and views.</summary>
        public List<ReportElements> Reports = new List<ReportElements>();

        /// <summary>The report the toolbar works on.</summary>
        public ReportElements ActRepData;

        public FBaseDockReport() : this("")
        {
        }

        /// <param name="autoGen">whether the window offers the scheduled (mailed) generation button</param>
        public FBaseDockReport(string symbol, bool autoGen) : this(symbol)
        {
            BItemAutoGen.Visible = autoGen;
        }

        public FBaseDockReport(string symbol)
        {
            Symbol = symbol;

            ToolBar = new Bar();
            ToolBar.Dock = DockStyle.Top;
            BItemNew = AddButton("BItemNew", OnNewReport);
            BItemTable = AddButton("BItemTable", OnViewTable);
            BItemChart = AddButton("BItemChart", OnViewChart);
            BItemPreview = AddButton("BItemPreview", OnPrintPreview);
            BItemPrint = AddButton("BItemPrint", OnPrintReport);
            BItemDoc = AddButton("BItemDoc", OnExportToDoc);
            BItemExcel = AddButton("BItemExcel", OnExportToExcel);
            BItemCsv = AddButton("BItemCsv", OnExportToCsv);
            BItemXML1 = AddButton("BItemXML1", OnExportToXml);
            BItemGenerate = AddButton("BItemGenerate", OnGenerateReport);
            BItemCancel = AddButton("BItemCancel", OnCancelGenerate);
            BItemHelp = AddButton("BItemHelp", null);
            BItemPrintAll = AddButton("BItemPrintAll", null);
            BItemExportAll = AddButton("BItemExportAll", null);
            BItemGenerateAll = AddButton("BItemGenerateAll", null);
            BItemMail = AddButton("BItemMail", null);
            BItemAutoGen = AddButton("BItemAutoGen", null);
            BItemAutoGen.Visible = false;
            BItemAddArea = AddButton("BItemAddArea", null);
            BItemAddArea.Visible = false;
            BItemDIW = AddButton("BItemDIW", null);
            BItemDIW.Visible = false;
            BItem4Trans = AddButton("BItem4Trans", null);
            BItem4Trans.Visible = false;
            BItemEcoCup = AddButton("BItemEcoCup", null);
            BItemEcoCup.Visible = false;
            LabelItemSeparator2 = new LabelItem("LabelItemSeparator2", "");
            LabelItemSeparator2.Visible = false;
            ToolBar.Items.Add(LabelItemSeparator2);

            DocPanel = new DockPanel();
            DocPanel.Dock = DockStyle.Fill;
            DocPanel.DocumentStyle = DocumentStyle.DockingWindow;
            DocPanel.ActiveDocumentChanged += DocPanel_ActiveDocumentChanged;
            BackPanel = new PanelEx();
            BackPanel.Dock = DockStyle.Fill;
            BackPanel.Controls.Add(DocPanel);

            ReportStatus = new ReportMetrics();
            ReportStatus.Dock = DockStyle.Bottom;

            Controls.Add(BackPanel);
            Controls.Add(ReportStatus);
            Controls.Add(ToolBar);

            mWorker = new BackgroundWorker();
            mWorker.WorkerReportsProgress = true;
            mWorker.WorkerSupportsCancellation = true;
            mWorker.DoWork += OnWorkerDoWork;
            mWorker.ProgressChanged += OnWorkerProgress;
            mWorker.RunWorkerCompleted += OnWorkCompleted;
        }

        private ButtonItem AddButton(string name, EventHandler click)
        {
            ButtonItem item = new ButtonItem(name);
            item.Text = name.Substring(5);
            if (click != null)
                item.Click += click;
            ToolBar.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Puts a report's own button into the toolbar at the index (at the end when the index is past
        /// it); the report attaches its click handler.
        /// </summary>
        protected ButtonItem InsertToolBarBtn(int index, string name, string text, bool beginGroup, bool visible,
            System.Drawing.Image image, eButtonStyle style)
        {
            ButtonItem item = new ButtonItem(name, text);
            item.BeginGroup = beginGroup;
            item.Visible = visible;
            item.Image = image;
            item.ButtonStyle = style;
            if (index < 0 || index > ToolBar.Items.Count)
                index = ToolBar.Items.Count;
            ToolBar.Items.Insert(index, item);
            return item;
        }

        #region Properties
        /// <summary>Code of the report (its symbol in settings and headers).</summary>
        public string Symbol { get; protected set; }

        private string mReportTitle;

        /// <summary>Title shown in the report headers; the window's text until one is set.</summary>
        public string ReportTitle
        {
            get { return string.IsNullOrEmpty(mReportTitle) ? Text : mReportTitle; }
            set { mReportTitle = value; }
        }

        /// <summary>Text of the status bar.</summary>
        public string ReportStatusText
        {
            get { return ReportStatus.LabelStatus.Text; }
            set { ReportStatus.LabelStatus.Text = value; }
        }

        /// <summary>Index for the report just added to Reports: one above the highest so far.</summary>
        public int LastIndex
        {
            get { return Reports.Count == 0 ? 1 : Reports.Max(r => r.Index) + 1; }
        }

        /// <summary>Buttons the toolbar shows.</summary>
        public EToolbarItems ButtonsMask
        {
            get { return mButtonsMask; }
            set
            {
                mButtonsMask = value;
                foreach (KeyValuePair<EToolbarItems, ButtonItem> b in Buttons())
                    b.Value.Visible = (value & b.Key) != 0;
            }
        }

        /// <summary>The parameter panel of the report, shown docked at the left.</summary>
        public IReportParams ParamPanel
        {
            get { return mParamPanel; }
            set
            {
                if (mParamPanel != null)
                    mParamPanel.GenerateReportRequestEvent -= ParamPanel_GenerateReportRequest;
                mParamPanel = value;
                if (mParamPanel != null)
                    mParamPanel.GenerateReportRequestEvent += ParamPanel_GenerateReportRequest;
            }
        }

        /// <summary>Parameters the panel holds now.</summary>
        public virtual IReportParameters Parameters
        {
            get { return ParamPanel == null ? null : ParamPanel.Parameters; }
        }

        /// <summary>Rows the active report's data set read.</summary>
        public int RowsFetched
        {
            get { return ActRepData == null || ActRepData.DataSet == null ? -1 : ActRepData.DataSet.RowsFetched; }
            set { if (ActRepData != null && ActRepData.DataSet != null) ActRepData.DataSet.RowsFetched = value; }
        }
        #endregion

        private IEnumerable<KeyValuePair<EToolbarItems, ButtonItem>> Buttons()
        {
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemNew, BItemNew);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemTable, BItemTable);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemChart, BItemChart);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemPreview, BItemPreview);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemPrint, BItemPrint);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemDoc, BItemDoc);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemExcel, BItemExcel);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemCsv, BItemCsv);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItmemXML1, BItemXML1);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemGenerate, BItemGenerate);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemCancel, BItemCancel);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemHelp, BItemHelp);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemPrintAll, BItemPrintAll);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemExportAll, BItemExportAll);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemGenerateAll, BItemGenerateAll);
            yield return new KeyValuePair<EToolbarItems, ButtonItem>(EToolbarItems.BItemMail, BItemMail);
        }

        #region IFormInitialize, ILocalizable
        /// <summary>Shows the parameter panel and makes the first report.</summary>
        public virtual bool InitContent()
        {
            if (ParamPanel != null)
            {
                ParamPanel.InitContent();
                ParamPanel.Show(DocPanel);
            }
            if (Reports.Count == 0)
                OnNewReport(this, EventArgs.Empty);
            return true;
        }

        public virtual void Localize()
        {
            ReportStatus.Localize();
        }
        #endregion

        #region Reports
        /// <summary>Makes a new report; subclasses create its data set and views, then call this.</summary>
        protected virtual void OnNewReport(object sender, EventArgs e)
        {
            EnableButtons(true);
        }

        protected virtual void OnNewSeriesReport(object sender, EventArgs e)
        {
            OnNewReport(sender, e);
        }

        protected virtual void CreateNewDocument(ReportElements rep)
        {
        }

        protected virtual void CreateNewChart(ReportElements rep)
        {
        }

        protected virtual RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            return new RepViewHeader(repData, "");
        }

        /// <summary>The report whose table or chart is the active document, else ActRepData.</summary>
        public ReportElements GetActiveRepData()
        {
            IDockContent doc = DocPanel.ActiveDocument;
            foreach (ReportElements rep in Reports)
            {
                if (doc != null && (rep.TableView == doc || rep.ChartView == doc))
                    return rep;
            }
            return ActRepData;
        }

        /// <summary>The report whose table or chart is the given view (a view's own toolbar asks it); null for none.</summary>
        public ReportElements GetActiveRepData(ReportContent content)
        {
            return Reports.FirstOrDefault(r => content != null && (r.TableView == content || r.ChartView == content));
        }

        public ReportElements GetRepDataByTabIndex(int index)
        {
            return Reports.FirstOrDefault(r => r.Index == index);
        }

        private void DocPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            ReportElements rep = GetActiveRepData();
            if (rep != null && rep != ActRepData)
            {
                ActRepData = rep;
                if (ParamPanel != null && rep.DataSet != null && rep.DataSet.Parameters != null)
                    ParamPanel.Parameters = rep.DataSet.Parameters;
            }
        }
        #endregion

        #region Generating
        private void ParamPanel_GenerateReportRequest()
        {
            OnGenerateReport(this, EventArgs.Empty);
        }

        /// <summary>Reads the active report with the panel's parameters on the background worker.</summary>
        protected virtual void OnGenerateReport(object sender, EventArgs e)
        {
            if (ActRepData == null || ActRepData.DataSet == null || mWorker.IsBusy)
                return;
            // The panel has already told the user what is missing (no vehicle, a wrong period).
            IReportParameters prm = Parameters;
            if (prm == null)
                return;
            ActRepData.DataSet.Parameters = prm;
            // The data set's tables and the views take rows in addition: each generation starts empty.
            ActRepData.DataSet.Clear();
            if (ActRepData.TableView != null)
                ActRepData.TableView.ClearContent();
            if (ActRepData.ChartView != null)
                ActRepData.ChartView.ClearContent();
            ActRepData.OnGenerate = true;
            ActRepData.IsCanceled = false;
            ActRepData.DataSet.BWorker = mWorker;
            mGenStart = DateTime.Now;
            EnableButtons(false);
            BItemCancel.Enabled = true;
            ReportStatus.LabelStatus.Text = LC.Localizer != null ? LC.Localizer["StdReports.Generating"] : "";
            mWorker.RunWorkerAsync(ActRepData);
        }

        /// <summary>Whether the active report is being generated now (the main form's Reports menu).</summary>
        public bool IsOnGenerate
        {
            get { return mWorker.IsBusy; }
        }

        /// <summary>Generates the active report, as the toolbar's Generate button does (F5 of the main form).</summary>
        public void GenerateReport(object sender, EventArgs e)
        {
            OnGenerateReport(sender, e);
        }

        /// <summary>Cancels the generation under way, as the toolbar's Cancel button does.</summary>
        public void CancelGenerate(object sender, EventArgs e)
        {
            OnCancelGenerate(sender, e);
        }

        /// <summary>
        /// Called by the main form after the user's favourite reports (AGS.Reports.MyReports) changed;
        /// the base window shows no favourite mark, a report window that shows one refreshes it here.
        /// </summary>
        public virtual void RefreshFavorites()
        {
        }

        private void OnCancelGenerate(object sender, EventArgs e)
        {
            if (mWorker.IsBusy)
            {
                if (ActRepData != null)
                    ActRepData.IsCanceled = true;
                mWorker.CancelAsync();
            }
        }

        /// <summary>Reads and recalculates the active report's data.</summary>
        public virtual bool ReadData()
        {
            ReportDataSet ds = ActRepData.DataSet;
            return ds.ReadData(ds.Parameters) && ds.ReadData();
        }

        public virtual bool Recalculate()
        {
            return ActRepData.DataSet.Recalculate();
        }

        protected virtual void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = ReadData() && Recalculate();
            if (mWorker.CancellationPending)
                e.Cancel = true;
        }

        private void OnWorkerProgress(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is string)
                ReportStatus.LabelStatus.Text = (string)e.UserState;
        }

        protected virtual void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool successful = e.Error == null && !e.Cancelled && e.Result is bool && (bool)e.Result;
            if (e.Error != null)
                TorlafenMessageBox.Show(e.Error.Message, LC.Localizer != null ? LC.Localizer["Messages.Error"] : "",
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
            if (successful && ActRepData != null)
                successful = SetDataToView(ActRepData);
            if (successful)
                SaveReportStat();
            StopGenerate(successful);
        }

        /// <summary>
        /// Records the generated report in the report statistics (ReportsStats, read by RURA_U,
        /// RURA_R, RURASZ_U, RURASZ_UR): the window, the generation time in seconds and the period.
        /// </summary>
        private void SaveReportStat()
        {
            IFormPlugin plugin = this as IFormPlugin;
            IReportParameters prm = ActRepData.DataSet.Parameters;
            if (plugin == null || plugin.Info == null || prm == null)
                return;
            BaseReportsStats stat = new BaseReportsStats();
            stat.idForm = plugin.Info.IdObject;
            stat.GenTime = (int)(DateTime.Now - mGenStart).TotalSeconds;
            stat.FromTime = prm.DateStart;
            stat.ToTime = prm.DateStop;
            stat.SaveToBase();
        }

        /// <summary>Fills the report's table and chart from its data set.</summary>
        protected virtual bool SetDataToView(ReportElements re)
        {
            if (re == null || re.DataSet == null)
                return false;
            if (re.TableView != null)
                re.TableView.SetContent(re.DataSet.Parameters);
            if (re.ChartView != null)
                re.ChartView.SetContent(re.DataSet.Parameters);
            return true;
        }

        protected virtual void StopGenerate(bool successful)
        {
            if (ActRepData != null)
                ActRepData.OnGenerate = false;
            EnableButtons(true);
            BItemCancel.Enabled = false;
            ReportStatus.LabelStatus.Text = LC.Localizer != null ? LC.Localizer["Common.Ready"] : "";
            if (ActRepData != null && ActRepData.DataSet != null)
                ReportStatus.LabelDateGen.Text = ActRepData.DataSet.GenerationDate.ToString("g");
        }

        /// <summary>A view (e.g. its map) starts or ends work of its own: the toolbar waits meanwhile.</summary>
        public void RefreshFromChild(bool isStart)
        {
            EnableButtons(!isStart);
            ReportStatus.ProgressBar.Visible = isStart;
        }

        public virtual void EnableButtons(bool enable)
        {
            foreach (KeyValuePair<EToolbarItems, ButtonItem> b in Buttons())
                b.Value.Enabled = enable;
        }

        /// <summary>Enables or disables the print and export buttons.</summary>
        protected void EnablePEBtns(bool enable)
        {
            BItemPreview.Enabled = enable;
            BItemPrint.Enabled = enable;
            BItemDoc.Enabled = enable;
            BItemExcel.Enabled = enable;
            BItemCsv.Enabled = enable;
            BItemXML1.Enabled = enable;
        }

        /// <summary>Enables the given buttons and disables the others.</summary>
        public void EnableButtons(EToolbarItems items)
        {
            foreach (KeyValuePair<EToolbarItems, ButtonItem> b in Buttons())
                b.Value.Enabled = (items & b.Key) != 0;
        }
        #endregion

        #region Views and exports
        protected virtual void OnViewTable(object sender, EventArgs e)
        {
            ReportElements rep = GetActiveRepData();
            if (rep != null && rep.TableView != null)
                rep.TableView.Show(DocPanel);
        }

        protected virtual void OnViewChart(object sender, EventArgs e)
        {
            ReportElements rep = GetActiveRepData();
            if (rep == null)
                return;
            if (rep.ChartView == null)
                CreateNewChart(rep);
            if (rep.ChartView != null)
                rep.ChartView.Show(DocPanel);
        }

        /// <summary>Shows the active report's table in the report preview.</summary>
        protected virtual void OnPrintPreview(object sender, EventArgs e)
        {
            ReportElements rep = GetActiveRepData();
            if (rep == null || rep.DataSet == null)
                return;
            using (RepPreviewForm preview = new RepPreviewForm(rep.DataSet.ExportTable, FillActiveRepHead(rep)))
                preview.ShowDialog(this);
        }

        protected virtual void OnPrintReport(object sender, EventArgs e)
        {
            OnPrintPreview(sender, e);
        }

        protected virtual void OnExportToExcel(object sender, EventArgs e)
        {
            OnExportToCsv(sender, e);
        }

        protected virtual void OnExportToDoc(object sender, EventArgs e)
        {
            OnPrintPreview(sender, e);
        }

        protected virtual void OnExportToXml(object sender, EventArgs e)
        {
            ReportElements rep = GetActiveRepData();
            if (rep == null || rep.DataSet == null)
                return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.DefaultExt = "xml";
                dlg.FileName = Symbol + ".xml";
                dlg.Filter = "Xml file (*.xml)|*.xml";
                if (dlg.ShowDialog() == DialogResult.OK)
                    rep.DataSet.ExportTable.WriteXml(dlg.FileName, System.Data.XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>File name offered for a CSV export: the symbol and the report's index.</summary>
        protected virtual string GetCsvFileName(ReportContent rv, ReportElements rep)
        {
            return Symbol + "_" + rep.Index + ".csv";
        }

        /// <summary>File name offered for a document export; the dialog adds its default extension.</summary>
        protected virtual string GetDocFileName(ReportContent rv, ReportElements rep)
        {
            return Symbol + "_" + rep.Index;
        }

        /// <summary>File name offered for a spreadsheet export; the dialog adds its default extension.</summary>
        protected virtual string GetXlsFileName(ReportContent rv, ReportElements rep)
        {
            return Symbol + "_" + rep.Index;
        }

        /// <summary>Saves the active report's table as a CSV file the user picks.</summary>
        protected virtual void OnExportToCsv(object sender, EventArgs e)
        {
            ReportContent rv = DocPanel.ActiveDocument as ReportContent;
            ReportElements rep = GetActiveRepData();
            if (rep == null || rep.BrwsTable == null)
                return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.DefaultExt = "csv";
                dlg.FileName = GetCsvFileName(rv, rep);
                dlg.Filter = "Csv file (*.csv)|*.csv|Text file (*.txt)|*.txt";
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                ExportCsv.ExportToCsv(rep.BrwsTable, dlg.FileName);
                if (AGS.Config.GetValue("/Main/ShowExportedFiles", true))
                    AGS.ShowExportedFile(dlg.FileName);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mWorker.Dispose();
                foreach (ReportElements rep in Reports)
                    if (rep.DataSet != null)
                        rep.DataSet.Dispose();
                Reports.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
