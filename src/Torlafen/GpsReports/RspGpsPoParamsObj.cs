/*
 * Holds the vehicle id, its display name and the report period, and round-trips them through an
 * XML document under a Params root. The report's main parameter is the single vehicle.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Parameters of the RSPGPS_PO report (GPS fixes of one vehicle): the vehicle and the period,
    /// saved like the other one-vehicle reports (RslpoPoParamsObj).
    /// </summary>
    public class RspGpsPoParamsObj : IReportParameters
    {
        public RspGpsPoParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            // -1 marks no vehicle; the parameter panel refuses to build with any id below 0.
            MOID = -1;
            VehicleName = "";
        }

        public RspGpsPoParamsObj(RspGpsPoParamsObj obj)
        {
            // Copies every field; a null source throws.
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            MOID = obj.MOID;
            VehicleName = obj.VehicleName;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public int MOID { get; set; }
        public string VehicleName { get; set; }

        public string Serialize()
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.InitDocument();
            doc.PutValuePL("/DateStart", DateStart);
            doc.PutValuePL("/DateStop", DateStop);
            doc.PutValue("/MOID", MOID);
            doc.PutValue("/VehicleName", VehicleName);
            // Deserialize reads the same paths back, so the two methods must change together when
            // a field is added.
            return doc.DocumentRootXML;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.LoadXML(xml);
            DateStart = doc.GetDateTime("/DateStart");
            DateStop = doc.GetDateTime("/DateStop");
            MOID = doc.GetInt("/MOID");
            VehicleName = doc.GetString("/VehicleName");
        }

        public ReportMainParameter GetMainParameter()
        {
            // The list always has exactly one element, which is -1 when no vehicle was chosen.
            return new ReportMainParameter() { Type = ERepMainParamType.Car, ParamsList = new List<int>() { MOID } };
        }
    }
}
