using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// Parameters of the visits of areas report (ROK_OO): date range, the areas and the vehicles
    /// (filtered by the tags of the base class).
    /// </summary>
    public class RokOoParamsObj : TTParamsObj, IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;

        public RokOoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            VehicleIds = new List<int>();
            Areas = new List<int>();
        }

        /// <summary>
        /// Copy constructor; obj must not be null. The lists are copied.
        /// </summary>
        public RokOoParamsObj(RokOoParamsObj obj)
            : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            VehicleIds = new List<int>(obj.VehicleIds);
            Areas = new List<int>(obj.Areas);
        }

        public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }
        public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }
        public List<int> VehicleIds { get; set; }
        public List<int> Areas { get; set; }

        /// <summary>The chosen vehicles left by the tag filter, as a comma separated list.</summary>
        public string GetVehiclesIDCommaStringFilteredByTags()
        {
            return AGS.IntListToStr(GetLstMOsFromCarTags(VehicleIds, AGS.IntListToStr(VehicleIds)));
        }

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
