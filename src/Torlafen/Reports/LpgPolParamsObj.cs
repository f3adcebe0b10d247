/*
 * Holds the settings for a report over a date range and a set of object IDs, and converts them to
 * and from an XML string under a "Params" root. Serialize writes the dates, the name, the ID list
 * as text and one flag value built from the two output switches, then the base-class fields.
 * Deserialize reads the same paths back and rebuilds both switches from that flag. Both switches
 * start as true, and the copy constructor gives the copy its own ID list.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Torlafen.Utils;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    public class LpgPolParamsObj: TTParamsObj, IReportParameters
    {
        /// <summary>
        /// Daily and Summary are separate bits, so 3 means both reports and 0 means none chosen.
        /// </summary>
        [Flags]
        public enum LPGPolRepType
        {
            Empty = 0,
            Daily = 1,
            Summary = 2,
        }

        /// <summary>
        /// The ID list starts null, the same state Deserialize produces for an empty ID string.
        /// </summary>
        public LpgPolParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mMOList = null;
            mRepType = LPGPolRepType.Empty;
            mSummaryRep = true;
            mDailyRep = true;
        }

        public LpgPolParamsObj(LpgPolParamsObj obj)
            :base(obj)
        {
            SelParams = obj.SelParams;
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            // The list is copied, so adding or removing IDs on the copy leaves the source
            // unchanged; null stays null.
            mMOList = obj.mMOList == null ? null : new List<int>(obj.mMOList);
            mRepType = obj.mRepType;
            mSummaryRep = obj.mSummaryRep;
            mDailyRep = obj.mDailyRep;
        }

        private DateTime mDateStart;
        private DateTime mDateStop;
        public DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }
        public DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }

        private string mRapName;
        public string RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }        

        public string Serialize()
        {
            XMLDocSupport XMLd = new XMLDocSupport("Params");
            XMLd.InitDocument();

            XMLd.PutValuePL("/DateStart", mDateStart);
            XMLd.PutValuePL("/DateStop", mDateStop);
            XMLd.PutValue("/RapName", mRapName);
            XMLd.PutValue("/MOIDs", GetIdsMOStr(mMOList));
            // Recomputed from the switches on every save, so mRepType only matches them after
            // Serialize. For example, Daily true and Summary false give 1, and both true give 3.
            // Both false give 0, which Deserialize turns back into both true.
            mRepType = (mDailyRep ? LPGPolRepType.Daily : LPGPolRepType.Empty)
                | (mSummaryRep ? LPGPolRepType.Summary : LPGPolRepType.Empty);
            XMLd.PutValue("/RepType", (int)mRepType);
            // Base-class fields go into the same document after this class's own nodes.
            SerializeTTParamsObj(XMLd);

            return XMLd.DocumentRootXML;
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport XMLd = new XMLDocSupport("Params");
            XMLd.LoadXML(xml);

            mDateStart = XMLd.GetDateTime("/DateStart");
            mDateStop = XMLd.GetDateTime("/DateStop");
            mRapName = XMLd.GetString("/RapName");
            string moIDsStr = XMLd.GetString("/MOIDs");
            mMOList = GetMoListFromStr(moIDsStr);
            // Only RepType is persisted for the output choice; SummaryRep and DailyRep are
            // rebuilt from it after a reload. An empty RepType (saved before it held the choice)
            // gives both, as the defaults do.
            mRepType = (LPGPolRepType)XMLd.GetInt("/RepType");
            mDailyRep = mRepType == LPGPolRepType.Empty || (mRepType & LPGPolRepType.Daily) != 0;
            mSummaryRep = mRepType == LPGPolRepType.Empty || (mRepType & LPGPolRepType.Summary) != 0;
            DeserializeTTParamsObj(XMLd);
        }

        private List<int> GetMoListFromStr(string moIds)
        {
            // Empty entries are dropped, so "" or ",," returns null rather than an empty list; a
            // non-numeric entry makes int.Parse throw a FormatException.
            string[] strLst = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strLst.Length == 0)
                return null;
            List<int> _lst = new List<int>();
            foreach (string _s in strLst)
            {
                _lst.Add(int.Parse(_s));
            }
            return _lst;
        }

        public string GetIdsMOStr(List<int> lst)
        {
            return AGS.IntListToStr(lst);
        }
        /// <summary>
        /// Hands the base-class helper both the list and its text form.
        /// </summary>
        public List<int> GetMOListFiltrByTags()
        {
            return GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList));
        }
        public String GetMOListFiltrByTagsStr()
        {
            return AGS.IntListToStr(GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList)));
        }

        private List<int> mMOList;
        public List<int> MOList
        {
            get { return mMOList; }
            set { mMOList = value; }
        }

        /// <summary>
        /// Kept in step with the two switches only during Serialize and Deserialize.
        /// </summary>
        private LPGPolRepType mRepType = LPGPolRepType.Empty;

        private bool mSummaryRep = true;
        public bool SummaryRep
        {
            get { return mSummaryRep; }
            set { mSummaryRep = value; }
        }

        private bool mDailyRep = true;
        public bool DailyRep
        {
            get { return mDailyRep; }
            set { mDailyRep = value; }
        }

        /// <summary>Description of the chosen objects for the report header.</summary>
        public string SelParams { get; set; }
    }
}
