using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports
{
    /// <summary>
    /// Parameters of the fuel summary of vehicles report (FUELALL_POL): date range, the vehicles
    /// (filtered by the tags of the base class), the aggregation the work time is counted by,
    /// whether it is counted by shifts (and which shift, 0: every shift) and whether times show days.
    /// Serialized for the reports generated and mailed on a schedule.
    /// </summary>
    public class FuelAllPolParamsObj : TTParamsObj, IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;

        public FuelAllPolParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            MOList = new List<int>();
            AggValue = 1;
        }

        /// <summary>
        /// Copy constructor; obj must not be null. The vehicle list is copied.
        /// </summary>
        public FuelAllPolParamsObj(FuelAllPolParamsObj obj)
            : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            MOList = obj.MOList == null ? null : new List<int>(obj.MOList);
            AggValue = obj.AggValue;
            UseShifts = obj.UseShifts;
            ShiftNr = obj.ShiftNr;
            WithDays = obj.WithDays;
        }

        public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }
        public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }
        public List<int> MOList { get; set; }
        public int AggValue { get; set; }
        public bool UseShifts { get; set; }
        public int ShiftNr { get; set; }
        public bool WithDays { get; set; }

        /// <summary>The chosen vehicles left by the tag filter.</summary>
        public List<int> GetMOListFiltrByTags()
        {
            return GetLstMOsFromCarTags(MOList, AGS.IntListToStr(MOList));
        }

        public string Serialize()
        {
            XMLDocSupport XDS = new XMLDocSupport("Params");
            XDS.InitDocument();
            XDS.PutValuePL("/DateStart", mDateStart);
            XDS.PutValuePL("/DateStop", mDateStop);
            XDS.PutValue("/MOIDs", AGS.IntListToStr(MOList));
            XDS.PutValue("/AggValue", AggValue);
            XDS.PutValue("/UseShifts", UseShifts ? 1 : 0);
            XDS.PutValue("/ShiftNr", ShiftNr);
            XDS.PutValue("/WithDays", WithDays ? 1 : 0);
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
            MOList = XDS.GetString("/MOIDs").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(int.Parse).ToList();
            AggValue = XDS.GetInt("/AggValue");
            UseShifts = XDS.GetInt("/UseShifts") == 1;
            ShiftNr = XDS.GetInt("/ShiftNr");
            WithDays = XDS.GetInt("/WithDays") == 1;
            DeserializeTTParamsObj(XDS);
        }
    }
}
