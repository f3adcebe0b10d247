/*
 * Bundles a route's vehicle, name, time span, break time and visit points with a show mode.
 */
using System;
using System.Collections.Generic;
using Torlafen.MapControl;

namespace Torlafen.Maps
{
    public class RrtPoMapData
    {
        public int MOID;
        /// <summary>
        /// The enum starts at 1, so this initializer keeps a new instance off the unnamed value 0.
        /// </summary>
        public ShowType Type = ShowType.PlanPoints;
        public int IDRoute;
        public string VehicleName;
        public string VehicleRefNr;
        public string RouteName;
        public DateTime Start;
        public DateTime Stop;
        public int BreakTime;

        public Dictionary<int, int> VisitPoints = new Dictionary<int, int>();

        public int IdRoutePlannerSchedule;
        #region Nested type: ShowType

        public enum ShowType
        {
            PlanPoints = 1,
            PlanRoute = 2
        }

        #endregion
    }
}
