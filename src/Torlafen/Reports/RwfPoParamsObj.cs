/*
 * Holds the settings for one report run: a date range, a report name, vehicle and tag id lists, an
 * AllCars flag, a daily norm and optional distance and route-time values. Serialize and
 * Deserialize round-trip only RapName, DateStart and DateStop through an XML document rooted at
 * "Params". The other settings are kept only on the object and carried over by the copy
 * constructor. GetMoListFromStr turns comma-separated id text into a list, and the two Str
 * properties turn the lists back into text through AGS.IntListToStr.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;

using Torlafen.Utils;
using Torlafen.Kernel;


namespace Torlafen.Reports
{
    public class RwfPoParamsObj : IReportParameters
    {

        /// <summary>
        /// A new object starts with both dates at the current local time, so the range is
        /// zero-length until it is set. The lists, Distance and RoutesTime start null, AllCars
        /// starts true and DailyNorm starts at zero.
        /// </summary>
        public RwfPoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mMOList = null;
            mTagsList = null;
            mAllCars = true;
            mDailyNorm = 0;
            mDistance = null;
            mRoutesTime = null;

        }

        /// <summary>
        /// Copies the selection settings and RapName.
        /// </summary>
        public RwfPoParamsObj(RwfPoParamsObj obj)
        {
            // The lists are assigned by reference, so the copy and the source share the same
            // MOList and TagsList instances, and a change to either list shows through both
            // objects.
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mMOList = obj.mMOList;
            mTagsList = obj.mTagsList;
            mAllCars = obj.mAllCars;
            mDailyNorm = obj.mDailyNorm;
            mDistance = obj.mDistance;
            mRoutesTime = obj.mRoutesTime;
        }

        protected DateTime mDateStart;
        public DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }

        protected DateTime mDateStop;
        public DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }

        protected string mRapName;
        public string RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }


        #region IReportParameters Members

        public string Serialize()
        {
            XMLDocSupport xsup = new XMLDocSupport("Params");
            xsup.InitDocument();

            xsup.PutValue("/RapName", mRapName);
            xsup.PutValuePL("/DateStart", mDateStart);
            xsup.PutValuePL("/DateStop", mDateStop);

            return xsup.DocumentRootXML;
        }

        public ReportMainParameter GetMainParameter()
        {
            // This parameter set offers no main parameter, so callers always get null here.
            return null;
        }


        public void Deserialize(string xml)
        {
            XMLDocSupport xsup = new XMLDocSupport("Params");

            xsup.LoadXML(xml);

            // Only the three serialized values are restored here, so the lists, AllCars,
            // DailyNorm, Distance and RoutesTime keep whatever this object already held.
            mDateStart = xsup.GetDateTime("/DateStart");
            mDateStop = xsup.GetDateTime("/DateStop");
            mRapName = xsup.GetString("/RapName");
        }

        List<int> GetMoListFromStr(string moIds)
        {
            // Empty pieces are dropped, so "3,,7," gives 3 and 7. An empty string or one made only
            // of commas gives no pieces and returns null rather than an empty list. A non-numeric
            // piece such as "a" makes int.Parse throw.
            string[] carIds = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (carIds.Length == 0)
                return null;

            List<int> ret = new List<int>();
            foreach (string carId in carIds)
            {
                ret.Add(int.Parse(carId));
            }

            return ret;
        }

        protected List<int> mMOList;
        public List<int> MOList
        {
            get { return mMOList; }
            set
            {
                mMOList = value;
            }
        }

        public string MOListStr
        {
            get
            {
                // The text is rebuilt from the current list on every read, and there is no setter.
                return AGS.IntListToStr(mMOList);
            }
        }


        protected bool mAllCars = true;
        public bool AllCars
        {
            get { return mAllCars; }
            set { mAllCars = value; }
        }

        protected List<int> mTagsList;
        public List<int> TagsList
        {
            get { return mTagsList; }
            set
            {
                mTagsList = value;
            }
        }

        public string TagsListStr
        {
            get
            {
                return AGS.IntListToStr(mTagsList);
            }
        }

        protected int mDailyNorm;
        public int DailyNorm
        {
            get { return mDailyNorm; }
            set { mDailyNorm = value; }
        }



        /// <summary>
        /// Null is kept apart from zero, so an unset distance can be told from a distance of 0.
        /// </summary>
        protected int? mDistance;
        public int? Distance
        {
            get { return mDistance; }
            set { mDistance = value; }
        }

        protected int? mRoutesTime;
        public int? RoutesTime
        {
            get { return mRoutesTime; }
            set { mRoutesTime = value; }
        }


        #endregion
    }

}
