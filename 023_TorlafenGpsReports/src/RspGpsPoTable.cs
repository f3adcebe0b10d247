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
    /// Table view of one vehicle's GPS fixes (RSPGPS_PO): time, position, time and distance from
    /// the fix before, with a map action on the selected rows (as RslpoPoTable).
    /// </summary>
    public class RspGpsPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private RspGpsPoParamsObj mParams;
        private RepHeader RspGpsPoHead;
        private BrwsTableDs TableView;
        private RspGpsPoDataSet mReportData;

        public RspGpsPoTable()
        {
            InitializeComponent();
            Header = RspGpsPoHead;
            Localize();
        }

        public RspGpsPoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = RspGpsPoHead;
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
            RspGpsPoHead = new RepHeader();
            TableView = new BrwsTableDs(components);
            ((ISupportInitialize)(TableView)).BeginInit();
            SuspendLayout();
            RspGpsPoHead.BackColor = System.Drawing.Color.White;
            RspGpsPoHead.Dock = DockStyle.Top;
            RspGpsPoHead.MainDescName = "Pojazd";
            RspGpsPoHead.Name = "RspGpsPoHead";
            RspGpsPoHead.Size = new System.Drawing.Size(568, 79);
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
            Controls.Add(RspGpsPoHead);
            DoubleBuffered = true;
            Name = "RspGpsPoTable";
            ((ISupportInitialize)(TableView)).EndInit();
            ResumeLayout(false);
        }

        public override bool InitContent()
        {
            BrwsTable = TableView;
            TableView.ColumnModel.HeaderHeight = 0x20;
            Header = RspGpsPoHead;
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColTime"], 0x55), "Time").Alignment = ColumnAlignment.Left;
            TextColumn poz = (TextColumn)AddColumn(new TextColumn(LC.Localizer["StdReports.ColPozHtml"], 250), "PozHtml");
            poz.Alignment = ColumnAlignment.Left;
            poz.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColTimeEx"], 100), "TimeSpan", true).Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColDistance"], 100), "Distance", true, "F3").Alignment = ColumnAlignment.Right;
            if (AGS.IsMapsModuleLoaded)
                AddItemMenu("FormReportsMap", true);
            TableView.TableModel.RowHeight = AGS.IsMapsModuleLoaded ? 0x10 * (AGS.Config.GetValue("/Main/Degeocode/HTMLLines", 4) + 1) : 0x20;
            TableView.ContextMenuStrip = ContextPopMenu;
            // GetParameters reads each row's Tag list in this order: 0 time, 1 latitude, 2 longitude.
            TableView.IndexNames.Add("Time");
            TableView.IndexNames.Add("Latitude");
            TableView.IndexNames.Add("Longitude");
            ReportElements.SetTableStyle(BrwsTable);
            SetReportTitle();
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }

        public override void Localize()
        {
            if (LC.Localizer != null)
                RspGpsPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
        }

        public override void ClearContent()
        {
            RspGpsPoHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        public override void SetContent(IReportParameters param)
        {
            mParams = (RspGpsPoParamsObj)param;
            RspGpsPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RspGpsPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RspGpsPoHead.MainName = mParams.VehicleName;
            TableView.BeginUpdate();
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();
            SetReportTitle();
        }

        /// <summary>
        /// The selected fixes go to the reports map as points (FormReportsMap draws them with
        /// ShowLayersPersonal for this sender); other symbols go to the base class.
        /// </summary>
        public override object GetParameters(string symbol, Row[] rows)
        {
            if (symbol != "FormReportsMap")
                return base.GetParameters(symbol, rows);
            List<OneLayoverParams> list = new List<OneLayoverParams>();
            foreach (Row row in rows)
            {
                IList tag = row.Tag as IList;
                if (tag == null || tag[1] == DBNull.Value || tag[2] == DBNull.Value)
                    continue;
                OneLayoverParams item = new OneLayoverParams();
                item.Start = (DateTime)tag[0];
                item.Stop = item.Start;
                item.LonLat.Latitude = (double)tag[1];
                item.LonLat.Longitude = (double)tag[2];
                list.Add(item);
            }
            RslpoPoMapData parameters = new RslpoPoMapData();
            parameters.MOID = mParams.MOID;
            parameters.VehicleName = mParams.VehicleName;
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
            if (cache == null)
                return null;
            MeasureObjectObj mo = cache.GetItem(parameters.MOID);
            parameters.VehicleRefNr = mo != null ? mo.RefName : "";
            parameters.LayoverData = list;
            return parameters;
        }

        private void TableView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && (e.KeyCode == Keys.A))
                BrwsTable.SelectAllRows();
        }

        private void SetReportTitle()
        {
            ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RSPGPS_PO_Title"], (mParams != null) ? mParams.VehicleName : "");
        }

        public RspGpsPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }
    }
}
