/*
 * Reads the stays of one or more vehicles in areas within a time window from the database. It
 * joins events, their conditions, the event-area links and the areas, and keeps each event that
 * overlaps the window, whose condition aggregates the in-area value and whose area link flag is 1.
 * Each result row becomes one AreaStaying. The single-vehicle overload wraps the list overload,
 * and JoinNames builds a display label from an area's name and description.
 */
using System;
using System.Collections.Generic;

using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Utils;

using FentaTo.Log;

namespace Torlafen.Kernel
{
    public class AreaStaying
    {
        /// <summary>
        /// One row of the area query: the area, the vehicle, the event's own start and stop, and
        /// the trimmed area name and info.
        /// </summary>
        public int idArea;
        public int idMO;
        public DateTime start;
        public DateTime end;
        public string name;
        public string desc;
    }

    public static class Areas
    {
        /// <summary>
        /// Nalazi boravke vozila u zonama
        /// </summary>
        /// <param name="from">Period od</param>
        /// <param name="to">Period do</param>
        /// <param name="idMO">Id vozila</param>
        public static List<AreaStaying> AreasStayList(DateTime from, DateTime to, int idMO)
        {
            // Wraps the single id in a one-element list so both overloads share one query.
            return AreasStayList(from, to, new List<int> {idMO});
        }
        /// <summary>
        /// Nalazi boravke vozila u zonama
        /// </summary>
        /// <param name="from">Period od</param>
        /// <param name="to">Period do</param>
        /// <param name="idMOs">Lista vozila</param>
        public static List<AreaStaying> AreasStayList(DateTime from, DateTime to, List<int> idMOs)
        {
            List<AreaStaying> ret = new List<AreaStaying>();
            // An empty id list gives null, not an empty list, so callers must check for null.
            if (idMOs.Count < 1) return null;
            SqlStmt q = null;
            try
            {
                q = new SqlStmt(AGS.SqlConn);
                q.InitQuery();
                q.Append("SELECT ei.start, ei.stop, RTRIM(a.name), RTRIM(a.info), a.idArea, ei.idMeasureObject ");
                q.Append("  FROM Events ei JOIN EventConditions eic ON ei.idEventCondition = eic.idEventCondition ");
                q.Append("  JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
                q.Append("  JOIN Areas a ON ea.idArea = a.idArea ");
                // Overlap test: an event from 09:00 to 11:00 matches a 10:00–12:00 window. Start
                // and stop are returned unclipped, so they can lie outside the window.
                q.Append(" WHERE ei.start < @stop ");
                q.Append("   AND ei.stop > @start ");
                q.Append("   AND eic.idAggregateValue = @idAreaAgg ");
                q.Append("   AND ea.flag = 1 ");
                // The vehicle ids are formatted into the SQL text as an IN list rather than bound
                // as parameters.
                q.AppendFormat("AND ei.idMeasureObject IN ({0}) ", AGS.IntListToStr(idMOs));
                // Rows come back grouped by vehicle and in start order within each vehicle, and
                // the list keeps that order.
                q.Append(" ORDER BY ei.idMeasureObject, ei.start ");

                q.AddParameter("@start", System.Data.SqlDbType.DateTime, from);
                q.AddParameter("@stop", System.Data.SqlDbType.DateTime, to);
                q.AddParameter("@idAreaAgg", System.Data.SqlDbType.Int, (int)EAggregateValues.aggInArea);
                q.PrepareQuery();

                q.Execute();
                while (q.Read())
                {
                    AreaStaying obj = new AreaStaying();
                    obj.start = q.GetDateTime(0);
                    obj.end = q.GetDateTime(1);
                    // A NULL column becomes "" before normalizing and trimming, so name and desc
                    // are never null.
                    obj.name = GMarkupLabel.Normalize(q.GetString(2, "")).Trim();
                    obj.desc = GMarkupLabel.Normalize(q.GetString(3, "")).Trim();
                    obj.idArea = q.GetInt32(4);
                    obj.idMO = q.GetInt32(5);
                    ret.Add(obj);
                }
                q.Close();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                // Only SqlException is caught; it is logged and yields null, and any other
                // exception propagates.
                return null;
            }
            return ret;
        }

        /// <summary>
        /// sn and sd pick the parts, with a space only when both are shown:
        /// ("Depot","North",true,true) gives "Depot North" and (true,false) gives "Depot".
        /// </summary>
        public static string JoinNames(string name, string desc, bool sn, bool sd)
        {
            string sp = (sn && sd) ? " " : "";
            string n = (sn) ? name : "";
            string d = (sd) ? desc : "";
            return String.Format("{0}{1}{2}", n, sp, d);
        }
    }
}
