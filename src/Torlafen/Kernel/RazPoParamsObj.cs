/*
 * Holds one RAZ_PO run's parameters and converts them to and from a "Params" XML document.
 * Vehicles are stored as a comma string and alarm types only as their ids. On reading, the ids are
 * turned back into AlarmTypeObj objects by RasPoParamsObj.CreateAlarmsList. The vehicle list can
 * be narrowed through the tag filter from TTParamsObj. GetMainParameter still passes the full list
 * to the report framework.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Parameters of the RAZ_PO report (alarms counted per vehicle): a period, the vehicles (narrowed
    /// by the vehicle tags of TTParamsObj) and the alarm types counted; no alarm type counts all.
    /// </summary>
    public class RazPoParamsObj : TTParamsObj, IReportParameters
    {
        public RazPoParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            // VehicleIds starts as an empty list, while Alarms stays null, which counts as no
            // alarm type selected.
            VehicleIds = new List<int>();
        }

        public RazPoParamsObj(RazPoParamsObj obj)
            : base(obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            RapName = obj.RapName;
            // The copy gets new lists. The alarm list still holds the same AlarmTypeObj instances,
            // and a null alarm list stays null.
            VehicleIds = new List<int>(obj.VehicleIds);
            Alarms = obj.Alarms == null ? null : new List<AlarmTypeObj>(obj.Alarms);
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public string RapName { get; set; }
        public List<int> VehicleIds { get; set; }
        public List<AlarmTypeObj> Alarms { get; set; }

        public string GetVehiclesIDCommaString()
        {
            return AGS.IntListToStr(VehicleIds);
        }

        public string GetVehiclesIDCommaStringFilteredByTags()
        {
            // The tag filter receives the ids both as a list and as a comma string, and its result
            // is turned back into a comma string.
            return AGS.IntListToStr(GetLstMOsFromCarTags(VehicleIds, GetVehiclesIDCommaString()));
        }

        public string Serialize()
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.InitDocument();
            doc.PutValuePL("/DateStart", DateStart);
            doc.PutValuePL("/DateStop", DateStop);
            doc.PutValue("/MOIDs", GetVehiclesIDCommaString());
            // Only the alarm types' ids are stored; Deserialize takes the objects from the cache.
            XmlNode nAlarms = doc.CreateNode("/SelectedAlarms");
            // A null Alarms list gives an empty SelectedAlarms node, which reads back as no alarm
            // types.
            foreach (AlarmTypeObj item in Alarms ?? new List<AlarmTypeObj>())
                doc.CreateNode(nAlarms, XmlNodeType.Element, "AlarmId", item.Index.ToString());
            SerializeTTParamsObj(doc);
            return doc.DocumentRootXML;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.LoadXML(xml);
            DateStart = doc.GetDateTime("/DateStart");
            DateStop = doc.GetDateTime("/DateStop");
            VehicleIds = AGS.ParseIntegerCommaString(doc.GetString("/MOIDs")).ToList();
            // Ids for which ConvertToMyInt returns no value are dropped before the objects are
            // built. For example, the texts "12" and "x" become the single id 12 when "x" gives no
            // value.
            Alarms = RasPoParamsObj.CreateAlarmsList(doc.SelectNodes("/SelectedAlarms/AlarmId").Cast<XmlNode>()
                .Select(n => ConvertToMyInt(n.InnerText)).Where(id => id.HasValue).Select(id => id.Value).ToList());
            // The base fields share this document, just as SerializeTTParamsObj wrote them.
            DeserializeTTParamsObj(doc);
        }

        public ReportMainParameter GetMainParameter()
        {
            // ToList gives the framework its own copy of the ids, without the tag filtering.
            return new ReportMainParameter() { Type = ERepMainParamType.Car, ParamsList = VehicleIds.ToList() };
        }
    }
}
