/*
 * Holds the parameters of one LORDALIN report run and converts them to and from a "Params" XML
 * document. The base TTParamsObj writes and reads its own fields into the same document.
 * GetMainParameter hands the vehicle ids to the report framework as car parameters.
 * SaveParamsToAGS stores only the engine-time filter and the work norm in the shared AGS
 * configuration, so the period and vehicles are not remembered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Parameters of the LORDALIN work time report: period, vehicles, the daily work norm in hours
    /// and an optional minimum engine time in minutes.
    /// </summary>
    public class LordalinParamsObj : TTParamsObj, IReportParameters
    {
        public LordalinParamsObj()
        {
            DateStart = DateTime.Now;
            DateStop = DateTime.Now;
            // A new run covers the current moment and assumes a daily norm of 8 hours.
            WorkNormHouers = 8;
        }

        public LordalinParamsObj(LordalinParamsObj obj)
            : base(obj)
        {
            DateStart = obj.DateStart;
            DateStop = obj.DateStop;
            RapName = obj.RapName;
            // The copy gets its own vehicle list, so adding or removing ids on it leaves the
            // source unchanged; a null list stays null.
            MOList = obj.MOList == null ? null : new List<int>(obj.MOList);
            WorkEngine = obj.WorkEngine;
            WorkEngineMinutes = obj.WorkEngineMinutes;
            WorkNormHouers = obj.WorkNormHouers;
        }

        public DateTime DateStart { get; set; }
        public DateTime DateStop { get; set; }
        public string RapName { get; set; }
        public List<int> MOList { get; set; }
        public bool WorkEngine { get; set; }
        public int WorkEngineMinutes { get; set; }
        public int WorkNormHouers { get; set; }

        public string Serialize()
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.InitDocument();
            doc.PutValuePL("/DateStart", DateStart);
            doc.PutValuePL("/DateStop", DateStop);
            // A null vehicle list is written as an empty one, so Serialize works before any
            // vehicle is chosen.
            doc.PutValue("/MOIDs", AGS.IntListToStr(MOList ?? new List<int>()));
            doc.PutValue("/WorkEngine", WorkEngine);
            doc.PutValue("/WorkEngineMinutes", WorkEngineMinutes);
            doc.PutValue("/WorkNormHouers", WorkNormHouers);
            // The base fields go into the same document under its own paths, so Deserialize must
            // read them back from that document with DeserializeTTParamsObj.
            SerializeTTParamsObj(doc);
            return doc.DocumentRootXML;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport doc = new XMLDocSupport("Params");
            doc.LoadXML(xml);
            DateStart = doc.GetDateTime("/DateStart");
            DateStop = doc.GetDateTime("/DateStop");
            // ToList builds a new list from the parsed ids, so MOList is never shared with the
            // parser.
            MOList = AGS.ParseIntegerCommaString(doc.GetString("/MOIDs")).ToList();
            WorkEngine = doc.GetBool("/WorkEngine");
            WorkEngineMinutes = doc.GetInt("/WorkEngineMinutes");
            WorkNormHouers = doc.GetInt("/WorkNormHouers");
            // Reading must mirror Serialize, since each path written there is read back here.
            DeserializeTTParamsObj(doc);
        }

        public ReportMainParameter GetMainParameter()
        {
            // The framework receives a copy of the ids, and an empty list when MOList is null.
            return new ReportMainParameter() { Type = ERepMainParamType.Car, ParamsList = new List<int>(MOList ?? new List<int>()) };
        }

        /// <summary>
        /// Keeps the engine time filter and the work norm in the user configuration for the next
        /// report.
        /// </summary>
        public void SaveParamsToAGS()
        {
            // These three user keys are the only report fields kept between runs.
            AGS.Config.PutValue("/UserReports/LORDALINWorkEngine", WorkEngine);
            AGS.Config.PutValue("/UserReports/LORDALINWorkEngineMinutes", WorkEngineMinutes);
            AGS.Config.PutValue("/UserReports/LORDALINWorkNormHouers", WorkNormHouers);
        }
    }
}
