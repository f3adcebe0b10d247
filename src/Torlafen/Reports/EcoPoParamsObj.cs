/*
 * Holds the settings of the vehicle eco-driving report: the period, the list of vehicle IDs, a
 * report type, a speed limit choice, and whether the summary and the daily parts are wanted.
 * Serialize writes the period, report name, vehicle IDs and report type into a "Params" XML
 * document, then adds the base class fields. Deserialize reads them back in the same order. The
 * vehicle IDs travel as a comma-separated string, built by AGS.IntListToStr and parsed back by
 * GetMoListFromStr.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.Utils;
using System.Windows.Forms;

namespace Torlafen.Reports
{
    /// <summary>
    /// Объект параметров с которым работает отчет по Поведейнческой статистике
    /// </summary>
    public class EcoPoParamsObj : TTParamsObj, IReportParameters
    {
        //--------------- инициализация
        public EcoPoParamsObj()
        {
            // Both ends of the period start at the same current moment, so a fresh object covers
            // an empty range until the dates are set.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mMOList = null;
            mRepType = EcoPoRepType.Empty;
            mSpeedLimitExceeding = SpeedLimitExceeding.Over120kmh;
            mSummaryRep = true;
            mDailyRep = true;
        }
        /// <summary> Конструктор копирования </summary>
        public EcoPoParamsObj(EcoPoParamsObj obj)
            : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            // The ID list is copied into a new list, so adding or removing vehicles on the copy
            // leaves the source object's list unchanged; a null list stays null.
            mMOList = obj.mMOList == null ? null : new List<int>(obj.mMOList);
            mRepType = obj.mRepType;
            mSpeedLimitExceeding = obj.mSpeedLimitExceeding;
            mSummaryRep = obj.mSummaryRep;
            mDailyRep = obj.mDailyRep;
        }


        public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }
        public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }

        //-------------------- атрибуты ---------------------------
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private List<int> mMOList;
        private EcoPoRepType mRepType;
        private SpeedLimitExceeding mSpeedLimitExceeding;
        private bool mSummaryRep = true;
        private bool mDailyRep = true;

        //---- константы -----

        [Flags]
        public enum EcoPoRepType
        {
            /// <summary>
            /// As a Flags enum the values combine, so Daily | Summary gives 3, meaning both parts.
            /// </summary>
            Empty = 0,
            Daily = 1,
            Summary = 2,
        }

        //------- свойства ------
        public string RapName { get { return mRapName; } set { mRapName = value; } }

        public SpeedLimitExceeding SpeedLimit { get { return mSpeedLimitExceeding; } set { mSpeedLimitExceeding = value; } }
        public enum SpeedLimitExceeding
        {
            Over120kmh,
            Over140kmh
        }



        //-------- методы сериализации -------------

        public string Serialize()
        {
            XMLDocSupport XDS = new XMLDocSupport("Params");
            XDS.InitDocument();
            XDS.PutValuePL("/DateStart", mDateStart);
            XDS.PutValuePL("/DateStop", mDateStop);
            XDS.PutValue("/RapName", mRapName);
            XDS.PutValue("/MOIDs", GetIdsMOStr(mMOList));
            XDS.PutValue("/RepType", (int)mRepType);

            // The base class writes its own fields into the same document after these nodes, and
            // DeserializeTTParamsObj reads them from the same document.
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
            mRapName = XDS.GetString("/RapName");
            string ids = XDS.GetString("/MOIDs");
            // An empty or comma-only ID string gives a null list rather than an empty one.
            mMOList = GetMoListFromStr(ids);
            // The stored integer is cast straight back to the enum, so a stored 3 becomes Daily |
            // Summary.
            mRepType = (EcoPoRepType)XDS.GetInt("/RepType");
            DeserializeTTParamsObj(XDS);
        }

        /// <summary> Получить список МО из строки с ID </summary>
        /// <param name="moIds">Список ID </param> 
        private List<int> GetMoListFromStr(string moIds)
        {
            // Empty entries are dropped, so "5,,7," splits into "5" and "7".
            string[] ss = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ss.Length == 0)
                return null;

            List<int> lstId = new List<int>();
            foreach (string s in ss)
            {
                // int.Parse throws if an entry is not a plain integer, such as " 5x", so one bad
                // ID fails the whole load.
                lstId.Add(int.Parse(s));
            }
            return lstId;
        }

        /// <summary> Получить строку со списком ID  по списку объектов </summary> 
        public string GetIdsMOStr(List<int> lst)
        {
            return AGS.IntListToStr(lst);
        }

        /// <summary> Получить список объектов с учетом тегов</summary>  
        public List<int> GetMOListFiltrByTags()
        {
            // Passes the vehicle IDs to the base class tag filter both as the list and as the same
            // IDs joined into a string.
            return GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList));
        }
        /// <summary> Получить список объектов c учетом тегов в виде строки</summary>  
        public string GetMOListFiltrByTagsStr()
        {     
            // Same tag-filtered list as GetMOListFiltrByTags, turned into a comma-separated string
            // for callers that need text.
            return AGS.IntListToStr(GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList)));
        }
     
        /// <summary>ID транспорта</summary>
        public List<int> MOList { get { return mMOList; } set { mMOList = value; } }

        public bool SummaryRep { get { return mSummaryRep; } set { mSummaryRep = value; } }
        public bool DailyRep { get { return mDailyRep; } set { mDailyRep = value; } }
    }
}
