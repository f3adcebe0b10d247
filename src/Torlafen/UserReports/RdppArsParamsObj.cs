/*
 * Holds the period, vehicle id and name, owner and RapName that select the data for the RDPP_ARS
 * report. An instance either starts from defaults or copies every property from another instance.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameters of the RDPP_ARS report: one vehicle of an organisation unit and a period.
    /// </summary>
    public class RdppArsParamsObj : IReportParameters
    {
        public RdppArsParamsObj()
        {
            // DateTime.Now has Kind Local, so the ToLocalTime calls in RdppArsTable.SetContent
            // leave these defaults unchanged, while UTC dates set later are converted.
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            VehicleName = "";
            MOID = -1;
        }

        /// <summary>
        /// Copies all six properties; a null obj throws NullReferenceException on the first read.
        /// </summary>
        public RdppArsParamsObj(RdppArsParamsObj obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            RapName = obj.RapName;
            VehicleName = obj.VehicleName;
            MOID = obj.MOID;
            IdOwner = obj.IdOwner;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public string RapName { get; set; }
        public int MOID { get; set; }
        public string VehicleName { get; set; }
        public int IdOwner { get; set; }

        public string Serialize() { return ""; }
        public ReportMainParameter GetMainParameter() { return null; }
        public void Deserialize(string xml) { }
    }
}
