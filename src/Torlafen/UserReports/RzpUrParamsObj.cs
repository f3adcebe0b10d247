/*
 * Holds the working parameters of one user report: a date range, a report name, a list of integer
 * IDs, a type flag and a report number, on top of whatever TTParamsObj carries. Serialize writes
 * these under fixed paths into a "Params" XML document and then lets the base class add its own
 * fields. Deserialize reads the same paths back in the same way and ends with the base class's
 * counterpart, so the two methods must keep their path lists in step. The copy constructor gives
 * the copy its own ID list, so editing one object's list leaves the other's alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.UserReports
{
	//parametry raportu - robocze
	public class RzpUrParamsObj : TTParamsObj, IReportParameters
	{
		private DateTime mDateStart;
		private DateTime mDateStop;
		private string mRapName;
		//lista zasobów - w typie obiektu
		private List<int> mMOList;
		/// <summary>
		/// Flags values combine bitwise, so Daily | Summary gives 3; Deserialize casts the stored
		/// int straight back to this type.
		/// </summary>
		[Flags]
		//typ raportu
		public enum RzpUrRepType { Empty = 0x00, Daily = 0x01 /*per day*/, Summary = 0x02 /*totals*/ };
		private RzpUrRepType mRepType = RzpUrRepType.Empty;
        private bool mSummaryRep = true;
        private bool mDailyRep = true;
		private string mRepNumber = "";
		public RzpUrParamsObj() : base()
		{
			mDateStart = System.DateTime.Now;
			mDateStop = System.DateTime.Now;
			mMOList = null;
			mRepType = RzpUrRepType.Empty;
            mSummaryRep = true;
            mDailyRep = true;
			mRepNumber = "";
		}
		public RzpUrParamsObj(RzpUrParamsObj obj) : base(obj)
		{
			mDateStart = obj.mDateStart;
			mDateStop = obj.mDateStop;
			mRapName = obj.mRapName;
			// A null list stays null; otherwise the copy gets a new list with the same IDs.
			mMOList = obj.mMOList == null ? null : new List<int>(obj.mMOList);
			mRepType = obj.mRepType;
            mSummaryRep = obj.mSummaryRep;
            mDailyRep = obj.mDailyRep;
			mRepNumber = obj.mRepNumber;
		}

		public DateTime DateStart
		{
			get{ return mDateStart;}
			set{ mDateStart = value;}
		}

		public DateTime DateStop
		{
			get{ return mDateStop;}
			set{ mDateStop = value;}
		}

		public string RapName
		{
			get{ return mRapName;}
			set{mRapName = value;}
		}

		public string Serialize()
		{
			XMLDocSupport doc = new XMLDocSupport("Params");
			doc.InitDocument();
			doc.PutValuePL("/DateStart", mDateStart);
			doc.PutValuePL("/DateStop", mDateStop);
			doc.PutValue("/RapName", mRapName);
			doc.PutValue("/MOIDs", GetIdsMOStr(mMOList));
			doc.PutValue("/RepType", (int)mRepType);
			doc.PutValue("/RepNumber", mRepNumber);
			SerializeTTParamsObj(doc);
			return doc.DocumentRootXML;
		}

		public ReportMainParameter GetMainParameter()
		{
			return null;
		}
		public void Deserialize(string xml)
		{
			XMLDocSupport doc = new XMLDocSupport("Params");
			doc.LoadXML(xml);

			mDateStart = doc.GetDateTime("/DateStart");
			mDateStop = doc.GetDateTime("/DateStop");
			mRapName = doc.GetString("/RapName");
			string moids = doc.GetString("/MOIDs");
			// After loading, mMOList always holds a list object, while the parameterless
			// constructor leaves it null.
			mMOList = AGS.ParseIntegerCommaString(moids).ToList<int>();
			mRepType = (RzpUrRepType)doc.GetInt("/RepType");
			mRepNumber = doc.GetString("/RepNumber");
			DeserializeTTParamsObj(doc);
		}

		public string GetIdsMOStr(List<int> lst)
		{
			return AGS.IntListToStr(lst);
		}

		public List<int> GetMOListFiltrByTags()
		{
			// The base class receives both the ID list and its string form from GetIdsMOStr.
			return base.GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList));
		}
		public string GetMOListFiltrByTagsStr()
		{
			return AGS.IntListToStr(GetMOListFiltrByTags());
		}

		public List<int> MOList
		{
			get { return mMOList; }
			set { mMOList = value; }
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

		public string RepNumber
		{
			get { return mRepNumber; }
			set { mRepNumber = value; }
		}
	}
}
