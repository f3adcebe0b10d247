/*
 * Fills the COST_ALL parameters object from the shared vehicle panel, copying only the period and
 * the checked vehicle IDs. Every choice is accepted.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Side panel of COST_ALL: the period and the checked vehicles.
    /// </summary>
    public class CostAllParams : VehiclesParams<CostAllParamsObj>
    {
        public CostAllParams() : base("COST_ALL")
        {
        }

        protected override List<int> GetMOList(CostAllParamsObj p)
        {
            return p.MOList;
        }

        protected override bool SetChoices(CostAllParamsObj p, DateTime start, DateTime stop, List<int> moList)
        {
            p.DateStart = start;
            p.DateStop = stop;
            p.MOList = moList;
            return true;
        }
    }
}
