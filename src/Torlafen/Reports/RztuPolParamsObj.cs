/*
 * Holds one report's settings: a date range, a name, a list of integer ids, several switches, a
 * day mask, an hour range and a shift number, and turns them into and out of XML under a "Params"
 * root. Serialize writes each field under its own path and then has the base class add its values
 * to the same document. Deserialize reads the same paths in the same order and then has the base
 * class read its part. The copy constructor gives each copy its own id list and day array. The
 * filtering methods hand the id list, in list and string form, to a base-class method.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports
{
    public class RztuPolParamsObj : TTParamsObj, IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private String mRapName;
        /// <summary>
        /// Null stands for no ids: the default constructor sets it, and Deserialize sets it again
        /// when the stored string holds no ids.
        /// </summary>
        private List<int> mMOList;

        private bool mMainTank;
        private bool mOtherTank;
        private bool mTanks;
        private bool mLosses;
        private bool mByShifts;

        /// <summary>
        /// Null by default; it is stored as a string through AGS.BoolTabToStr and read back with
        /// AGS.BoolTabFromStr.
        /// </summary>
        bool[] mDays;
        int mFromHour;
        int mToHour;
        int mShiftNo;


        public RztuPolParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mMOList = null;

            mMainTank = true;
            mOtherTank = false;
            mTanks = true;
            mLosses = true;
            mDays = null;
            mByShifts = true;

            mFromHour = 0;
            // 86399 equals 24 × 3600 − 1, so together with mFromHour = 0 the default range ends
            // well above 23 despite the field's name.
            mToHour = 86399;
            mShiftNo = 0;
        }

        public RztuPolParamsObj(RztuPolParamsObj obj)
            : base(obj)
        {
            this.mDateStart = obj.mDateStart;
            this.mDateStop = obj.mDateStop;
            this.mRapName = obj.mRapName;
            // A new list is built so that adding to or removing from one object's list leaves the
            // copy's list unchanged.
            this.mMOList = obj.mMOList != null ? new List<int>(obj.mMOList) : null;

            this.mMainTank = obj.mMainTank;
            this.mOtherTank = obj.mOtherTank;
            this.mTanks = obj.mTanks;
            this.mLosses = obj.mLosses;
            // The copy gets its own Days array, as MOList gets its own new list, so changing an
            // element through one object does not change it in the other.
            this.mDays = obj.mDays == null ? null : (bool[])obj.mDays.Clone();

            this.mByShifts = obj.mByShifts;
            this.mFromHour = obj.mFromHour;
            this.mToHour = obj.mToHour;
            this.mShiftNo = obj.mShiftNo;
        }

        public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }
        public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }
        public String RapName { get { return mRapName; } set { mRapName = value; } }

        #region IReportParameters Member
        public string Serialize()
        {
            XMLDocSupport xdks = new XMLDocSupport("Params");
            xdks.InitDocument();
            xdks.PutValuePL("/DateStart", mDateStart);
            xdks.PutValuePL("/DateStop", mDateStop);
            xdks.PutValue("/RapName", mRapName);
            // The list is joined by AGS.IntListToStr; Deserialize reads it back by splitting on
            // commas, and a null list is passed as it is.
            xdks.PutValue("/MOIDs", GetIdsMOStr(mMOList));

            xdks.PutValue("/MainTank", mMainTank);
            xdks.PutValue("/OtherTank", mOtherTank);
            xdks.PutValue("/Tanks", mTanks);
            xdks.PutValue("/Losses", mLosses);
            xdks.PutValue("/ByShifts", mByShifts);
            xdks.PutValue("/ShiftNo", mShiftNo);
            xdks.PutValue("/FromHour", mFromHour);
            xdks.PutValue("/ToHour", mToHour);
            xdks.PutValue("/Days", AGS.BoolTabToStr(mDays));

            // Base-class values go into the same document after the report values, so Deserialize
            // must read them back from that same document.
            base.SerializeTTParamsObj(xdks);

            return xdks.DocumentRootXML;
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport xds = new XMLDocSupport("Params");
            xds.LoadXML(xml);

            // The value from GetDateTime passes through Convert.ToDateTime before it is stored.
            mDateStart = Convert.ToDateTime(xds.GetDateTime("/DateStart"));
            mDateStop = Convert.ToDateTime(xds.GetDateTime("/DateStop"));
            mRapName = xds.GetString("/RapName");

            String owners = xds.GetString("/MOIDs");
            // A string with no ids, such as "" or ",,", gives a null list rather than an empty
            // one.
            mMOList = GetMoListFromStr(owners);

            mMainTank = xds.GetBool("/MainTank");
            mOtherTank = xds.GetBool("/OtherTank");
            mTanks = xds.GetBool("/Tanks");
            mLosses = xds.GetBool("/Losses");
            mByShifts = xds.GetBool("/ByShifts");
            mShiftNo = xds.GetInt("/ShiftNo");
            mFromHour = xds.GetInt("/FromHour");
            mToHour = xds.GetInt("/ToHour");

            String days = xds.GetString("/Days");
            mDays = AGS.BoolTabFromStr(days);

            base.DeserializeTTParamsObj(xds);
        }
        #endregion
        #region UtilMethods

        /// <summary>
        /// Example: "3,,7" splits into "3" and "7" (empty entries dropped) and gives [3, 7]. moIds
        /// must not be null, and Int32.Parse throws on an entry that is not a whole number, so one
        /// bad id stops the whole Deserialize.
        /// </summary>
        private List<int> GetMoListFromStr(String moIds)
        {
            String[] strTabIds = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strTabIds.Length == 0)
            {
                return null;
            }
            List<int> li = new List<int>();
            foreach (String ids in strTabIds)
            {
                li.Add(Int32.Parse(ids));
            }

            return li;
        }

        public string GetIdsMOStr(List<int> lst)
        {
            return AGS.IntListToStr(lst);
        }
        #endregion

        #region MethodsOfFiltring
        public List<int> GetMOListFiltrByTags()
        {
            // The base method gets both the list and its comma-joined string built by GetIdsMOStr.
            return GetLstMOsFromCarTags(this.mMOList, GetIdsMOStr(mMOList));
        }

        public string GetMOListFiltrByTagsStr()
        {
            // Runs the same base filtering as GetMOListFiltrByTags, then joins the result with
            // AGS.IntListToStr.
            return AGS.IntListToStr(base.GetLstMOsFromCarTags(this.mMOList, GetIdsMOStr(mMOList)));
        }
        #endregion

        #region MethodeOfReportSpecificParams
        public List<int> MOList { get { return mMOList; } set { mMOList = value; } }

        public bool MainTank { get { return mMainTank; } set { mMainTank = value; } }
        public bool OtherTank { get { return mOtherTank; } set { mOtherTank = value; } }
        public bool Tanks { get { return mTanks; } set { mTanks = value; } }
        public bool Losses { get { return mLosses; } set { mLosses = value; } }
        public bool ByShifts { get { return mByShifts; } set { mByShifts = value; } }
        public int ShiftNo { get { return mShiftNo; } set { mShiftNo = value; } }
        /// <summary>
        /// The getter hands out the stored array itself, so changing its elements changes this
        /// object's days.
        /// </summary>
        public bool[] Days { get { return mDays; } set { mDays = value; } }
        public int FromHour { get { return mFromHour; } set { mFromHour = value; } }
        public int ToHour { get { return mToHour; } set { mToHour = value; } }

        #endregion
    }

}
