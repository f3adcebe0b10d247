/*
 * Holds the parameters of one RSLPO_PO run and writes them to or reads them from a "Params" XML
 * document. Both enums are stored as integers, and the stop-time filter uses FilterTime in
 * minutes. GetMainParameter passes the single vehicle id as the car parameter.
 */
using System;
using System.Collections.Generic;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Parameters of the RSLPO_PO stops report: a vehicle, a period, a filter on the stop time
    /// (in minutes) and a filter on stops inside or outside areas.
    /// </summary>
    public class RslpoPoParamsObj : IReportParameters
    {
        /// <summary>
        /// The SF members are aliases with the same numbers, so SFGreaterThan equals
        /// GreaterThanFilterTime (both 1), and either name writes and reads the same stored value.
        /// </summary>
        public enum StandFilter
        {
            NoFiltering,
            GreaterThanFilterTime,
            LessThanFilterTime,
            SFOff = NoFiltering,
            SFGreaterThan = GreaterThanFilterTime,
            SFLessThan = LessThanFilterTime
        }

        /// <summary>Numbered as the items of the report's area filter list.</summary>
        public enum AreasFilter
        {
            /// <summary>
            /// The order must follow the filter list's items, since the integer value is both the
            /// item position and the stored number: All 0, InArea 1, OutArea 2.
            /// </summary>
            All,
            InArea,
            OutArea
        }

        public RslpoPoParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            // -1 marks that no vehicle is chosen; Filter, FilterTime and AreaFilter start at 0,
            // which means no stop filtering and all areas.
            MOID = -1;
            VehicleName = "";
        }

        /// <summary>
        /// Every property is copied, and all of them are values, enums or strings.
        /// </summary>
        public RslpoPoParamsObj(RslpoPoParamsObj obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            MOID = obj.MOID;
            VehicleName = obj.VehicleName;
            Filter = obj.Filter;
            FilterTime = obj.FilterTime;
            AreaFilter = obj.AreaFilter;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public int MOID { get; set; }
        public string VehicleName { get; set; }
        public StandFilter Filter { get; set; }
        public int FilterTime { get; set; }
        public AreasFilter AreaFilter { get; set; }

        public string Serialize()
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.InitDocument();
            doc.PutValuePL("/DateStart", DateStart);
            doc.PutValuePL("/DateStop", DateStop);
            doc.PutValue("/MOID", MOID);
            doc.PutValue("/VehicleName", VehicleName);
            // Enums are written as integers, for example LessThanFilterTime as 2 and OutArea as 2.
            doc.PutValue("/Filter", (int)Filter);
            doc.PutValue("/FilterTime", FilterTime);
            doc.PutValue("/AreaFilter", (int)AreaFilter);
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
            // A stored 1 reads back as GreaterThanFilterTime, which is also SFGreaterThan. The
            // cast does not check the range, so an unknown number gives an unnamed value.
            Filter = (StandFilter)doc.GetInt("/Filter");
            FilterTime = doc.GetInt("/FilterTime");
            AreaFilter = (AreasFilter)doc.GetInt("/AreaFilter");
        }

        public ReportMainParameter GetMainParameter()
        {
            // The id is sent even while it is still -1.
            return new ReportMainParameter() { Type = ERepMainParamType.Car, ParamsList = new List<int>() { MOID } };
        }
    }
}
