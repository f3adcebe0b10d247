/*
 * Holds report parameters on top of the state kept by the TTParamsObj base: a date range, a report
 * name, a list of MO ids, and a set of flags and thresholds. Serialize and Deserialize round-trip
 * these values through an XML document rooted at Params. Both methods use the same element paths,
 * then hand the same helper to the base class for its own part. SaveParamsToAGS stores only the
 * flags and thresholds in AGS.Config. The id list travels in XML as one string and is read back by
 * splitting on commas.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    public class Prdm1ParamsObj : TTParamsObj, IReportParameters
    {
        #region Fiels
        private DateTime mDateStart;

        private DateTime mDateStop;

        private string mRapName;

        private List<int> mMOList;

        #endregion Fiels

        public Prdm1ParamsObj()
        {
            // Both ends of the range take the current local time from two separate calls, so
            // DateStop can be a tick later than DateStart.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            // The aggregate value is readonly, so it can be set only here or in the copy
            // constructor.
            mAggValue = 2;
        }

        /// <summary>
        /// Runs the base copy first, then copies every field of this class from obj, including the
        /// readonly aggregate value.
        /// </summary>
        public Prdm1ParamsObj(Prdm1ParamsObj obj): base(obj)
        {
            mDateStart     = obj.mDateStart;
            mDateStop      = obj.mDateStop;
            mRapName       = obj.RapName;
            // Copies the list so edits to one object's vehicles do not change the other's; a
            // null source MOList, as a new object has, stays null in the copy.
            mMOList        = obj.mMOList == null ? null : new List<int>(obj.mMOList);
            mReportSummary = obj.mReportSummary;
            mReportDays    = obj.mReportDays;
            mWorkIdle      = obj.mWorkIdle;
            mWorkIdleValue = obj.mWorkIdleValue;
            mWorkZero      = obj.mWorkZero;
            mWorkBelow     = obj.mWorkBelow;
            mWorkBelowValue = obj.mWorkBelowValue;
            mAggValue = obj.mAggValue;
            mDayTimeNormeHouer = obj.mDayTimeNormeHouer;
            mSaturday      = obj.mSaturday;
            mSunday = obj.mSunday;
        }

        #region Propert

        public DateTime DateStart
        {
            set
            {
                mDateStart = value;
            }
            
            get
            {
                return mDateStart;
            }
        }

        public DateTime DateStop
        {
            set
            {
                mDateStop = value;
            }
            
            get
            {
                return mDateStop;
            }
        }

        public string RapName
        {
            set
            {
                mRapName = value;
            }
            
            get
            {
                return mRapName;
            }
        }

        #endregion Propert
        
        public string Serialize()
        {
            // A new helper is built on each call, so the returned XML holds only this object's
            // values.
            Utils.XMLDocSupport xmlSvr = new Utils.XMLDocSupport("Params");
            xmlSvr.InitDocument();
            
            xmlSvr.PutValuePL("/DateStart", mDateStart);
            xmlSvr.PutValuePL("/DateStop" , mDateStop);
            xmlSvr.PutValue  ("/RapName"  , mRapName);
            // The list goes out as a single string from GetIdsMOStr, and Deserialize turns it back
            // with GetMoListFromStr.
            xmlSvr.PutValue  ("/MOIDs"    , GetIdsMOStr(mMOList));

            xmlSvr.PutValue("/ReportSummary", mReportSummary);
            xmlSvr.PutValue("/ReportDays", mReportDays);
            xmlSvr.PutValue("/WorkIdle", mWorkIdle);
            xmlSvr.PutValue("/WorkIdleValue", mWorkIdleValue);
            xmlSvr.PutValue("/WorkZero",mWorkZero);
            xmlSvr.PutValue("/WorkBelow", mWorkBelow);
            xmlSvr.PutValue("/WorkBelowValue", mWorkBelowValue);
            xmlSvr.PutValue("/DayTimeNormeHouer", mDayTimeNormeHouer);
            xmlSvr.PutValue("/Saturday", mSaturday);
            xmlSvr.PutValue("/Sunday", mSunday);
            
            // The base class adds its values to the same document before the root XML is read, so
            // they are part of the returned string.
            SerializeTTParamsObj(xmlSvr);
            return xmlSvr.DocumentRootXML;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        /// <summary>
        /// Reads the paths Serialize writes, so a string from Serialize restores every field except
        /// the aggregate value, which keeps what the constructor set.
        /// </summary>
        public void Deserialize(string xml)
        {
            Utils.XMLDocSupport xmlSvr = new Utils.XMLDocSupport("Params");
            xmlSvr.LoadXML(xml);
            
            mDateStart = xmlSvr.GetDateTime("/DateStart");
            mDateStop  = xmlSvr.GetDateTime("/DateStop");
            mRapName   = xmlSvr.GetString("/RapName");

            string moIds = xmlSvr.GetString("/MOIDs");
            mMOList = GetMoListFromStr(moIds);

            mReportSummary  = xmlSvr.GetBool("/ReportSummary");
            mReportDays     = xmlSvr.GetBool("/ReportDays");
            mWorkIdle       = xmlSvr.GetBool("/WorkIdle");
            mWorkIdleValue  = xmlSvr.GetInt("/WorkIdleValue");
            mWorkZero       = xmlSvr.GetBool("/WorkZero");
            mWorkBelow      = xmlSvr.GetBool("/WorkBelow");
            mWorkBelowValue = xmlSvr.GetInt("/WorkBelowValue");
            mDayTimeNormeHouer = xmlSvr.GetInt("/DayTimeNormeHouer");
            mSaturday = xmlSvr.GetBool("/Saturday");
            mSunday = xmlSvr.GetBool("/Sunday");

            // Runs last, as the counterpart of SerializeTTParamsObj in Serialize.
            DeserializeTTParamsObj(xmlSvr);
        }

        /// <summary>
        /// Writes only the report options under PRDM1 keys. Dates, report name and MO ids are not
        /// stored here.
        /// </summary>
        public void SaveParamsToAGS()
        {
            AGS.Config.PutValue("/UserReports/PRDM1SummartReport", mReportSummary);
            AGS.Config.PutValue("/UserReports/PRDM1DaysReport", mReportDays);
            AGS.Config.PutValue("/UserReports/PRDM1WorkIdle", mWorkIdle);
            AGS.Config.PutValue("/UserReports/PRDM1WorkIdleValue", mWorkIdleValue);
            AGS.Config.PutValue("/UserReports/PRDM1WorkZero",mWorkZero);
            AGS.Config.PutValue("/UserReports/PRDM1WorkBelow", mWorkBelow);
            AGS.Config.PutValue("/UserReports/PRDM1WorkBelowValue", mWorkBelowValue);
            AGS.Config.PutValue("/UserReports/PRDM1DayTimeNormeHouer", mDayTimeNormeHouer);
            AGS.Config.PutValue("/UserReports/PRDM1Saturday", mSaturday);
            AGS.Config.PutValue("/UserReports/PRDM1Sunday", mSunday);
        }

        private List<int> GetMoListFromStr(string moIds)
        {
            // RemoveEmptyEntries drops blanks left by doubled or trailing commas, so "4,,7," gives
            // parts 4 and 7. A null moIds throws here because Split is called on it.
            string[] parts = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // An empty or all-comma id string yields an empty list, so after Deserialize MOList
            // is not null.
            if (parts.Length == 0)
            {
                return new List<int>();
            }

            List<int> lstMO = new List<int>();

            foreach (string part in parts)
            {
                // int.Parse throws on an entry that is not a whole number. That aborts Deserialize
                // partway, with the dates and name already overwritten.
                lstMO.Add(int.Parse(part));
            }

            return lstMO;
        }

        public string GetIdsMOStr(List<int> lst)
        {
            return AGS.IntListToStr(lst);
        }      
        
        public List<int> GetMOListFiltrByTags()
        {
            // Passes the base both the list and its string form; the result is whatever
            // GetLstMOsFromCarTags returns for them.
            return base.GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList));
        }

        public string GetMOListFiltrByTagsStr()
        {
            // Same filtering as GetMOListFiltrByTags, turned into a string with AGS.IntListToStr.
            return AGS.IntListToStr(base.GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList)));
        }

        #region Propert

        /// <summary>
        /// Get and set share the list object itself with the caller, unlike the copy constructor,
        /// so changes through either side show in both.
        /// </summary>
        public List<int> MOList
        {
            get { return mMOList; }
            set { mMOList = value; }
        }
                
        #endregion Propert
        #region Rep elements
        /// <summary>
        /// Report options, each written to both XML and AGS.Config; the int values are stored with
        /// no range check in this class.
        /// </summary>
        private bool mReportSummary;
        private bool mReportDays;
        private bool mWorkIdle;
        private int mWorkIdleValue;
        private bool mWorkZero;
        private bool mWorkBelow;
        private int mWorkBelowValue;
        private int mDayTimeNormeHouer;
        private bool mSaturday;
        private bool mSunday;
        #endregion


        /// <summary>
        /// Backs mReportSummary, which is written under the ReportSummary path in XML.
        /// </summary>
        public bool ReportSumamry {
            get { return mReportSummary; }
            set { mReportSummary = value; }
        }

        public bool ReportDays
        {
            get { return mReportDays; }
            set { mReportDays = value; }
        }

        public bool WorkIdle
        {
            get { return mWorkIdle; }
            set { mWorkIdle = value; }
        }

        public int WorkIdleValue
        {
            get { return mWorkIdleValue; }
            set { mWorkIdleValue = value; }
        }

        public bool WorkZero
        {
            get { return mWorkZero; }
            set { mWorkZero = value; }
        }

        public bool WorkBelow
        {
            get { return mWorkBelow; }
            set { mWorkBelow = value; }
        }


        public int WorkBelowValue
        {
            get { return mWorkBelowValue; }
            set { mWorkBelowValue = value; }
        }
        public int DayTimeNormeHouer
        {
            get { return mDayTimeNormeHouer; }
            set { mDayTimeNormeHouer = value; }
        }

        public bool Saturday
        {
            get { return mSaturday; }
            set { mSaturday = value; }
        }

        public bool Sunday
        {
            get { return mSunday; }
            set { mSunday = value; }
        }

        #region Agregate
        /// <summary>
        /// Holds 2 for a new object and the source's value for a copy.
        /// </summary>
        private readonly int mAggValue;

        /// <summary>
        /// Has no setter, and neither Deserialize nor SaveParamsToAGS reads or writes the value.
        /// </summary>
        public int AggValue
        {
            get { return mAggValue; }
        }
        #endregion
}
}
