using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using FentaTo.Log;
using Torlafen.DataTypes;
using Torlafen.DBTools;

namespace Torlafen.Kernel
{
    /// <summary>
    /// The events of one aggregate (routes unless told otherwise) of one vehicle over a period, read
    /// once, to tell the distance driven and the time spent in them between any two moments of the
    /// period (e.g. between two refuellings).
    /// </summary>
    public class RoutesLst : List<RoutesLst.RouteItem>
    {
        public class RouteItem
        {
            public DateTime Start;
            public DateTime Stop;
            /// <summary>Distance of the whole event in km; 0 when unknown.</summary>
            public double Distance;
        }

        public void LoadList(int idMO, DateTime start, DateTime stop)
        {
            LoadList(idMO, start, stop, SystemAgregation.RouteSTD);
        }

        /// <summary>
        /// Reads the vehicle's events of the aggregate that overlap the period, in time order, in
        /// place of what the list held. A database error is logged and leaves the list as read so far.
        /// </summary>
        public void LoadList(int idMO, DateTime start, DateTime stop, SystemAgregation aggregation)
        {
            Clear();
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append(" SELECT ei.start, ei.stop, ei.distance ");
                stmt.Append(" FROM Events ei ");
                stmt.Append(" JOIN EventConditions eic ON eic.idEventCondition = ei.idEventCondition ");
                stmt.Append(" WHERE ei.idMeasureObject = @idMO ");
                stmt.Append("   AND eic.idAggregateValue = @idAggregateValue ");
                stmt.Append("   AND ei.start < @stop ");
                stmt.Append("   AND ei.stop > @start ");
                stmt.Append(" ORDER BY ei.start ");
                stmt.AddParameter("@idMO", SqlDbType.Int, idMO);
                stmt.AddParameter("@idAggregateValue", SqlDbType.Int, (int)aggregation);
                stmt.AddParameter("@start", SqlDbType.DateTime, start);
                stmt.AddParameter("@stop", SqlDbType.DateTime, stop);
                stmt.PrepareQuery();
                SqlDataReader r = stmt.Execute();
                while (r.Read())
                {
                    RouteItem item = new RouteItem();
                    item.Start = stmt.GetDateTime(0);
                    item.Stop = stmt.GetDateTime(1);
                    item.Distance = stmt.IsNull(2) ? 0.0 : stmt.GetDouble(2);
                    Add(item);
                }
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
        }

        /// <summary>
        /// Distance driven between the two moments; an event only partly inside counts in
        /// proportion to its time inside (half of a 10 km route gives 5 km).
        /// </summary>
        public double GetLen(DateTime from, DateTime to)
        {
            double len = 0.0;
            foreach (RouteItem item in this)
            {
                double inside = Overlap(item, from, to);
                double whole = (item.Stop - item.Start).TotalSeconds;
                if (inside <= 0)
                    continue;
                len += whole > 0 ? item.Distance * inside / whole : item.Distance;
            }
            return len;
        }

        /// <summary>Seconds spent in the events between the two moments.</summary>
        public int GetTime(DateTime from, DateTime to)
        {
            double time = 0.0;
            foreach (RouteItem item in this)
            {
                double inside = Overlap(item, from, to);
                if (inside > 0)
                    time += inside;
            }
            return (int)time;
        }

        private static double Overlap(RouteItem item, DateTime from, DateTime to)
        {
            DateTime s = item.Start > from ? item.Start : from;
            DateTime e = item.Stop < to ? item.Stop : to;
            return (e - s).TotalSeconds;
        }
    }
}
