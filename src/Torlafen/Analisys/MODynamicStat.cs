/*
 * Per-object driving statistics: counters, times and maxima, plus five histograms of four ranges
 * each for speed, limits, engine, acceleration and braking. Each Add method increments the first
 * range of its histogram whose Minimum is at most the value and whose Maximum is above it. A value
 * outside every range, or NaN, is not counted. GetDriverType turns the histograms, the three
 * excess times and the fuel figures into a point score and maps it onto a DriverType band.
 * LegalDrive gives the share of route time not spent in SpeedLimitTime.
 */
using System.Collections.Generic;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Class for handling summary Dynamics results for one SaMO (according to MO&#39;s measured parameters).
    /// It keeps number of rode Routes, Maximum values for speed (limits), engine and accelleration. Also
    /// SaGMOs values for distribution ranges.
    /// </summary>
    class MODynamicStat
    {
        public int IdMO;
        public int RouteStatCnt;
        public int? MaxSpeed;
        public int? MaxEngSpeed;
        /// <summary>
        /// Of the count, time and maximum triples, only the Time members are read in this class, by
        /// GetDriverType and LegalDrive.
        /// </summary>
        public int OverSpeedCnt;
        public int OverSpeedTime;
        public float OverSpeedMax;
        public int SpeedLimitCnt;
        public int SpeedLimitTime;
        public float SpeedLimitMax;
        public int OverEngineCnt;
        public int OverEngineTime;
        public float OverEngineMax;
        public float AccMax;
        /// <summary>
        /// Range order matters, because GetDriverType weights range i by i + 1.
        /// </summary>
        public List<DynamicStatRange> SpeedSumm = new List<DynamicStatRange>();
        public List<DynamicStatRange> LimitsSumm = new List<DynamicStatRange>();
        public List<DynamicStatRange> EngineSumm = new List<DynamicStatRange>();
        public List<DynamicStatRange> AccSumm = new List<DynamicStatRange>();
        public List<DynamicStatRange> BreakSumm = new List<DynamicStatRange>();
        public float BreakMax;

        public MODynamicStat()
        {
            SpeedSumm.Add(new DynamicStatRange(0, 20));
            SpeedSumm.Add(new DynamicStatRange(20, 40));
            SpeedSumm.Add(new DynamicStatRange(40, 60));
            SpeedSumm.Add(new DynamicStatRange(60, float.MaxValue));

            // Limits start at 10, so values below 10 are not counted; speed and engine start at 0,
            // and acceleration starts at 2.
            LimitsSumm.Add(new DynamicStatRange(10, 20));
            LimitsSumm.Add(new DynamicStatRange(20, 40));
            LimitsSumm.Add(new DynamicStatRange(40, 80));
            LimitsSumm.Add(new DynamicStatRange(80, float.MaxValue));

            EngineSumm.Add(new DynamicStatRange(0, 300));
            EngineSumm.Add(new DynamicStatRange(300, 800));
            EngineSumm.Add(new DynamicStatRange(800, 1500));
            EngineSumm.Add(new DynamicStatRange(1500, float.MaxValue));

            AccSumm.Add(new DynamicStatRange(2, 3));
            AccSumm.Add(new DynamicStatRange(3, 5));
            AccSumm.Add(new DynamicStatRange(5, 8));
            AccSumm.Add(new DynamicStatRange(8, float.MaxValue));

            // Braking ranges run from weak to strong: -2.5 falls in the first range and -9 in the
            // last. Values of -2 or -1 fall in none, because Maximum is exclusive.
            BreakSumm.Add(new DynamicStatRange(-3, -2));
            BreakSumm.Add(new DynamicStatRange(-5, -3));
            BreakSumm.Add(new DynamicStatRange(-8, -5));
            BreakSumm.Add(new DynamicStatRange(float.MinValue, -8));

        }

        public void AddSpeedSumm(float val)
        {
            // The upper bound is exclusive, so a value of 20 goes to the 20 to 40 range, not the 0
            // to 20 range.
            foreach (var sp in SpeedSumm)
            {
                if (sp.Minimum <= val && val < sp.Maximum)
                {
                    sp.Count++;
                    return;
                }
            }
        }

        public void AddLimitsSumm(float val)
        {
            foreach (var sp in LimitsSumm)
            {
                if (sp.Minimum <= val && val < sp.Maximum)
                {
                    sp.Count++;
                    return;
                }
            }
        }

        public void AddEngineSumm(float val)
        {
            foreach (var sp in EngineSumm)
            {
                if (sp.Minimum <= val && val < sp.Maximum)
                {
                    sp.Count++;
                    return;
                }
            }
        }

        public void AddAccSumm(float val)
        {
            foreach (var sp in AccSumm)
            {
                if (sp.Minimum <= val && val < sp.Maximum)
                {
                    sp.Count++;
                    return;
                }
            }
        }

        public void AddBreakSumm(float val)
        {
            foreach (var sp in BreakSumm)
            {
                if (sp.Minimum <= val && val < sp.Maximum)
                {
                    sp.Count++;
                    return;
                }
            }
        }

        public DriverType GetDriverType(int routeCnt, int routTime, float fuelLimit, float fuelUsage)
        {
            float driverPoints = 0;
            // With no routes the score stays 0, which maps to DriverType.Sunday.
            if (routeCnt == 0)
            {
                return GetDriverType(driverPoints);
            }

            // Each excess time divided by the route time scales its own histogram; acceleration
            // and braking are added without such a factor.
            float keyOSTime = (float)OverSpeedTime / routTime;
            float keySLTime = (float)SpeedLimitTime / routTime;
            float keyOETime = (float)OverEngineTime / routTime;
            for (int i = 0; i < SpeedSumm.Count; i++)
            {
                // Adds the percentage of routes in range i, times the weight i + 1, times the time
                // ratio. Example: 10 routes with 5 in the 40 to 60 range (weight 3), and
                // OverSpeedTime 60 against routTime 600 (ratio 0.1). This adds 50 x 3 x 0.1 = 15
                // points.
                float r = (float)SpeedSumm[i].Count / routeCnt * 100;
                driverPoints += r * (i + 1) * keyOSTime;
            }

            for (int i = 0; i < LimitsSumm.Count; i++)
            {
                float r = (float)LimitsSumm[i].Count / routeCnt * 100;
                driverPoints += r * (i + 1) * keySLTime;
            }

            for (int i = 0; i < EngineSumm.Count; i++)
            {
                float r = (float)EngineSumm[i].Count / routeCnt * 100;
                driverPoints += r * (i + 1) * keyOETime;
            }

            for (int i = 0; i < AccSumm.Count; i++)
            {
                float r = (float)AccSumm[i].Count / routeCnt * 100;
                driverPoints += r * (i + 1);
            }

            for (int i = 0; i < BreakSumm.Count; i++)
            {
                float r = (float)BreakSumm[i].Count / routeCnt * 100;
                driverPoints += r * (i + 1);
            }

            // Fuel adds the percentage over the limit, or subtracts when usage is under it. A
            // limit of 10 and usage of 12 add 20, so the 15 above becomes 35, which maps to
            // Dynamic.
            if (fuelLimit != 0 && fuelUsage > 0)
            {
                driverPoints += ((fuelUsage - fuelLimit) / fuelLimit * 100);
            }
            return GetDriverType(driverPoints);
        }
        public double? LegalDrive(int routeTime)
        {
            // Null when there is no route time. Otherwise the result is 1 minus the SpeedLimitTime
            // share: 120 of 600 gives 0.8. It is 0 when SpeedLimitTime reaches or exceeds the
            // route time.
            double? ret = null;
            if (routeTime > 0)
            {
                if (SpeedLimitTime < routeTime)
                {
                    ret = 1-(double)SpeedLimitTime / routeTime;
                }
                else
                {
                    ret = 0;
                }
            }
            return ret;
        }

        /// <summary>
        /// Bands are checked in ascending order with exclusive upper bounds: below 10 Sunday, below
        /// 30 Normal, below 60 Dynamic, below 90 HeavyFoot, below 130 Racer, anything else Pirate.
        /// Negative scores give Sunday, and NaN gives Pirate.
        /// </summary>
        private DriverType GetDriverType(float driverPoints)
        {
            if (driverPoints < 10)
            {
                return DriverType.Sunday;
            }
            if (driverPoints < 30)
            {
                return DriverType.Normal;
            }
            if (driverPoints < 60)
            {
                return DriverType.Dynamic;
            }
            if (driverPoints < 90)
            {
                return DriverType.HeavyFoot;
            }
            if (driverPoints < 130)
            {
                return DriverType.Racer;
            }
            return DriverType.Pirate;
        }
    }
}
