/*
 * Holds a car's cost items, totals their known costs and gives each item's share of that total in
 * tenths of a percent.
 */
using System.Collections.Generic;

namespace Torlafen.Analisys
{
    public class CarCostItemList : List<CostItem>
    {
        private double mSumCost;

        public double SumCost { get => mSumCost; }

        public void CalcSum()
        {
            mSumCost = 0.0;
            foreach (var item in this)
            {
                if (item.Cost != null)
                    mSumCost += item.Cost.Value;
            }
        }

        /// <summary>
        /// Call CalcSum first, or the share is 0; result is truncated, e.g. cost 25 of sum 200
        /// gives 125.
        /// </summary>
        public int ItemPercent(CostItem item)
        {
            double val = 0;
            if ((item.Cost != null) && (mSumCost > 0))
                val = item.Cost.Value / mSumCost * 1000;
            return (int)val;
        }
    }
}
