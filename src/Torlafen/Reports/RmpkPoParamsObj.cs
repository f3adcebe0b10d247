using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports
{
    /// <summary>
    /// Parameters of the road cards by cost centre report (RMPK_PO): the period, the vehicles, the
    /// vehicle types of the base class's TagsList (used when AllCars is off) and whether times are
    /// shown with days.
    /// </summary>
    public class RmpkPoParamsObj : TTParamsObj, IReportParameters
    {
        public RmpkPoParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            MOList = new List<int>();
        }

        /// <summary>Copy constructor; obj must not be null. The vehicle list is copied.</summary>
        public RmpkPoParamsObj(RmpkPoParamsObj obj)
            : base(obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            MOList = new List<int>(obj.MOList);
            WithDays = obj.WithDays;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public List<int> MOList { get; set; }
        /// <summary>Times shown as days:hours:minutes instead of hours:minutes.</summary>
        public bool WithDays { get; set; }

        public string Serialize()
        {
            XMLDocSupport support = new XMLDocSupport("Params");
            support.PutValue("/DateStart", DateStart);
            support.PutValue("/DateStop", DateStop);
            support.PutValue("/MOIDs", AGS.IntListToStr(MOList));
            support.PutValue("/WithDays", WithDays);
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
            MOList = new List<int>();
            foreach (string id in support.GetString("/MOIDs").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                MOList.Add(int.Parse(id));
            WithDays = support.GetBool("/WithDays");
            DeserializeTTParamsObj(support);
        }
    }
}
