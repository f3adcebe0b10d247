/*
 * Holds the settings for a speed report: a date range, a report name, vehicle and worker ID lists,
 * a report type, a route limit, summary and daily flags, and a nested workers-tree parameter
 * object. Serialize writes the dates, name, ID lists, type and limit under a "Params" XML root,
 * then adds the base class's fields. Deserialize reads the same paths back in the same order. The
 * summary and daily flags and the workers tree are not part of the XML, so Deserialize leaves
 * their current values in place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports
{
	public class SpeedDParamsObj : TTParamsObj, IReportParameters
	{
        private DateTime mDateStart;
        private DateTime mDateStop;
        
        private string mRapName;
        
        private List<int> mMOList;
		private List<int> mWOList;
		
		private bool mSummaryRep = true;
		private bool mDailyRep = true;

		private SpeedPPRepType mRepType;
		private RouteLimit mRouteLimit;
		private WorkersTreeParamsObj mWorkersTreeParams;
		
        #region Init

		/// <summary>
		/// Both dates start at the current moment, and both ID lists start as null. Elsewhere in
		/// this class, null is also what an empty ID string turns into.
		/// </summary>
		public SpeedDParamsObj()
        {
			mDateStart = DateTime.Now;
			mDateStop = DateTime.Now;
            mMOList = null;

			mWOList = null;
			mRepType = SpeedPPRepType.Empty;
			mRouteLimit = RouteLimit.Empty;
			
			mSummaryRep = true;
			mDailyRep = true;
			mWorkersTreeParams = new WorkersTreeParamsObj();
        }

		/// <summary>
		/// Copies another instance. Each non-null ID list is copied into a new List, so later edits
		/// to one object's lists do not reach the other. A null list stays null.
		/// </summary>
		public SpeedDParamsObj(SpeedDParamsObj obj)
            : base(obj)
        {
			mDateStart = obj.mDateStart;
			mDateStop = obj.mDateStop;
			mRapName = obj.mRapName;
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
			// The workers tree is built through its own copy constructor rather than by sharing
			// the source's reference.
			mWorkersTreeParams = new WorkersTreeParamsObj(obj.mWorkersTreeParams);
        }
        #endregion

        #region Properties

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

        #endregion

        #region IReportParameters members

        public string Serialize()
        {
            XMLDocSupport xms = new XMLDocSupport("Params");
            xms.InitDocument();

			xms.PutValuePL("/DateStart", mDateStart);
			xms.PutValuePL("/DateStop", mDateStop);

            xms.PutValue("/RapName", mRapName);
            
            // The lists are stored as strings, and Deserialize reads them back with
            // GetIdListFromStr, which splits on commas.
            xms.PutValue("/MOIDs", GetIdsStr(mMOList));
            xms.PutValue("/WOIDs", GetIdsStr(mWOList));

			// Enums are stored as their integer values. Renumbering SpeedPPRepType or RouteLimit
			// would change how existing saved XML is read.
			xms.PutValue("/RepType", (int)mRepType);
			xms.PutValue("/RouteLimit", (int)mRouteLimit);

			SerializeTTParamsObj(xms);

            return xms.DocumentRootXML;
        }

        public ReportMainParameter GetMainParameter()
        {
            // This parameter set offers no main parameter, so callers always receive null.
            return null;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport xms = new XMLDocSupport("Params");
            xms.LoadXML(xml);
            
			mDateStart = xms.GetDateTime("/DateStart");
			mDateStop = xms.GetDateTime("/DateStop");

            mRapName = xms.GetString("/RapName");
            
            string moIds = xms.GetString("/MOIDs");
            mMOList = GetIdListFromStr(moIds);

			string woIds = xms.GetString("/WOIDs");
			mWOList = GetIdListFromStr(woIds);

			// A cast from int to an enum does not check the range, so any stored integer is
			// accepted as it is.
			mRepType = (SpeedPPRepType)xms.GetInt("/RepType");
			mRouteLimit = (RouteLimit)xms.GetInt("/RouteLimit");

			DeserializeTTParamsObj(xms);
        }

		/// <summary>
		/// Splits on commas and drops empty pieces, so "3,,7" gives [3, 7]. A string with no IDs
		/// gives null rather than an empty list. Int32.Parse throws on any piece that is not an
		/// integer.
		/// </summary>
		private List<int> GetIdListFromStr(string moIds)
		{
			string[] arr = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (arr.Length == 0)
			{
				return null;
			}
			List<int> res = new List<int>();

			foreach (string moidstr in arr)
			{
				res.Add(Int32.Parse(moidstr));
			}
			return res;
		}

		public string GetIdsStr(List<int> lst)
		{
			return AGS.IntListToStr(lst);
		}

        #endregion
		
		#region Params

        public List<int> GetMOListFiltrByTags()
        {
            // The base method receives the same IDs in two forms: as a list and as their string
            // form.
            return base.GetLstMOsFromCarTags(mMOList, GetIdsStr(mMOList));
        }

		public List<int> GetWOListFiltrByTags()
		{
			// The worker filtering is delegated to the workers-tree object, using the same
			// list-plus-string pattern as the vehicle list above.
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

		#endregion

	}
}
