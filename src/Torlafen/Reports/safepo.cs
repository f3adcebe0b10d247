/*
 * Builds a per-vehicle, per-day driving-safety report over a date range and fills ResultTable for
 * printing. ReadData selects measure objects by tag, queries the route events that overlap the
 * range, and hands the raw Safe1Tmp rows to ConvertData. ConvertData groups them by IdMo and rolls
 * them into one SafePoItemRow per local day, plus a Sum row and a Line separator per vehicle.
 * Recalculate must run after ReadData: it optionally prepends a fleet summary, prepends header
 * rows, then copies mMainList into ResultTable. SafePoItemRow turns raw turn, braking and
 * speed-limit counts into per-100 distance rates, sub-ratings and a weighted Rating.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.DBTools;

namespace Torlafen.Reports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Report data set whose state lives in mMainList, an ordered list of typed rows that ReadData
    /// fills and Recalculate reshapes and prints.
    /// </summary>
    public class SafePoDataSet : ReportDataSet
    {
        /// <summary>
        /// Parameters for the run: the date range, the tag filter behind the vehicle list, and the
        /// SummaryRep and DailyRep flags.
        /// </summary>
        private SafePoParamsObj mParam;

        /// <summary>
        /// Ordered report rows: per vehicle, a MoHeader, one Row per day, a Sum and a Line, with
        /// summary and header rows later inserted at the front.
        /// </summary>
        private List<SafePoItemRow> mMainList = new List<SafePoItemRow>();
        private Dictionary<int, List<SafePoItemRow>> mDict = new Dictionary<int, List<SafePoItemRow>>();
        private Dictionary<int, DateTime> mPrevExpense = new Dictionary<int, DateTime>();

        /// <summary>
        /// Column names here must match the keys RecalcPrintTable writes into each DataRow.
        /// </summary>
        public SafePoDataSet()
        {
            AddColumn(ResultTable, "RowName", Type.GetType("System.String"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "MinRating", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Rating", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RoutesLen", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RoutesCount", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "AvgSpeed", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AvgRouteLen", Type.GetType("System.Double"));
            AddColumn(ResultTable, "MaxSpeed", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TurnsRating", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TurnsCnt100km", Type.GetType("System.Double"));
            AddColumn(ResultTable, "BrakingRating", Type.GetType("System.Double"));
            AddColumn(ResultTable, "BrakingCnt100km", Type.GetType("System.Double"));
            AddColumn(ResultTable, "SpeedLimitRaiting", Type.GetType("System.Double"));
            AddColumn(ResultTable, "SpeedLimitCnt100km", Type.GetType("System.Double"));
        }

        internal List<SafePoItemRow> MainList
        {
            get { return mMainList; }
        }

        /// <summary>
        /// The setter builds a new SafePoParamsObj from the value passed in; a value of any other
        /// parameter type throws InvalidCastException at the cast.
        /// </summary>
        public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                mParam = new SafePoParamsObj((SafePoParamsObj)value);
            }
        }


        /// <summary>
        /// Returns false on a null vehicle list, an empty id string or a SqlException. Returns true
        /// early on an empty list, which leaves mMainList as it was. Otherwise it fills mMainList
        /// through ConvertData and defers to the base class.
        /// </summary>
        public override bool ReadData()
        {
            RowsFetched = 0;
            

            // Refreshing the vehicle cache here lets later MoName lookups find vehicles selected
            // in this run.
            AGS.CacheMgr.RefreshCache(CardFiles.MeasureObject);

            List<int> idList = mParam.GetMOListFiltrByTags();
            if (idList == null)
                return false;

            // No vehicles match the tags, so there is nothing to query; this still counts as
            // success.
            if (idList.Count == 0)
                return true;

            string inStr =mParam.GetIdsMOStr(idList);

            if (string.IsNullOrEmpty(inStr))
                return false;

            Dictionary<int, List<Safe1Tmp>> lst = new Dictionary<int, List<Safe1Tmp>>();
            List <Safe1Tmp> sl = new List<Safe1Tmp>();
            SqlStmt stmt = null;
            // The shared connection is released in the finally block on every path, including the
            // early return from the catch.
            SqlConnection conn = AGS.SqlConn;
            try
            {
                stmt = new SqlStmt(conn);
                stmt.InitQuery();
                stmt.Append("  SELECT ei.idMeasureObject,ei.start AS RouteStart, ei.stop AS RouteStop,  ");
                stmt.Append("  ROUND(ei.distance,1) AS Distance, ei.maxSpeed AS MaxSpeed,  ");
                stmt.Append("  DATEDIFF(second, (ei.start), (ei.stop)) AS RouteTime, ");
                stmt.Append("  ds.accelTurnCnt , ds.decelerationCnt, ds.fiftySLCnt ");

                stmt.Append("  FROM EventConditions eic, Events ei   ");
                stmt.Append("  LEFT OUTER JOIN DynamicStats ds ON (ds.idEvent = ei.idEvent)  ");
                stmt.Append("  WHERE eic.idAggregateValue = @idWorkAgg  ");
                // inStr is inserted into the SQL text as-is, so it must be a list of ids separated
                // by commas.
                stmt.AppendFormat(" AND ei.idMeasureObject IN ({0}) ", inStr);
                stmt.Append("  AND ei.idEventCOndition = eic.idEventCondition  ");
                // Together with the next condition, this keeps every event that overlaps
                // [DateStart, DateStop], including routes that began before DateStart. ConvertData
                // later counts a route only by its start time.
                stmt.Append(" AND ei.start < @stop  ");
                stmt.Append(" AND ei.stop > @start  ");
                // ConvertData relies on this ordering: it starts a new group whenever IdMo
                // changes, so rows for one vehicle must be contiguous or Dictionary.Add throws on
                // a repeated key.
                stmt.Append(" ORDER BY ei.idMeasureObject, ei.start ");

                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                // Only event conditions tied to aggregate value 1 are selected.
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);

                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    Safe1Tmp rw = new Safe1Tmp();
                    rw.IdMo = stmt.GetInt32(0);
                    rw.RouteStart = stmt.GetDateTime(1);
                    rw.RouteStop = stmt.GetDateTime(2);
                    rw.Distance = Math.Round(stmt.GetDouble(3, 0), 1);
                    rw.MaxSpeed = Math.Round(stmt.GetDouble(4, 0), 1);
                    rw.RouteTime = stmt.GetInt32(5);
                    // The three counters come from a LEFT OUTER JOIN, so a route without
                    // DynamicStats yields NULLs, which are stored as 0.
                    rw.TurnsCnt = stmt.IsNull(6) ? 0 : stmt.GetInt32(6);
                    rw.BrakingCnt = stmt.IsNull(7) ? 0 : stmt.GetInt32(7);
                    rw.SpeedLimitCnt = stmt.IsNull(8) ? 0 : stmt.GetInt32(8);

                    sl.Add(rw);
                    RowsFetched++;
                }
                stmt.Close();
            }
            catch (SqlException ex)
            {
                stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
                AGS.SqlConnMgr.Unlock(conn);
            }

            ConvertData(sl);
            // The per-day rows are already built at this point; the base class decides the final
            // return value.
            return base.ReadData();
        }

        /// <summary>
        /// Order matters: InsertSummary puts its block at the front first, and InsertHeader then
        /// puts the headers in front of it, so the headers end up on top.
        /// </summary>
        public override bool Recalculate()
        {
            if (mParam.SummaryRep)
                InsertSummary();

            InsertHeader();
            RecalcPrintTable();
            UseResultTable = true;
            return true;
        }

        /// <summary>
        /// Header rows carry IdMo -1 and are never printed, because RecalcPrintTable skips Header1
        /// and Header2.
        /// </summary>
        private void InsertHeader()
        {
            List<SafePoItemRow> header = new List<SafePoItemRow>();

            SafePoItemRow rw = new SafePoItemRow();
            rw.IdMo = -1;
            rw.RowType = ERowType.Header1;
            header.Add(rw);

            if (mParam.SummaryRep)
            {
                rw = new SafePoItemRow();
                rw.IdMo = -1;
                rw.RowType = ERowType.Header2;
                header.Add(rw);
            }

            mMainList.InsertRange(0,header);
        }

        /// <summary>
        /// Copies every vehicle's Sum row as a MoRow and totals those copies into one grand Sum
        /// row. For example, two vehicles with RoutesLen 120 and 80 give a grand total of 200. With
        /// DailyRep the per-day detail stays below a Line separator; without it, the detail is
        /// cleared and only the summary remains.
        /// </summary>
        private void InsertSummary()
        {
            SafePoItemRow sum = new SafePoItemRow();
            List<SafePoItemRow> summList = new List<SafePoItemRow>();
            foreach (SafePoItemRow rw in mMainList)
            {
                if (rw.RowType == ERowType.Sum)
                {
                    // The copy is needed so that relabelling it as MoRow leaves the vehicle's own
                    // Sum row in the daily section unchanged.
                    SafePoItemRow c=rw.Copy();
                    c.RowType = ERowType.MoRow;
                    summList.Add(c);
                    sum.AddOneToSum(c);
                }
            }

            summList.Add(sum);

            if(mParam.DailyRep)
            {
                SafePoItemRow ln=new SafePoItemRow();
                ln.RowType=ERowType.Line;
                summList.Add(ln);
            }

            // Without a daily report, the per-vehicle detail is dropped before the summary block
            // is inserted.
            if(!mParam.DailyRep)
                mMainList.Clear();
                    

            mMainList.InsertRange(0,summList);
        }

        private void ExampleDataFillDict()
        {
        }

        /// <summary>
        /// Groups the raw routes by IdMo, then for each vehicle walks the range one local day at a
        /// time. The first and last days are trimmed to DateStart and DateStop. For example, a
        /// range from 10:00 on day 1 to 15:00 on day 3 gives buckets [10:00, end of day 1], [day 2
        /// start, day 2 end] and [day 3 start, 15:00]: three Row entries, then Sum and Line.
        /// </summary>
        private void ConvertData(List<Safe1Tmp> lst)
        {
            Dictionary<int, List<Safe1Tmp>> dict = new Dictionary<int, List<Safe1Tmp>>();
            List <Safe1Tmp> lst2=null;

            int oldIdMo = -1;
            foreach (Safe1Tmp rw in lst)
            {
                // A new group starts on each change of IdMo; this is correct only because the
                // query orders rows by idMeasureObject.
                if (oldIdMo != rw.IdMo)
                {
                    lst2 = new List<Safe1Tmp>();
                    dict.Add(rw.IdMo, lst2);
                }

                oldIdMo = rw.IdMo;
                lst2.Add(rw);
            }

            // mMainList is rebuilt from scratch, so any earlier contents are discarded.
            mMainList.Clear();
            foreach (int idMo in dict.Keys)
            {
                SafePoItemRow h = new SafePoItemRow();
                h.RowType = ERowType.MoHeader;
                h.IdMo = idMo;
                mMainList.Add(h);

                DateTime p1 = mParam.DateStart.ToLocalTime();
                DateTime p2 = mParam.DateStop.ToLocalTime();

                // The first bucket ends at the end of DateStart's local day, unless DateStop comes
                // sooner.
                if (p2 > p1.GetEndOfDay())
                    p2 = p1.GetEndOfDay();

                SafePoItemRow sum = new SafePoItemRow();
                sum.RowType = ERowType.Sum;
                sum.IdMo = idMo;

                // A Row is produced for every day in the range, even when no route started that
                // day; such rows keep null totals and therefore rate 100.
                while (p1 < mParam.DateStop.ToLocalTime())
                {
                    DateTime dtp1 = p1.ToUniversalTime();
                    DateTime dtp2 = p2.ToUniversalTime();

                    SafePoItemRow rw = new SafePoItemRow();

                    rw.Day = p1;
                    rw.IdMo = idMo;
                    rw.RowType = ERowType.Row;
                    // Every daily row carries a fixed minimum rating of 70.
                    rw.MinRating = 70;

                    foreach (Safe1Tmp tmp in dict[idMo])
                    {
                        // Bucket bounds are converted back to UTC before comparing. A route
                        // belongs to the day in which it starts, whatever day it ends.
                        if (tmp.RouteStart >= dtp1 && tmp.RouteStart < dtp2)
                        {
                            rw.RoutesTime += tmp.RouteTime;
                            if (!rw.RoutesLen.HasValue)
                                rw.RoutesLen = 0;
                            rw.RoutesLen += tmp.Distance;
                            if (!rw.RoutesCount.HasValue)
                                rw.RoutesCount = 0;
                            rw.RoutesCount += 1;

                            if (!rw.AvgSpeed.HasValue)
                                rw.AvgSpeed = 0;
                            // Average speed is distance per hour, since RoutesTime is in seconds.
                            // For example, 30 over 1800 s gives 60.
                            if (rw.RoutesTime > 0)
                                rw.AvgSpeed = (rw.RoutesLen * 3600) / rw.RoutesTime;

                            if (!rw.AvgRouteLen.HasValue)
                                rw.AvgRouteLen = 0;
                            if(rw.RoutesCount.HasValue && rw.RoutesCount.Value>0)
                                rw.AvgRouteLen = rw.RoutesLen / rw.RoutesCount;
                            if (!rw.MaxSpeed.HasValue)
                                rw.MaxSpeed = 0;
                            if (tmp.MaxSpeed > rw.MaxSpeed)
                                rw.MaxSpeed = tmp.MaxSpeed;
                            if (!rw.TurnsCnt.HasValue)
                                rw.TurnsCnt = 0;
                            rw.TurnsCnt += tmp.TurnsCnt;

                            if (!rw.BrakingCnt.HasValue)
                                rw.BrakingCnt = 0;
                            rw.BrakingCnt += tmp.BrakingCnt;

                            if (!rw.SpeedLimitCnt.HasValue)
                                rw.SpeedLimitCnt = 0;
                            rw.SpeedLimitCnt += tmp.SpeedLimitCnt;
                        }
                    }

                    mMainList.Add(rw);
                    sum.AddOneToSum(rw);

                    // Later buckets span whole local days, and the last one is clamped to DateStop
                    // just below.
                    p1=p1.AddDays(1).GetStartOfDay();
                    p2=p2.AddDays(1).GetEndOfDay();

                    DateTime tmpTime = mParam.DateStop.ToLocalTime();
                    if ( p2 > tmpTime)
                    {
                        p2 = mParam.DateStop.ToLocalTime();
                    }
                }


                // The Sum row has been collecting each daily row through AddOneToSum, so it holds
                // the vehicle's totals for the whole range.
                mMainList.Add(sum);

                SafePoItemRow l = new SafePoItemRow();
                l.RowType = ERowType.Line;
                l.IdMo = idMo;
                mMainList.Add(l);
            }

        }
        private void DictToList()
        {
            ExampleDataFillDict();
            mMainList.Clear();
            foreach (int key in mDict.Keys)
            {
                SafePoItemRow sum = new SafePoItemRow();
                sum.RowType = ERowType.Sum;
                sum.IdMo = key;


                SafePoItemRow n = new SafePoItemRow();
                n.IdMo = key;
                n.RowType = ERowType.MoHeader;
                mMainList.Add(n);

                foreach (SafePoItemRow rw in mDict[key])
                {
                    mMainList.Add(rw);
                    sum.AddOneToSum(rw);
                }
                mMainList.Add(sum);
                SafePoItemRow l = new SafePoItemRow();
                l.IdMo = key;
                l.RowType = ERowType.Line;
                mMainList.Add(l);

            }
        }

        /// <summary>
        /// Flattens mMainList into ResultTable, writing DBNull for every metric that has no value
        /// so that empty days print as blanks.
        /// </summary>
        public void RecalcPrintTable()
        {
            ResultTable.Clear();

            foreach (SafePoItemRow rw in mMainList)
            {
                if (rw.RowType == ERowType.Header1 || rw.RowType == ERowType.Header2)
                    continue;

                DataRow dr = ResultTable.NewRow();
                dr["RowName"] = rw.RowName;
                dr["RowType"] = (int)rw.RowType;

                // Separator rows carry only their name and type; all metric columns stay empty.
                if (rw.RowType == ERowType.Line)
                {
                    ResultTable.Rows.Add(dr);
                    continue;
                }

                // Reading Rating and the other rating and per-100 columns evaluates the computed
                // properties of SafePoItemRow at this moment.
                dr["MinRating"] = rw.MinRating.HasValue ? (object)rw.MinRating.Value : DBNull.Value;
                dr["Rating"] = rw.Rating.HasValue ? (object)rw.Rating.Value : DBNull.Value;
                dr["RoutesLen"] = rw.RoutesLen.HasValue ? (object)rw.RoutesLen.Value : DBNull.Value;
                dr["RoutesCount"] = rw.RoutesCount.HasValue ? (object)rw.RoutesCount.Value : DBNull.Value;
                dr["AvgSpeed"] = rw.AvgSpeed.HasValue ? (object)rw.AvgSpeed.Value : DBNull.Value;
                dr["AvgRouteLen"] = rw.AvgRouteLen.HasValue ? (object)rw.AvgRouteLen.Value : DBNull.Value;
                dr["MaxSpeed"] = rw.MaxSpeed.HasValue ? (object)rw.MaxSpeed.Value : DBNull.Value;
                dr["TurnsRating"] = rw.TurnsRating.HasValue ? (object)rw.TurnsRating.Value : DBNull.Value;
                dr["TurnsCnt100km"] = rw.TurnsCnt100km.HasValue ? (object)rw.TurnsCnt100km.Value : DBNull.Value;
                dr["BrakingRating"] = rw.BrakingRating.HasValue ? (object)rw.BrakingRating.Value : DBNull.Value;
                dr["BrakingCnt100km"] = rw.BrakingCnt100km.HasValue ? (object)rw.BrakingCnt100km.Value : DBNull.Value;
                dr["SpeedLimitRaiting"] = rw.SpeedLimitRaiting.HasValue ? (object)rw.SpeedLimitRaiting.Value : DBNull.Value;
                dr["SpeedLimitCnt100km"] = rw.SpeedLimitCnt100km.HasValue ? (object)rw.SpeedLimitCnt100km.Value : DBNull.Value;

                ResultTable.Rows.Add(dr);
            }
        }
        

        
    }

    /// <summary>
    /// One report row. The stored fields are raw totals; the rates and ratings are computed on
    /// every read from those totals and the constants below.
    /// </summary>
    public class SafePoItemRow : IComparable
    {
        /// <summary>
        /// Rate caps per 100 units of distance: at or above the cap, a sub-rating is 0. The weights
        /// sum to 100 and split Rating into 40% turns, 40% braking and 20% speed limit.
        /// </summary>
        public const double Max_TurnsCnt100km = 20;
        public const double Max_BreakCnt100km = 20;
        public const double Max_SpeedCnt100km = 30;
        public const double Weight_Turns = 40;
        public const double Weight_Break = 40;
        public const double Weight_Speed = 20;

        public int IdMo;
        public DateTime Day;
        public int RoutesTime;

        public double? MinRating;
        /// <summary>
        /// Weighted mix of the three sub-ratings. For example, RoutesLen 50 with 5 turns, 2
        /// brakings and 0 speed-limit events gives rates 10, 4 and 0. The sub-ratings are then 50,
        /// 80 and 100, so Rating is 20 + 32 + 20 = 72.
        /// </summary>
        public double? Rating
        {
            get
            {
                if (RowType == ERowType.Line)
                    return null;
                
                double r1 = TurnsRating.HasValue? TurnsRating.Value * Weight_Turns / 100 : 0;
                double r2 = BrakingRating.HasValue? BrakingRating.Value * Weight_Break / 100 : 0;
                double r3 = SpeedLimitRaiting.HasValue? SpeedLimitRaiting.Value * Weight_Speed / 100 : 0;

                return r1+r2+r3;
            }
        }
        public double? RoutesLen;
        public int? RoutesCount;
        public double? AvgSpeed;
        public double? AvgRouteLen;
        public double? MaxSpeed;

        public double? TurnsRating
        {
            get { return ItemRaiting(TurnsCnt100km, Max_TurnsCnt100km); ; }
        }

        public int? BrakingCnt;

        public double? BrakingRating
        {
            get
            {
                return ItemRaiting(BrakingCnt100km, Max_BreakCnt100km); 
            }
        }

        public int? TurnsCnt;
        public int? SpeedLimitCnt;

        public double? SpeedLimitRaiting
        {
            get { return ItemRaiting(SpeedLimitCnt100km, Max_SpeedCnt100km); }
        }

        /// <summary>
        /// MoRow and MoHeader rows show the vehicle name, Sum rows show a fixed total label, and
        /// Row rows show their Day as a date; other types show an empty name.
        /// </summary>
        public string RowName
        {
            get   
            {
                if (RowType == ERowType.MoRow)
                    return MoName;
                else if (RowType == ERowType.Summary)
                    return "";
                else if (RowType == ERowType.Sum)
                    return "Razem";
                else if (RowType == ERowType.MoHeader)
                    return MoName;
                else if (RowType == ERowType.Line)
                    return "";
                if (RowType == ERowType.Header1)
                    return "";
                else if (RowType == ERowType.Header2)
                    return "Pojazdy";
                else if (RowType == ERowType.Row)                
                    return Day.ToLocalTime().ToString("yyy-MM-dd");
                else
                    return "";
            }
        }

        /// <summary>
        /// Looks the vehicle up in the cache without a refresh first. It fetches the cache again
        /// when the cache is empty, and once more when the item lookup throws
        /// IndexOutOfRangeException. A missing cache gives an empty name.
        /// </summary>
        public string MoName
        {
            get
            {
                MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObject, CacheRefreshType.None) as MeasureObjectsCache;
                if (cache == null)
                    return "";


                if (cache.Items.Count==0)
                    cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObject) as MeasureObjectsCache;


                MeasureObjectObj it=null;
                try
                {
                    it=cache.GetItem(IdMo);
                }
                catch (IndexOutOfRangeException)
                {
                    cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObject) as MeasureObjectsCache;
                    it = cache.GetItem(IdMo);
                }
                return string.Format("{0}", it.Name.Trim());
            }
        }

        /// <summary>
        /// The maximum argument passed to Count100km does not change its result; only the count and
        /// RoutesLen do.
        /// </summary>
        public double? TurnsCnt100km
        {
            get { return Count100km(TurnsCnt, RoutesLen, Max_TurnsCnt100km); }
        }
        public double? BrakingCnt100km
        {
            get { return Count100km(BrakingCnt, RoutesLen, Max_BreakCnt100km); }
        }
        public double? SpeedLimitCnt100km
        {
            get { return Count100km(SpeedLimitCnt, RoutesLen, Max_SpeedCnt100km); }
        }

        /// <summary>
        /// Returns the count per 100 units of route length. It returns null when the length is
        /// missing or zero, and 0 when the count is missing. For example, 3 events over 150 gives
        /// 2.0.
        /// </summary>
        private double? Count100km(int? cnt, double? routeLen, double maxCnt)
        {
            if (!routeLen.HasValue)
                return null;
            if (routeLen.Value == 0)
                return null;
            if (!cnt.HasValue)
                return 0;

            return (cnt.Value * 100.0) / routeLen.Value;
        }

        /// <summary>
        /// Maps a rate to a 0–100 score that falls linearly to 0 at the cap. A null rate scores
        /// 100. For example, rate 5 with cap 20 gives (20 - 5) * 100 / 20 = 75; rate 25 is clamped
        /// to 20 and gives 0.
        /// </summary>
        private double? ItemRaiting(double? cnt100, double maxCnt100)
        {
            if (!cnt100.HasValue)
                return 100;
            if (cnt100.Value > maxCnt100)
                cnt100 = maxCnt100;

            return ((maxCnt100 - cnt100)*100)/maxCnt100;
        }


        public ERowType RowType=ERowType.Row;
        /// <summary>
        /// Copies only the stored fields; Rating, the sub-ratings, the rates and RowName are
        /// computed again on the copy from these fields.
        /// </summary>
        public SafePoItemRow Copy()
        {
            return new SafePoItemRow()
            {
                IdMo = this.IdMo,
                Day = this.Day,
                MinRating = this.MinRating,
                RoutesLen = this.RoutesLen,
                RoutesTime = this.RoutesTime,
                RoutesCount = this.RoutesCount,
                AvgSpeed = this.AvgSpeed,
                AvgRouteLen = this.AvgRouteLen,
                MaxSpeed = this.MaxSpeed,
                TurnsCnt = this.TurnsCnt,
                BrakingCnt = this.BrakingCnt,
                SpeedLimitCnt = this.SpeedLimitCnt,
                RowType = this.RowType
            };
        }

        /// <summary>
        /// Folds one row into this running total: it sums times, lengths, route counts and event
        /// counts treating null as 0, and keeps the higher MaxSpeed. It recomputes the averages
        /// from the new totals and takes IdMo and MinRating from the last row added (0 if that row
        /// has none). The result is always a Sum row.
        /// </summary>
        public void AddOneToSum(SafePoItemRow it)
        {
            this.IdMo = it.IdMo;
            this.RoutesTime += it.RoutesTime;
            if (it.MinRating.HasValue)
                this.MinRating = it.MinRating;
            else
                this.MinRating = 0;
            this.RoutesLen = (this.RoutesLen.HasValue ? this.RoutesLen.Value : 0) + (it.RoutesLen.HasValue ? it.RoutesLen.Value : 0);
            this.RoutesCount = (this.RoutesCount.HasValue ? this.RoutesCount.Value : 0) + (it.RoutesCount.HasValue ? it.RoutesCount.Value : 0);
            // AvgSpeed changes only once both time and length are positive, so it stays null on a
            // total that has seen no routes.
            if (RoutesTime > 0 && RoutesLen.HasValue)
            {
                if (RoutesLen > 0)
                    this.AvgSpeed = (RoutesLen.Value * 3600) / RoutesTime;
            }
            if (RoutesLen.HasValue && RoutesCount.HasValue && RoutesCount.Value > 0)
                this.AvgRouteLen = RoutesLen.Value / RoutesCount.Value;
            double val1 = this.MaxSpeed.HasValue ? this.MaxSpeed.Value : 0;
            double val2 = it.MaxSpeed.HasValue ? it.MaxSpeed.Value : 0;
            MaxSpeed = val1 > val2 ? val1 : val2;
            int cnt1 = TurnsCnt.HasValue ? TurnsCnt.Value : 0;
            int cnt2 = it.TurnsCnt.HasValue ? it.TurnsCnt.Value : 0;
            TurnsCnt = cnt1 + cnt2;
            int cnt3 = BrakingCnt.HasValue ? BrakingCnt.Value : 0;
            int cnt4 = it.BrakingCnt.HasValue ? it.BrakingCnt.Value : 0;
            BrakingCnt = cnt3 + cnt4;
            int cnt5 = SpeedLimitCnt.HasValue ? SpeedLimitCnt.Value : 0;
            int cnt6 = it.SpeedLimitCnt.HasValue ? it.SpeedLimitCnt.Value : 0;
            SpeedLimitCnt = cnt5 + cnt6;

            this.RowType = ERowType.Sum;
        }

        /// <summary>
        /// Orders rows by vehicle name; comparing with anything other than a SafePoItemRow throws
        /// at the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            SafePoItemRow x = (SafePoItemRow)obj;
            return this.MoName.CompareTo(x.MoName);
        }
    }

    /// <summary>
    /// One fetched route event: UTC start and stop, rounded distance and top speed, duration in
    /// seconds, and event counters that are 0 when no stats row exists.
    /// </summary>
    class Safe1Tmp
    {
        public int IdMo;
        public DateTime RouteStart;
        public DateTime RouteStop;
        public double Distance;
        public int RouteTime;
        public double MaxSpeed;
        public int TurnsCnt;
        public int BrakingCnt;
        public int SpeedLimitCnt;


        public Safe1Tmp Copy()
        {
            return new Safe1Tmp()
            {
                IdMo = this.IdMo,
                RouteStart = RouteStart,
                RouteStop = RouteStop,
                Distance = Distance,
                RouteTime = RouteTime,
                MaxSpeed = MaxSpeed,
                TurnsCnt=TurnsCnt,
                BrakingCnt=BrakingCnt,
                SpeedLimitCnt=SpeedLimitCnt
            };
        }
    }
}
