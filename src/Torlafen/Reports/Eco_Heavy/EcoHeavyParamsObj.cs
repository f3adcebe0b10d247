using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports.Eco_Heavy
{
    /// <summary>
    /// Parameters of the heavy vehicles eco-driving report (Eco_Heavy): the period, a report for
    /// vehicles (ObjectIds, filtered by the vehicle tags of the base class) or for workers
    /// (WorkerIds, filtered by the job-title tags of WorkersTreeParamsObj), and the shortest route
    /// counted, in km.
    /// </summary>
    public class EcoHeavyParamsObj : TTParamsObj, IReportParameters
    {
        public EcoHeavyParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            ReportForObjects = true;
            ObjectIds = new List<int>();
            WorkerIds = new List<int>();
            WorkersTreeParamsObj = new WorkersTreeParamsObj();
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public bool ReportForObjects { get; set; }
        public List<int> ObjectIds { get; set; }
        public List<int> WorkerIds { get; set; }
        public int MinimumRouteLength { get; set; }
        /// <summary>Union (true) or intersection of the vehicle tags.</summary>
        public bool Sum { get; set; }
        public WorkersTreeParamsObj WorkersTreeParamsObj { get; set; }

        /// <summary>The chosen workers left by the job-title filter.</summary>
        public List<int> GetWorkerIdsFilteredByTags()
        {
            return WorkersTreeParamsObj.GetLstWOsFromAppointments(WorkerIds, AGS.IntListToStr(WorkerIds));
        }

        public string Serialize()
        {
            XMLDocSupport support = new XMLDocSupport("Params");
            support.PutValue("/DateStart", DateStart);
            support.PutValue("/DateStop", DateStop);
            support.PutValue("/ReportForObjects", ReportForObjects);
            support.PutValue("/MOIDs", AGS.IntListToStr(ObjectIds));
            support.PutValue("/WOIDs", AGS.IntListToStr(WorkerIds));
            support.PutValue("/MinimumRouteLength", MinimumRouteLength);
            SerializeTTParamsObj(support);
            return support.DocumentRootXML;
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport support = new XMLDocSupport("Params");
            support.LoadXML(xml);
            DateStart = support.GetDateTime("/DateStart");
            DateStop = support.GetDateTime("/DateStop");
            ReportForObjects = support.GetBool("/ReportForObjects");
            ObjectIds = support.GetString("/MOIDs").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            WorkerIds = support.GetString("/WOIDs").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            MinimumRouteLength = support.GetInt("/MinimumRouteLength");
            DeserializeTTParamsObj(support);
        }
    }
}
