using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports
{
    /// <summary>
    /// Parameters of the fuel usage by vehicles report (RZZP_PO): date range, the aggregation the
    /// work is counted by, the vehicles (filtered by the tags of the base class), summed or by
    /// intervals, and which engine types are reported. Serialized for the reports generated and
    /// mailed on a schedule.
    /// </summary>
    public class RzzpPoParamsObj : TTParamsObj, IReportParameters
    {
        /// <summary>Vehicles the report covers by engine type.</summary>
        public enum ReportVehicleType
        {
            All = 0,
            Combustion = 1,
            Electric = 2
        }

        private DateTime mDateStart;
        private DateTime mDateStop;

        public RzzpPoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            MoList = new List<int>();
            AggName = "";
            Sum = true;
        }

        /// <summary>
        /// Copy constructor; obj must not be null. The vehicle list is copied.
        /// </summary>
        public RzzpPoParamsObj(RzzpPoParamsObj obj)
            : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            MoList = obj.MoList == null ? null : new List<int>(obj.MoList);
            OrgUnits = obj.OrgUnits;
            AggValue = obj.AggValue;
            AggName = obj.AggName;
            Sum = obj.Sum;
            ReportType = obj.ReportType;
        }

        public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }
        public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }
        public List<int> MoList { get; set; }
        /// <summary>Units whose vehicles the report covers (drill-down from RZZP_JO).</summary>
        public int[] OrgUnits { get; set; }
        public int AggValue { get; set; }
        public string AggName { get; set; }
        /// <summary>true: one sum for the period; false: by intervals.</summary>
        public bool Sum { get; set; }
        public ReportVehicleType ReportType { get; set; }

        public string Serialize()
        {
            XMLDocSupport XDS = new XMLDocSupport("Params");
            XDS.InitDocument();
            XDS.PutValuePL("/DateStart", mDateStart);
            XDS.PutValuePL("/DateStop", mDateStop);
            XDS.PutValue("/MOIDs", AGS.IntListToStr(MoList));
            XDS.PutValue("/AggValue", AggValue);
            XDS.PutValue("/AggName", AggName);
            XDS.PutValue("/Sum", Sum ? 1 : 0);
            XDS.PutValue("/ReportType", (int)ReportType);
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
            MoList = new List<int>();
            foreach (string s in XDS.GetString("/MOIDs").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                MoList.Add(int.Parse(s));
            AggValue = XDS.GetInt("/AggValue");
            AggName = XDS.GetString("/AggName");
            Sum = XDS.GetInt("/Sum") == 1;
            ReportType = (ReportVehicleType)XDS.GetInt("/ReportType");
            DeserializeTTParamsObj(XDS);
        }
    }
}
