using System;

using Torlafen.Kernel;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Parameters of the RRT_TR report (one planned route against its execution): the vehicle,
    /// the period of the report that opened it, and the route with its own start, stop, break time
    /// and schedule. It is opened from RRT_PO and RPT_POL rows, never on its own.
    /// </summary>
    public class RrtTrParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;

        public RrtTrParamsObj()
        {
            mDateStart = AGS.Reports.DefaultStart("RRT_TR").ToUniversalTime();
            mDateStop = AGS.Reports.DefaultStop("RRT_TR").ToUniversalTime();
            VehicleName = "";
            PlanRouteName = "";
            // -1 marks "no vehicle" and "no route".
            MOID = -1;
            RouteID = -1;
        }

        public RrtTrParamsObj(RrtTrParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            MOID = obj.MOID;
            VehicleName = obj.VehicleName;
            DateStartRoute = obj.DateStartRoute;
            DateStopRoute = obj.DateStopRoute;
            PlanRouteName = obj.PlanRouteName;
            RouteID = obj.RouteID;
            BreakTime = obj.BreakTime;
            IdRoutePlannerSchedule = obj.IdRoutePlannerSchedule;
        }

        #region IReportParameters Members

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

        /// <summary>
        /// The parameters come from the row of the report that opens this one, so they are not
        /// kept between sessions.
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

        #endregion

        public int MOID { get; set; }
        public string VehicleName { get; set; }
        /// <summary>
        /// Planned start and stop of the route (UTC).
        /// </summary>
        public DateTime DateStartRoute { get; set; }
        public DateTime DateStopRoute { get; set; }
        public string PlanRouteName { get; set; }
        /// <summary>
        /// RoutePlanners.idRoutePlanner.
        /// </summary>
        public int RouteID { get; set; }
        /// <summary>
        /// The route's default break at each point, in seconds.
        /// </summary>
        public int BreakTime { get; set; }
        /// <summary>
        /// RoutePlannersSchedule.idRoutePlannersSchedule.
        /// </summary>
        public int IdRoutePlannerSchedule { get; set; }
    }
}
