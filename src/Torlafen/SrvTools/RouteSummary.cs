/*
 * Plain data record summarising a route for an IdMO in a named database: name, optional start and
 * stop times, planner identifiers, and counts of route points and visited points.
 */
using System;
using Torlafen.DataTypes;


namespace Torlafen.SrvTools
{
    public class RouteSummary
    {
        public string DBName    = "";// Nazwa bazy 
        public int    IdMO      = 0;
        public string RouteName = "";
        public DateTime? RouteStart = null;
        public DateTime? RouteStop  = null;
        public int    IdRoutePlannerShedule = 0;
        public int    IdRoutePlannerExecution = 0;
        public int    RoutePoints = 0;
        public int    PointsVisited = 0;
    }
}
