/*
 * Holds the parameters for an engine-work report: a date range, a list of car IDs, an engine
 * work-time filter and summary/detail options. Serialize writes them as XML paths under a Params
 * root, and Deserialize reads the same paths back. Both then hand the loader to the base class for
 * its own fields. The copy constructor copies the filter, the options and the list so the copy can
 * be edited on its own. EngineWorkTimeFilter decides whether a run time passes its threshold.
 */
using System;
using System.Collections.Generic;
using FentaTo.Log;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FentaTo;
using System.Security.Cryptography;
using System.Xml.Xsl;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Utils;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    public class RzppMEParamsObj : TTParamsObj, IReportParameters
    {
        public EngineWorkTimeFilter WorkTimeFilter { get; private set; }
        public RzppMEReportOptions Options { get; set; }
        public List<int> MOList { get; set; }
        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }

        public RzppMEParamsObj()
        {
            WorkTimeFilter = new EngineWorkTimeFilter();
            // New objects ask for both summary and detail sections; the car list stays null until
            // it is set or deserialized.
            Options = new RzppMEReportOptions()
            {
                HasSummary = true,
                HasDetails = true
            };
            TagsList = new List<int>();
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
        }

        public RzppMEParamsObj(RzppMEParamsObj obj)
            : base(obj)
        {
            // Nested objects and the list are copied rather than shared, and a null car list stays
            // null.
            WorkTimeFilter = new EngineWorkTimeFilter(obj.WorkTimeFilter);
            Options = new RzppMEReportOptions(obj.Options);
            MOList = obj.MOList == null ? null : new List<int>(obj.MOList);
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
        }

        public string Serialize()
        {
            XMLDocSupport loader = new XMLDocSupport("Params");
            loader.InitDocument();
            loader.PutValuePL("/DateStart", DateStart);
            loader.PutValuePL("/DateStop", DateStop);
            loader.PutValue("/MOIDs", GetIdsMOStr(MOList));
            loader.PutValue("/WorkEngine", WorkTimeFilter.IsActive);
            // The threshold is stored as fractional minutes and rebuilt with TimeSpan.FromMinutes
            // in Deserialize, so 90 seconds is written as 1.5.
            loader.PutValue("/WorkEngineMinutes", WorkTimeFilter.Treshold.TotalMinutes);
            loader.PutValue("/Summary", Options.HasSummary);
            loader.PutValue("/Details", Options.HasDetails);
            SerializeTTParamsObj(loader);

            return loader.DocumentRootXML;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport loader = new XMLDocSupport("Params");
            loader.LoadXML(xml);
            DateStart = loader.GetDateTime("/DateStart");
            DateStop = loader.GetDateTime("/DateStop");
            string moIdsStr = loader.GetString("/MOIDs");
            MOList = GetMoListFromStr(moIdsStr);
            WorkTimeFilter.IsActive = loader.GetBool("/WorkEngine");
            WorkTimeFilter.Treshold = TimeSpan.FromMinutes(loader.GetDouble("/WorkEngineMinutes"));
            Options.HasSummary = loader.GetBool("/Summary");
            Options.HasDetails = loader.GetBool("/Details");
            DeserializeTTParamsObj(loader);
        }

        public ReportMainParameter GetMainParameter()
        {
            return new ReportMainParameter() { Type = ERepMainParamType.Car, ParamsList = new List<int>(MOList) };
        }

        public void SaveParamsToAGS()
        {
            // Only the work-time filter settings go to the shared configuration; dates, cars and
            // options are not saved there.
            AGS.Config.PutValue("/UserReports/RZPP_MEWorkEngine", WorkTimeFilter.IsActive);
            AGS.Config.PutValue("/UserReports/RZPP_MEWorkEngineMinutes", WorkTimeFilter.Treshold.TotalMinutes);
        }

        private static List<int> GetMoListFromStr(String moIds)
        {
            // Empty entries are dropped, so "3,,7" yields [3, 7] and an empty string yields an
            // empty list; a non-numeric entry makes Int32.Parse throw FormatException.
            return moIds
                    .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(id => Int32.Parse(id))
                    .ToList();
        }

        public static string GetIdsMOStr(List<int> lst)
        {
            return AGS.IntListToStr(lst);
        }

        public List<int> GetMOListFiltrByTags()
        {
            // Passes the selected cars, both as a list and in string form, to the inherited tag
            // lookup and returns its result.
            List<int> allMoList = GetLstMOsFromCarTags(MOList, GetIdsMOStr(MOList));
            return allMoList;
        }

        public string GetMOListFiltrByTagsStr()
        {
            return AGS.IntListToStr(GetLstMOsFromCarTags(MOList, GetIdsMOStr(MOList)));
        }
    }

    public class RzppMEReportOptions
    {
        public RzppMEReportOptions() { }

        public RzppMEReportOptions(RzppMEReportOptions options)
        {
            HasSummary = options.HasSummary;
            HasDetails = options.HasDetails;
        }

        public bool HasSummary { get; set; }
        public bool HasDetails { get; set; }
    }

    public class EngineWorkTimeFilter
    {
        public EngineWorkTimeFilter() { }

        public EngineWorkTimeFilter(EngineWorkTimeFilter filter)
        {
            IsActive = filter.IsActive;
            Treshold = filter.Treshold;
        }

        public bool IsActive { get; set; }
        public TimeSpan Treshold { get; set; }

        public bool IsValid(int? totalSeconds)
        {
            // An inactive filter accepts every value, including null.
            if (!IsActive)
            {
                return true;
            }

            double? seconds = totalSeconds;
            // The int? is lifted to double? so the comparison runs in seconds, and a null value
            // compares false and is rejected. With a 5-minute threshold (300 s), 300 fails and 301
            // passes.
            return seconds > Treshold.TotalSeconds;
        }
    }
}
