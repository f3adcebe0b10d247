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
    /// Table view of the RSLOT_PO / RSLOT_WO reports: the trips of one vehicle (with its drivers)
    /// or one worker (with the vehicles), start and stop time and place, distance, times, speeds,
    /// fuel, odometer and the extra parameter column (as RslotNTable).
    /// </summary>
    public class RslotPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private RslotPoParamsObj mParams;
        private RepHeader RslotPoHead;
        private BrwsTableDs TableView;
        private RslotPoDataSet mReportData;

        private readonly RslotPoForm.RSLOT_POType mType;

        public RslotPoTable()
        {
            InitializeComponent();
            Header = RslotPoHead;
            Localize();
        }

        public RslotPoTable(FBaseDockReport parent, RslotPoForm.RSLOT_POType type)
            : base(parent, ContentType.Table)
        {
            mType = type;
            InitializeComponent();
            Header = RslotPoHead;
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
            RslotPoHead = new RepHeader();
            TableView = new BrwsTableDs(components);
            ((ISupportInitialize)(TableView)).BeginInit();
            SuspendLayout();
            RslotPoHead.BackColor = System.Drawing.Color.White;
            RslotPoHead.Dock = DockStyle.Top;
            RslotPoHead.MainDescName = "Pojazd";
            RslotPoHead.Name = "RslotPoHead";
            RslotPoHead.Size = new System.Drawing.Size(568, 79);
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
            Controls.Add(RslotPoHead);
            DoubleBuffered = true;
            Name = "RslotPoTable";
            ((ISupportInitialize)(TableView)).EndInit();
            ResumeLayout(false);
        }

        public override bool InitContent()
        {
            BrwsTable = TableView;
            TableView.ColumnModel.HeaderHeight = 0x20;
            Header = RslotPoHead;
            AddColumn(new TextColumn(LC.Localizer[mType == RslotPoForm.RSLOT_POType.Vehicle ? "StdReports.Worker" : "StdReports.Vehicle"], 120), RslotPoDataSet.Columns.WorkerOrCarName).Alignment = ColumnAlignment.Left;
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStartTime"], 80), RslotPoDataSet.Columns.RouteStartTime).Alignment = ColumnAlignment.Left;
            TextColumn cs = (TextColumn)AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStartPoz"], 200), RslotPoDataSet.Columns.PositionStartHtml);
            cs.Alignment = ColumnAlignment.Left;
            cs.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStop"], 80), RslotPoDataSet.Columns.RouteStopTime).Alignment = ColumnAlignment.Left;
            TextColumn ce = (TextColumn)AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStopPoz"], 200), RslotPoDataSet.Columns.PositionStopHtml);
            ce.Alignment = ColumnAlignment.Left;
            ce.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColOneRouteLen"], 74), RslotPoDataSet.Columns.Distance, true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColOneRouteTime"], 60), RslotPoDataSet.Columns.RouteTime, true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColStopTime"], 60), RslotPoDataSet.Columns.ParkingTime, true).Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAvgSpeed"], 90), RslotPoDataSet.Columns.AverageSpeed, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColMaxSpeed"], 90), RslotPoDataSet.Columns.MaxSpeed, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelUsed"], 70), RslotPoDataSet.Columns.FuelUsed, true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColCounter"], 80), RslotPoDataSet.Columns.Odometer, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColOtherParams"], 120), RslotPoDataSet.Columns.OtherParams);
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColNote"], 120), RslotPoDataSet.Columns.Note);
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
                RslotPoHead.MainDescName = LC.Localizer[mType == RslotPoForm.RSLOT_POType.Vehicle ? "StdReports.Vehicle" : "StdReports.Worker"];
        }

        public override void ClearContent()
        {
            RslotPoHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        public override void SetContent(IReportParameters param)
        {
            mParams = (RslotPoParamsObj)param;
            RslotPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RslotPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RslotPoHead.MainName = (mType == RslotPoForm.RSLOT_POType.Vehicle ? mParams.VehicleName : mParams.WorkerName);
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
            ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RSLOT_PO_Title"], (mParams != null) ? (mType == RslotPoForm.RSLOT_POType.Vehicle ? mParams.VehicleName : mParams.WorkerName) : "");
        }

        public RslotPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }
    }
}
