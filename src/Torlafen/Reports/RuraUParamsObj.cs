/*
 * Holds the date range and report name for the RURA_U report. RuraUDataSet keeps its own copy
 * through the copy constructor, and its query reads DateStart and DateStop as the BETWEEN bounds.
 */
using System;

using Torlafen.Kernel;

namespace Torlafen.Reports
{
    public class RuraUParamsObj : IReportParameters
    {
        #region atrybuty

        private DateTime mDateStart;
        private DateTime mDateStop;
        private String mRapName;

        #endregion

        public RuraUParamsObj()
        {
            // Both dates start at the same current local time, so a fresh object describes a
            // zero-length range until the dates are set.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
        }

        /// <summary>
        /// Copies all three fields; obj must not be null.
        /// </summary>
        public RuraUParamsObj(RuraUParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
        }

        #region Gettery i Settery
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

        public string Serialize()
        {
            return "";
        }

        #endregion

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }


        public void Deserialize(string xml)
        {
        }
    }
}
