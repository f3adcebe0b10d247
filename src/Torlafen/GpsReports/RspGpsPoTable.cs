/*
 * Shows one vehicle's GPS fixes as rows of a table built on OneObjectTable. SetContent keeps the
 * parameters for the title and the map, ReportData supplies the data set whose ResultTable becomes
 * the rows, and AddColumns binds each column to a result column by name. When the maps module is
 * loaded, a menu action sends the selected rows to the reports map, and GetParameters turns those
 * rows into map points.
 */
namespace Torlafen.GpsReports
{
    using Torlafen.CommonComp;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using Torlafen.Maps;
    using Torlafen.Reports;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using XPTable.Models;
    using XPTable.Renderers;

    /// <summary>
    /// Table view of one vehicle's GPS fixes (RSPGPS_PO): time, position, time and distance from
    /// the fix before, with a map action on the selected rows (as RslpoPoTable).
    /// </summary>
    public class RspGpsPoTable : OneObjectTable
    {
        private RspGpsPoParamsObj mParams;
        private RspGpsPoDataSet mReportData;

        public RspGpsPoTable()
        {
            Localize();
        }

        public RspGpsPoTable(FBaseDockReport parent)
            : base(parent)
        {
            Localize();
        }

        protected override void AddColumns()
        {
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColTime"], 0x55), "Time").Alignment = ColumnAlignment.Left;
            TextColumn poz = (TextColumn)AddColumn(new TextColumn(LC.Localizer["StdReports.ColPozHtml"], 250), "PozHtml");
            poz.Alignment = ColumnAlignment.Left;
            poz.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColTimeEx"], 100), "TimeSpan", true).Alignment = ColumnAlignment.Right;
            // Distance is shown with three decimals, for example 1.2346 as 1.235.
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColDistance"], 100), "Distance", true, "F3").Alignment = ColumnAlignment.Right;
            // Without the maps module no map action is offered.
            if (AGS.IsMapsModuleLoaded)
                AddItemMenu("FormReportsMap", true);
            // GetParameters reads each row's Tag list in this order: 0 time, 1 latitude, 2 longitude.
            TableView.IndexNames.Add("Time");
            TableView.IndexNames.Add("Latitude");
            TableView.IndexNames.Add("Longitude");
        }

        /// <summary>
        /// Empty until SetContent has supplied the parameters.
        /// </summary>
        protected override string MainName { get { return mParams != null ? mParams.VehicleName : ""; } }

        protected override string TitleKey { get { return "StdReports.RSPGPS_PO_Title"; } }

        /// <summary>
        /// ReportData must be set before the rows are read.
        /// </summary>
        protected override DataTable Rows { get { return mReportData.ResultTable; } }

        public override void Localize()
        {
            if (LC.Localizer != null)
                Head.MainDescName = LC.Localizer["StdReports.Vehicle"];
        }

        public override void SetContent(IReportParameters param)
        {
            // The cast throws for any other parameter type; mParams is stored before the base call
            // runs.
            mParams = (RspGpsPoParamsObj)param;
            base.SetContent(param);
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
                // Rows with no tag, or with a null latitude or longitude, are left off the map.
                if (tag == null || tag[1] == DBNull.Value || tag[2] == DBNull.Value)
                    continue;
                OneLayoverParams item = new OneLayoverParams();
                item.Start = (DateTime)tag[0];
                // A fix is a single instant, so it becomes a point whose start and stop are equal.
                item.Stop = item.Start;
                item.LonLat.Latitude = (double)tag[1];
                item.LonLat.Longitude = (double)tag[2];
                list.Add(item);
            }
            // mParams comes from SetContent and must be set before the map action runs.
            RslpoPoMapData parameters = new RslpoPoMapData();
            parameters.MOID = mParams.MOID;
            parameters.VehicleName = mParams.VehicleName;
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
            // Without the cache no map data is returned at all, even when points were collected.
            if (cache == null)
                return null;
            MeasureObjectObj mo = cache.GetItem(parameters.MOID);
            // A vehicle missing from the cache gets an empty reference name.
            parameters.VehicleRefNr = mo != null ? mo.RefName : "";
            parameters.LayoverData = list;
            return parameters;
        }

        public RspGpsPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }
    }
}
