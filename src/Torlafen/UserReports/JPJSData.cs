/*
 * Loads route events for a time window from SQL Server and labels each one with an ERouteType,
 * taken either from route aggregate values or from an event attribute. In the aggregate case a
 * manual change in EventsChanges takes precedence. The list path (GetMergedJPJSRoutes) and the
 * single-worker DataTable path (GetMergedJPJSROUTESForWorker) each run an attribute query and an
 * aggregation query. Their results are then merged so that aggregation rows always stay, and
 * attribute rows stay only where no aggregation row overlaps them in time. The merged rows are
 * finally filtered by the route-type checkboxes. SQL errors are logged and shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Torlafen.Kernel;
using FentaTo.Log;
using Torlafen.LangTools;
using System.Data.SqlClient;
using System.Data;
using Torlafen.DBTools;
using Torlafen.Utils;
using Torlafen.DataTypes;
using Torlafen.Log;
using System.Windows.Forms;

namespace Torlafen.UserReports
{
    /// <summary>
    /// One route event row. Start and Stop are clipped to the requested window, IdWorker is -1 when
    /// no driver interval matched, and DriverSurce is the driver source type, or 0 when none
    /// matched.
    /// </summary>
    public class JPJSEventRecord
    {
        public int IdMeasureObject;
        public int IdEvent;
        public Nullable<double> Distance;
        public DateTime Start;
        public DateTime Stop;
        public int IdWorker;
        public ERouteType RouteType;
        public Byte DriverSurce;
        public Nullable<double> FuelUsage;
    }

    public class JPJSData
    {
        /// <summary>
        /// Id of the event attribute that carries the route type in the attribute-based queries.
        /// </summary>
        public const int JPJSAttributeId = 1;

        /// <summary>
        /// Attribute value matched as a JP route; an event with no attribute row becomes 2, and any
        /// other value becomes 0.
        /// </summary>
        public const int JPAttributeValue = 0;
        public const int JSAttributeValue = 1;

        /// <summary>
        /// Runs one query, in either aggregation or attribute mode, and returns one record per
        /// event id. It returns null after showing the error when the query throws a SqlException,
        /// so callers must check for null.
        /// </summary>
        public static List<JPJSEventRecord> GetJPJSDataForWorkers(DateTime start,
                                                                 DateTime stop,
                                                                 int idJPRouteAggrValue,
                                                                 int idJSRouteAggrValue,
                                                                 bool fromAggregation)
        {
            // In aggregation mode both aggregate ids must be set; -1 for either one returns an
            // empty list without touching the database.
            if (fromAggregation)
            {
                if (idJSRouteAggrValue == -1 || idJPRouteAggrValue == -1)
                {
                    return new List<JPJSEventRecord>();
                }
            }

            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                // The timeout comes from the JPJS_WO report config key and defaults to 120 when
                // the key is absent.
                stmt.CommandTimeout = AGS.Config.GetValue("/Reports/JPJS_WO/SqlCommandTimeout", 120);

                stmt.InitQuery();
                stmt.Append(" SELECT DISTINCT ");
                stmt.Append(" 	ei.idMeasureObject, ei.idEvent, ei.distance, ");
                // Clipping to the window: with a window of 08:00–10:00 and an event running
                // 07:30–08:30, StartTime becomes 08:00 and StopTime stays 08:30.
                stmt.Append(" 	(CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS StartTime, ");
                stmt.Append(" 	(CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS StopTime, ");
                stmt.Append(" 	VD.idWorker Worker ");
                if (fromAggregation)
                {
                    // IsJP is 1 when the event's change record points to the JP value, or when
                    // there is no change record and the condition itself has the JP value. So a
                    // change to JS overrides a JP condition.
                    stmt.Append("  ,(CASE WHEN (ec.idAggregateValue IS NULL AND eic.idAggregateValue = @idJPRouteAggrValue) OR (ec.idAggregateValue = @idJPRouteAggrValue) THEN 1 ELSE 0 END) IsJP ");
                }
                else
                {
                    // In attribute mode IsJP is 2 when the event has no route-type attribute, 1
                    // for the JP value and 0 otherwise. The number is later cast directly to
                    // ERouteType.
                    stmt.Append("  ,(CASE WHEN ea.intValue IS NULL THEN 2 ");
                    stmt.Append("          WHEN ea.intValue = @JPAttributeValue THEN 1 ");
                    stmt.Append("          ELSE 0 END) as IsJP ");
                }
                stmt.Append("  ,VD.sourceType ");

                stmt.Append(" FROM Events ei ");
                stmt.Append(" JOIN EventConditions eic ON (eic.idEventCOndition = ei.idEventCondition) ");
                if (fromAggregation)
                {
                    stmt.Append(" 	AND (eic.idAggregateValue = @idJPRouteAggrValue ");
                    stmt.Append(" 		OR eic.idAggregateValue = @idJSRouteAggrValue )");
                    stmt.Append(" LEFT OUTER JOIN EventsChanges ec ON (ec.idEvent = ei.idEvent) ");
                }
                else
                {
                    stmt.Append(" 	AND eic.idAggregateValue = @RoutesAggregationId ");
                    stmt.Append(" LEFT JOIN EventAttributes ea ON (ea.idEvent = ei.idEvent AND ea.idAttribute = @JPJSAttributeId) ");
                }
                // Drivers are matched by vehicle and strict time overlap. An event that spans two
                // driver intervals yields several rows, which the grouping below reduces to one.
                stmt.Append(" LEFT JOIN [dbo].[GetVehicleDrivers](-1, @start, @stop ) VD ON ei.start < VD.stop AND ei.stop > VD.start AND ei.idMeasureObject = VD.idMeasureObj ");
                // Only events with a positive distance that overlap the window are read. The
                // overlap test is strict, so events that only touch a window edge are excluded.
                stmt.Append(" WHERE ei.distance > 0 ");
                stmt.Append(" 	AND ei.start < @stop ");
                stmt.Append(" 	AND ei.stop > @start ");
                stmt.Append(" ORDER BY StartTime DESC ");
                stmt.Append(" OPTION(RECOMPILE, OPTIMIZE FOR (@start  unknown, @stop unknown)) ");

                stmt.AddParameter("@start", SqlDbType.DateTime, start);
                stmt.AddParameter("@stop", SqlDbType.DateTime, stop);
                if (fromAggregation)
                {
                    stmt.AddParameter("@idJPRouteAggrValue", SqlDbType.Int, idJPRouteAggrValue);
                    stmt.AddParameter("@idJSRouteAggrValue", SqlDbType.Int, idJSRouteAggrValue);
                }
                else
                {
                    stmt.AddParameter("@RoutesAggregationId", SqlDbType.Int, SystemAgregation.RouteSTD);
                    stmt.AddParameter("@JPJSAttributeId", SqlDbType.Int, JPJSAttributeId);
                    stmt.AddParameter("@JPAttributeValue", SqlDbType.Int, JPAttributeValue);
                    stmt.AddParameter("@JSAttributeValue", SqlDbType.Int, JSAttributeValue);
                }

                stmt.PrepareQuery();
                SqlDataReader r = stmt.Execute();

                // Groups rows by event id, because the driver join can return more than one row
                // per event.
                var d = new Dictionary<int, List<JPJSEventRecord>>();
                while (r.Read())
                {
                    JPJSEventRecord evr = new JPJSEventRecord();
                    evr.IdMeasureObject = stmt.GetInt32(0);
                    evr.IdEvent = stmt.GetInt32(1);
                    evr.Distance = stmt.IsNull(2) ? (Nullable<double>)null : stmt.GetDouble(2);
                    evr.Start = stmt.GetDateTime(3);
                    evr.Stop = stmt.GetDateTime(4);
                    // A missing driver is stored as -1, which is also how MergeJPJSRoutes groups
                    // the rows that have no driver.
                    evr.IdWorker = !stmt.IsNull(5) ? stmt.GetInt32(5) : -1;
                    // Column 6 is IsJP; its 0, 1 or 2 is cast straight to the enum, so the enum's
                    // numeric values decide the meaning.
                    evr.RouteType = (ERouteType)stmt.GetInt32(6);
                    evr.DriverSurce = !stmt.IsNull(7) ? stmt.GetInt8(7) : (byte)0;

                    List<JPJSEventRecord> list;
                    if (!d.TryGetValue(evr.IdEvent, out list))
                    {
                        list = new List<JPJSEventRecord>();
                        d.Add(evr.IdEvent, list);
                    }
                    list.Add(evr);
                }

                // For events with several driver rows, sorting by source ascending puts the lowest
                // source type first; for example, sources 2 and 1 keep the row with 1.
                foreach (var kv in d.Where(kv => kv.Value.Count > 1))
                {
                    kv.Value.Sort((i1, i2) => i1.DriverSurce.CompareTo(i2.DriverSurce));
                }

                // Takes one row per event, the first after the sort, which is the only row when
                // there was no duplicate.
                return d.Select(kv => kv.Value[0]).ToList();
            }
            catch (SqlException ex)
            {
                // The error is logged and shown, and the method then returns null rather than an
                // empty list.
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] +
                                    ex.Message, LC.Localizer["Messages.SqlError"],
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    MessageBoxIconA.Warning);
                return null;
            }
            finally
            {
                // The statement is closed on every path, including the early return from the catch
                // block.
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
        }

        /// <summary>
        /// Builds the list report. It runs the aggregation and attribute queries, merges them, and
        /// then drops the route types whose checkbox is cleared. With all three boxes cleared it
        /// returns an empty list without querying.
        /// </summary>
        public static List<JPJSEventRecord> GetMergedJPJSRoutes(DateTime start, DateTime stop,
                                                                int idJPRouteAggrValue, int idJSRouteAggrValue,
                                                                bool JPChecked, bool JSChecked, bool RUChecked)
        {
            if (!JPChecked && !JSChecked && !RUChecked)
            {
                return new List<JPJSEventRecord>();
            }

            // Take routes with JPJS values from aggregation
            List<JPJSEventRecord> aggregatedRoutes = GetJPJSDataForWorkers(start, stop, idJPRouteAggrValue, idJSRouteAggrValue, true);
            // Take route with JPJS values from attribute
            List<JPJSEventRecord> attributeRoutes = GetJPJSDataForWorkers(start, stop, idJPRouteAggrValue, idJSRouteAggrValue, false);
            // Either query failing gives an empty list, because the merge cannot work on null.
            if (aggregatedRoutes == null || attributeRoutes == null)
            {
                return new List<JPJSEventRecord>();
            }
            // Merge lists
            List<JPJSEventRecord> mergedList = MergeJPJSRoutes(aggregatedRoutes, attributeRoutes);

            // Filer routes by checkbox params
            for (int i = 0; i < mergedList.Count; i++)
            {
                JPJSEventRecord row = mergedList[i];
                // && binds tighter than ||, so each type pairs with its own box: Business is
                // removed when JS is cleared, Private when JP is cleared and Unknown when RU is
                // cleared. Any other enum value is kept.
                if (row.RouteType == ERouteType.Business
                    && !JSChecked || row.RouteType == ERouteType.Private
                    && !JPChecked || row.RouteType == ERouteType.Unknown
                    && !RUChecked)
                {
                    // Decrementing i rechecks the slot the next element shifted into, so no row is
                    // skipped after a removal.
                    mergedList.RemoveAt(i--);
                }
            }

            return mergedList;
        }

        /// <summary>
        /// Returns the localized label for a route type; any value outside the three cases gets the
        /// JP label.
        /// </summary>
        public static string GetRouteType(ERouteType routeType)
        {
            switch (routeType)
            {
                case ERouteType.Business:
                    return LC.Localizer["UserReports.JS"];

                case ERouteType.Private:
                    return LC.Localizer["UserReports.JP"];

                case ERouteType.Unknown:
                    return LC.Localizer["UserReports.RU"];

                default:
                    return LC.Localizer["UserReports.JP"];
            }
        }
            /// <summary>
            /// Reads the client global variables config and returns the
            /// HidePrivateRoutesRodoSensitiveClient flag. When the read fails or the config is
            /// empty, no XML is loaded and the lookup gets false as its default.
            /// </summary>
            public static bool IsRodoSensitiveClient()
        {
            BaseGlobalConfig cfg = new BaseGlobalConfig();
            bool success = cfg.Read(GlobalConfigTypes.ClientGlobalVariables);
            XMLDocSupport doc = new XMLDocSupport();

            if (success && cfg.Config.Length > 0)
            {
                doc.LoadXML(cfg.Config);
            }

            return doc.GetValue("/HidePrivateRoutesRodoSensitiveClient", false);
        }

        /// <summary>
        /// Indexes the aggregation rows by worker and then by vehicle. Every aggregation row is
        /// kept. An attribute row is appended only if none of the aggregation rows for its worker
        /// and vehicle overlaps it, and the combined list is returned sorted by Start.
        /// </summary>
        static private List<JPJSEventRecord> MergeJPJSRoutes(List<JPJSEventRecord> aggregatRoutes,
                                                           List<JPJSEventRecord> attributeRoutes)
        {
            var list = new List<JPJSEventRecord>(aggregatRoutes);
            var dic = new Dictionary<int, Dictionary<int, List<JPJSEventRecord>>>();
            foreach (JPJSEventRecord row in aggregatRoutes)
            {
                Dictionary<int, List<JPJSEventRecord>> idWorkerKey;
                if (!dic.TryGetValue(row.IdWorker, out idWorkerKey))
                {
                    idWorkerKey = new Dictionary<int, List<JPJSEventRecord>>();
                    dic.Add(row.IdWorker, idWorkerKey);
                }
                List<JPJSEventRecord> idObjKey;
                if (!idWorkerKey.TryGetValue(row.IdMeasureObject, out idObjKey))
                {
                    idObjKey = new List<JPJSEventRecord>();
                    idWorkerKey.Add(row.IdMeasureObject, idObjKey);
                }
                idObjKey.Add(row);
            }

            foreach (JPJSEventRecord row in attributeRoutes)
            {
                Dictionary<int, List<JPJSEventRecord>> idWorkerKey;
                List<JPJSEventRecord> idObjKey;
                // A worker or vehicle with no aggregation rows gets an empty list, so the loop
                // finds nothing and the attribute row is added.
                if (!dic.TryGetValue(row.IdWorker, out idWorkerKey))
                {
                    idObjKey = new List<JPJSEventRecord>();
                }
                else if (!idWorkerKey.TryGetValue(row.IdMeasureObject, out idObjKey))
                {
                    idObjKey = new List<JPJSEventRecord>();
                }
                // If none of aggregateRoutes table rows not contain attributeRow then add attributeRow to results table
                bool canAdd = false;

                foreach (JPJSEventRecord row2 in idObjKey)
                {
                    if (Overlap(row, row2))
                    {
                        canAdd = true;
                        break;
                    }
                }

                if (!canAdd)
                {
                    list.Add(row);
                }
            }

            return list.OrderBy(mr => mr.Start).ToList();
        }

        /// <summary>
        /// Repeats the worker and vehicle match on top of the time test, so this check also holds
        /// on its own, outside the dictionary lookup.
        /// </summary>
        static private bool Overlap(JPJSEventRecord row1, JPJSEventRecord row2)
        {
            return (row1.IdWorker == row2.IdWorker &&
                    row1.IdMeasureObject == row2.IdMeasureObject &&
                    Overlap(row1.Start, row1.Stop, row2.Start, row2.Stop));
        }

        //-----------------------------------------------------------------------------
        static private SqlStmt GetJPJSStmtForWorker(DateTime start, DateTime stop,
                                                     int idJPRouteAggrValue, int idJSRouteAggrValue, bool fromAggregation,
                                                     int? idWorker = null)
        {
            // Builds and prepares the detailed per-worker query, without executing it; the caller
            // must Execute it and Close it. The timeout comes from the JPJS_W config key,
            // defaulting to 120.
            SqlStmt stmt = new SqlStmt(AGS.SqlConn);
            stmt.CommandTimeout = AGS.Config.GetValue("/Reports/JPJS_W/SqlCommandTimeout", 120);

            stmt.InitQuery();
            stmt.Append(" SELECT ");
            stmt.Append(" 	ei.idEvent as IdEvent, ");
            stmt.Append(" 	(CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS RouteStart, ");
            stmt.Append(" 	(CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS RouteStop, ");
            // RouteTime uses the unclipped event times, while RouteStart and RouteStop are clipped
            // to the window.
            stmt.Append(" 	DATEDIFF(second, ei.start, ei.stop) AS RouteTime, ");
            stmt.Append(" 	ei.idMeasureObject AS IdMeasureObject, ");
            stmt.Append(" 	mo.name AS WrkName, ");
            stmt.Append(" 	ei.distance AS Distance, ");
            // Average speed is distance per hour: a distance of 30 over 1800 seconds gives 30 ×
            // 3600 / 1800 = 60. It is NULL when start is not before stop, so there is no division
            // by zero, or when distance is NULL.
            stmt.Append(" 	(CASE WHEN (ei.start < ei.stop AND ei.distance IS NOT NULL) THEN ei.distance * 3600.0 / (DATEDIFF(second, ei.start, ei.stop)) ELSE NULL END) AS AvgSpeed, ");
            stmt.Append(" 	ei.maxSpeed AS MaxSpeed, ");
            stmt.Append(" 	el.latitudeStart AS LatitudeStart, ");
            stmt.Append(" 	el.longitudeStart AS LongitudeStart, ");
            stmt.Append(" 	el.latitudeStop AS LatitudeStop, ");
            stmt.Append(" 	el.longitudeStop AS LongitudeStop, ");
            // The number of seconds between the location fix and the event start, or between the
            // event stop and the stop fix; NULL when there is no fix time.
            stmt.Append(" 	(CASE WHEN (el.locationStartTime IS NOT NULL) THEN (DATEDIFF(second, el.locationStartTime, ei.start)) ELSE NULL END) AS LocStartTime, ");
            stmt.Append(" 	(CASE WHEN (el.locationStopTime  IS NOT NULL) THEN (DATEDIFF(second, ei.stop, el.locationStopTime))   ELSE NULL END)AS LocStopTime, ");
            stmt.Append(" 	el.locStartAddress AS StartAddress, ");
            stmt.Append(" 	el.locStopAddress AS StopAddress, ");
            stmt.Append("   en.note AS Note, ");
            if (fromAggregation)
            {
                // The aggregation mode reports who changed the route type, when, and on which
                // machine, from EventsChanges.
                stmt.Append(" 	(CASE WHEN (ec.idAggregateValue IS NULL AND eic.idAggregateValue = @idJPRouteAggrValue) OR (ec.idAggregateValue = @idJPRouteAggrValue) THEN 1 ELSE 0 END) IsJP, ");
                stmt.Append(" 	NULL IdAttribute, ");
                stmt.Append(" 	ec.idUser ChangedByIdUser, ");
                stmt.Append(" 	ec.changeDate ChangeDate, ");
                stmt.Append(" 	ec.machineName MachineName ");
            }
            else
            {
                // The attribute mode fills the same column names with typed NULLs, so both result
                // tables share a schema and MergeJPJSTables can combine their rows by column.
                stmt.Append("    (CASE WHEN ea.intValue IS NULL THEN 2 ");
                stmt.Append("          WHEN ea.intValue = @JPAttributeValue THEN 1 ");
                stmt.Append("          ELSE 0 END) as IsJP, ");
                stmt.Append(" 	ea.idAttribute IdAttribute, ");
                stmt.Append(" 	ChangedByIdUser = Cast(NULL AS int), ");
                stmt.Append(" 	ChangeDate = Cast(NULL AS datetime), ");
                stmt.Append(" 	MachineName = Cast(NULL AS nchar(255)) ");
            }
            stmt.Append("   ,VD.sourceType DriverSource");
            stmt.Append(" FROM Events ei ");
            stmt.Append(" JOIN EventConditions eic ON (eic.idEventCOndition = ei.idEventCondition) ");
            if (fromAggregation)
            {
                stmt.Append(" 	AND (eic.idAggregateValue = @idJPRouteAggrValue ");
                stmt.Append(" 		OR eic.idAggregateValue = @idJSRouteAggrValue ) ");
            }
            else
            {
                stmt.Append(" 	AND eic.idAggregateValue = @RoutesAggregationId ");
            }
            stmt.Append(" LEFT JOIN MeasureObjects mo ON ei.idMeasureObject = mo.idMeasureObject ");
            stmt.Append(" LEFT OUTER JOIN EventsLocation el ON  (el.idEvent = ei.idEvent) ");
            stmt.Append(" LEFT JOIN [dbo].[GetVehicleDrivers](-1, @start, @stop) VD ON ei.start < VD.stop AND ei.stop > VD.start AND ei.idMeasureObject = VD.idMeasureObj ");
            if (fromAggregation)
            {
                stmt.Append(" LEFT OUTER JOIN EventsChanges ec ON  (ec.idEvent = ei.idEvent) ");
            }
            else
            {
                stmt.Append("LEFT JOIN EventAttributes ea ON (ea.idEvent = ei.idEvent AND ea.idAttribute = @JPJSAttributeId) ");
            }
            stmt.Append(" LEFT OUTER JOIN EventsNote en ON  (en.idEvent = ei.idEvent) ");

            stmt.Append(" WHERE ei.distance > 0 ");
            stmt.Append(" 	AND ei.start < @stop ");
            stmt.Append(" 	AND ei.stop > @start ");
            // With no idWorker all drivers are returned. A value above -1 limits the rows to that
            // worker, and -1 or less keeps only rows where no driver matched.
            if (idWorker.HasValue)
            {
                if (idWorker.Value > -1)
                {
                    stmt.Append(" 	AND VD.idWorker = @idWorker ");
                }
                else
                {
                    stmt.Append(" 	AND VD.idWorker IS NULL ");
                }
            }
            // Rows are returned in ascending start order; MergeJPJSTables appends non-overlapping
            // attribute rows after the aggregation rows.
            stmt.Append(" ORDER BY RouteStart ");

            stmt.AddParameter("@start", SqlDbType.DateTime, start);
            stmt.AddParameter("@stop", SqlDbType.DateTime, stop);
            if (fromAggregation)
            {
                stmt.AddParameter("@idJPRouteAggrValue", SqlDbType.Int, idJPRouteAggrValue);
                stmt.AddParameter("@idJSRouteAggrValue", SqlDbType.Int, idJSRouteAggrValue);
            }
            else
            {
                stmt.AddParameter("@RoutesAggregationId", SqlDbType.Int, SystemAgregation.RouteSTD);
                stmt.AddParameter("@JPJSAttributeId", SqlDbType.Int, JPJSAttributeId);
                stmt.AddParameter("@JPAttributeValue", SqlDbType.Int, JPAttributeValue);
                stmt.AddParameter("@JSAttributeValue", SqlDbType.Int, JSAttributeValue);
            }
            if (idWorker.HasValue)
            {
                stmt.AddParameter("@idWorker", SqlDbType.Int, idWorker.Value);
            }

            stmt.PrepareQuery();

            return stmt;
        }

        //------------------------------------------------------------------------------
        static private string FilteredQueryPart(bool jpChecked, bool jsChecked, bool juChecked, bool fromAggregation)
        {
            // Builds an extra WHERE fragment that uses the same parameter names as the queries
            // above. It returns an empty string when every box or no box is selected.
            StringBuilder filter = new StringBuilder("");
            if (fromAggregation)
            {
                // In aggregation mode only the JP and JS boxes count, so juChecked is ignored
                // here, and a single selected box yields one condition.
                if (jpChecked && jsChecked) return "";

                if (!jpChecked && !jsChecked) return "";

                if (jpChecked)
                {
                    filter.Append(" AND ((ec.idAggregateValue IS NULL AND eic.idAggregateValue = @idJPRouteAggrValue) OR (ec.idAggregateValue = @idJPRouteAggrValue)) ");
                }

                if (jsChecked)
                {
                    filter.Append(" AND ((ec.idAggregateValue IS NULL AND eic.idAggregateValue = @idJSRouteAggrValue) OR (ec.idAggregateValue = @idJSRouteAggrValue)) ");
                }
            }
            else
            {
                // In attribute mode each of the six mixed combinations maps to one condition, and
                // an unknown route type is matched as a missing attribute value.
                if (jpChecked && jsChecked && juChecked) return "";

                if (!jpChecked && !jsChecked && !juChecked) return "";

                if (jpChecked && !jsChecked && !juChecked)
                {
                    filter.Append(" AND ea.intValue = @JPAttributeValue ");
                }

                if (!jpChecked && jsChecked && !juChecked)
                {
                    filter.Append(" AND ea.intValue = @JSAttributeValue ");
                }

                if (!jpChecked && !jsChecked && juChecked)
                {
                    filter.Append(" AND ea.intValue IS NULL ");
                }

                if (jpChecked && jsChecked && !juChecked)
                {
                    filter.Append(" AND (ea.intValue = @JPAttributeValue OR ea.intValue = @JSAttributeValue) ");
                }

                if (jpChecked && !jsChecked && juChecked)
                {
                    filter.Append(" AND (ea.intValue = @JPAttributeValue OR ea.intValue IS NULL) ");
                }

                if (!jpChecked && jsChecked && juChecked)
                {
                    filter.Append(" AND (ea.intValue = @JSAttributeValue OR ea.intValue IS NULL) ");
                }
            }

            return filter.ToString();
        }

        /// <summary>
        /// Builds the single-worker report table. It loads attribute rows, adds aggregation rows
        /// when both aggregate ids are set, merges them, and then removes unchecked types and rows
        /// the driver cache rejects. Any failure returns an empty table rather than null.
        /// </summary>
        static public DataTable GetMergedJPJSROUTESForWorker(IReportParameters reportParams)
        {
            DataTable result = new DataTable();
            // Parameters of any other type give an empty table.
            JpJsWParamsObj jpJsParams = reportParams as JpJsWParamsObj;
            if (jpJsParams == null)
                return result;

            if (!jpJsParams.PrivateChecked && !jpJsParams.BusinessChecked && !jpJsParams.UnknownChecked)
            {
                return result;
            }

            DataTable aggregatedTable = new DataTable();
            DataTable attributeTable = new DataTable();

            DriversCache drivers = new DriversCache();
            // The driver cache must load for the same range before any query runs, because its
            // IsBetterDriver check filters the rows below.
            if (!drivers.Init(jpJsParams.DateStart, jpJsParams.DateStop)) return result;

            // Take route with JPJS values from attribute
            SqlStmt stmtAtt = null;
            try
            {
                // PrivateAggId is passed as the JP id and BusinessAggId as the JS id, matching the
                // IsJP expression.
                stmtAtt = GetJPJSStmtForWorker(jpJsParams.DateStart, jpJsParams.DateStop,
                                               jpJsParams.PrivateAggId, jpJsParams.BusinessAggId, false, jpJsParams.WorkerID);

                attributeTable.Load(stmtAtt.Execute());
            }
            catch (Exception ex)
            {
                // Any exception, not only a SqlException, is logged and shown, and the method
                // returns the still-empty result.
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] +
                                    ex.Message, LC.Localizer["Messages.SqlError"],
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    MessageBoxIconA.Warning);
                return result;
            }
            finally
            {
                if (stmtAtt != null)
                {
                    stmtAtt.Close();
                }
            }

            // Take routes with JPJS values from aggregation
            if (jpJsParams.BusinessAggId > -1 && jpJsParams.PrivateAggId > -1)
            {
                SqlStmt stmtAg = null;
                try
                {
                    stmtAg = GetJPJSStmtForWorker(jpJsParams.DateStart, jpJsParams.DateStop,
                                                  jpJsParams.PrivateAggId, jpJsParams.BusinessAggId, true, jpJsParams.WorkerID);
                    aggregatedTable.Load(stmtAg.Execute());
                }
                catch (Exception ex)
                {
                    Logs.Log(Logs.LogLevel.Error, ex);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] +
                                        ex.Message, LC.Localizer["Messages.SqlError"],
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        MessageBoxIconA.Warning);
                    return result;
                }
                finally
                {
                    if (stmtAg != null)
                    {
                        stmtAg.Close();
                    }
                }
            }

            // Merge two type routes
            result = MergeJPJSTables(aggregatedTable, attributeTable);

            // Iterating backwards keeps RemoveAt from shifting rows that have not been visited
            // yet.
            for (int i = result.Rows.Count - 1; i >= 0; --i)
            {
                DataRow row = result.Rows[i];
                var routeType = (ERouteType)row["IsJP"];
                int idObj = (int) row["IdMeasureObject"];
                DateTime start = (DateTime)row["RouteStart"];
                DateTime stop =  (DateTime)row["RouteStop"];
                // A NULL driver source becomes 0, and rows with source 0 or 1 skip the driver
                // cache check.
                Byte drvSource = row["DriverSource"] == DBNull.Value ? (Byte)0 : (Byte)row["DriverSource"];

                // Unchecked route types are removed in the same way as in GetMergedJPJSRoutes. A
                // row whose driver source is above 1 is also removed when the cache reports
                // IsBetterDriver for that vehicle and time span.
                if (routeType == ERouteType.Business
                    && !jpJsParams.BusinessChecked || routeType == ERouteType.Private
                    && !jpJsParams.PrivateChecked || routeType == ERouteType.Unknown
                    && !jpJsParams.UnknownChecked || (drvSource > 1 && drivers.IsBetterDriver(idObj, start,stop, drvSource)))
                {
                    result.Rows.RemoveAt(i);
                }
            }
            return result;
        }

        /// <summary>
        /// Merges RouteObjects table and RouteAtributes table
        /// </summary>
        /// <returns>Merged DataTable</returns>
        static private DataTable MergeJPJSTables(DataTable aggregatedTable, DataTable attributeTable)
        {
            // When one table is empty, the other table object itself is returned and no copy is
            // made.
            if (aggregatedTable.Rows.Count == 0) return attributeTable;
            if (attributeTable.Rows.Count == 0) return aggregatedTable;
            // Clone copies only the schema, and Merge then fills it with the aggregation rows, so
            // attribute rows can be imported after them.
            DataTable result = aggregatedTable.Clone();
            result.Merge(aggregatedTable);
            foreach (DataRow attributeRow in attributeTable.Rows)
            {
                bool canAdd = false;
                foreach (DataRow aggregatedRow in aggregatedTable.Rows)
                {
                    // This check compares vehicle and time but not worker. In this report both
                    // queries receive the same WorkerID filter.
                    if (Overlap(attributeRow, aggregatedRow))
                    {
                        canAdd = true;
                        break;
                    }
                }
                if (!canAdd)
                {
                    // ImportRow matches columns by name, which works because both queries produce
                    // the same column names.
                    result.ImportRow(attributeRow);
                }
            }
            return result;
        }

        static private bool Overlap(DataRow row1, DataRow row2)
        {
            return ((int)row1["IdMeasureObject"] == (int)row2["IdMeasureObject"] &&
                    Overlap((DateTime)row1["RouteStart"], (DateTime)row1["RouteStop"],
                    (DateTime)row2["RouteStart"], (DateTime)row2["RouteStop"]));
        }

        /// <summary>
        /// The comparison is strict: 08:00–09:00 and 09:00–10:00 only touch at 09:00 and do not
        /// overlap, while 08:00–09:01 and 09:00–10:00 do.
        /// </summary>
        static private bool Overlap(DateTime start1, DateTime stop1, DateTime start2, DateTime stop2)
        {
            return (start1 < stop2 && stop1 > start2);
        }
    }
}
