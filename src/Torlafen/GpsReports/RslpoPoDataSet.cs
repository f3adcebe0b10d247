/*
 * Builds a stop report for one vehicle from consecutive trip events: ReadData loads the trips
 * overlapping the chosen period into EntryTable, and Recalculate turns each pair of neighbouring
 * trips into a stop row in ResultTable. Each stop gets a position taken from the trip ends, a text
 * and HTML place description when the maps module is loaded, and, when the ShowAreas setting is
 * on, the names of the areas active at the stop start. The area filter is applied last and drops
 * rows by their InArea flag. ReadData must run before Recalculate, and Parameters must be set
 * before either.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

using FentaTo.Log;

using DevComponents.DotNetBar;

using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Maps;
using static Torlafen.Maps.MInf;
using Torlafen.MapInterface;
using Torlafen.LangTools;
using Torlafen.Utils;
using Torlafen.Reports;
using Torlafen.Plugins;

namespace Torlafen.GpsReports
{
	/// <summary>
	/// Report data set whose input table holds trips and whose result table holds the stops between
	/// them.
	/// </summary>
	public class RslpoPoDataSet: ReportDataSet
	{
	    /// <summary>
	    /// Set only through Parameters; every query and filter reads it.
	    /// </summary>
	    RslpoPoParamsObj mParam;

	    /// <summary>
	    /// Defines the result columns; LayoverTime is in seconds, and the two position text columns
	    /// stay empty until Recalculate fills them.
	    /// </summary>
	    public RslpoPoDataSet()
		{
            AddColumn(ResultTable, "IdEvent", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "LayoverStart", System.Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "LayoverStop", System.Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "LayoverStartPoz", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "LayoverStartPozHtml", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "LayoverTime", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "Latitude", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "Longitude", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "InArea", System.Type.GetType("System.Boolean"));
		}

        public override IReportParameters Parameters
        {
            set
            {
                // Stores a new object built from the given one instead of the given instance; a
                // value of another type fails the cast.
                this.mParam = new RslpoPoParamsObj((RslpoPoParamsObj)value);
            }
            get { return mParam; }
        }

		/// <summary>
		/// Returns false only when the area lookup fails; otherwise RowsFetched ends up as the
		/// number of rows that remain.
		/// </summary>
		public override bool Recalculate()
		{
            List<PositionPoint> points = new List<PositionPoint>();

			UseResultTable = true;

            DataRow rowy;
            DataRow rownext;
            // Each stop lies between trip j and trip j+1, so n trips give at most n-1 stops, and
            // zero or one trip gives none; this relies on the rows being ordered by start time.
            int jmax = EntryTable.Rows.Count;
            for (int j = 0; j < jmax - 1; j++)
            {
                rowy = EntryTable.Rows[j];
                rownext = EntryTable.Rows[j + 1];

                // The stop runs from the end of one trip to the start of the next, e.g. a stop at
                // 10:00:00 and a next start at 10:15:30 give 15.5 minutes.
                TimeSpan diff = (DateTime)rownext["RouteStart"] - (DateTime)rowy["RouteStop"];

                // Keeps only stops of at least FilterTime minutes, e.g. with FilterTime 10 a 7
                // minute gap is skipped.
                if (mParam.Filter == RslpoPoParamsObj.StandFilter.SFGreaterThan &&
                    mParam.FilterTime > diff.TotalMinutes)
                {
                    continue;
                }

                // Keeps only stops of at most FilterTime minutes; any other filter value keeps
                // every stop.
                if (mParam.Filter == RslpoPoParamsObj.StandFilter.SFLessThan &&
                    mParam.FilterTime < diff.TotalMinutes)
                {
                    continue;
                }

                DataRow rowx = ResultTable.NewRow();

                rowx["IdEvent"] = rowy["IdEvent"];
                rowx["LayoverStart"] = rowy["RouteStop"];
                rowx["LayoverStop"] = rownext["RouteStart"];
                rowx["Latitude"] = rowy["LatitudeStop"];
                rowx["Longitude"] = rowy["LongitudeStop"];               
                // Uses the end point of the trip that starts the stop, and falls back to the next
                // trip's start point when the first is missing or out of range. Points is appended
                // in the same order as the rows that have a valid position.
                if (CorrectCoordinate(rowy["LatitudeStop"], rowy["LongitudeStop"]))
                {
                    points.Add(new PositionPoint((double)rowy["LongitudeStop"],(double)rowy["LatitudeStop"]));
                }            
                else if (CorrectCoordinate(rownext["LatitudeStart"], rownext["LongitudeStart"]))
                {
                    rowx["Latitude"] = rownext["LatitudeStart"];
                    rowx["Longitude"] = rownext["LongitudeStart"];
                    points.Add(new PositionPoint((double)rownext["LongitudeStart"],(double)rownext["LatitudeStart"]));
                }
                // Whole seconds with the fraction dropped, so the 15.5 minute example gives 930.
                rowx["LayoverTime"] = (int)diff.TotalSeconds;
                 ResultTable.Rows.Add(rowx);
            }
            // Add postion
            if (AGS.IsMapsModuleLoaded)
            {
                // Turns every collected point into a place description in one call; the result
                // list is read by the same index as points.
                GpsRepsMapDS mapDs = new GpsRepsMapDS(Maps.MInf.ModInfo.GetMapDataSource());
                List<PointDescription> pointDescription = mapDs.Degeocode(points);
                int i = 0;
                // Walks the rows in the order they were added and advances i only on rows with a
                // valid position, which keeps i in step with points.
                foreach (DataRow row in ResultTable.Rows)
                {
                    if (CorrectCoordinate(row["Latitude"], row["Longitude"]))
                    {
                        PointDescription description = null;
                        // A shorter description list leaves description null for the remaining
                        // points, and that null is passed on to the text builders.
                        if (i < pointDescription.Count)
                        {
                            description = pointDescription[i];
                        }
                        string str = "";
                        str = AGS.GetDegeolocalizeText(description, 0, points[i]);
                        // Line breaks become spaces so the plain text fits on a single table line.
                        str = str.Replace("\r\n", " ").Replace("\n", " ");
                        row["LayoverStartPoz"] = str;
                        row["LayoverStartPozHtml"] = AGS.GetDegeolocalizeHtml(description, 0, points[i]);
                        i++;
                    }
                }
            }


            XMLDocSupport cfg = AGS.Config;
            // Area names are looked up only when this configuration value is set, so without it
            // InArea stays empty and the area filter is not applied.
            if (cfg.GetValue("/Reports/RSLOT_PO/ShowAreas", false))
            {
                 if (!GetAreas())
                 {
                     return false;
                 }
                if (mParam.AreaFilter != RslpoPoParamsObj.AreasFilter.All)
                {
                    //row filtering
                    jmax = ResultTable.Rows.Count;
                    // Runs backwards so that removing a row does not shift the rows still to be
                    // checked.
                    for (int j = jmax - 1; j >= 0; j--)
                    {
                        DataRow row = ResultTable.Rows[j];
                        // An empty InArea counts as outside; a row stays only when its in-area
                        // state matches whether the filter asks for rows inside an area.
                        if ((!(System.DBNull.Value.Equals(row["InArea"])) && ((bool)row["InArea"])) != 
                            (mParam.AreaFilter == RslpoPoParamsObj.AreasFilter.InArea))
                        {
                            ResultTable.Rows.Remove(row);
                        }
                    }
                }
            }

            RowsFetched = this.ResultTable.Rows.Count;

            return true;
        }

        /// <summary>
        /// Returns true only when both values are present and within ±180 for longitude and ±90 for
        /// latitude, bounds included; the values must be doubles for the casts to work.
        /// </summary>
        private bool CorrectCoordinate(object latitude, object longitute)
        {
            if (longitute != System.DBNull.Value &&
                latitude != System.DBNull.Value)
            {
                double lon = (double)longitute;
                double lat = (double)latitude;
                if (System.Math.Abs(lon) > 180)
                {
                    return false;
                }
                if (System.Math.Abs(lat) > 90)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

		public override bool ReadData()
		{
            SqlStmt sql = null;

            // Stays -1 unless the rows load, so a failed read leaves no row count.
            RowsFetched = -1;

            try
            {
                sql = new SqlStmt(AGS.SqlConn);
                sql.InitQuery();

                // Selects trips with aggregate value 1 for the vehicle that overlap the period: a
                // trip is included when it starts before DateStop and ends after DateStart, so
                // trips crossing either edge count too.
                sql.Append("   SELECT ei.idEvent AS IdEvent, ei.start AS RouteStart, ei.stop AS RouteStop,       ");
                sql.Append("          el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart,    ");
                sql.Append("          el.latitudeStop AS LatitudeStop, el.longitudeStop AS LongitudeStop         ");
                sql.Append("     FROM EventConditions eic, Events ei, EventsLocation el                          ");
                sql.Append("    WHERE eic.idAggregateValue = @idWorkAgg                                          ");
                sql.Append("      AND ei.idEventCOndition = eic.idEventCondition                                 ");
                sql.Append("      AND el.idEvent = ei.idEvent                                                    ");
                sql.Append("      AND ei.idMeasureObject = @idMeasureObject                                      ");
                sql.Append("      AND ei.start < @stop                                                           ");
                sql.Append("      AND ei.stop > @start                                                           ");
                // The order by start time is what lets Recalculate pair each row with the next
                // one.
                sql.Append(" ORDER BY RouteStart;                                                                "); 
                sql.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                sql.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                sql.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
                sql.AddParameter("@idWorkAgg", SqlDbType.Int, 1);

                sql.PrepareQuery();

                EntryTable.Load(sql.Execute());
                RowsFetched = EntryTable.Rows.Count;

                sql.Close();
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sql != null)
                {
                    sql.Close();
                }
            }

            // Only reached after a successful load.
            return base.ReadData();
		}

        /// <summary>
        /// Appends the names of the areas active at each stop start to the row's position text and
        /// sets InArea; returns false after a database error has been shown.
        /// </summary>
        private bool GetAreas()
        {
            SqlStmt sql = null;
            try
            {
                sql = new SqlStmt(AGS.SqlConn);
                sql.InitQuery();

                // Looks for area events with aggregate value 4 and flag 1 for the vehicle that
                // span the given instant; the instant is set per row before each run.
                sql.Append("SELECT RTRIM(a.name) ");
                sql.Append("  FROM Events ei ");
                sql.Append("  JOIN EventConditions eic ON (ei.idEventCondition = eic.idEventCondition) ");
                sql.Append("  JOIN EventsAreas ea ON (ea.idEvent = ei.idEvent) ");
                sql.Append("  JOIN Areas a ON (ea.idArea = a.idArea) ");
                sql.Append(" WHERE ei.start < @myDateTime ");
                sql.Append("   AND ei.stop > @myDateTime ");
			    sql.Append("   AND eic.idAggregateValue = @idAreaAgg ");
                sql.Append("   AND ea.flag = 1 ");
				sql.Append("   AND ei.idMeasureObject = @idMeasureObject ");

                sql.AddParameter("@myDateTime", SqlDbType.DateTime);
                sql.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
                sql.AddParameter("@idAreaAgg", SqlDbType.Int, 4);

                sql.PrepareQuery();

                string locationDegeolocHtml = "";
                string locationDegeol = "";

                // Runs the prepared query once per stop; rows with no LayoverStart keep their text
                // and an empty InArea.
                foreach (DataRow row in ResultTable.Rows)
                {
                    if (!row["LayoverStart"].Equals(System.DBNull.Value))
                    {
                        sql.SetValue("@myDateTime", row["LayoverStart"]);

                        sql.Execute();
                        locationDegeolocHtml = "";
                        locationDegeol = "";
                        int icount = 0;
                        // The plain text puts "; " before every name so it reads as a continuation
                        // of the position text, while the HTML joins names with "; " only between
                        // them; areas A and B give "; A; B" and "A; B".
                        while (sql.Read())
                        {
                            if (icount == 0)
                            {
                                locationDegeolocHtml += GMarkupLabel.Normalize(sql.GetString(0, ""));
                                locationDegeol += "; ";
                                locationDegeol += GMarkupLabel.Normalize(sql.GetString(0, ""));
                            }
                            else
                            {
                                locationDegeolocHtml += "; ";
                                locationDegeolocHtml += GMarkupLabel.Normalize(sql.GetString(0, ""));
                                locationDegeol += "; ";
                                locationDegeol += GMarkupLabel.Normalize(sql.GetString(0, ""));
                            }
                            icount++;
                        }
                        if (icount > 0)
                        {
                            // The HTML names are shown on their own line in bold colour; with no
                            // area nothing is added.
                            locationDegeolocHtml = string.Format("<br/><font color='#0078af'><b>{0}</b></font>", locationDegeolocHtml);
                        }
                        row["LayoverStartPozHtml"] = row["LayoverStartPozHtml"].ToString() + locationDegeolocHtml;
                        row["LayoverStartPoz"] = row["LayoverStartPoz"].ToString() + locationDegeol;

                        row["InArea"] = icount > 0;

                        // The reader is closed before the next row runs the same statement again.
                        sql.CloseReader();
                    }
                }

                sql.Close();
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sql != null)
                {
                    sql.Close();
                }
            }
            return true;

        }
	}
}
