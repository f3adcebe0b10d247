/*
 * Carries the report's date range, vehicles, organisation units and summing flag, and turns them
 * to and from an XML document rooted at Params. Serialize and Deserialize use the same element
 * paths, and each also passes the document to the inherited TTParamsObj routine. Vehicle ids
 * travel as one comma-separated string parsed back into a list, and organisation units the same
 * way into an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Parameters of the SYLETEC_R1 report: one day, the checked vehicles and organisation units,
    /// and whether the result is summed.
    /// </summary>
    public class SyletecR1ParamsObj : TTParamsObj, IReportParameters
    {
        public SyletecR1ParamsObj()
        {
            // Both dates default to the current moment, so an untouched object covers a single
            // day.
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            VehicleIds = Enumerable.Empty<int>();
            OrgUnits = new int[0];
        }

        /// <summary>
        /// The copy takes the same VehicleIds sequence and OrgUnits array references, so changing
        /// an element of the array shows in both objects.
        /// </summary>
        public SyletecR1ParamsObj(SyletecR1ParamsObj obj)
            : base(obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            RapName = obj.RapName;
            VehicleIds = obj.VehicleIds;
            OrgUnits = obj.OrgUnits;
            Sum = obj.Sum;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public string RapName { get; set; }
        public IEnumerable<int> VehicleIds { get; set; }
        public int[] OrgUnits { get; set; }
        public bool Sum { get; set; }

        public string GetVehiclesIDCommaString()
        {
            // A null vehicle list yields an empty string rather than an exception.
            return VehicleIds != null ? AGS.IntListToStr(VehicleIds.ToList()) : string.Empty;
        }

        public string GetVehiclesIDCommaStringFilteredByTags()
        {
            return AGS.IntListToStr(GetLstMOsFromCarTags(VehicleIds.ToList(), GetVehiclesIDCommaString()));
        }

        public string Serialize()
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.InitDocument();
            doc.PutValuePL("/DateStart", DateStart);
            doc.PutValuePL("/DateStop", DateStop);
            doc.PutValue("/MOIDs", GetVehiclesIDCommaString());
            // A null OrgUnits is written as an empty list.
            doc.PutValue("/OrgUnits", AGS.IntListToStr((OrgUnits ?? new int[0]).ToList()));
            doc.PutValue("/Sum", Sum);
            SerializeTTParamsObj(doc);
            return doc.DocumentRootXML;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.LoadXML(xml);
            DateStart = doc.GetDateTime("/DateStart");
            DateStop = doc.GetDateTime("/DateStop");
            // After loading, VehicleIds is always a List built from the stored string.
            VehicleIds = AGS.ParseIntegerCommaString(doc.GetString("/MOIDs")).ToList();
            OrgUnits = AGS.ParseIntegerCommaString(doc.GetString("/OrgUnits")).ToArray();
            Sum = doc.GetBool("/Sum");
            DeserializeTTParamsObj(doc);
        }

        public ReportMainParameter GetMainParameter()
        {
            // The vehicles become the report's main parameter as a Car-type list, built afresh by
            // ToList on every call.
            return new ReportMainParameter() { Type = ERepMainParamType.Car, ParamsList = VehicleIds.ToList() };
        }
    }
}
