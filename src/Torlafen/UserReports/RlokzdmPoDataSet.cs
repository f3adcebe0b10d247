/*
 * Builds the data for a per-vehicle event report. ReadData loads the events of one measured object
 * that overlap a date window into EntryTable. Recalculate then copies those rows into ResultTable,
 * numbers them and attaches start coordinates. When the maps module is loaded, it also adds a
 * reverse-geocoded description of each start position. ReadData must run first, because
 * Recalculate reads only EntryTable. Geocoding is one batch call over the list of valid start
 * points, and its results are matched back to rows by counting valid rows in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Torlafen.DBTools;
using Torlafen.Reports;
using Torlafen.MapInterface;
using Torlafen.MapControl;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.GpsReports;
using static Torlafen.Maps.MInf;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Report data set that holds the query parameters and the column layout of the result rows.
    /// </summary>
    public class RlokzdmPoDataSet : ReportDataSet
    {
        private RlokzdmPoParamsObj mParam = null;
        private DataTable mTmpTable = null;

        private DataTable mRouteTable = null;
        private DataTable mResultTableTmp = null;

        public RlokzdmPoDataSet()
        {
            // Columns of the result table. The three position-text columns are not read from the
            // database; Recalculate fills them from the coordinates.
            AddColumn(ResultTable, "Lp", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "EventName", Type.GetType("System.String"));
            AddColumn(ResultTable, "IdEvent", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "EventStartTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "EventStopTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "EventStartPozHtml", Type.GetType("System.String"));
            AddColumn(ResultTable, "EventStartPoz", Type.GetType("System.String"));
            AddColumn(ResultTable, "EventCoords", Type.GetType("System.String"));
            AddColumn(ResultTable, "LatitudeStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LongitudeStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LocationStartTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "EventStartTimeDif", Type.GetType("System.Int32"));
        }

        public override IReportParameters Parameters
        {
            get { return mParam; }
            // The cast throws InvalidCastException when a parameters object of another type is
            // passed. A new object is built from the given one instead of keeping the caller's
            // reference.
            set { mParam = new RlokzdmPoParamsObj((RlokzdmPoParamsObj)value); }
        }

        public DataTable RouteTable
        {
            get { return mRouteTable; }
        }

        public DataTable ResultTableTmp
        {
            get { return mResultTableTmp; }
        }

        public override bool Recalculate()
        {
            List<PositionPoint> startCoords = new List<PositionPoint>();

            UseResultTable = true;

            // Lp is a 1-based row number that follows EntryTable order, which the query sorts by
            // clipped start time.
            int lp = 0;
            foreach (DataRow entryRow in EntryTable.Rows)
            { 
                DataRow newRow = ResultTable.NewRow();

                newRow["Lp"] = ++lp;
                newRow["EventName"] = entryRow["EventName"];
                newRow["IdEvent"] = entryRow["IdEvent"];
                newRow["EventStartTime"] = entryRow["EventStartTime"];
                newRow["EventStopTime"] = entryRow["EventStopTime"];
                newRow["LatitudeStart"] = entryRow["LatitudeStart"];
                newRow["LongitudeStart"] = entryRow["LongitudeStart"];
                newRow["LocationStartTime"] = entryRow["LocationStartTime"];
                newRow["EventStartTimeDif"] = entryRow["EventStartTimeDif"];

                // A missing coordinate is replaced by 361, a value beyond the degree range of any
                // real latitude or longitude, before the pair goes to the coordinate check.
                double lat = (!DBNull.Value.Equals(entryRow["LatitudeStart"]) ? (double)entryRow["LatitudeStart"] : 361);
                double lon = (!DBNull.Value.Equals(entryRow["LongitudeStart"]) ? (double)entryRow["LongitudeStart"] : 361);

                // Only rows that pass the check add a point to startCoords, in row order, and the
                // second loop relies on that order to pair rows with geocoding results. Rows that
                // fail keep DBNull in the three position columns for now.
                if (LonLat.CorectCoordinate(lon, lat))
                {
                    PositionPoint pp = new PositionPoint(lon, lat);
                    startCoords.Add(pp);

                    // The dash is the text that stays when the maps module is not loaded or
                    // geocoding returns no list.
                    newRow["EventStartPozHtml"] = "-";
                    newRow["EventStartPoz"] = "-";
                    newRow["EventCoords"] = pp.ToString("{X}8 {k} {x}8 {K}");
                }

                ResultTable.Rows.Add(newRow);
            }

            // Without the maps module, rows keep the values set above: a dash for valid positions
            // and DBNull for the rest.
            if (AGS.IsMapsModuleLoaded)
            {
                var mapsDataSource = new GpsRepsMapDS((IMapDataService)Maps.MInf.ModInfo.GetMapDataSource());

                // One batch request covers all valid start points, and the returned list is read
                // by the same index as startCoords.
                List<PointDescription> pdList = mapsDataSource.Degeocode(startCoords);

                // n counts the valid rows seen so far, so it is the index of the current row's
                // point in startCoords and, when that list is long enough, in pdList. Example:
                // rows with valid, missing and valid coordinates use n = 0 and n = 1, and the
                // middle row gets the fixed no-GPS text.
                int n = 0;
                foreach (DataRow row in ResultTable.Rows)
                {
                    double lon = (!DBNull.Value.Equals(row["LongitudeStart"]) ? (double)row["LongitudeStart"] : 361);
                    double lat = (!DBNull.Value.Equals(row["LatitudeStart"]) ? (double)row["LatitudeStart"] : 361);
                    // Seconds between the location fix and the event start, taken from the query;
                    // it stays 0 when there is no location row.
                    int dif = 0;
                    if (!DBNull.Value.Equals(row["EventStartTimeDif"]))
                        dif = (int) row["EventStartTimeDif"];
                    if (LonLat.CorectCoordinate(lon, lat))
                    {
                        if (pdList != null)
                        {
                            PointDescription pd = null;
                            // A shorter result list gives a null description for the remaining
                            // points, but the point itself is still passed.
                            if (n < pdList.Count)
                                pd = pdList[n];

                            row["EventStartPozHtml"] = AGS.GetDegeolocalizeHtml(pd, dif, startCoords[n]);
                            row["EventStartPoz"] = AGS.GetDegeolocalizeText(pd, dif, startCoords[n]);
                        }
                        // n is incremented even when pdList is null, which keeps it aligned with
                        // startCoords.
                        n++;
                    }
                    else
                    {
                        row["EventStartPozHtml"] = "Brak GPS";
                        row["EventStartPoz"] = "Brak GPS";
                    }
                }
            }
           
            return true;
        }

        public override bool ReadData()
        {
            SqlStmt stmt = null;

            // The value -1 marks that no rows were fetched, and it stays so if the query fails.
            RowsFetched = -1;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                
                stmt.InitQuery();
                // Event times are clipped to the requested window. Example: a window of
                // 08:00–10:00 and an event from 07:30 to 08:30 give EventStartTime 08:00 and
                // EventStopTime 08:30.
                stmt.Append(" SELECT (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS EventStartTime, ");
                stmt.Append("        (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS EventStopTime,      ");
                stmt.Append("         av.name AS EventName, ei.idEvent AS IdEvent,                                  ");
                stmt.Append("         el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart,       ");
                stmt.Append("         el.locationStartTime AS LocationStartTime,                                    ");
                // The difference is measured to the unclipped event start. Example: a fix at
                // 07:29:50 for an event starting at 07:30:00 gives 10.
                stmt.Append("         (CASE WHEN (el.locationStartTime IS NOT NULL) THEN (DATEDIFF(second, el.locationStartTime, ei.start)) ELSE NULL END) AS EventStartTimeDif ");
                stmt.Append("     FROM Events ei                                                                    ");
                stmt.Append("     JOIN EventConditions eic ON (eic.idEventCOndition = ei.idEventCondition)          ");
                stmt.Append("     JOIN AggregationValues av ON (av.idAggregateValue = eic.idAggregateValue)         ");
                // The left join keeps events that have no location row; their coordinate and time
                // columns come back NULL.
                stmt.Append("     LEFT OUTER JOIN EventsLocation el ON (el.idEvent = ei.idEvent)                    ");
                stmt.Append("    WHERE ei.idMeasureObject = @idMeasureObject                                        ");
                // Overlap test: an event is kept when it starts before the window ends and ends
                // after the window starts, so an event that only touches a window edge is
                // excluded.
                stmt.Append("      AND ei.start < @stop                                                             ");
                stmt.Append("      AND ei.stop > @start                                                             ");

                // An aggregation ID of 0 means no filter on the aggregate value.
                if (mParam.AggregationID != 0)
                {
                    stmt.Append("AND eic.idAggregateValue = @idAggregateValue ");
                    stmt.AddParameter("@idAggregateValue", SqlDbType.Int, mParam.AggregationID);
                }

                stmt.Append(" ORDER BY EventStartTime  ");

                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
    
                stmt.PrepareQuery();
                
                // DataTable.Load adds the fetched rows to whatever EntryTable already holds;
                // nothing here clears the table first.
                EntryTable.Load(stmt.Execute(CommandBehavior.Default));

                RowsFetched = EntryTable.Rows.Count;

                stmt.Close();
            }
            catch (SqlException e)
            {
                if (stmt != null)
                    stmt.Close();
                // On an SQL error the exception is logged and the user sees a localized message
                // with the error text. The method then returns false without calling the base
                // ReadData.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);

                return false;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }

            // Reached only after a successful load, and it returns the result of the base
            // implementation.
            return base.ReadData();
        }

        private bool GetArea(DateTime breakDate, ref int idArea, ref string areaName)
        {
            if (mTmpTable.Rows.Count <= 0)
            {
                return false;
            }
            int e = 0;
            TimeSpan v = new TimeSpan();
            TimeSpan d = TimeSpan.MinValue;
            foreach (DataRow g in mTmpTable.Rows)
            {
                if (((DateTime)g["start"] <= breakDate) && ((DateTime)g["stop"] >= breakDate))
                {
                    e++;
                    v = breakDate - (DateTime)g["start"];
                    if (e == 1)
                    {
                        areaName = (string)g["name"];
                        idArea = (int)g["idArea"];
                        d = v;
                    }
                    else if (idArea != (int)g["idArea"] && v < d)
                    {
                        areaName = (string)g["name"];
                        idArea = (int)g["idArea"];
                        d = v;
                    }
                }
            }
            return (e != 0);
        }
    }
}
