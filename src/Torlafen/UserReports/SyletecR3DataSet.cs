/*
 * Builds a per-event report of work intervals for one measure object over the period in the
 * parameters. ReadData loads the events that overlap the period, with their start and stop
 * coordinates, into EntryTable. Recalculate copies each row into ResultTable. Through Normalize it
 * clips times and route length to the period, and through NormalizeLocations it replaces
 * coordinates at clipped ends with the next GPS reading. Valid start and stop points are collected
 * in order and, when the maps module is loaded, turned into addresses in one call; a second pass
 * matches the results back to rows by position. Parameters must be set before ReadData, and
 * ReadData must run before Recalculate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Класс хранения статистики выполнения дорожных работ
    /// </summary>
    public class SyletecR3DataSet : ReportDataSet
    {
        /// <summary>
        /// Private copy of the report parameters made by the Parameters setter; holds the period
        /// bounds and MOID read by both queries and by Normalize.
        /// </summary>
        private SyletecR3ParamsObj mParam;


        /// <summary>
        /// Конструктор класса
        /// </summary>
        public SyletecR3DataSet()
        {
            // Recalculate fills these columns by name; RouteStartTimeDif and RouteStopTimeDif
            // receive the LocStartTime and LocStopTime seconds from the query, and the location
            // text columns start as formatted coordinates that may later be replaced by addresses.
            AddColumn(this.ResultTable, "IdEvent", System.Type.GetType("System.Int32"));
            AddColumn(this.ResultTable, "WrkDay", System.Type.GetType("System.String"));
            AddColumn(this.ResultTable, "StartTime", System.Type.GetType("System.DateTime"));
            AddColumn(this.ResultTable, "StopTime", System.Type.GetType("System.DateTime"));
            AddColumn(this.ResultTable, "LocStartHtml", System.Type.GetType("System.String"));
            AddColumn(this.ResultTable, "LocStopHtml", System.Type.GetType("System.String"));
            AddColumn(this.ResultTable, "RouteLen", System.Type.GetType("System.Double"));
            AddColumn(this.ResultTable, "AvgSpeed", System.Type.GetType("System.Double"));
            AddColumn(this.ResultTable, "LatitudeStart", System.Type.GetType("System.Double"));
            AddColumn(this.ResultTable, "LongitudeStart", System.Type.GetType("System.Double"));
            AddColumn(this.ResultTable, "LatitudeStop", System.Type.GetType("System.Double"));
            AddColumn(this.ResultTable, "LongitudeStop", System.Type.GetType("System.Double"));
            AddColumn(this.ResultTable, "LocStart", System.Type.GetType("System.String"));
            AddColumn(this.ResultTable, "LocStop", System.Type.GetType("System.String"));
            AddColumn(this.ResultTable, "BreakTime", System.Type.GetType("System.Int32"));
            AddColumn(this.ResultTable, "RouteStartTimeDif", System.Type.GetType("System.Int32"));
            AddColumn(this.ResultTable, "RouteStopTimeDif", System.Type.GetType("System.Int32"));
        }


        /// <summary>
        /// Объект хранения параметров
        /// </summary>
        public override Torlafen.Kernel.IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                // Throws InvalidCastException if the value is not an SyletecR3ParamsObj; a null
                // value is handed straight to the copy constructor.
                mParam = new SyletecR3ParamsObj((SyletecR3ParamsObj)value);
            }
        }


        /// <summary>
        /// Выполнение запроса и обработка данных
        /// </summary>
        /// <returns>true если OK</returns>
        /// <remarks>Получение данных о работе ассенизаторов для отчёта UserReports.SyletecR3</remarks>
        public override bool Recalculate()
        {
            // Valid start and stop points in row order, each start before its stop; the address
            // pass depends on this exact order.
            var tubs = new List<PositionPoint>();
            this.UseResultTable = true;
            TimeSpan timeBreak;

            // Stop time of the previous entry row, used for BreakTime; null until the first row is
            // processed.
            DateTime? stopTimeOld = null;
            // Date of the last row that printed WrkDay; MinValue makes the first row always print
            // its date.
            var nowDate = DateTime.MinValue;
            foreach (DataRow row in this.EntryTable.Rows)
            {
                DataRow res_row = this.ResultTable.NewRow();
                res_row["IdEvent"] = row["IdEvent"];
                // Нормализовать интервал и время выполнения  по указанному периоду
                float routeLen;
                DateTime startTime = (DateTime)row["StartTime"];
                DateTime stopTime = (DateTime)row["StopTime"];
                int routeTime = (int)row["RouteTime"];
                bool normalized = false;
                // Without a stored length nothing is clipped, so the times stay as read and the
                // route time is zeroed, which later leaves AvgSpeed empty.
                if (!DBNull.Value.Equals(row["RouteLen"]))
                {
                    routeLen = (float)row["RouteLen"];
                    normalized = Normalize(ref routeLen, ref routeTime, ref startTime, ref stopTime);
                }
                else
                {
                    routeLen = 0;
                    routeTime = 0;
                }

                // Rows arrive ordered by start, so the date is printed only on the first row of
                // each day and later rows of that day get an empty string.
                if (nowDate != startTime.Date)
                {
                    nowDate = startTime.Date;
                    res_row["WrkDay"] = nowDate.ToLocalTime().ToString("yyyy-MM-dd");
                }
                else
                    res_row["WrkDay"] = "";

                res_row["StartTime"] = startTime;
                res_row["StopTime"] = stopTime;

                res_row["LatitudeStart"] = row["LatitudeStart"];
                res_row["LongitudeStart"] = row["LongitudeStart"];
                res_row["LatitudeStop"] = row["LatitudeStop"];
                res_row["LongitudeStop"] = row["LongitudeStop"];
                res_row["RouteStartTimeDif"] = row["LocStartTime"];
                res_row["RouteStopTimeDif"] = row["LocStopTime"];

                // BreakTime is the gap in seconds between this row's start and the previous row's
                // stop; the first row leaves it unset.
                if (stopTimeOld.HasValue)
                {
                    timeBreak = startTime - stopTimeOld.Value;
                    res_row["BreakTime"] = timeBreak.TotalSeconds;
                }

                // Taken from the entry row rather than the clipped value, so the next break is
                // measured from the event's own stop.
                stopTimeOld = (DateTime)row["StopTime"];

                double latStart;
                double lonStart;
                double latStop;
                double lonStop;
                // A missing coordinate becomes 361, which lies outside every degree range of
                // latitude and longitude.
                if (!DBNull.Value.Equals(row["LatitudeStart"]))
                    latStart = (Double)row["LatitudeStart"];
                else
                    latStart = 361;
                if (!DBNull.Value.Equals(row["LongitudeStart"]))
                    lonStart = (Double)row["LongitudeStart"];
                else
                    lonStart = 361;

                if (!DBNull.Value.Equals(row["LatitudeStop"]))
                    latStop = (Double)row["LatitudeStop"];
                else
                    latStop = 361;
                if (!DBNull.Value.Equals(row["LongitudeStop"]))
                    lonStop = (Double)row["LongitudeStop"];
                else
                    lonStop = 361;

                // Нулевое нормализование координат
                if (normalized && startTime == mParam.DateStart)
                    NormalizeLocations(startTime, ref latStart, ref lonStart);

                // As with the start above, a stop clipped to DateStop takes the first GPS reading
                // after DateStop; NormalizeLocations leaves the values unchanged when it finds no
                // reading.
                if (normalized && stopTime == mParam.DateStop)
                    NormalizeLocations(stopTime, ref latStop, ref lonStop);

                // Места начала и окончания работ
                if (LonLat.CorectCoordinate(lonStart, latStart))
                {
                    // Writes back coordinates that NormalizeLocations may have replaced; the text
                    // columns get formatted coordinates that the address pass may overwrite.
                    res_row["LatitudeStart"] = latStart;
                    res_row["LongitudeStart"] = lonStart;
                    PositionPoint ppStart = new PositionPoint(lonStart, latStart);
                    tubs.Add(ppStart);
                    res_row["LocStartHtml"] = ppStart.ToString("{X}3 {k} - {x}3 {K}");
                    res_row["LocStart"] = ppStart.ToString("{X}3 {k} - {x}3 {K}");
                }
                // The stop point is added after the start point of the same row, keeping the order
                // the address pass expects.
                if (LonLat.CorectCoordinate(lonStop, latStop))
                {
                    res_row["LatitudeStop"] = latStop;
                    res_row["LongitudeStop"] = lonStop;
                    PositionPoint ppStop = new PositionPoint(lonStop, latStop);
                    tubs.Add(ppStop);
                    res_row["LocStopHtml"] = ppStop.ToString("{X}3 {k} - {x}3 {K}");
                    res_row["LocStop"] = ppStop.ToString("{X}3 {k} - {x}3 {K}");
                }
                res_row["RouteLen"] = routeLen;
                // Speed is length per hour: a length of 12 over 1800 s gives 12 / 0.5 = 24; rows
                // with zero route time get no value.
                if (routeTime != 0)
                    res_row["AvgSpeed"] = routeLen / (routeTime / 3600.0);

                this.ResultTable.Rows.Add(res_row);
            }

            // Addresses are looked up only when the maps module is loaded; otherwise the
            // coordinate text from the first pass stays.
            if (AGS.IsMapsModuleLoaded)
            {
                UserRepsMapDS map = new UserRepsMapDS(Torlafen.Maps.MInf.ModInfo.GetMapDataSource());
                // One lookup covers all collected points; its results are matched to rows by
                // index, not by coordinates.
                List<PointDescription> plist = map.Degeocode(tubs);

                // Index into plist, advanced once per valid point, in the same order the points
                // were added to tubs.
                Int32 plLen = 0;

                // Reads coordinates back from the result row; valid points hold the values used
                // to fill tubs, including those replaced by NormalizeLocations.
                foreach (DataRow res_row in this.ResultTable.Rows)
                {
                    double latStart;
                    double lonStart;
                    double latStop;
                    double lonStop;
                    if (!DBNull.Value.Equals(res_row["LatitudeStart"]))
                        latStart = (Double)res_row["LatitudeStart"];
                    else
                        latStart = 361;
                    if (!DBNull.Value.Equals(res_row["LongitudeStart"]))
                        lonStart = (Double)res_row["LongitudeStart"];
                    else
                        lonStart = 361;

                    if (!DBNull.Value.Equals(res_row["LatitudeStop"]))
                        latStop = (Double)res_row["LatitudeStop"];
                    else
                        latStop = 361;
                    if (!DBNull.Value.Equals(res_row["LongitudeStop"]))
                        lonStop = (Double)res_row["LongitudeStop"];
                    else
                        lonStop = 361;

                    // Seconds between the recorded location time and the event start or stop,
                    // passed along with each address; 0 when the event has no location row.
                    Int32 timeStart = 0;
                    Int32 timeStop = 0;
                    if (!DBNull.Value.Equals(res_row["RouteStartTimeDif"]))
                        timeStart = (Int32)res_row["RouteStartTimeDif"];

                    if (!DBNull.Value.Equals(res_row["RouteStopTimeDif"]))
                        timeStop = (Int32)res_row["RouteStopTimeDif"];

                    // Начало работы - адрес
                    if (LonLat.CorectCoordinate(lonStart, latStart))
                    {
                        // plLen advances even when plist is null so the index stays aligned; a
                        // plist shorter than tubs gives a null description for the remaining
                        // points.
                        if (plist != null)
                        {
                            PointDescription pointDescription = null;
                            if (plLen < plist.Count)
                                pointDescription = plist[plLen];

                            res_row["LocStartHtml"] = AGS.GetDegeolocalizeHtml(pointDescription, timeStart, new PositionPoint(lonStart, latStart));
                            res_row["LocStart"] = AGS.GetDegeolocalizeText(pointDescription, timeStart, new PositionPoint(lonStart, latStart));
                        }
                        plLen++;
                    }

                    // Конец работы - адрес
                    if (LonLat.CorectCoordinate(lonStop, latStop))
                    {
                        if (plist != null)
                        {
                            PointDescription pointDescription = null;
                            if (plLen < plist.Count)
                                pointDescription = plist[plLen];

                            res_row["LocStopHtml"] = AGS.GetDegeolocalizeHtml(pointDescription, timeStop, new PositionPoint(lonStop, latStop));
                            res_row["LocStop"] = AGS.GetDegeolocalizeText(pointDescription, timeStop, new PositionPoint(lonStop, latStop));
                        }
                        plLen++;
                    }
                }
            }
            // Always reports success; database errors in NormalizeLocations are only logged and
            // shown.
            return true;
        }
        
        /// <summary>
        /// Класс расширения для поиска координат по времени
        /// </summary>
        private class LocationPoint : PositionPoint
        {
            /// <summary>
            /// Moment the position belongs to, alongside the coordinates inherited from
            /// PositionPoint.
            /// </summary>
            public DateTime Time;
            public LocationPoint(double lon, double lat, DateTime time)
                : base(lon, lat)
            {
                this.Time = time;
            }
        }

        /// <summary>
        /// Перерасчет местонахождения объекта
        /// </summary>
        /// <param name="time">Дата/время</param>
        /// <param name="lat">Широта</param>
        /// <param name="lon">Долгота</param>
        /// <remarks>Если точки не найдены, то ничего не меняем</remarks>
        private void NormalizeLocations(DateTime time, ref double lat, ref double lon)
        {
            // Looks up the earliest GPS reading strictly after time for the report's measure
            // object; lat and lon change only when a row is returned.
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.Query = " SELECT TOP(1) latitude, longitude, time " +
                             "  FROM ValuesGPS " +
                             " WHERE idMeasureObject = @idMeasureObject " +
                             "   AND time > @time " +
                             " ORDER BY time ";

                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, this.mParam.MOID);
                stmt.AddParameter("@time", SqlDbType.DateTime, time);
                stmt.Execute();
                if (stmt.Read())
                {
                    lat = stmt.GetSqlDouble(0).Value;
                    lon = stmt.GetSqlDouble(1).Value;
                }
                stmt.Close();
            }
            catch (SqlException exc)
            {
                if (stmt != null)
                    stmt.Close();
                // The error is logged and shown but not rethrown, so Recalculate continues with
                // the unchanged coordinates.
                Logs.Log(Logs.LogLevel.Error, exc);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message,
                                    LC.Localizer["Messages.SqlError"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Error);

            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
        }

        /// <summary>
        /// Пересчитать длину и время маршрута для указанного интервала
        /// </summary>
        /// <param name="routeLen">Длина</param>
        /// <param name="routeTime">Время (с)</param>
        /// <param name="startTime">Начало</param>
        /// <param name="stopTime">Конец</param>
        /// <returns>TRUE -- интервал скорректирован </returns>
        private bool Normalize(ref float routeLen, ref int routeTime, ref DateTime startTime, ref DateTime stopTime)
        {
            // Intervals fully inside the period are left untouched and reported as not clipped.
            if (startTime >= mParam.DateStart && stopTime <= mParam.DateStop)
                return false;

            if (startTime < mParam.DateStart)
                startTime = mParam.DateStart;

            if (stopTime > mParam.DateStop)
                stopTime = mParam.DateStop;

            // Length is scaled by the share of time kept, treating speed as constant: with a
            // period starting at 08:00, an event from 07:00 to 09:00 with 7200 s and length 10
            // becomes 08:00 to 09:00, 3600 s, and length 10 × 3600 / 7200 = 5.
            int routeTimeOld = routeTime;
            routeTime = (int)(stopTime - startTime).TotalSeconds;
            routeLen = routeLen * ((float)routeTime / routeTimeOld);

            return true;
        }
        /// <summary>
        /// Выполнить запрос на получение табличных данных
        /// </summary>
        /// <returns>TRUE -- ОК</returns>
        public override bool ReadData()
        {
            SqlStmt stmt = null;
            // -1 marks a failed or unfinished read; it becomes the row count once loading
            // succeeds.
            this.RowsFetched = -1;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("   SELECT ei.idEvent AS IdEvent, ei.start AS StartTime, ei.stop AS StopTime, ei.distance AS RouteLen, ");
                // RouteTime is the event duration in seconds, computed by SQL and used by
                // Normalize and for AvgSpeed.
                stmt.Append("          DATEDIFF(second, ei.start, ei.stop) AS RouteTime, ");
                stmt.Append("          ei.maxSpeed AS MaxSpeed,                                                   ");
                stmt.Append("          el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart,    ");
                stmt.Append("          el.latitudeStop AS LatitudeStop, el.longitudeStop AS LongitudeStop,         ");
                // A positive LocStartTime means the location was recorded before the event start;
                // a positive LocStopTime means it was recorded after the event stop.
                stmt.Append("          (DATEDIFF(second, el.locationStartTime, ei.start)) AS LocStartTime, ");
                stmt.Append("          (DATEDIFF(second, ei.stop, el.locationStopTime)) AS LocStopTime ");
                // The LEFT JOIN keeps events without a location row and gives them null
                // coordinates, which Recalculate turns into 361.
                stmt.Append("     FROM EventConditions eic, Events ei LEFT JOIN EventsLocation el ON el.idEvent = ei.idEvent ");
                stmt.Append("    WHERE eic.idAggregateValue = @idWorkAgg ");
                stmt.Append("      AND ei.idEventCOndition = eic.idEventCondition  ");
                stmt.Append("      AND ei.idMeasureObject = @idMeasureObject       ");
                // Selects every event that overlaps the period, including ones that start before
                // it or end after it; Normalize clips these later.
                stmt.Append("      AND ei.start < @stop ");
                stmt.Append("      AND ei.stop > @start ");
                // The WrkDay and BreakTime logic in Recalculate depends on this ordering by start.
                stmt.Append(" ORDER BY ei.start  ");

                stmt.AddParameter("@start", SqlDbType.DateTime, this.mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, this.mParam.DateStop);
                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, this.mParam.MOID);
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);

                stmt.PrepareQuery();
                this.EntryTable.Load(stmt.Execute());

                this.RowsFetched = this.EntryTable.Rows.Count;
                stmt.Close();
            }
            catch (SqlException exc)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, exc);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message,
                                    LC.Localizer["Messages.SqlError"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Error);

                // Returns without calling base.ReadData, so the base step runs only after a
                // successful load.
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            return base.ReadData();
        }
    }
}
