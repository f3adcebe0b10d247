using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports
{
    /// <summary>
    /// Parameters of the vehicles' work time by shifts report (RZTZ_PO): date range, the shift (0:
    /// every shift) and the vehicles (filtered by the tags of the base class). Serialized for the
    /// reports generated and mailed on a schedule.
    /// </summary>
    public class RztzPoParamsObj : TTParamsObj, IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;

        public RztzPoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            VehicleIds = new List<int>();
            SelParams = "";
        }

        /// <summary>
        /// Copy constructor; obj must not be null. The vehicle list is copied.
        /// </summary>
        public RztzPoParamsObj(RztzPoParamsObj obj)
            : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            VehicleIds = new List<int>(obj.VehicleIds);
            ShiftNr = obj.ShiftNr;
            SelParams = obj.SelParams;
        }

        public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }
        public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }
        public List<int> VehicleIds { get; set; }
        public int ShiftNr { get; set; }
        /// <summary>Description of the chosen objects for the report header.</summary>
        public string SelParams { get; set; }

        /// <summary>The chosen vehicles left by the tag filter.</summary>
        public IEnumerable<int> GetVehiclesIdsFilteredByTags()
        {
            return GetLstMOsFromCarTags(VehicleIds, AGS.IntListToStr(VehicleIds));
        }

        public string Serialize()
        {
            XMLDocSupport XDS = new XMLDocSupport("Params");
            XDS.InitDocument();
            XDS.PutValuePL("/DateStart", mDateStart);
            XDS.PutValuePL("/DateStop", mDateStop);
            XDS.PutValue("/MOIDs", AGS.IntListToStr(VehicleIds));
            XDS.PutValue("/ShiftNr", ShiftNr);
            XDS.PutValue("/SelParams", SelParams);
            SerializeTTParamsObj(XDS);
            return XDS.DocumentRootXML;
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport XDS = new XMLDocSupport("Params");
            XDS.LoadXML(xml);
            mDateStart = XDS.GetDateTime("/DateStart");
            mDateStop = XDS.GetDateTime("/DateStop");
            VehicleIds = XDS.GetString("/MOIDs").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(int.Parse).ToList();
            ShiftNr = XDS.GetInt("/ShiftNr");
            SelParams = XDS.GetString("/SelParams");
            DeserializeTTParamsObj(XDS);
        }
    }
}
