/*
 * Raises an alert when a RouteEnd summary shows a visited point count that differs from the
 * route's point count, ignoring old routes.
 */
using System;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    class LostPointParams : AlertParams
    {
        public LostPointParams()
        {

        }

        public override bool Check(AlertMessage msg)
        {
            if (msg.Type != AlertMessageTypes.RouteEnd)
                return false;

            RouteEndMessage withEnd = (RouteEndMessage)msg;
            RouteSummary summary = withEnd.Data;

            // Routes that stopped more than two days before local now, or started more than three
            // days before it, are ignored. A missing start or stop time skips that test.
            if (summary.RouteStop.HasValue &&
                summary.RouteStop.Value < DateTime.Now.AddDays(-2))
                return false;
            if (summary.RouteStart.HasValue &&
                summary.RouteStart.Value < DateTime.Now.AddDays(-3))
                return false;

            if(summary.PointsVisited == summary.RoutePoints)
                return false;

            // mAlertStart stays null when the route start is unknown.
            mAlertStart = summary.RouteStart;            

            return true;
        }

        public override void SetParams(String par)
        {
            base.SetParams(par);
        }
    }
}
