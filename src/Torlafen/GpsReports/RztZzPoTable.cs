/*
 * Shows an event-summary report as a table of vehicles. InitContent builds the columns and the
 * context menu, SetContent stores the parameters, fills the header and loads rows from
 * ReportData.ResultTable, and ClearContent empties both. The Params object set in SetContent is
 * state shared with the later handlers. GetParameters either builds detail-report parameters for
 * one selected row or, for the map menu item, queries the events of the selected vehicles and
 * groups them into per-vehicle route lists. SetContent must therefore run before either
 * GetParameters path, since Params is read there without a null check.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using XPTable;
using XPTable.Models;
using XPTable.Editors;

using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.Reports;
using Torlafen.Maps;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.MapControl;
using FentaTo;


namespace Torlafen.GpsReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class RztZzPoTable : ReportContent
    {
        /// <summary>
        /// SetContent reads ResultTable from this object, so it must be assigned before SetContent
        /// is called.
        /// </summary>
        public RztZzPoDataSet ReportData { get; set; }
        public RztZzPoParamsObj Params { get; set; }

        /// <summary>
        /// Both constructors run the same steps: the header height is set to 32 after the designer
        /// code, the designer header is handed to the base Header, and Localize overrides the
        /// designer's default label.
        /// </summary>
        public RztZzPoTable()
        {
            InitializeComponent();

            tableView.ColumnModel.HeaderHeight = 32;
            Header = reportHeader;
            Localize();
        }

        /// <summary>
        /// The base call passes ContentType.Table, which the parameterless constructor leaves to
        /// the base default.
        /// </summary>
        public RztZzPoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();

            tableView.ColumnModel.HeaderHeight = 32;
            Header = reportHeader;
            Localize();
        }

        /// <summary>
        /// inicializacja tabeli
        /// </summary>
        public override bool InitContent()
        {
            // The designer table becomes the base's browse table, which SetTableStyle and
            // SelectAllRows then act on.
            BrwsTable = tableView;

            // vehicle
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColVehicle"], 160),
                "Vehicle");
            // org unit
            AddColumn(new TextColumn(LC.Localizer["StdReports.OrgUnit"], 160),
                "OrganizationalUnitName");
            // route in kilometers
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColRouteLenZZ"], 80),
                "RouteLen", true, "F1").Alignment = ColumnAlignment.Right;
            // route time - hh:mm
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColRouteTimeZZ"], 80),
                "RouteTime", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColRouteTimeWithoutEventsZZ"], 80),
                "RouteTimeWithoutEvents", true).Alignment = ColumnAlignment.Right;
            // average speed - km / h
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAverageSpeedWithoutEventsZZ"], 80),
                "AverageSpeedWithoutEvents", false, "F1").Alignment = ColumnAlignment.Right;
            // event route in kilometers
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColDistanceEventZZ"], 80),
                "RouteLenEvent", true, "F1").Alignment = ColumnAlignment.Right;
            // event route time - hh:mm
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColEventTimeZZ"], 80),
                "EventTime", true).Alignment = ColumnAlignment.Right;
            // area name
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColAreaName"], 120),
                "AreaName");
            // liczba zdarzen
            AddColumn(new NumberColumn(LC.Localizer["StdReports.ColNoEvents"], 80),
                    "EventCnt", true).Alignment = ColumnAlignment.Right;

            Torlafen.Reports.ReportElements.SetTableStyle(BrwsTable);
            // The symbol registered here is the one GetParameters checks for to build the
            // detail-report parameters; the map item is added only when the maps module is loaded.
            AddItemMenu("RST_ZZ_PO", true);

            if (AGS.IsMapsModuleLoaded)
            {
                AddItemMenu("FormReportsMap", false);
            }

            // context menu
            tableView.ContextMenuStrip = ContextPopMenu;

            // order of group fields
            tableView.IndexNames.Add("idMeasureObject");
            // The order here matches what both GetParameters overloads read from row.Tag: item 0
            // is cast to the vehicle id and item 1 to its name.
            tableView.IndexNames.Add("Vehicle");

            // Params is still null at this point, so the title is only the localized label
            // followed by a space.
            SetReportTitle();
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }

        /// <summary>
        /// lokalizacja controlki
        /// </summary>
        public override void Localize()
        {
            // With no localizer, the designer's default main description stays in place.
            if (LC.Localizer != null)
            {
                reportHeader.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }


        /// <summary>
        /// usuniecie zawartosci kontrolki
        /// </summary>
        public override void ClearContent()
        {
            reportHeader.ClearContent();
            // The BeginUpdate and EndUpdate calls around the clear let the table redraw once
            // rather than per row.
            tableView.BeginUpdate();
            tableView.TableModel.Rows.Clear();
            tableView.EndUpdate();
        }

        /// <summary>
        /// ustawienie zawartosci
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            // A parameter object of any other type makes this cast throw InvalidCastException.
            Params = (RztZzPoParamsObj)param;
            // Only the header shows local time; the SQL query and the detail parameters use the
            // stored DateStart and DateStop unchanged.
            reportHeader.DateFrom = Params.DateStart.ToLocalTime();
            reportHeader.DateTo = Params.DateStop.ToLocalTime();
            reportHeader.MainName = Params.SelParams;

            tableView.BeginUpdate();
            tableView.AddRows(ReportData.ResultTable);
            tableView.EndUpdate();
            SetReportTitle();
        }

        /// <summary>
        /// wybranie parametrów do raportu szczegółowego
        /// </summary>
        public override IReportParameters GetParameters(string symbol, object index)
        {
            // Any other symbol is left to the base implementation.
            if (symbol != "RST_ZZ_PO")
            {
                return base.GetParameters(symbol, index);
            }

            // The index must be a list holding the vehicle id as an int at item 0 and its name as
            // a string at item 1; a non-list gives ArgumentException, and wrong item types give a
            // cast exception.
            IList list = index as IList;
            if (list == null)
            {
                throw new ArgumentException("Parameter \"index\" is not a IList type.");
            }

            // Events is copied into a new list, so the detail report can change its list without
            // touching this report's Params.Events, though the condition objects themselves are
            // shared.
            return new RstZzPoParamsObj
            {
                DateStart = Params.DateStart,
                DateStop = Params.DateStop,
                MOID = (int)list[0],
                VehicleName = (string)list[1],
                Events = new List<EventConditionObj>(Params.Events),
                EventLogic = Params.EventLogic,
                IdArea = Params.IdArea
            };
        }

        /// <summary>
        /// wybranie danych do mapy
        /// </summary>
        public override object GetParameters(string symbol, Row[] rows)
        {
            if (symbol != "FormReportsMap")
            {
                return base.GetParameters(symbol, rows);
            }

            // Rows without a Tag are skipped, so the id list may end up empty and is still passed
            // to the query.
            List<int> moIds = new List<int>();
            foreach (Row row in rows)
            {
                if (row.Tag != null)
                {
                    int moId = (int)((IList)row.Tag)[0];
                    moIds.Add(moId);
                }
            }
            string aggStr = GetAggregationsStr();

            // With no event conditions there is nothing to filter by, so no map data is built and
            // null is returned.
            if (string.IsNullOrEmpty(aggStr))
            {
                return null;
            }

            return GetRoutes(AGS.IntListToStr(moIds), aggStr);
        }


        #region private functions

        /// <summary>
        /// wypelnienie listy agregacji
        /// </summary>
        private string GetAggregationsStr()
        {
            // fill aggregations list
            List<int> aggs = new List<int>();
            // Collects the distinct aggregate ids in first-seen order; conditions with ids 5, 7, 5
            // give the list 5, 7.
            foreach (EventConditionObj item in Params.Events)
            {
                if (!aggs.Contains(item.IdAggregateValue))
                {
                    aggs.Add(item.IdAggregateValue);
                }
            }

            if (aggs.Count == 0)
            {
                return "";
            }

            return AGS.IntListToStr(aggs);
        }


        /// <summary>
        /// pobranie trasy z uslug
        /// </summary>
        private RslotPoMapDataList GetRoutes(string moIds, string aggIds)
        {
            SqlDataReader reader = null;
            SqlConnection conn = null;
            RslotPoMapDataList ret = new RslotPoMapDataList();

            try
            {
                // The connection comes from AGS.SqlConn, and the finally block passes it to
                // SqlConnMgr.Unlock on every path, including errors.
                conn = AGS.SqlConn;

                StringBuilder sb = new StringBuilder();

                // Each event's start and stop are clamped to the report window: an event from
                // 08:00 to 12:00 with a window starting at 10:00 gets RouteStart 10:00. AvgSpeed
                // is km times 3600 over seconds, so 30 km over 1800 s gives 60 km/h, computed from
                // the unclamped times; equal start and stop give NULL, read later as 0.0.
                sb.Append(" SELECT ei.idMeasureObject AS idMO, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS RouteStart, ");
                sb.Append(" (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS RouteStop, ROUND(ei.distance,1) AS Distance,  ");
                sb.Append(" (CASE WHEN ei.start <> ei.stop THEN ROUND(ei.distance,1) * 3600.0 / (DATEDIFF(second, ei.start, ei.stop)) ELSE NULL END) AS AvgSpeed, ");
                sb.Append(" ei.idEvent AS IdEvent, eic.idAggregateValue AS Agg ");
                sb.Append(" FROM EventConditions eic, Events ei  ");
                sb.Append("  WHERE ei.idEventCOndition = eic.idEventCondition  ");
                sb.AppendFormat(" AND ei.idMeasureObject in ({0}) ", moIds);
                sb.AppendFormat(" AND eic.idAggregateValue IN ({0}) ", aggIds);
                // These two conditions keep every event that overlaps the window, including ones
                // that only partly overlap it.
                sb.Append("    AND ei.start < @stop ");
                sb.Append("    AND ei.stop > @start ");
                // Sorting by vehicle and then start is what the grouping loop below needs, since
                // it opens a new group each time the vehicle id changes.
                sb.Append(" ORDER BY ei.idMeasureObject, RouteStart ");

                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = sb.ToString();
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = Params.DateStart;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = Params.DateStop;
                cmd.Parameters.Add("@idRouteAgg", SqlDbType.SmallInt).Value = 1;
                reader = cmd.ExecuteReader();
                
                // prevIdMO starts at -1, so the first row opens a group without adding anything.
                // For ids 3, 3, 8, group 3 is added when 8 arrives and group 8 after the loop.
                int idMO = -1, prevIdMO = -1;
                RslotPoMapData data = new RslotPoMapData();
                List<OneRouteParams> routeData = new List<OneRouteParams>();
                while (reader.Read())
                {
                    idMO = (int)reader["idMO"];

                    if (prevIdMO != idMO)
                    {
                        if (prevIdMO > 0)
                        {
                            data.RouteData = routeData;
                            ret.Add(data);
                        }
                    
                        data = new RslotPoMapData();
                        data.MOID = idMO;

                        // Names come from the cache without a refresh; if the cache is not
                        // available, the name fields stay unset.
                        var moCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.None) as MeasureObjectsCache;
                        if (moCache != null)
                        {
                            var mo = moCache.GetItem(idMO);
                            data.VehicleRefNr = mo.RefName;
                            data.VehicleName = mo.Name;
                        }

                        routeData = new List<OneRouteParams>();
                        prevIdMO = idMO;
                    }

                    OneRouteParams obj = new OneRouteParams();
                    obj.IdMo = reader["idMO"] != DBNull.Value ? (int)reader["idMO"] : -1;
                    obj.Start = (DateTime)reader["RouteStart"];
                    obj.Stop = (DateTime)reader["RouteStop"];
                    obj.AvgSpeed = reader["AvgSpeed"] != DBNull.Value ? (double)reader["AvgSpeed"] : 0.0;
                    obj.Distance = reader["Distance"] != DBNull.Value ? (double)reader["Distance"] : 0.0;
                    var agg = (int)reader["Agg"];
                    obj.Desc = GetAggregationName(agg);


                    // Each route's NextStart is set to the start of the following route of the
                    // same vehicle; the last route in each group keeps its default value.
                    int count = routeData.Count;
                    if (count > 0)
                    {
                        routeData[count - 1].NextStart = obj.Start;
                    }

                    routeData.Add(obj);
                }
                // The last group is added after the loop. If the query returned no rows, one empty
                // entry with the default MOID and no routes is still added.
                data.RouteData = routeData;
                ret.Add(data);

                reader.Close();
                reader = null;
            }
            catch (Exception ex)
            {
                // Errors are logged and null is returned, which GetParameters passes on unchanged.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                return null;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                AGS.SqlConnMgr.Unlock(conn);
            }

            return ret;
        }



        /// <summary>
        /// Resolves an aggregate id to its name from the cache. An empty cache is fetched once more
        /// with the default refresh, and an unknown id or a missing cache gives an empty string.
        /// </summary>
        private string GetAggregationName(int agg)
        {
            var cache = AGS.CacheMgr.GetCache(CardFiles.AggregateValues, CacheRefreshType.None) as Kernel.AggregationValuesCache;

            if (cache == null)
            {
                return "";
            }

            if (cache.Items.Count == 0)
            {
                cache = AGS.CacheMgr.GetCache(CardFiles.AggregateValues) as Kernel.AggregationValuesCache;
            }
            if (cache != null)
            {
                // nie robimy tu refreshu pojedynczej wartosci agregacji bo ta operacja jest bardzo czesta
                // i moze obciazac system
                AggregateValueObj aggObj = cache.TryGetItem(agg);
                if (aggObj != null)
                {
                    return aggObj.Name;
                }
            }

            return "";
        }



        /// <summary>
        /// The title is the localized label, a space, and SelParams when parameters are set.
        /// </summary>
        private void SetReportTitle()
        {
            if (Params != null)
            {
                ReportTitle = String.Format(
                    "{0} {1}",
                    LC.Localizer["StdReports.RZT_ZZ_PO_Label"],
                    Params.SelParams);
            }
            else
            {
                ReportTitle = String.Format("{0} ",
                    LC.Localizer["StdReports.RZT_ZZ_PO_Label"]);
            }
        }

        #endregion

        /// <summary>
        /// Ctrl+A selects every row in the table.
        /// </summary>
        private void TableView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == System.Windows.Forms.Keys.A)
            {
                this.BrwsTable.SelectAllRows();
            }
        }
    }
}
