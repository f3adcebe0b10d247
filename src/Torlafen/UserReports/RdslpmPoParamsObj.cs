using System;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameters of the RDSLPM_PO report (040 registers the form, 8006) that the status table
    /// opens for the selected vehicle: one vehicle and a period. Written beside its only caller,
    /// StatusParametersHelper; the report's own form is not in the source.
    /// </summary>
    public class RdslpmPoParamsObj : IReportParameters
    {
        public RdslpmPoParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            VehicleName = "";
            MOID = -1;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public int MOID { get; set; }
        public string VehicleName { get; set; }

        public string Serialize() { return ""; }
        public ReportMainParameter GetMainParameter() { return null; }
        public void Deserialize(string xml) { }
    }
}
