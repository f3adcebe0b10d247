/*
 * Builds the table for a report that sets each planned route point beside what was recorded on the
 * route. ReadData loads the planned points into EntryTable, one row per point and linked
 * contractor. Recalculate then loads the recorded itineraries and walks EntryTable in order to
 * fill ResultTable. On that walk it accumulates planned arrival times and segment distances, picks
 * the closest itinerary for each point, and writes run totals into the last row. It also fills a
 * SegmentsList with one SegGpsDistance per row, which measures the driven length between
 * consecutive visits from GPS points loaded for the route's days. ReadData must run before
 * Recalculate, because Recalculate reads EntryTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using FentaTo.Log;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// The itinerary map and the segment list are cleared and refilled on every Recalculate, so the
    /// same object can be recalculated repeatedly with new parameters.
    /// </summary>
    public class RrtTrDataSet : ReportDataSet
    {
        /// <summary>
        /// Supplies the route id, schedule id, measured object id, route dates and break time that
        /// the queries and calculations use.
        /// </summary>
        private RrtTrParamsObj mParam;

        private Dictionary<int, string> mDictAreas          = new Dictionary<int, string>();
        private Dictionary<int, List<ContractorData>> mDictContr = new Dictionary<int, List<ContractorData>>();

        /// <summary>
        /// Holds one entry per result row, appended in EntryTable order; CalcGpsLen finds entries
        /// by Nr, not by position.
        /// </summary>
        private SegmentsList mSegmentList = new SegmentsList();
        /// <summary>
        /// Maps a route planner point id to its itineraries, each list in arrival order as
        /// LoadItenerary reads them.
        /// </summary>
        private Dictionary<int, List<Itinerary>> mIteneraries = new Dictionary<int, List<Itinerary>>();


        public RrtTrDataSet()
        {
            // Nr ul.; PlanArriveTime; Plan L [km]; Realizacja; Przybycie; Dyspozycja; Odbior; Postoj; idArea
            AddColumn(ResultTable, "Nr", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "AreaName", Type.GetType("System.String"));
            AddColumn(ResultTable, "ContractorName", Type.GetType("System.String"));
            AddColumn(ResultTable, "PlanArriveTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "PlanDistance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Visited", Type.GetType("System.String"));
            AddColumn(ResultTable, "ArriveTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "DepartTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "ResidenceTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "idArea", Type.GetType("System.Int32"));
            // RealDistance, DiffDistance and DiffPercent are filled only in Recalculate's second
            // pass, and stay empty where no GPS length can be computed.
            AddColumn(ResultTable, "RealDistance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "DiffDistance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "DiffPercent", Type.GetType("System.String"));
            // The columns from ArriveCount to PlanDistSum hold run totals, which Recalculate
            // writes only into the last result row.
            AddColumn(ResultTable, "ArriveCount", Type.GetType("System.String"));
            AddColumn(ResultTable, "MinArrive", Type.GetType("System.String"));
            AddColumn(ResultTable, "MaxDepart", Type.GetType("System.String"));
            AddColumn(ResultTable, "StopTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "Skip", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "PlanDistSum", Type.GetType("System.String"));
            AddColumn(ResultTable, "OrdersTelCnt", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "OrderTel", Type.GetType("System.String"));
        }

        #region ReportDataSet

        public override IReportParameters Parameters
        {
            get { return mParam; }
            // The setter stores a new RrtTrParamsObj built from the given value; the cast throws
            // InvalidCastException if another IReportParameters type is passed.
            set { mParam = new RrtTrParamsObj((RrtTrParamsObj) value); }
        }

        /// <summary>
        /// Odczyt danych o przewidywanych wielkościach robót do wykonania
        /// </summary>
        /// <returns>true gdy odczyt i przetwarzanie w tabele zakończyło się poprawnie</returns>
        public override bool ReadData()
        {
            // Declared outside the try so the catch and finally blocks can close it.
            SqlStmt dbSelect = null;
            try
            {
                dbSelect = new SqlStmt(AGS.SqlConn);
                dbSelect.InitQuery();
                dbSelect.Append(" SELECT rpp.idRoutePlannerPoint, rpp.pointOrder, rpp.segmentLen AS PlanDistance, rpp.segmentTime, rpp.idArea, rpp.skip, ");
                dbSelect.Append("        RTRIM(a.name) + '; ' + RTRIM(a.info) AS AreaName, RTRIM(c.nameP2) AS ContractorName, ");
                // Counts the delivery documents of order type 2 linked to the point; Recalculate
                // turns a non-zero count into "TAK" in OrderTel.
                dbSelect.Append("        (SELECT COUNT(*) FROM DeliveryDocuments dd WHERE dd.idOrderType = 2 AND dd.idRoutePlannerPoint = rpp.idrouteplannerpoint) AS OrdersTelCnt ");
                dbSelect.Append("   FROM RoutePlannerPoints  rpp ");
                dbSelect.Append("   JOIN Areas a ON (a.idArea = rpp.idArea) ");
                // The outer joins keep a point without a matching contractor as one row with a
                // null ContractorName; a point with several matching contractors yields one row
                // per contractor.
                dbSelect.Append("   LEFT OUTER JOIN RelContractors rc ON (rc.idArea = a.idArea AND rc.idContrAreaType = @idACType) ");
                dbSelect.Append("   LEFT OUTER JOIN Contractors c ON (c.idContractor = rc.idContractor) ");
                dbSelect.Append("  WHERE rpp.idRoutePlanner = @idRoutePlanner ");
                // Ordering by pointOrder matters because planned times and distances are
                // accumulated row by row in Recalculate. The point id keeps the rows of one point
                // together, which Recalculate needs to tell a point's further rows.
                dbSelect.Append("  ORDER BY rpp.pointOrder, rpp.idRoutePlannerPoint ");

                dbSelect.AddParameter("@idRoutePlanner", SqlDbType.Int, mParam.RouteID);
                dbSelect.AddParameter("@idACType", SqlDbType.Int, 1);
                dbSelect.PrepareQuery();
                EntryTable.Load(dbSelect.Execute());

                // RowsFetched counts contractor rows, so it can exceed the number of route points.
                RowsFetched = EntryTable.Rows.Count;
                dbSelect.Close();
            }
            catch (SqlException e)
            {
                if (dbSelect != null)
                    dbSelect.Close();
                Logs.Log(Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
                                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                // The finally block still runs after this return.
                return false;
            }
            finally
            {
                if(dbSelect != null)
                    dbSelect.Close();
            }
            // On success the result of the base ReadData is returned.
            return base.ReadData();
        }

        /// <summary>
        /// Operacje na wczytanych danych
        /// </summary>
        public override bool Recalculate()
        {
            // Itineraries must be loaded first, because FindNearestItinerary reads them inside the
            // row loop; on a load error no result rows are built.
            if (!LoadItenerary())
                return false;

            // Cleared so that a repeated Recalculate does not append to the previous result.
            ResultTable.Rows.Clear();
            double tsPlanDist = 0;
            double tsPlanDownSegm = 0;
            DateTime? planTime = mParam.DateStartRoute;
            bool firstPoint = true;
            // Break time is in seconds, since it is added with AddSeconds; with BreakTime 0 and a
            // configured 15 it becomes 15 * 60 = 900.
            int breakTime = mParam.BreakTime;
            if (breakTime == 0)
                breakTime = AGS.Config.GetValue("/Main/RoutePlan/BreakTime", 15) * 60;

            int arriveCount = 0;
            int noArrCount = 0;
            int skipCnt = 0;

            // The min and max sentinels let the summary detect that no visit was counted and leave
            // those cells empty.
            int stopTimeSum = 0;
            DateTime minArrive = DateTime.MaxValue;
            DateTime maxDepart = DateTime.MinValue;

            mSegmentList.Clear();
            mSegmentList.IdMO = mParam.MOID;

            DateTime routeStart = mParam.DateStartRoute;
            DateTime routeStop = mParam.DateStopRoute;
            // The window spans whole days, from midnight of the start day to 23:59:59 of the stop
            // day, converted to UTC for the GPS query.
            mSegmentList.RouteStart = new DateTime(routeStart.Year, routeStart.Month, routeStart.Day, 0, 0, 0).ToUniversalTime();
            mSegmentList.RouteStop = new DateTime(routeStop.Year, routeStop.Month, routeStop.Day, 23, 59, 59).ToUniversalTime();

            // Loads all GPS points of the window once; each segment length is later summed from
            // this in-memory list.
            mSegmentList.LoadGpsPoints(mSegmentList.RouteStart, mSegmentList.RouteStop);

            DataRow lastRow = null;
            // Starts as null, so the first row is never treated as a repeat of a previous point.
            int? prevIdRPP = null;

            foreach (DataRow dr in EntryTable.Rows)
            {
                DataRow row = ResultTable.NewRow();
                // Further rows of the same point (one per contractor) repeat its planned values.
                bool samePoint = prevIdRPP == (int)dr["idRoutePlannerPoint"];
                prevIdRPP = (int)dr["idRoutePlannerPoint"];
                SegGpsDistance segLen = new SegGpsDistance();

                // Nr is pointOrder + 1, so pointOrder 0 gives Nr 1, and all rows of one point
                // share the same Nr.
                segLen.Nr = (int)dr["pointOrder"] + 1;
                row["Nr"] = segLen.Nr;
                row["AreaName"] = dr["AreaName"];
                row["ContractorName"] = dr["ContractorName"];
                int tmpTelCnt = (int) dr["OrdersTelCnt"];
                row["OrderTel"] = (tmpTelCnt > 0)? "TAK": "";
                if (dr["segmentTime"] != DBNull.Value)
                {
                    // Example: with a start of 08:00 and a 900 s break, a first point with
                    // segmentTime 600 is planned for 08:10; the next point with 1200 gives 08:10 +
                    // 1200 + 900 s = 08:45. A repeated row adds nothing and shows the same time.
                    int segmentTime = samePoint ? 0 : (int)dr["segmentTime"];
                    if (!firstPoint && !samePoint) segmentTime += breakTime;
                    DateTime t = planTime.Value;
                    planTime = t.AddSeconds(segmentTime);
                    row["PlanArriveTime"] = planTime.Value.ToLocalTime();
                    firstPoint = false;
                }
                // A null segmentTime leaves planTime and firstPoint unchanged, so the next timed
                // point carries on from the last known time.
                if (dr["PlanDistance"] != DBNull.Value)
                {
                    // PlanDistance == even, PlanDownSegm == odd
                    double planDist    = ((float)dr["PlanDistance"]) / 1000;
                    // Each row shows its stored length in km minus the previous row's, rounded to
                    // 0.1. For stored 2500 and 7300 m the rows show 2.5 and 4.8. A repeated row of
                    // the same point gives 0.0, so PlanDistSum counts each point once.
                    double planDist2    = Math.Round(planDist - tsPlanDownSegm, 1);
                    row["PlanDistance"] = planDist2.ToString();
                    segLen.PlanLen      = planDist2;
                    tsPlanDist         += planDist2;
                    tsPlanDownSegm      = planDist;
                }

                // A null Skip counts as not skipped.
                row["Skip"] = (dr["Skip"] != DBNull.Value && (bool) dr["Skip"]) ? 1 : 0;
                row["idArea"] = dr["idArea"];

                // --- itinerary data
                Itinerary itin = FindNearestItinerary((int)dr["idRoutePlannerPoint"], planTime);
                if (itin != null)
                {
                    row["Visited"] = itin.Visited ? "TAK" : "NIE";
                    row["ArriveTime"] = itin.ArriveTime.ToLocalTime();
                    row["DepartTime"] = itin.DepartTime.ToLocalTime();
                    row["ResidenceTime"] = AGS.TimeSpanFormat(itin.StopTime, true, false);

                    segLen.Arrive = itin.ArriveTime;
                    segLen.Depart = itin.DepartTime;

                    // Only the first row of a non-skipped point counts toward the totals, so a
                    // point with three contractor rows is counted once.
                    if ((int)row["Skip"] <= 0 && !samePoint)
                    {
                        if (itin.Visited)
                        {
                            if (minArrive > itin.ArriveTime)
                                minArrive = itin.ArriveTime;
                            if (maxDepart < itin.DepartTime)
                                maxDepart = itin.DepartTime;
                            stopTimeSum += itin.StopTime;
                            ++arriveCount;
                        }
                        else
                            ++noArrCount;
                    }
                }
                else if ((int)row["Skip"] <= 0 && !samePoint)
                    ++noArrCount;

                ResultTable.Rows.Add(row);
                mSegmentList.Add(segLen);
                lastRow = row;
            }   // foreach

            // lastRow stays null when EntryTable has no rows, and then no totals are written.
            if (lastRow != null)
            {
                // Shows total / visited / not visited; for 10 counted points with 7 visits it
                // reads "10 / 7 / 3". Skipped points are in none of these.
                lastRow["ArriveCount"] = string.Format("{0} / {1} / {2}", noArrCount + arriveCount, arriveCount, noArrCount);
                lastRow["MinArrive"]   = minArrive < DateTime.MaxValue ? minArrive.ToLocalTime().ToString("HH:mm") : "";
                lastRow["MaxDepart"]   = maxDepart > DateTime.MinValue ? maxDepart.ToLocalTime().ToString("HH:mm") : "";
                // Shows the stop time sum and the average per visit, using integer division; for 7
                // visits with a sum of 4200 the average is 600.
                lastRow["StopTime"]    = (arriveCount > 0) ? AGS.TimeSpanFormat(stopTimeSum, true, false) + " / " +
                                                              AGS.TimeSpanFormat(stopTimeSum / arriveCount, true, false) : "";
                lastRow["PlanDistSum"] = Math.Round(tsPlanDist, 1).ToString();
            }

            // A second pass is needed because CalcGpsLen reads the previous point's segment, which
            // must already be in the list.
            foreach (DataRow dr in ResultTable.Rows)
            {
                // Never null here, since every result row added a segment with its own Nr. For
                // rows sharing an Nr, the first such segment is used.
                SegGpsDistance segLen = mSegmentList.CalcGpsLen((int)dr["Nr"]);
                if (segLen.GpsLen != null)
                    dr["RealDistance"] = segLen.GpsLen.Value;
                if (segLen.Diff != null)
                    dr["DiffDistance"] = segLen.Diff.Value;
                if (segLen.DiffPercent != null)
                    dr["DiffPercent"] = String.Format("{0:00} %", segLen.DiffPercent.Value);
            }

            UseResultTable = true;
            return true;

        }   // RrtTrDataSet::Recalculate

        /// <summary>
        /// Picks one itinerary of the point to show for planned time st, or returns null when the
        /// point has none. The first entry is the start, and a visited entry always replaces an
        /// unvisited one. After that, an entry that contains st replaces one that does not;
        /// otherwise the entry whose arrival or departure lies closer to st wins. Example: with st
        /// at 10:00, visited entries 09:00–09:30 and 10:20–10:40 give distances of 30 and 20
        /// minutes, so the second is chosen.
        /// </summary>
        private Itinerary FindNearestItinerary(int idRPP, DateTime? st)
        {
            List<Itinerary> itins;

            // lista itinerariuszy ewentualnie wizyt
            if (!mIteneraries.TryGetValue(idRPP, out itins))
                return null;

            Itinerary result = null;
            // znalezienie najlepszej pozycji w istniejącym sprawozdaniu
            foreach (var itn in itins)
            {
                if (result == null)
                    result = itn;

                // wpis z wizytą ma pierwszeństwo
                else if (!result.Visited && itn.Visited)
                    result = itn;

                // prosty algorytm: jezeli bieżący (result) zawiera st to juz pozostań przy nim
                // w przeciwnym wypadku znajdź wpis ktory ma mniejszy rozrzut od aktualnego st
                else
                {
                    // Without a planned time, the first visited entry, or else the first entry, is
                    // kept.
                    if (st == null)
                        continue;

                    // potencjalne wpisy muszą być wizytami lub muszą być tyle samo
                    if (!itn.Visited && result.Visited)
                        continue;

                    if (itn.Contains(st.Value) && !result.Contains(st.Value))
                        result = itn;
                    else
                    {
                        TimeSpan d1 = result.TimeToNearest(st.Value);
                        TimeSpan d2 = itn.TimeToNearest(st.Value);
                        // On equal distances the earlier entry in arrival order is kept.
                        if (Math.Abs(d1.TotalSeconds) > Math.Abs(d2.TotalSeconds))
                            result = itn;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Holds one result row's segment: planned length in km, the recorded arrival and
        /// departure, and the GPS length once CalcGpsLen has measured it.
        /// </summary>
        internal class SegGpsDistance
        {
            protected int mNr;
            private DateTime? mArrive;
            private DateTime? mDepart;
            private double mPlanLen;
            private double? mGpsLen;

            public int Nr
            {
                get { return mNr; }
                set { mNr = value; }
            }
            public DateTime? Arrive
            {
                get { return mArrive; }
                set { mArrive = value; }
            }
            public DateTime? Depart
            {
                get { return mDepart; }
                set { mDepart = value; }
            }
            public double PlanLen
            {
                get { return mPlanLen; }
                set { mPlanLen = value; }
            }
            public double? GpsLen
            {
                get { return mGpsLen; }
                set { mGpsLen = value; }
            }

            /// <summary>
            /// Null until a GPS length is set; a positive value means more was driven than planned.
            /// </summary>
            public double? Diff
            {
                get
                {
                    double? res = null;
                    if (mGpsLen != null)
                        res = mGpsLen.Value - mPlanLen;
                    return res;
                }
            }

            /// <summary>
            /// Example: a plan of 4.0 km and a GPS length of 4.6 km give a Diff of 0.6 and 15 %; a
            /// plan of 0 gives null instead of dividing by zero.
            /// </summary>
            public double? DiffPercent
            {
                get
                {
                    double? res = null;
                    double? diff = Diff;
                    if (diff != null && mPlanLen != 0)
                    {
                        var tmp = Diff / mPlanLen;
                        tmp *= 100;
                        res = tmp;
                    }
                    return res;
                }
            }
        }

        /// <summary>
        /// Besides the segments, it holds the measured object and the GPS points of the route
        /// window that are used to measure each segment.
        /// </summary>
        internal class SegmentsList : List<SegGpsDistance>
        {
            /// <summary>
            /// Recalculate sets these before calling LoadGpsPoints.
            /// </summary>
            public int IdMO;
            public DateTime RouteStart;
            public DateTime RouteStop;

            /// <summary>
            /// Filled by LoadGpsPoints and read by GetGpsLenFromPoints.
            /// </summary>
            Torlafen.MapControl.Route mRoute = new Torlafen.MapControl.Route();

            /// <summary>
            /// Measures the segment numbered nr as the GPS distance from the departure of point nr
            /// - 1 to the arrival at point nr. Returns null only when no segment has that Nr.
            /// </summary>
            public SegGpsDistance CalcGpsLen(int nr)
            {
                SegGpsDistance s1 = FindByNr(nr);
                SegGpsDistance s2 = FindByNr(nr - 1);
                if (s1 == null)
                    return null;

                // Nr 1 has no predecessor, so the first point never gets a GPS length.
                if (s2 == null)
                    return s1;

                // jezeli nie ma wielkosci gps lub nie ma czasu przyjazdu to pomin obliczenia
                if (s1.Arrive == null)
                    return s1;
                // Both times must be known to bound the GPS window.
                if (s2.Depart == null)
                    return s1;

                // jezeli obie wartosci wstępne są w poprawnej kolejności względem siebie
                // Depart [s0] > Arrive [s1]
                if (CheckOrder(s2, s1))
                    s1.GpsLen = GetGpsLenFromPoints(s2.Depart.Value, s1.Arrive.Value);
                // A segment whose times fail these checks is returned without a GPS length, and
                // Recalculate leaves its GPS columns empty.
                return s1;
            }

            /// <summary>
            /// Accepts the window only if the previous departure is not after this arrival and no
            /// segment arrives or departs strictly inside it. For example, a third stop recorded
            /// between the two would make the GPS sum include that detour, so no length is given.
            /// </summary>
            private bool CheckOrder(SegGpsDistance s0, SegGpsDistance s1)
            {
                if (s0.Depart > s1.Arrive)
                    return false;

                foreach (SegGpsDistance s in this)
                {
                    if (s.Arrive != null && s.Arrive > s0.Depart && s.Arrive < s1.Arrive)
                        return false;
                    if (s.Depart != null && s.Depart > s0.Depart && s.Depart < s1.Arrive)
                        return false;
                }
                return true;
            }

            /// <summary>
            /// Linear search that returns the first segment with the number.
            /// </summary>
            private SegGpsDistance FindByNr(int nr)
            {
                foreach (SegGpsDistance s in this)
                    if (s.Nr == nr)
                        return s;
                return null;
            }

            /// <summary>
            /// Replaces the route's points with the object's GPS points between t0 and t1. Returns
            /// false, after logging and showing the error, when the query fails.
            /// </summary>
            public bool LoadGpsPoints(DateTime t0, DateTime t1)
            {
                SqlStmt dbSelect = null;
                mRoute.ClearPts();
                mRoute.Start = t0;
                mRoute.Stop = t1;
                mRoute.ClearPts();
                try
                {
                    dbSelect = new SqlStmt(AGS.SqlConn);
                    // ORDER BY time gives the time order that GetGpsLenFromPoints relies on when
                    // pairing consecutive points.
                    dbSelect.Query = " SELECT time, latitude, longitude, speed FROM ValuesGPS " +
                                     "WHERE idMeasureObject = @idMeasureObject AND time <= @stop AND time >= @start AND latitude < 361 AND longitude < 361 ORDER BY time;";
                    dbSelect.AddParameter("@idMeasureObject", SqlDbType.Int, IdMO);
                    dbSelect.AddParameter("@start", SqlDbType.DateTime, t0);
                    dbSelect.AddParameter("@stop", SqlDbType.DateTime, t1);

                    dbSelect.Execute();
                    Torlafen.MapControl.PointInfo pi = null;
                    while (dbSelect.Read())
                    {
                        pi = new Torlafen.MapControl.PointInfo();
                        pi.EvtTime = dbSelect.GetDateTime(0);
                        pi.Latitude = dbSelect.GetDouble(1);
                        pi.Longitude = dbSelect.GetDouble(2);
                        // A null speed leaves Speed unset on the point.
                        if (!dbSelect.IsNull(3))
                            pi.Speed = (int)Math.Round(dbSelect.GetFloat(3));
                        mRoute.AddPoint(pi);
                    }

                    dbSelect.Close();
                    dbSelect.Commit();
                }
                catch (SqlException e)
                {
                    if (dbSelect != null)
                        dbSelect.Close();
                    Logs.Log(Logs.LogLevel.FatalError, e);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
                                        System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                finally
                {
                    if (dbSelect != null)
                        dbSelect.Close();
                }

                return true;
            }


            /// <summary>
            /// Great-circle distance in km between two GPS points, using the spherical law of
            /// cosines on coordinates converted to radians. It returns 0 for a hop whose implied
            /// speed exceeds 300 km/h.
            /// </summary>
            public double GetLen(Torlafen.MapControl.PointInfo p0, Torlafen.MapControl.PointInfo p1)
            {
                double PI180 = 0.017453292519943295d;
                double lat1 = p0.Latitude * PI180;
                double lat2 = p1.Latitude * PI180;
                double delta = (p0.Longitude - p1.Longitude) * PI180;

                double deltacosv = Math.Sin(lat1)*Math.Sin(lat2) + Math.Cos(lat1)*Math.Cos(lat2)*
                                   Math.Cos(delta);
                // Rounding can push the cosine slightly above 1, where Math.Acos returns NaN;
                // clamping turns that case into a distance of 0.
                if (deltacosv > 1)
                    deltacosv = 1;
                double d1 = Math.Acos(deltacosv);

                // Converts the central angle to degrees, then to km with a fixed factor per
                // degree.
                d1 = d1 * 180 / Math.PI * 111.196672;

                // sanity check: a segment implying a speed above 300 km/h is ignored
                TimeSpan elapsedtime = p1.EvtTime.Value - p0.EvtTime.Value;

                // Example: 1 km covered in 10 s implies 360 km/h, so the hop counts as 0. Equal
                // timestamps give an infinite or NaN ratio, and both lead to 0 being returned.
                if (d1 / elapsedtime.TotalHours > 300d)
                {
                    return 0;
                }
                return d1;
            }

            /// <summary>
            /// Sums the hops between consecutive loaded points whose time lies in [t0, t1],
            /// inclusive at both ends; fewer than two such points gives 0.
            /// </summary>
            private double GetGpsLenFromPoints(DateTime t0, DateTime t1)
            {
                double res = 0;
                Torlafen.MapControl.PointInfo prev = null;

                foreach (Torlafen.MapControl.PointInfo p in mRoute.PointsLst)
                {
                    if ((p.EvtTime >= t0) && (p.EvtTime <= t1))
                    {
                        if (prev != null)
                            res += GetLen(prev, p);
                        prev = p;
                    }
                }
                return res;
            }
            /// <summary>
            /// Sums the distance of the object's events that match the aggregate condition and
            /// overlap [t0, t1]; it returns 0 when no row is read.
            /// </summary>
            private double GetGpsLen(DateTime t0, DateTime t1)
            {
                double res = 0;

                SqlStmt dbSelect = null;
                try
                {
                    dbSelect = new SqlStmt(AGS.SqlConn);
                    dbSelect.InitQuery();
                    dbSelect.Append("  SELECT SUM(ev.distance) AS RouteLen ");
                    dbSelect.Append(" FROM Events ev ");
                    dbSelect.Append(" JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCondition AND ec.idAggregateValue = @idWorkAgg) ");
                    dbSelect.Append(" WHERE ev.idMeasureObject = @idMO ");
                    dbSelect.Append(" AND ev.Start < @stop ");
                    // Together with the previous condition this selects every event that overlaps
                    // the window, so a partly overlapping event counts with its full distance.
                    dbSelect.Append(" AND ev.Stop > @start ");
                    dbSelect.Append(" GROUP BY ev.idMeasureObject ");
                    dbSelect.AddParameter("@start", SqlDbType.DateTime, t0);
                    dbSelect.AddParameter("@stop", SqlDbType.DateTime, t1);
                    dbSelect.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
                    dbSelect.AddParameter("@idMO", SqlDbType.Int, IdMO);
                    dbSelect.PrepareQuery();
                    dbSelect.Execute();
                    if (dbSelect.Read())
                    {
                        res = dbSelect.GetDouble(0, 0);
                    }
                    dbSelect.Close();
                }
                catch (SqlException e)
                {
                    if (dbSelect != null)
                        dbSelect.Close();
                    Logs.Log(Logs.LogLevel.FatalError, e);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
                                        System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                    // The error is logged and shown, and res is returned as it stands.
                    return res;
                }
                finally
                {
                    if (dbSelect != null)
                        dbSelect.Close();
                }

                return res;
            }
        }

        /// <summary>
        /// Holds one recorded stay at a route point; StopTime is kept as read and passed to
        /// AGS.TimeSpanFormat for display and the totals.
        /// </summary>
        internal class Itinerary
        {
            public int      IdRPPoint;
            public int      IntineraryNo;
            public DateTime ArriveTime;
            public DateTime DepartTime;
            public int      StopTime;
            public bool     Visited;

            internal bool Contains(DateTime dt)
            {
                // Both ends are inclusive.
                return (dt >= ArriveTime && dt <= DepartTime);
            }

            internal TimeSpan TimeToNearest(DateTime dt)
            {
                // Returns the signed gap to whichever end of the stay is closer, positive when dt
                // is after it. Example: for a stay from 10:20 to 10:40 and dt 10:00 this is -20
                // minutes; on a tie the departure gap is returned.
                TimeSpan d1 = dt - ArriveTime;
                TimeSpan d2 = dt - DepartTime;

                if (Math.Abs(d1.TotalSeconds) < Math.Abs(d2.TotalSeconds))
                    return d1;
                else
                    return d2;
            }
        }

        /// <summary>
        /// Wczytuje punkty itinerariuszy i przygotowuje do scalenia
        /// z główną częścią sprawozdania
        /// </summary>
        private bool LoadItenerary()
        {
            SqlStmt dbSelect = null;
            try
            {
                // Cleared first so that a repeated Recalculate does not mix in itineraries from an
                // earlier schedule.
                mIteneraries.Clear();

                dbSelect = new SqlStmt(AGS.SqlConn);
                dbSelect.InitQuery();
                dbSelect.Append(" SELECT rpi.idRoutePlannerPoint, rpi.itineraryNo, rpi.arriveTime, rpi.departTime, rpi.stopTime, rpi.visited ");
                dbSelect.Append("   FROM RoutePlannerExecutions rpe ");
                dbSelect.Append("   JOIN RoutePlannerItinerary rpi ON (rpi.idRoutePlannerExecution = rpe.idRoutePlannerExecution) ");
                dbSelect.Append("  WHERE rpe.idRoutePlannersSchedule = @idRPS ");
                // Rows without an arrival time are left out, so GetDateTime(2) always reads a
                // value.
                dbSelect.Append("    AND rpi.arriveTime IS NOT NULL ");
                dbSelect.Append("  ORDER BY rpi.idRoutePlannerPoint, rpi.arriveTime ");

                dbSelect.AddParameter("@idRPS", SqlDbType.Int, mParam.IdRoutePlannerSchedule);

                dbSelect.PrepareQuery();
                dbSelect.Execute();
                while (dbSelect.Read())
                {
                    Itinerary itin = new Itinerary();

                    itin.IdRPPoint   = dbSelect.GetInt32(0);
                    itin.IntineraryNo= dbSelect.GetInt32(1);
                    itin.ArriveTime  = dbSelect.GetDateTime(2);
                    itin.DepartTime  = dbSelect.GetDateTime(3);
                    itin.StopTime    = dbSelect.GetInt32(4);
                    itin.Visited     = dbSelect.GetBoolean(5);

                    List<Itinerary> itins;
                    // Groups rows by point id; the ORDER BY keeps each list in arrival order.
                    if (!mIteneraries.TryGetValue(itin.IdRPPoint, out itins))
                    {
                        itins = new List<Itinerary>();
                        mIteneraries.Add(itin.IdRPPoint, itins);
                    }
                    itins.Add(itin);
                }
                dbSelect.Close();
            }
            catch (SqlException e)
            {
                if (dbSelect != null)
                    dbSelect.Close();
                Logs.Log(Logs.LogLevel.FatalError, e);
                // Unlike the other loaders, a failure here is only logged, with no message box;
                // Recalculate then returns false.
                return false;
            }
            finally
            {
                if (dbSelect != null)
                    dbSelect.Close();
            }
            return true;
        }

        #endregion
    }   // RrtTrDataSet
}   // Torlafen.RoutePlanning
