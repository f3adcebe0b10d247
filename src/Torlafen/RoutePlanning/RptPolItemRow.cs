/*
 * Holds one row of the route point verification summary, covering plan, visit, timing, distance
 * and order figures, with nullable fields marking values that are absent. A row's RowType decides
 * its display name: a date for data rows, a measure-object name taken from the measure-objects
 * cache for sums, and fixed text for group sums and headers. AddOneToSum folds another row into
 * this one, treating missing values as neutral so that a sum row can be built by calling it once
 * per row. Copy clones a row for further accumulation, and CompareTo orders rows by measure-object
 * name.
 */
using System;
using System.Collections.Generic;
using FentaTo;
using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.RoutePlanning
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    class RptPolItemRow : IComparable
    {
        public String RouteName = "";
        public String OwnerName = "";

        public DateTime? RouteDateStart;
        public DateTime? RouteDateStop;
        public Dictionary<int, int> VisitPoints = new Dictionary<int, int>();
        public int? PlanPointsCnt;
        public int? VisitedPts;
        public int? NoVisitedPts;

        public DateTime? FirstPointTime;
        public DateTime? LastPointTime;

        public int? AvgVisitTime;
        public int? MinVisitTime;
        public int? MaxVisitTime;
        public int? SumVisitTime;
        public double? SumValue;

        public double? PlanDistance;
        public double? RealDistance;
        public double? DiffDistance;
        public double? DiffPercent;

        public int? IdRoutePlanner;
        public int? DefaultBreakTime;
        public int? IdRoutePlannerSchedule;

        public int? IdMo;
        public int? IdOwner;
        public int? OrdersCnt;
        public int? OrdersTelCnt;
        public int? OrdersOutPlan;

        public ERowType RowType;

        public RptPolItemRow() { }

        public RptPolItemRow(ERowType rowType)
        {
            RowType = rowType;
        }

        /// <summary>
        /// Picks the label according to RowType; any type not handled here gives an empty string.
        /// </summary>
        public String RowName
        {
            get
            {

                if (RowType == ERowType.rowSum)
                    return MoName;
                else if (RowType == ERowType.ColHead)
                    return "";
                else if (RowType == ERowType.rowGroupSum)
                    return "Razem";
                else if (RowType == ERowType.rowHeader)
                    return String.Format("{0} {1}", MoName, OwnerName);
                else if (RowType == ERowType.AxisTmp)
                    return "";
                else if (RowType == ERowType.rowData)
                {
                    // A data row with no start date gets an empty label.
                    if (!RouteDateStart.HasValue)
                        return "";

                    // The start date is converted to local time and formatted as year-month-day
                    // plus the abbreviated day name of the current culture.
                    DateTime ddd = RouteDateStart.Value;
                    ddd = ddd.ToLocalTime();
                    return ddd.ToString("yyyy-MM-dd ddd");
                }


                return "";
            }
        }
        /// <summary>
        /// Looks up IdMo in the measure-objects cache and returns the trimmed name; a row without
        /// IdMo, or a cache that cannot be obtained, gives an empty string.
        /// </summary>
        public String MoName
        {
            get
            {
                if (IdMo.HasValue)
                {
                    var cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.Default) as MeasureObjectsCache;
                    if (cache == null)
                        return "";

                    // An empty cache is fetched again without the Default refresh type before the
                    // lookup.
                    if (cache.Items.Count == 0)
                        cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;

                    MeasureObjectObj mq = null;
                    try
                    {
                        mq = cache.GetItem(IdMo.Value);
                    }
                    catch (System.IndexOutOfRangeException)
                    {
                        // On an IndexOutOfRangeException the cache is fetched again and the lookup
                        // is retried once; a second failure propagates to the caller.
                        cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
                        mq = cache.GetItem(IdMo.Value);
                    }
                    return String.Format("{0}", mq.Name.Trim());
                }
                else
                    return "";

            }
        }
        /// <summary>
        /// Returns a new row carrying the values assigned below; the copy gets its own VisitPoints
        /// dictionary, which the field initializer creates empty.
        /// </summary>
        public RptPolItemRow Copy()
        {
            var n_rr = new RptPolItemRow();

            n_rr.RouteDateStart = RouteDateStart;
            n_rr.RouteDateStop = RouteDateStop;
            n_rr.RouteName = RouteName;

            n_rr.PlanPointsCnt = PlanPointsCnt;
            n_rr.VisitedPts = VisitedPts;
            n_rr.NoVisitedPts = NoVisitedPts;

            n_rr.FirstPointTime = FirstPointTime;
            n_rr.LastPointTime = LastPointTime;

            n_rr.AvgVisitTime = AvgVisitTime;
            n_rr.MinVisitTime = MinVisitTime;
            n_rr.MaxVisitTime = MaxVisitTime;
            n_rr.SumValue = SumValue;

            n_rr.PlanDistance = PlanDistance;
            n_rr.RealDistance = RealDistance;
            n_rr.DiffDistance = DiffDistance;
            n_rr.DiffPercent = DiffPercent;

            n_rr.IdMo = IdMo;

            n_rr.RowType = RowType;

            n_rr.IdRoutePlanner = IdRoutePlanner;
            n_rr.DefaultBreakTime = DefaultBreakTime;
            n_rr.IdRoutePlannerSchedule = IdRoutePlannerSchedule;

            n_rr.PlanPointsCnt = PlanPointsCnt;
            n_rr.OrdersCnt = OrdersCnt;
            n_rr.OrdersTelCnt = OrdersTelCnt;
            n_rr.OrdersOutPlan = OrdersOutPlan;

            return n_rr;
        }

        /// <summary>
        /// Accumulates it into this row. IdMo is overwritten with it's value, counts, distances and
        /// order totals are added with null treated as 0, and the visit-time minimum and maximum
        /// combine with null treated as neutral.
        /// </summary>
        public void AddOneToSum(RptPolItemRow it)
        {
            IdMo = it.IdMo;

            // Once these sums run, the count fields always hold a value, even when both inputs
            // were null, for example 0 + 0 = 0.
            int c = PlanPointsCnt.HasValue ? PlanPointsCnt.Value : 0;
            int pc = it.PlanPointsCnt.HasValue ? it.PlanPointsCnt.Value : 0;
            PlanPointsCnt = c + pc;

            c = VisitedPts.HasValue ? VisitedPts.Value : 0;
            pc = it.VisitedPts.HasValue ? it.VisitedPts.Value : 0;
            VisitedPts = c + pc;

            c = NoVisitedPts.HasValue ? NoVisitedPts.Value : 0;
            pc = it.NoVisitedPts.HasValue ? it.NoVisitedPts.Value : 0;
            NoVisitedPts = c + pc;
            
            // Null becomes Int32.MaxValue, so a missing side never wins the comparison; if both
            // are null the result is reset to null. For example, null and 40 give 40.
            c = MinVisitTime.HasValue ? MinVisitTime.Value : Int32.MaxValue;
            pc = it.MinVisitTime.HasValue ? it.MinVisitTime.Value : Int32.MaxValue;
            MinVisitTime = c < pc ? c : pc;
            if( MinVisitTime == Int32.MaxValue )
                MinVisitTime = null;
            
            // This is the mirror of the minimum: null becomes Int32.MinValue, and a result of
            // Int32.MinValue is turned back into null.
            c = MaxVisitTime.HasValue ? MaxVisitTime.Value : Int32.MinValue;
            pc = it.MaxVisitTime.HasValue ? it.MaxVisitTime.Value : Int32.MinValue;
            MaxVisitTime = c > pc ? c : pc;
            if( MaxVisitTime == Int32.MinValue )
                MaxVisitTime = null;

            // A total of zero is stored as null, so a row with no visit time shows no sum and no
            // average.
            c = SumVisitTime.HasValue ? SumVisitTime.Value : 0;
            pc = it.SumVisitTime.HasValue ? it.SumVisitTime.Value : 0;
            SumVisitTime = c + pc;
            if (SumVisitTime == 0)
                SumVisitTime = null;


            if (!SumVisitTime.HasValue)
                AvgVisitTime = null;

            // The average is the accumulated sum divided by the accumulated visited count using
            // integer division, for example 125 / 4 = 31; it stays null when there are no visited
            // points or no sum.
            if (!VisitedPts.HasValue)
                AvgVisitTime = null;
            else if (VisitedPts.Value == 0)
                AvgVisitTime = null;
            else if (SumVisitTime.HasValue)
            {
                AvgVisitTime = SumVisitTime.Value / VisitedPts.Value;
            }

            // The first non-empty route name is kept, and later rows do not replace it.
            if( String.IsNullOrEmpty(RouteName) )
                RouteName = it.RouteName;

            // The name is blanked to a single space when it contains "plan tr" in any letter case,
            // and it is always blanked on group-sum rows.
            if( RouteName.ToLower().Contains( "plan tr" ) )
                RouteName = " ";

            if(RowType == ERowType.rowGroupSum)
                RouteName = " ";

            //~~~~~~~~~~~~~~~~~ kilometery

            double cd = SumValue.HasValue ? SumValue.Value : 0;
            // SumValue is summed with null treated as 0, so after this step it always holds a
            // value.
            double pd = it.SumValue.HasValue ? it.SumValue.Value : 0;
            SumValue = cd + pd;

            // Planned and real distances are summed the same way, and DiffDistance is then the
            // real total minus the planned total.
            cd = PlanDistance.HasValue ? PlanDistance.Value : 0;
            pd = it.PlanDistance.HasValue ? it.PlanDistance.Value : 0;
            PlanDistance = cd + pd;

            cd = RealDistance.HasValue ? RealDistance.Value : 0;
            pd = it.RealDistance.HasValue ? it.RealDistance.Value : 0;
            RealDistance = cd + pd;

            DiffDistance = RealDistance - PlanDistance;

            // The percentage is computed only when the real distance is not zero; otherwise any
            // earlier DiffPercent is kept. For example, a plan of 100 and a real distance of 120
            // give a DiffDistance of 20 and a DiffPercent of about 16.67.
            if( RealDistance != 0 )
                DiffPercent = DiffDistance * 100 / RealDistance;

            c = OrdersCnt.HasValue ? OrdersCnt.Value : 0;
            pc = it.OrdersCnt.HasValue ? it.OrdersCnt.Value : 0;
            OrdersCnt = c + pc;

            c = OrdersTelCnt.HasValue ? OrdersTelCnt.Value : 0;
            pc = it.OrdersTelCnt.HasValue ? it.OrdersTelCnt.Value : 0;
            OrdersTelCnt = c + pc;

            c = OrdersOutPlan.HasValue ? OrdersOutPlan.Value : 0;
            pc = it.OrdersOutPlan.HasValue ? it.OrdersOutPlan.Value : 0;
            OrdersOutPlan = c + pc;
        }

        /// <summary>
        /// obj is cast directly, so an argument of another type throws InvalidCastException; the
        /// comparison is a culture-sensitive string comparison of MoName, rows without IdMo compare
        /// as an empty string, and each call may read the cache.
        /// </summary>
        public int  CompareTo(object obj)
        {
            var it = (RptPolItemRow) obj;

            return MoName.CompareTo( it.MoName );
        }
    }
}
