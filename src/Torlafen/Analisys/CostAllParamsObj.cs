using System;
using System.Collections.Generic;
using Torlafen.Kernel;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Parameters of the COST_ALL report: a period and the vehicles whose costs are summed.
    /// </summary>
    public class CostAllParamsObj : IReportParameters
    {
        public CostAllParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            MOList = new List<int>();
        }

        /// <summary>
        /// Copies the vehicle list, so later changes in the panel leave the copy untouched.
        /// </summary>
        public CostAllParamsObj(CostAllParamsObj obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            RapName = obj.RapName;
            MOList = obj.MOList != null ? new List<int>(obj.MOList) : new List<int>();
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public string RapName { get; set; }
        public List<int> MOList { get; set; }

        public string Serialize()
        {
            return "";
        }

        public void Deserialize(string xml)
        {
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }
    }
}
