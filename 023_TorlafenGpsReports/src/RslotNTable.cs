namespace Torlafen.GpsReports
{
    using Torlafen.CommonComp;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using Torlafen.Maps;
    using Torlafen.Plugins;
    using Torlafen.Reports;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using XPTable.Models;
    using XPTable.Renderers;

    /// <summary>
    /// Table view of the RSLOT_N report: the trips of the vehicles that pulled one trailer, with
    /// start and stop time and place, distance, times and speeds (as RspGpsPoTable).
    /// </summary>
    public class RslotNTable : ReportContent, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private RslotNParamsObj mParams;
        private RepHeader RslotNHead;
        private BrwsTableDs TableView;
        private RslotNDataSet mReportData;

        public RslotNTable()
        {
            InitializeComponent();
            Header = RslotNHead;
            Localize();
        }

        public RslotNTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = RslotNHead;
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            RslotNHead = new RepHeader();
            TableView = new BrwsTableDs(components);
            ((ISupportInitialize)(TableView)).BeginInit();
            SuspendLayout();
            RslotNHead.BackColor = System.Drawing.Color.White;
            RslotNHead.Dock = DockStyle.Top;
            RslotNHead.MainDescName = "Naczepa";
            RslotNHead.Name = "RslotNHead";
            RslotNHead.Size = new System.Drawing.Size(568, 79);
            TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            TableView.Dock = DockStyle.Fill;
            TableView.FullRowSelect = true;
            TableView.GridLines = GridLines.Both;
            TableView.IndexCol = -1;
            TableView.MultiSelect = true;
            TableView.Name = "TableView";
            TableView.NoItemsText = "";
            TableView.ShowSummary = true;
            TableView.KeyDown += new KeyEventHandler(TableView_KeyDown);
            ClientSize = new System.Drawing.Size(568, 554);
            Controls.Add(TableView);
            Controls.Add(RslotNHead);
            DoubleBuffered = true;
            Name = "RslotNTable";
            ((ISupportInitialize)(TableView)).EndInit();
            ResumeLayout(false);
        }

        public override bool InitContent()
        {
            BrwsTable = TableView;
            TableView.ColumnModel.HeaderHeight = 0x20;
            Header = RslotNHead;
            AddColumn(new TextColumn(LC.Localizer["StdReports.Vehicle"], 120), "MoName").Alignment = ColumnAlignment.Left;
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStartTime"], 80), "RouteStart").Alignment = ColumnAlignment.Left;
            TextColumn cs = (TextColumn)AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStartPoz"], 200), "RouteStartPozHtml");
            cs.Alignment = ColumnAlignment.Left;
            cs.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStop"], 80), "RouteStop").Alignment = ColumnAlignment.Left;
            TextColumn ce = (TextColumn)AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStopPoz"], 200), "RouteStopPozHtml");
            ce.Alignment = ColumnAlignment.Left;
            ce.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColOneRouteLen"], 74), "Distance", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColOneRouteTime"], 60), "RouteTime", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColStopTime"], 60), "StopTime", true).Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAvgSpeed"], 90), "AvgSpeed", "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColMaxSpeed"], 90), "MaxSpeed", "F1").Alignment = ColumnAlignment.Right;
            TableView.TableModel.RowHeight = AGS.IsMapsModuleLoaded ? 0x10 * (AGS.Config.GetValue("/Main/Degeocode/HTMLLines", 4) + 1) : 0x20;
            TableView.ContextMenuStrip = ContextPopMenu;
            ReportElements.SetTableStyle(BrwsTable);
            SetReportTitle();
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }

        public override void Localize()
        {
            if (LC.Localizer != null)
                RslotNHead.MainDescName = LC.Localizer["StdReports.Trailer"];
        }

        public override void ClearContent()
        {
            RslotNHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        public override void SetContent(IReportParameters param)
        {
            mParams = (RslotNParamsObj)param;
            RslotNHead.DateFrom = mParams.DateStart.ToLocalTime();
            RslotNHead.DateTo = mParams.DateStop.ToLocalTime();
            RslotNHead.MainName = mParams.TrailerName;
            TableView.BeginUpdate();
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();
            SetReportTitle();
        }

        private void TableView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && (e.KeyCode == Keys.A))
                BrwsTable.SelectAllRows();
        }

        private void SetReportTitle()
        {
            ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RSLOT_N_Title"], (mParams != null) ? mParams.TrailerName : "");
        }

        public RslotNDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }
    }
}
