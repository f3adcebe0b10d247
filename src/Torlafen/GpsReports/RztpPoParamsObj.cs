using System;
using System.Collections.Generic;
using  Torlafen.Kernel;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Report parameters: date range and selected vehicle IDs, plus tag settings from the base
    /// class.
    /// </summary>
    public class RztpPoParamsObj : TTParamsObj,IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;

        private string mRapName;
        private List<int> mMOList;
        public RztpPoParamsObj()
        {
            mDateStart = System.DateTime.Now;
            mDateStop = System.DateTime.Now;
            mMOList = null;
        }

        public RztpPoParamsObj(RztpPoParamsObj obj)
            : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            // The copy gets its own list; a null source list stays null.
            mMOList = obj.mMOList == null ? null : new List<int>(obj.mMOList);
            SelParams = obj.SelParams;
            Sum = obj.Sum;
            OrgUnits = obj.OrgUnits;
        }

        /// <summary>Description of the chosen objects for the report header.</summary>
        public string SelParams { get; set; }

        /// <summary>true: one sum for the period; false: by intervals.</summary>
        public bool Sum { get; set; }

        /// <summary>Organisational units the report was asked for (drill-down from RZTP_JO).</summary>
        public int[] OrgUnits { get; set; }

        public DateTime DateStart
        {
            get { return mDateStart;  }

            set { mDateStart = value;  }
        }

        public DateTime DateStop
        {
            get { return mDateStop;  }

            set { mDateStop = value;  }
        }

        public string RapName
        {
            get { return mRapName;  }

            set { mRapName = value;  }
        }

        public List<int> MOList
        {
            get { return mMOList;  }

            set { mMOList = value;  }
        }


        /// <summary>
        /// Nothing is serialised, so these parameters cannot be restored from a saved string.
        /// </summary>
        public string Serialize()
        {
           return "";
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
        }
    }
}
