/*
 * Holds per-object fuel records (tank total, distance, cost, work time) and derives rates from
 * them. The list sums these totals across all its records. Each record computes its own
 * per-100-km, per-hour and per-unit-of-fuel rates. Every ratio returns 0 when its divisor is zero.
 * Per-hour rates multiply by 3600, so a WorkTime in seconds yields an hourly rate.
 */
using System.Collections.Generic;

public class FuelCostDataList: List<FuelCostData>
{
   public FuelCostDataList()
   {
   }

   public double SumTank()
   {
      double sum = 0;
      foreach ( FuelCostData data in this )
         sum += data.SumTank;
      return sum;
   }

   public double SumDistance()
   {
      double sum = 0;
      foreach ( FuelCostData data in this )
         sum += data.Distance;
      return sum;
   }

   /// <summary>
   /// Consumption per 100 km is computed from the summed totals, not as an average of per-record
   /// rates: a tank total of 30 over a distance of 400 gives 30 * 100 / 400 = 7.5.
   /// </summary>
   public double AvUsage100km()
   {
      double usage = 0;
      double distance = SumDistance();
      if ( distance != 0 )
         usage = SumTank() * 100 / distance;
      return usage;
   }

   public double SumCost()
   {
      double sum = 0;
      foreach ( FuelCostData data in this )
         sum += data.Cost;
      return sum;
   }

   public double Cost1km()
   {
      double distance = SumDistance();
      if ( distance == 0 )
         return distance;
      return SumCost() / distance;
   }

   public double Av1LCost()
   {
      double tank = SumTank();
      if ( tank == 0 )
         return tank;
      return SumCost() / tank;
   }

   public int SumWorkTime()
   {
      int sum = 0;
      foreach ( FuelCostData data in this )
         sum += data.WorkTime;
      return sum;
   }

   /// <summary>
   /// Divides total fuel by total work time and scales to an hour: 10 over 7200 gives 10 / 7200 *
   /// 3600 = 5.
   /// </summary>
   public double AvUsage1H()
   {
      double usage = 0;
      double time = SumWorkTime();
      if ( time != 0 )
         usage = SumTank() / time * 3600;
      return usage;
   }

   public double Cost1H()
   {
      double time = SumWorkTime();
      if ( time == 0 )
         return time;
      return SumCost() / time * 3600;
   }
}

public class FuelCostData
{
   public FuelCostData()
   {
   }

   public int IdMO;
   public double SumTank;
   public double Distance;
   public double Cost;
   public int WorkTime;
   public string MoName;

   public double AvsUsage100km
   {
      get
      {
         if ( Distance == 0 )
            return 0;
         return SumTank / Distance * 100;
      }
   }

   public double AvgUsageH
   {
      get
      {
         if ( WorkTime == 0 )
            return 0;
         return SumTank / WorkTime * 60 * 60;
      }
   }

   public double Cost1km
   {
      get
      {
         if ( Distance == 0 )
            return 0;
         return Cost / Distance;
      }
   }

   public double Cost1H
   {
      get
      {
         if ( WorkTime == 0 )
            return 0;
         return Cost / WorkTime * 60 * 60;
      }
   }

   public double FuelCost
   {
      get
      {
         if ( SumTank == 0 )
            return 0;
         return Cost / SumTank;
      }
   }

   /// <summary>
   /// Returns this record's share of sum in parts per thousand, truncated toward zero: a Cost of 25
   /// with a sum of 200 gives 25 / 200 * 1000 = 125.
   /// </summary>
   public int CostPercent( double sum )
   {
      if ( sum == 0 )
         return 0;
      return (int)( Cost / sum * 1000 );
   }
}
