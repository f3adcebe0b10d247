/*
 * Holds one worker's driving statistics for the eco cup ranking and turns them into a 0–100 score.
 * The caller fills in raw values: distance, acceleration energy, distance over 160% speed, and
 * counts of braking, turns and +20 km/h speeding. Counts become per-100-km rates through
 * Count100km. ItemRating maps each metric linearly between its Min/Max constants, where lower is
 * better. Rating is the weighted sum of these sub-ratings, and CompareTo orders rows by descending
 * Rating for EcoCupItemRowList. Worker and car names are looked up in the application caches.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using FentaTo.Log;


namespace Torlafen.UserReports
{

    class EcoCupItemRow: IComparable
    {
        /// <summary>
        /// -1 means no worker. GetWorkerFromCache looks up this id.
        /// </summary>
        private int mIdWorker = -1;
        private string mWorkerName = "";
        private string mWorkerFirstName = "";

        private int mDaysUntilEnd;
        private double? mDistance;

        private int? mRoutesCount;	//Количество маршрутов
        private double? mMaxSpeed;	//Максимальная скорость

        /// <summary>
        /// Дистанция с превышением скорости на 160%
        /// </summary>
        public double? OverSpeed160Distance;

        /// <summary>
        /// Общая сумма затраченной энергии на ускорения
        /// </summary>
        public int? AccIntensitySum;

        /// <summary>
        /// Кол-во резких торможений
        /// </summary>
        public int? BrakingCnt;

        /// <summary>
        /// Кол-во сумашедших разворотов
        /// </summary>
        public int? TurnsCnt;

        /// <summary>
        /// Количество превышений скорости на 20 км/ч
        /// </summary>
        public int? SpeedLimitOver20Cnt;

        private int mRoutesTime;

        /// <summary>
        /// Stays -1 until SetCupPlaces assigns a 1-based place.
        /// </summary>
        private int mPlace = -1;

        private int mChartSmoothDrive;
        private int mChartSpeedBArea;
        private int mChartCrazyTurn;
        private int mChartSpeedOver160;
        private int mChartAgressiveBreaks;

        private int mSmoothDrivePts;
        private int mSpeedBAreaPts;
        private int mCrazyTurnPts;
        private int mSpeedOver160Pts;
        private int mAgressiveBreaksPts;

        private int mSpeedBAreaCnt;
        private int mCrazyTurnCnt;
        private double? mSpeedOver160Dist;
        private int mAgressiveBreaksCnt;

        /// <summary>
        /// Per-100-km rates at or above these values get a sub-rating of 0.
        /// </summary>
        public const double Max_TurnsCnt100km = 10d;
        public const double Max_BreakCnt100km = 5d;
        public const double Max_SpeedOver20Cnt100km = 30d;

        /// <summary>
        /// Energy per km at or below 2000 rates 100, and at or above 12000 rates 0. Distance over
        /// 160% speed per 100 km is rated between 0 and 10.
        /// </summary>
        public const double Min_Energy1km = 2000;
        public const double Max_Energy1km = 12000;
        public const double Min_Speed160Len100 = 0;
        public const double Max_Speed160Len100 = 10;

        /// <summary>
        /// The weights add up to 100 (17+8+25+37+13), so Rating stays within 0–100 while every
        /// sub-rating does.
        /// </summary>
        public const double Weight_Turns = 17;
        public const double Weight_Break = 8;
        public const double Weight_Speed20 = 25;
        public const double Weight_Energy = 37;
        public const double Weight_Speed160 = 13;

        /// <summary>
        /// Car ids whose names CarsNames resolves.
        /// </summary>
        public List<int> CarsList = new List<int>();

        public int IdWorker
        {
            get { return mIdWorker; }
            set { mIdWorker = value; }
        }

        public double? Distance
        {
            get { return mDistance; }
            set { mDistance = value; }
        }

        public int RoutesTime
        {
            get { return mRoutesTime; }
            set { mRoutesTime = value; }
        }

        /// <summary>
        /// Returns null when there is no acceleration energy or it is zero, and 0 when distance is
        /// missing or zero. ItemRating clamps both cases up to the minimum and rates them 100.
        /// Example: 60000 over 10 km gives 6000, rated (12000-6000)*100/10000 = 60.
        /// </summary>
        public double? EnergySum1km
        {
            get
            {
                if (AccIntensitySum == null) return null;
                if (AccIntensitySum == 0) return null;
                if (mDistance == null)
                    return 0;
                if (mDistance == 0)
                    return 0;
                return AccIntensitySum / mDistance;
            }
        }

        /// <summary>
        /// Distance driven over 160% speed per 100 km. Example: 5 of 200 km gives 2.5, rated
        /// (10-2.5)*100/10 = 75. Missing distance yields 0.
        /// </summary>
        public double? Speed160Len100
        {
            get
            {
                if (OverSpeed160Distance == null) return null;
                if (OverSpeed160Distance == 0) return 0;
                if (mDistance == null)
                    return 0;
                if (mDistance == 0)
                    return 0;
                return OverSpeed160Distance * 100 / mDistance;
            }
        }

        /// <summary>
        /// Null when distance is null or zero, which ItemRating turns into a rating of 100.
        /// </summary>
        public double? TurnsCnt100km
        {
            get
            {
                return Count100km(TurnsCnt, mDistance, Max_TurnsCnt100km);
            }
        }

        public double? BrakingCnt100km
        {
            get
            {
                return Count100km(BrakingCnt, mDistance, Max_BreakCnt100km);
            }
        }

        public double? SpeedLimitOver20Cnt100km
        {
            get
            {
                return Count100km(SpeedLimitOver20Cnt, mDistance, Max_SpeedOver20Cnt100km);
            }
        }


        /// <summary>
        /// Each sub-rating is scaled by its weight percent, and a null sub-rating counts as 0.
        /// Example: turns rated 50 and all others rated 100 gives 100 - 8.5 = 91.5.
        /// </summary>
        public double? Rating
        {
            get
            {
                double tRat = TurnsRating != null ? ((Double)TurnsRating) * Weight_Turns / 100 : 0;
                double bRat = BrakingRating != null ? ((Double)BrakingRating) * Weight_Break / 100 : 0;
                double speedRat = SpeedLimitRaiting != null ? ((Double)SpeedLimitRaiting) * Weight_Speed20 / 100 : 0;
                double energyRat = EnergySumRating != null ? ((Double)EnergySumRating) * Weight_Energy / 100 : 0;
                double snRating = Speed160Rating != null ? ((Double)Speed160Rating) * Weight_Speed160 / 100 : 0;
                return tRat + bRat + speedRat + energyRat + snRating;
            }
        }

        public double? EnergySumRating
        {
            get
            {
                return ItemRating(EnergySum1km, Min_Energy1km, Max_Energy1km);
            }
        }

        public double? Speed160Rating
        {
            get
            {
                return ItemRating(Speed160Len100, Min_Speed160Len100, Max_Speed160Len100);
            }
        }

        /// <summary>
        /// Counts are rated against 0 up to their maximum. Example: 4 turns per 100 km gives
        /// (10-4)*100/10 = 60.
        /// </summary>
        public double? TurnsRating
        {
            get
            {
                return ItemRating(TurnsCnt100km, 0, Max_TurnsCnt100km);
            }
        }

        public double? BrakingRating
        {
            get
            {
                return ItemRating(BrakingCnt100km, 0, Max_BreakCnt100km);
            }
        }

        public double? SpeedLimitRaiting
        {
            get
            {
                return ItemRating(SpeedLimitOver20Cnt100km, 0, Max_SpeedOver20Cnt100km);
            }
        }

        /// <summary>
        /// Prefers the stored name. Otherwise it builds "Name LastName" from the workers cache, or
        /// returns "" when no worker is found.
        /// </summary>
        public string WorkerName
        {
            get
            {
                if (string.IsNullOrEmpty(mWorkerName))
                {
                    var worker = GetWorkerFromCache(mIdWorker);
                    return worker == null ? ""
                        : string.Format("{0} {1}", worker.Name.Trim(), worker.LastName);
                }
                return mWorkerName;
            }
        }

        public string WorkerFirstName
        {
            get
            {
                if (string.IsNullOrEmpty(mWorkerFirstName))
                {
                    var worker = GetWorkerFromCache(mIdWorker);
                    return worker == null ? "" : worker.Name.Trim();
                }
                return mWorkerFirstName;
            }
        }

        /// <summary>
        /// Максимальная скорость
        /// </summary>
        public double? MaxSpeed
        {
            get { return mMaxSpeed; }
            set { mMaxSpeed = value; }
        }

        /// <summary>
        /// Количество маршрутов
        /// </summary>
        public int? RoutesCount
        {
            get { return mRoutesCount; }
            set { mRoutesCount = value; }
        }

        public int Place
        {
            get { return mPlace; }
            set { mPlace = value; }
        }

        /// <summary>
        /// Fetches the car cache in table-only mode and refetches with default refresh when it is
        /// empty. If a lookup throws IndexOutOfRangeException, the cache is refetched and that id
        /// is retried once. Every name, the last one included, is followed by ",   ". A null cache
        /// gives "".
        /// </summary>
        public string CarsNames
        {
            get
            {
                string list = "";
                MeasureObjectsCache cache = AGS.CacheMgr
                    .GetCache(DataTypes.CardFiles.MeasureObjects, FentaTo.CacheRefreshType.OnlyTable)
                    as MeasureObjectsCache;
                if (cache == null)
                    return "";
                if (cache.Items.Count == 0)
                    cache = AGS.CacheMgr
                        .GetCache(DataTypes.CardFiles.MeasureObjects)
                        as MeasureObjectsCache;
                MeasureObjectObj obj = null;
                foreach (int id in CarsList)
                {
                    try
                    {
                        obj = cache.GetItem(id);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        cache = AGS.CacheMgr
                            .GetCache(DataTypes.CardFiles.MeasureObjects)
                            as MeasureObjectsCache;
                        obj = cache.GetItem(id);
                    }
                    list += string.Format("{0},   ", obj.Name.Trim());
                }
                return string.Format("{0}", list);
            }
        }

        /// <summary>
        /// Multiplying by -1 reverses the order, so List.Sort puts the highest Rating first.
        /// Passing a non-EcoCupItemRow throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            EcoCupItemRow item = (EcoCupItemRow)obj;
            if (Rating == null)
                return -1;
            if (item.Rating == null)
                return -1;
            return ((double)Rating).CompareTo((double)item.Rating) * -1;
        }

        #region Private Methods
        /// <summary>
        /// Tries the table-only cache first and falls back to a default refresh when it is empty. A
        /// failing lookup is logged and yields null.
        /// </summary>
        private WorkerCacheObj GetWorkerFromCache(int idWorker)
        {
            WorkersCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers,
                    FentaTo.CacheRefreshType.OnlyTable) as WorkersCache;
            if (cache == null)
                return null;
            if (cache.Items.Count == 0)
                cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;
            WorkerCacheObj worker = null;
            try
            {
                worker = cache.GetItem(mIdWorker);
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return null;
            }
            return worker;
        }

        /// <summary>
        /// Example: 3 brakings over 150 km gives 3*100/150 = 2 per 100 km. A null count gives 0,
        /// the best rate.
        /// </summary>
        private double? Count100km(int? cnt, double? routeLen, double maxCnt)
        {
            if (routeLen == null) return null;
            if (routeLen == 0) return null;
            if (cnt == null)
                return 0;
            return (cnt * 100d) / routeLen;
        }

        /// <summary>
        /// Clamps the value into [minValue, maxValue] and maps minValue to 100 and maxValue to 0
        /// linearly. A null value rates 100.
        /// </summary>
        private double? ItemRating(double? value, double minValue, double maxValue)
        {
            if (value == null)
                return 100;
            double tmp = (Double)value;
            if (tmp < minValue) tmp = minValue;
            if (tmp > maxValue) tmp = maxValue;
            return (((maxValue - tmp) * 100) / (maxValue - minValue));
        }
        #endregion

    }
}
