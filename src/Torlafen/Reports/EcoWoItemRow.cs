/*
 * Represents one row of a report grid that scores recorded routes, with RowType choosing what the
 * row shows and how it sorts. Raw totals such as route length, acceleration and deceleration sums
 * and counts, and over-speed length are nullable fields. Derived properties turn them into
 * per-length figures, ItemRaiting maps each figure onto a 0–100 score between fixed bounds, and
 * Rating blends the four scores with the weight constants. AddOneToSum folds another row's totals
 * into this one to form a total row. Display names come from the worker and car caches reached
 * through AGS.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// The default ordering through IComparable is by worker display name; EcoWoItemRowComparer
    /// gives the column-based ordering.
    /// </summary>
    public class EcoWoItemRow : IComparable
    {
        public int IdWo;
        public DateTime Day;
        public int RoutesTime;

        /// <summary>
        /// Bounds for ItemRaiting: a figure at or below Min scores 100, at or above Max scores 0,
        /// and the score is linear in between. Example: energy 7000 per km gives (12000 − 7000) ×
        /// 100 / 10000 = 50.
        /// </summary>
        public const double Min_Energy1km =      2000.0;
        public const double Max_Energy1km =     12000.0;
        public const double Min_AvgAccel  =         0.08;
        public const double Max_AvgAccel  =         0.18;
        public const double Min_AvgDecel  =         0.06;
        public const double Max_AvgDecel  =         0.30;
        public const double Min_Speed120Len100 =    0;// km/100
        public const double Max_Speed120Len100 =   60;// km/100

        /// <summary>
        /// Percent weights that sum to 100, so Rating stays within 0–100. Rating applies 15
        /// directly for acceleration and deceleration, so changing Weight_AvgAccel or
        /// Weight_AvgDecel alone does not change it. Weight_Energy is also the divisor in AvgAccel
        /// and AvgDecel.
        /// </summary>
        public const Double Weight_Energy    =  50; // %
        public const Double Weight_AvgAccel  =  15; // %
        public const Double Weight_AvgDecel  =  15; // %
        public const Double Weight_Speed120  =  20; // %

        /// <summary>
        /// Not derived here; AddOneToSum replaces it with the added row's value, and the comparer
        /// sorts column 1 by it.
        /// </summary>
        public double? MinRating;

        /// <summary>
        /// Null means no data; AddOneToSum treats null as 0, so after summing these fields hold
        /// values.
        /// </summary>
        public double? RoutesLen;
        public int? RoutesCount;
        public double? AvgSpeed;
        public double? AvgRouteLen;
        public double? MaxSpeed;
        public double? OverSpeedLen;
        public int? AccIntensitySum;
        public int? AccelSum;
        public int? AccelCnt;
        public int? DecelSum;
        public int? DecelCnt;


        /// <summary>
        /// AccIntensitySum divided by RoutesLen. A missing or zero sum gives null, which
        /// ItemRaiting scores as 100; a missing or zero length gives 0 and avoids dividing by zero.
        /// Example: 300000 over 50 gives 6000.
        /// </summary>
        public double? EnergySum1km
        {
            get
            {
                if (!AccIntensitySum.HasValue)
                    return null;
                if (AccIntensitySum.Value == 0)
                    return null;
                if (!RoutesLen.HasValue)
                    return 0;
                if (RoutesLen.Value == 0)
                    return 0;
                return AccIntensitySum.Value / RoutesLen.Value;
            }
        }

        /// <summary>
        /// Mean of AccelSum over AccelCnt, then divided by Weight_Energy (50); the double cast
        /// keeps the fraction. A missing sum or count gives null, a zero one gives 0. Example: 600
        /// over 100 is 6, and 6 / 50 = 0.12.
        /// </summary>
        public double? AvgAccel
        {
            get
            {
                if (!AccelSum.HasValue)
                    return null;
                if (!AccelCnt.HasValue)
                    return null;
                if (AccelSum.Value == 0)
                    return 0;
                if (AccelCnt.Value == 0)
                    return 0;
                return (AccelSum.Value / (double)AccelCnt.Value) / Weight_Energy;
            }
        }
        /// <summary>
        /// Same rule as AvgAccel for decelerations. Example: 900 over 100 is 9, and 9 / 50 = 0.18.
        /// </summary>
        public double? AvgDecel
        {
            get
            {
                if (!DecelSum.HasValue)
                    return null;
                if (!DecelCnt.HasValue)
                    return null;
                if (DecelSum.Value == 0)
                    return 0;
                if (DecelCnt.Value == 0)
                    return 0;
                return DecelSum.Value / (double)DecelCnt.Value / Weight_Energy;
            }
        }
        /// <summary>
        /// Over-speed length per 100 units of RoutesLen. Missing or zero length gives 0 to avoid
        /// dividing by zero. Example: 6 over 50 gives 12.
        /// </summary>
        public double? Speed120Len100
        {
            get
            {
                if (!OverSpeedLen.HasValue)
                    return null;
                if (OverSpeedLen.Value == 0)
                    return 0;
                if (!RoutesLen.HasValue)
                    return 0;
                if (RoutesLen.Value == 0)
                    return 0;
                return (OverSpeedLen.Value * 100) / RoutesLen.Value;
            }
        }
        /// <summary>
        /// ItemRaiting never returns null, so the HasValue fallbacks to 0 do not trigger. Example:
        /// sub-ratings 60, 60, 50 and 80 give 30 + 9 + 7.5 + 16 = 62.5. Title level 1 rows get no
        /// rating.
        /// </summary>
        public double? Rating
        {
            get
            {
                if (RowType == ERowType.TitleLevel1)
                    return null;
                var energyRating = (EnergySumRating.HasValue ? EnergySumRating.Value : 0) * Weight_Energy / 100.0;
                var accelRating = (AvgAccelRating.HasValue ? AvgAccelRating.Value : 0) * 15 / 100.0;
                var decelRating = (AvgDecelRating.HasValue ? AvgDecelRating.Value : 0) * 15 / 100.0;
                var speed120Rating = (Speed120Rating.HasValue ? Speed120Rating.Value : 0) * Weight_Speed120 / 100.0;

                return energyRating + accelRating + decelRating + speed120Rating;
            }
        }

        /// <summary>
        /// Lower energy per km scores higher: 6000 gives (12000 − 6000) × 100 / 10000 = 60.
        /// </summary>
        public double? EnergySumRating
        {
            get
            {
                return ItemRaiting(EnergySum1km, Min_Energy1km, Max_Energy1km);
            }
        }

        /// <summary>
        /// An average of 0.12 gives (0.18 − 0.12) × 100 / 0.10 = 60.
        /// </summary>
        public double? AvgAccelRating
        {
            get
            {
                return ItemRaiting(AvgAccel, Min_AvgAccel, Max_AvgAccel);
            }
        }
        /// <summary>
        /// An average of 0.18 gives (0.30 − 0.18) × 100 / 0.24 = 50.
        /// </summary>
        public double? AvgDecelRating
        {
            get
            {
                return ItemRaiting(AvgDecel, Min_AvgDecel, Max_AvgDecel);
            }
        }
        /// <summary>
        /// A value of 12 gives (60 − 12) × 100 / 60 = 80.
        /// </summary>
        public double? Speed120Rating
        {
            get
            {
                return ItemRaiting(Speed120Len100, Min_Speed120Len100, Max_Speed120Len100);
            }
        }

        /// <summary>
        /// Car ids read by RowCars and CarsNames; neither Copy nor AddOneToSum carries them across,
        /// so a copy starts with an empty list.
        /// </summary>
        public List<int> IdMoList = new List<int>();

       
        /// <summary>
        /// Name column by RowType: worker name for worker and department rows, fixed labels for
        /// total and header rows, the local date for day rows, otherwise empty.
        /// </summary>
        public string RowName
        {
            get
            {
                if (RowType == ERowType.RowWorker)
                    return AGS.GetWorkerNameFromCache(EWorkerNameFormat.FirstLast, IdWo);
                else if (RowType == ERowType.Cars)
                    return "";
                else if (RowType == ERowType.RowWorkerTotal)
                    return "Razem";
                else if (RowType == ERowType.RowDepart)
                    return  AGS.GetWorkerNameFromCache(EWorkerNameFormat.FirstLast, IdWo);
                else if (RowType == ERowType.TitleLevel1)
                    return "";
                else if (RowType == ERowType.WoSmry)
                    return "";
                else if (RowType == ERowType.RowHeader2)
                    return "Pracownicy";
                else if (RowType == ERowType.RowWorkerDay)
                    return Day.ToLocalTime().ToString("yyy-MM-dd");
                else
                    return "";
            }
        }
        /// <summary>
        /// Car column: the car count for a worker row, the car list for a day row, a header label,
        /// or empty.
        /// </summary>
        public string RowCars
        {
            get
            {
                if (RowType == ERowType.RowWorker)
                    return IdMoList.Count.ToString();
                else if (RowType == ERowType.Cars)
                    return "";
                else if (RowType == ERowType.TitleLevel3SUM)
                    return "";
                else if (RowType == ERowType.Total)
                    return "";
                else if (RowType == ERowType.TitleLevel1)
                    return "";
                else if (RowType == ERowType.WoSmry)
                    return "";
                else if (RowType == ERowType.RowHeader2)
                    return "Pojazdy";
                else if (RowType == ERowType.RowWorkerDay)
                    return CarsNames;
                else
                    return "";
            }
        }

        /// <summary>
        /// Builds "(count)  name,   name,   " from IdMoList, so two cars named A and B give "(2)
        /// A,   B,   ". A null cache gives an empty string.
        /// </summary>
        public string CarsNames
        {
            get
            {
                string csn = "";
                MeasureObjectsCache moc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Cars, FentaTo.CacheRefreshType.None) as MeasureObjectsCache;

                if (moc == null)
                    return "";

                // An empty cache is requested again without the None refresh argument before any
                // lookup.
                if (moc.Items.Count == 0)
                    moc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Cars) as MeasureObjectsCache;

                MeasureObjectObj mo = null;
                foreach (int idMo in IdMoList)
                {
                    // If GetItem throws IndexOutOfRangeException, the cache is requested again and
                    // the lookup retried once; a second failure propagates.
                    try
                    {
                        mo = moc.GetItem(idMo);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        moc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Cars) as MeasureObjectsCache;
                        mo = moc.GetItem(idMo);
                    }

                    // Names are trimmed and each is followed by a comma and three spaces, so the
                    // result ends with a separator.
                    csn += String.Format("{0},   ", mo.Name.Trim());
                }
                return String.Format("({0})  {1}", IdMoList.Count, csn);
            }
        }

        /// <summary>
        /// Drives RowName, RowCars, Rating and the comparer's placement of the row.
        /// </summary>
        public ERowType RowType = ERowType.TitleLevel2;

        private double? Count100km(int? cnt, double? routeLen, double maxCnt)
        {

            if (!routeLen.HasValue)
                return null;
            if (routeLen.Value == 0)
                return null;
            if (!cnt.HasValue)
                return 0;

            return (cnt.Value * 100) / routeLen.Value;
        }

        /// <summary>
        /// Clamps the value into [minValue, maxValue] and maps it linearly so that minValue scores
        /// 100 and maxValue scores 0. A missing value scores 100. Example: 0.25 with bounds 0.06
        /// and 0.30 gives (0.30 − 0.25) × 100 / 0.24 ≈ 20.8.
        /// </summary>
        private double? ItemRaiting(double? value, double minValue, double maxValue)
        {
            if (!value.HasValue)
                return 100.0;

            double vavail = value.Value;
            if (vavail < minValue)
                vavail = minValue;
            if (vavail > maxValue)
                vavail = maxValue;

            return ((maxValue - vavail) * 100) / (maxValue - minValue);
        }

        /// <summary>
        /// Copies the scalar fields and RowType; the new row gets its own empty IdMoList.
        /// </summary>
        public EcoWoItemRow Copy()
        {
            return new EcoWoItemRow
            {
                IdWo = this.IdWo,
                Day = this.Day,

                MinRating = this.MinRating,

                RoutesLen = this.RoutesLen,
                RoutesTime = this.RoutesTime,
                RoutesCount = this.RoutesCount,

                AvgSpeed = this.AvgSpeed,
                AvgRouteLen = this.AvgRouteLen,
                MaxSpeed = this.MaxSpeed,
                OverSpeedLen = this.OverSpeedLen,
                AccIntensitySum = this.AccIntensitySum,
                AccelSum = this.AccelSum,
                AccelCnt = this.AccelCnt,
                DecelSum = this.DecelSum,
                DecelCnt = this.DecelCnt,

                RowType = this.RowType
            };
        }

        /// <summary>
        /// Adds the totals of it into this row and marks the row as a worker total; IdWo is taken
        /// from it. Called once per row on a fresh instance, it yields the total of those rows.
        /// </summary>
        public void AddOneToSum(EcoWoItemRow it)
        {
            this.IdWo = it.IdWo;
            this.RoutesTime = this.RoutesTime + it.RoutesTime;

            // MinRating is replaced by the added row's value, 0 when that row has none, not
            // compared with the current one.
            double mnRat = it.MinRating.HasValue ? it.MinRating.Value : 0;

            this.MinRating= mnRat;


            double rl = (this.RoutesLen.HasValue ? this.RoutesLen.Value : 0);
            double rl2 = (it.RoutesLen.HasValue ? it.RoutesLen.Value : 0);
            this.RoutesLen = rl + rl2;

            int cn = (this.RoutesCount.HasValue ? this.RoutesCount.Value : 0);
            int cn2 = (it.RoutesCount.HasValue ? it.RoutesCount.Value : 0);
            this.RoutesCount = cn + cn2;

            // Recomputed from the running totals: length 120 and time 7200 give 120 × 3600 / 7200
            // = 60. When time or length is zero the previous value stays.
            if (this.RoutesTime > 0 && this.RoutesLen.HasValue && this.RoutesLen.Value>0)
                this.AvgSpeed = this.RoutesLen.Value * 3600.0 / this.RoutesTime;

            // Example: length 120 over 4 routes gives 30.
            if (this.RoutesLen.HasValue && this.RoutesCount.HasValue && this.RoutesCount.Value>0)
                this.AvgRouteLen = this.RoutesLen.Value / this.RoutesCount.Value;

            // Keeps the larger top speed, counting a missing one as 0.
            double ms1 = (this.MaxSpeed.HasValue ? this.MaxSpeed.Value : 0);
            double ms2 = (it.MaxSpeed.HasValue ? it.MaxSpeed.Value : 0);

            this.MaxSpeed = ms1 > ms2 ? ms1 : ms2;
            double os1 = (this.OverSpeedLen.HasValue ? this.OverSpeedLen.Value : 0);
            double os2 = (it.OverSpeedLen.HasValue ? it.OverSpeedLen.Value : 0);

            this.OverSpeedLen = os1 + os2;

            // After summing, a zero AccIntensitySum still makes EnergySum1km null.
            int ais1 = (this.AccIntensitySum.HasValue ? this.AccIntensitySum.Value : 0);
            int ais2 = (it.AccIntensitySum.HasValue ? it.AccIntensitySum.Value : 0);
            this.AccIntensitySum = ais1 + ais2;

            int as1 = (this.AccelSum.HasValue ? this.AccelSum.Value : 0);
            int as2 = (it.AccelSum.HasValue ? it.AccelSum.Value : 0);
            this.AccelSum = as1 + as2;

            int ac1 = (this.AccelCnt.HasValue ? this.AccelCnt.Value : 0);
            int ac2 = (it.AccelCnt.HasValue ? it.AccelCnt.Value : 0);
            this.AccelCnt = ac1 + ac2;

            int ds1 = (this.DecelSum.HasValue ? this.DecelSum.Value : 0);
            int ds2 = (it.DecelSum.HasValue ? it.DecelSum.Value : 0);
            this.DecelSum = ds1 + ds2;

            int dc1 = (this.DecelCnt.HasValue ? this.DecelCnt.Value : 0);
            int dc2 = (it.DecelCnt.HasValue ? it.DecelCnt.Value : 0);
            this.DecelCnt = dc1 + dc2;

            this.RowType = ERowType.RowWorkerTotal;
        }

        /// <summary>
        /// Orders by the workers' display names from the cache; obj must be an EcoWoItemRow or the
        /// cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            EcoWoItemRow rw2 = (EcoWoItemRow)obj;
            string nm1 = AGS.GetWorkerNameFromCache(EWorkerNameFormat.FirstLast, IdWo);
            string nm2 = AGS.GetWorkerNameFromCache(EWorkerNameFormat.FirstLast, rw2.IdWo);

            return nm1.CompareTo(nm2);
        }
    }
}
