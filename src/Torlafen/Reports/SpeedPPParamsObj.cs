/*
 * Holds the settings of a report that works over a date range, two lists of integer IDs (MO and
 * WO), a report type and a route limit. Serialize writes the dates, RapName, both ID lists as
 * strings, and the two enums as integers into a "Params" XML document, then lets the TTParamsObj
 * base add its own part. Deserialize reads the same paths back and then calls the base in the same
 * order. The two filter methods hand each ID list, both as a list and as its string form, to
 * helpers of the base or of WorkersTreeParamsObj.
 */
#region using

using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.Utils;

#endregion using

namespace Torlafen.Reports
{
    public class SpeedPPParamsObj : TTParamsObj, IReportParameters
    {
        public SpeedPPParamsObj()
        {
            // Start and stop both take the current time, so a new object describes a zero-length
            // range until the dates are set.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            // A null list is kept as null rather than replaced by an empty list, and the copy
            // constructor and GetIdListFromStr follow the same rule.
            mMOList = null;
            mWOList = null;
            mRepType = SpeedPPRepType.Empty;
            mRouteLimit = RouteLimit.Empty;
            mSummaryRep = true;
            mDailyRep = true;
            mWorkersTreeParams = new WorkersTreeParamsObj();
        }


        public SpeedPPParamsObj(SpeedPPParamsObj obj)
            : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;

            // Each list is copied into a new List, so later edits to the copy do not change the
            // source object.
            if (obj.mMOList != null)
            {
                mMOList = new List<int>(obj.mMOList);
            }
            else
            {
                mMOList = null;
            }

            if (obj.mWOList != null)
            {
                mWOList = new List<int>(obj.mWOList);
            }
            else
            {
                mWOList = null;
            }
            mRepType = obj.mRepType;
            mRouteLimit = obj.mRouteLimit;
            mSummaryRep = obj.mSummaryRep;
            mDailyRep = obj.mDailyRep;
            // The workers tree settings are built through WorkersTreeParamsObj's own copy
            // constructor, not shared by reference.
            mWorkersTreeParams = new WorkersTreeParamsObj(obj.mWorkersTreeParams);
        }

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

        public string RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }
        #region IReportParameters Members

        public string Serialize()
        {
            XMLDocSupport support = new XMLDocSupport("Params");

            support.InitDocument();
            support.PutValuePL("/DateStart", mDateStart);
            support.PutValuePL("/DateStop", mDateStop);
            support.PutValue("/RapName", mRapName);

            support.PutValue("/MOIDs", GetIdsStr(mMOList));
            support.PutValue("/WOIDs", GetIdsStr(mWOList));
            support.PutValue("/RepType", (int)mRepType);
            support.PutValue("/RouteLimit", (int)mRouteLimit);
            
            SerializeTTParamsObj(support);
            return support.DocumentRootXML;
        }

        public ReportMainParameter GetMainParameter()
        {
            // Callers get null here and must handle a missing main parameter.
            return null;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport support = new XMLDocSupport("Params");

            support.LoadXML(xml);
            mDateStart = support.GetDateTime("/DateStart");
            mDateStop = support.GetDateTime("/DateStop");
            mRapName = support.GetString("/RapName");

            string moIds = support.GetString("/MOIDs");
            mMOList = GetIdListFromStr(moIds);
            string woIds = support.GetString("/WOIDs");
            mWOList = GetIdListFromStr(woIds);
            // The cast from int does not check the value, so a number outside SpeedPPRepType is
            // kept as it is.
            mRepType = (SpeedPPRepType)support.GetInt("/RepType");
            mRouteLimit = (RouteLimit)support.GetInt("/RouteLimit");

            DeserializeTTParamsObj(support);
        }

        private List<int> GetIdListFromStr(string moIds)
        {
            // Empty pieces are dropped, so "3,,7" gives [3, 7] and "" gives no pieces at all.
            String[] strings = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strings.Length == 0)
            {
                // An empty or comma-only string becomes a null list, not an empty one.
                return null;
            }
            List<int> ret = new List<int>();
            foreach (string s in strings)
            {
                // Int32.Parse throws on any piece that is not an integer, such as "a", so
                // Deserialize stops at the first bad ID.
                ret.Add(Int32.Parse(s));
            }
            return ret;
        }

        public string GetIdsStr(List<int> lst)
        {
            return AGS.IntListToStr(lst);
        }

        #endregion

        public List<int> GetMOListFiltrByTags()
        {
            // The base helper gets both the list and its string form.
            return GetLstMOsFromCarTags(mMOList, GetIdsStr(mMOList));
        }

        public List<int> GetWOListFiltrByTags()
        {
            // The WO list is filtered through the workers tree settings, so WorkersTreeParams must
            // be non-null here.
            return mWorkersTreeParams.GetLstWOsFromAppointments(mWOList, GetIdsStr(mWOList));
        }

        public List<int> MOList
        {
            get { return mMOList; }
            set { mMOList = value; }
        }

        public List<int> WOList
        {
            get { return mWOList; }
            set { mWOList = value; }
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

        public SpeedPPRepType RepType
        {
            get { return mRepType; }
            set { mRepType = value; }
        }

        public RouteLimit SpeedRouteLimit
        {
            get { return mRouteLimit; }
            set { mRouteLimit = value; }
        }

        public WorkersTreeParamsObj WorkersTreeParams
        {
            get { return mWorkersTreeParams; }
            set { mWorkersTreeParams = value; }
        }

        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private List<int> mMOList;
        private List<int> mWOList;
        private SpeedPPRepType mRepType;
        private RouteLimit mRouteLimit;
        /// <summary>
        /// The constructors also set both flags to true, so these initial values only repeat that
        /// default.
        /// </summary>
        private bool mSummaryRep = true;
        private bool mDailyRep = true;
        private WorkersTreeParamsObj mWorkersTreeParams;
    }
}
