using System;
using System.Collections.Generic;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// Parameters of the fuel and other parameters' values of a vehicle report (RZZIP_PO): date
    /// range, the vehicle's name for the header and the parameters (sensors) whose values are read.
    /// The other fuel reports open it for a chosen vehicle and period.
    /// </summary>
    public class RzzipPoParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;

        public RzzipPoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            VehicleName = "";
            ParamList = new List<ParameterObj>();
        }

        /// <summary>
        /// Copy constructor; obj must not be null. The parameter list is copied, its items shared.
        /// </summary>
        public RzzipPoParamsObj(RzzipPoParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            VehicleName = obj.VehicleName;
            ParamList = obj.ParamList == null ? null : new List<ParameterObj>(obj.ParamList);
        }

        public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }
        public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }
        public string VehicleName { get; set; }
        public List<ParameterObj> ParamList { get; set; }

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
