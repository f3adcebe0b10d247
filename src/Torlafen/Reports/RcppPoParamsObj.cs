using System;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// Parameters of the vehicle's work time report (RCPP_PO): date range and the vehicle; MOID -1
    /// means no vehicle is chosen.
    /// </summary>
    public class RcppPoParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private int mMOID;
        private string mVehicleName;

        public RcppPoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mMOID = -1;
            mVehicleName = "";
        }

        /// <summary>
        /// Copy constructor; obj must not be null.
        /// </summary>
        public RcppPoParamsObj(RcppPoParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mMOID = obj.mMOID;
            mVehicleName = obj.mVehicleName;
        }

        public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }
        public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }
        public int MOID { get { return mMOID; } set { mMOID = value; } }
        public string VehicleName { get { return mVehicleName; } set { mVehicleName = value; } }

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
