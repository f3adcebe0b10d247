/*
 * Holds the parameters of one RSDP_PO run and writes them to or reads them from a "Params" XML
 * document, field by field at matching paths. It has no TTParamsObj base, so there are no shared
 * fields to serialize. GetMainParameter passes the single vehicle id as the car parameter.
 */
using System;
using System.Collections.Generic;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Parameters of the RSDP_PO report: one vehicle, a period and the event aggregate whose
    /// stops are listed.
    /// </summary>
    public class RsdpPoParamsObj : IReportParameters
    {
        public RsdpPoParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            VehicleName = "";
            // An id of -1 marks that no vehicle is chosen; the names start empty rather than null.
            MOID = -1;
            AggregName = "";
        }

        /// <summary>
        /// Every field is a value or a string, so the copy shares nothing that can be changed.
        /// </summary>
        public RsdpPoParamsObj(RsdpPoParamsObj obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            RapName = obj.RapName;
            VehicleName = obj.VehicleName;
            MOID = obj.MOID;
            Aggreg = obj.Aggreg;
            AggregName = obj.AggregName;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public string RapName { get; set; }
        public int MOID { get; set; }
        public string VehicleName { get; set; }
        public int Aggreg { get; set; }
        public string AggregName { get; set; }

        public string Serialize()
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.InitDocument();
            doc.PutValuePL("/DateStart", DateStart);
            doc.PutValuePL("/DateStop", DateStop);
            // Both the ids and their display names are stored, so Deserialize restores the names
            // exactly as saved.
            doc.PutValue("/MOID", MOID);
            doc.PutValue("/VehicleName", VehicleName);
            doc.PutValue("/Aggreg", Aggreg);
            doc.PutValue("/AggregName", AggregName);
            return doc.DocumentRootXML;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.LoadXML(xml);
            DateStart = doc.GetDateTime("/DateStart");
            DateStop = doc.GetDateTime("/DateStop");
            // GetInt and GetString read the same paths that Serialize wrote; renaming a path on
            // only one side breaks saved parameters.
            MOID = doc.GetInt("/MOID");
            VehicleName = doc.GetString("/VehicleName");
            Aggreg = doc.GetInt("/Aggreg");
            AggregName = doc.GetString("/AggregName");
        }

        public ReportMainParameter GetMainParameter()
        {
            // The id is sent even while it is still -1, so a caller gets the list [-1] when no
            // vehicle was chosen.
            return new ReportMainParameter() { Type = ERepMainParamType.Car, ParamsList = new List<int>() { MOID } };
        }
    }
}
