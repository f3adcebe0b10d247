/*
 * Plain value holder for the RSLOT_N settings. It is copied field by field, written to and read
 * from an XML document rooted at Params, and GetMainParameter exposes the chosen trailer.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Parameters of the RSLOT_N report (trips with a trailer): the trailer, the period and the
    /// shortest trip shown (km, kept in /Reports/RSLOT_PO/RouteLen).
    /// </summary>
    public class RslotNParamsObj : IReportParameters
    {
        public RslotNParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            // -1 marks that no trailer is chosen yet; Len starts at 0.
            TrailerID = -1;
            TrailerName = "";
        }

        /// <summary>
        /// obj must not be null; all five values are copied.
        /// </summary>
        public RslotNParamsObj(RslotNParamsObj obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            TrailerID = obj.TrailerID;
            TrailerName = obj.TrailerName;
            Len = obj.Len;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public int TrailerID { get; set; }
        public string TrailerName { get; set; }
        public double Len { get; set; }

        public string Serialize()
        {
            // Serialize and Deserialize use the same element paths, so a rename in one must be
            // made in the other.
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.InitDocument();
            doc.PutValuePL("/DateStart", DateStart);
            doc.PutValuePL("/DateStop", DateStop);
            doc.PutValue("/TrailerID", TrailerID);
            doc.PutValue("/TrailerName", TrailerName);
            doc.PutValue("/Len", Len);
            return doc.DocumentRootXML;
        }

        /// <summary>
        /// All five values are overwritten, so nothing from before the load survives.
        /// </summary>
        public void Deserialize(string xml)
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.LoadXML(xml);
            DateStart = doc.GetDateTime("/DateStart");
            DateStop = doc.GetDateTime("/DateStop");
            TrailerID = doc.GetInt("/TrailerID");
            TrailerName = doc.GetString("/TrailerName");
            Len = doc.GetDouble("/Len");
        }

        public ReportMainParameter GetMainParameter()
        {
            // The trailer number is reported under the Car type as a one-element list.
            return new ReportMainParameter() { Type = ERepMainParamType.Car, ParamsList = new List<int>() { TrailerID } };
        }
    }
}
