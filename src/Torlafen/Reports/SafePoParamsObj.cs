/*
 * Holds the settings of a report over a date range and a list of ids, and turns them to and from
 * XML rooted at Params. Serialize writes the dates, name, comma-joined ids and report type, then
 * lets the base class add its own fields. Deserialize reads the same paths and then the base
 * fields, so the two must keep matching paths. The copy constructor gives each copy its own id
 * list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports
{
    public class SafePoParamsObj : TTParamsObj, IReportParameters
    {

        private DateTime mDateStart;
        private DateTime mDateStop;
        private String mRapName;
        private List<int> mMOList;
        private SafePoRepType mRepType;
		private bool mSummaryRep = true;
		private bool mDailyRep = true;

        /// <summary>
        /// As flags, Daily and Summary can combine: Daily | Summary is stored as 3.
        /// </summary>
        [FlagsAttribute]
        public enum SafePoRepType
        {
            Empty = 0,
            Daily = 1,
            Summary = 2
        }

        public SafePoParamsObj()
        {
            // Both bounds start at the current local time, read by two separate calls.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mMOList = null;
            mRepType = SafePoRepType.Empty;
			mSummaryRep = true;
			mDailyRep = true;
        }

		public SafePoParamsObj(SafePoParamsObj obj)
            : base(obj)
        {
            Sum = obj.Sum;
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            // A new list is built so that changing one copy's ids leaves the other's alone; a null
            // list stays null.
            mMOList = obj.mMOList == null ? null : new List<int>(obj.mMOList);
            mRepType = obj.mRepType;
			mSummaryRep = obj.mSummaryRep;
			mDailyRep = obj.mDailyRep;
        }

        public DateTime DateStart
        {
            set { mDateStart = value; }
            get { return mDateStart; }
        }

        public DateTime DateStop
        {
            set { mDateStop = value; }
            get { return mDateStop; }
        }

        public string RapName
        {
            set { mRapName = value; }
            get { return mRapName; }
        }

        /// <summary>
        /// SummaryRep, DailyRep and Sum are not among the values this method writes itself.
        /// </summary>
        public string Serialize()
        {
            XMLDocSupport xd = new XMLDocSupport("Params");
            xd.InitDocument();

            xd.PutValuePL("/DateStart", mDateStart);
            xd.PutValuePL("/DateStop", mDateStop);
            xd.PutValue("/RapName", mRapName);
            xd.PutValue("/MOIDs", this.GetIdsMOStr(this.mMOList));
            xd.PutValue("/RepType", (int)mRepType);

            SerializeTTParamsObj(xd);

            return xd.DocumentRootXML;
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport xd = new XMLDocSupport("Params");
            xd.LoadXML(xml);
            mDateStart = xd.GetDateTime("/DateStart");
            mDateStop = xd.GetDateTime("/DateStop");
            mRapName = xd.GetString("/RapName");
            this.mMOList = GetMoListFromStr(xd.GetString("/MOIDs"));
            // The stored int is cast straight to the flags type, so any number is accepted,
            // including combinations such as 3.
            mRepType = (SafePoRepType)(xd.GetInt("/RepType"));

            this.DeserializeTTParamsObj(xd);
        }

        private List<int> GetMoListFromStr(string moIds)
        {
            // Empty entries are dropped, so "3,,7" gives [3, 7], and a string with no ids gives
            // null rather than an empty list; an entry that is not an integer makes int.Parse
            // throw.
            string[] arr = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length == 0)
                return null;

            List<int> lstMoIDs = new List<int>();
            foreach (string t in arr)
                lstMoIDs.Add(int.Parse(t));

            return lstMoIDs;
        }

        public string GetIdsMOStr(List<int> lst)
        {
            return AGS.IntListToStr(lst);
        }

        public List<int> GetMOListFiltrByTags()
        {
            // Passes the base both the id list and its comma-joined form.
            return base.GetLstMOsFromCarTags(this.mMOList, GetIdsMOStr(mMOList));
        }

        public string GetMOListFiltrByTagsStr()
        {
            // Repeats the same base call as GetMOListFiltrByTags and joins its result with commas.
            return AGS.IntListToStr(base.GetLstMOsFromCarTags(this.mMOList, GetIdsMOStr(mMOList)));
        }

        public List<int> MOList
        {
            set { this.mMOList = value; }
            get { return this.mMOList; }
        }

		public bool SummaryRep
		{
			get { return mSummaryRep; }
			set { mSummaryRep = value; }
		}

		public bool DailyRep
		{
			get { return mDailyRep; }
			set { mDailyRep = value; }
		}

        /// <summary>true: one sum for the period; false: by intervals.</summary>
        public bool Sum { get; set; }
    }
}
