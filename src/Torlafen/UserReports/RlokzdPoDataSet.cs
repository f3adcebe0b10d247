/*
 * Builds the rows of an event report for one measure object and time window, each with the event's
 * start position written out as text. ReadData fills EntryTable from the database, and Recalculate
 * then copies each row into ResultTable. During that copy, Recalculate collects the valid start
 * coordinates and, when the maps module is loaded, turns them into place descriptions. Recalculate
 * depends on the rows and parameters that ReadData leaves behind, so ReadData must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Reports;
using FentaTo.Log;
using Torlafen.MapInterface;
using Torlafen.MapControl;
using static Torlafen.Maps.MInf;
using Torlafen.GpsReports;

namespace Torlafen.UserReports
{
  public class RlokzdPoDataSet : ReportDataSet
  {
    /// <summary>
    /// Holds the parameters used by ReadData; it stays null until the Parameters setter is called.
    /// </summary>
    private RlokzdPoParamsObj mParam;
    /// <summary>
    /// The ResultTable columns match the aliases in ReadData's query, plus three text columns that
    /// Recalculate fills with position and coordinate text.
    /// </summary>
    public RlokzdPoDataSet()
    {
      // The result table used for the report
      AddColumn(ResultTable, "EventName", Type.GetType("System.String"));
      AddColumn(ResultTable, "IdEvent", Type.GetType("System.Int32"));
      AddColumn(ResultTable, "EventStartTime", Type.GetType("System.DateTime"));
      AddColumn(ResultTable, "EventStopTime", Type.GetType("System.DateTime"));
      AddColumn(ResultTable, "EventStartPozHtml", Type.GetType("System.String"));
      AddColumn(ResultTable, "EventStartPoz", Type.GetType("System.String"));
      AddColumn(ResultTable, "EventCoords", Type.GetType("System.String"));
      AddColumn(ResultTable, "LatitudeStart", Type.GetType("System.Double"));
      AddColumn(ResultTable, "LongitudeStart", Type.GetType("System.Double"));
      AddColumn(ResultTable, "LocationStartTime", Type.GetType("System.DateTime"));
      AddColumn(ResultTable, "EventStartTimeDif", Type.GetType("System.Int32"));
    }

    public override IReportParameters Parameters
    {
      set
      {
        // Stores a new object built from the one passed in, not the caller's instance. A value of
        // any other parameter type fails the cast and throws.
        mParam = new RlokzdPoParamsObj((RlokzdPoParamsObj)value);
      }
      get
      {
        return mParam;
      }
    }

    public override bool Recalculate()
    {
      // Valid start positions, in ResultTable row order; the same list is passed to Degeocode and
      // then indexed by countCorrect.
      List<PositionPoint> tempPositionPoint = new List<PositionPoint>();
      UseResultTable = true;

      foreach (DataRow row in EntryTable.Rows)
      {
        DataRow r = ResultTable.NewRow();
        r["EventName"] = row["EventName"];
        r["IdEvent"] = row["IdEvent"];
        r["EventStartTime"] = row["EventStartTime"];
        r["EventStopTime"] = row["EventStopTime"];
        r["LatitudeStart"] = row["LatitudeStart"];
        r["LongitudeStart"] = row["LongitudeStart"];
        r["LocationStartTime"] = row["LocationStartTime"];
        r["EventStartTimeDif"] = row["EventStartTimeDif"];

        //Start
        double _lat;
        // A missing coordinate becomes 361, which lies outside every degree range for latitude and
        // longitude, so rows without a location fail the coordinate check.
        if (!DBNull.Value.Equals(row["LatitudeStart"])) { _lat = (double)row["LatitudeStart"]; }
        else { _lat = 361; }
        double _lon;
        if (!DBNull.Value.Equals(row["LongitudeStart"])) { _lon = (double)row["LongitudeStart"]; }
        else { _lon = 361; }

        // Only rows that pass this check add a point to the list; the second pass repeats the same
        // check in the same row order so its indexes stay in step with this list.
        if (LonLat.CorectCoordinate(_lon, _lat))
        {
          PositionPoint pp = new PositionPoint(_lon, _lat);
          tempPositionPoint.Add(pp);

          // Placeholders shown when the maps module is not loaded; rows without valid coordinates
          // keep DBNull here.
          r["EventStartPozHtml"] = "-";
          r["EventStartPoz"] = "-";

          r["EventCoords"] = pp.ToString("{X}8 {k} {x}8 {K}");
        }

        ResultTable.Rows.Add(r);
      }

      // Degeolocalizacja
      if (AGS.IsMapsModuleLoaded)
      {
        // Degeocode receives all valid points in one call; its results are matched back to rows by
        // position.
        List<PointDescription> points = new GpsRepsMapDS((IMapDataService)ModInfo.GetMapDataSource()).Degeocode(tempPositionPoint);

        // Counts rows with valid coordinates seen so far, which is the index of the current row's
        // point and description. For example, if rows 0 and 2 are valid, row 2 uses index 1.
        int countCorrect = 0;
        foreach (DataRow row in ResultTable.Rows)
        {
          //Start
          double _lat;
          if (!DBNull.Value.Equals(row["LatitudeStart"])) { _lat = (double)row["LatitudeStart"]; }
          else { _lat = 361; }
          double _lon;
          if (!DBNull.Value.Equals(row["LongitudeStart"])) { _lon = (double)row["LongitudeStart"]; }
          else { _lon = 361; }
          // Seconds between the location fix and the event start, or 0 when there is no fix.
          int _epo = 0;
          if (!DBNull.Value.Equals(row["EventStartTimeDif"]))
          {
            _epo = (int)row["EventStartTimeDif"];
          }
          

          if (LonLat.CorectCoordinate(_lon, _lat))
          {
            if (points != null)
            {
              PointDescription descr = null;

              // If Degeocode returned fewer descriptions than points, the missing ones are passed
              // as null while the point itself is still supplied.
              if (countCorrect < points.Count)
              {
                descr = points[countCorrect];
              }

              row["EventStartPozHtml"] = AGS.GetDegeolocalizeHtml(descr, _epo, tempPositionPoint[countCorrect]);
              row["EventStartPoz"] = AGS.GetDegeolocalizeText(descr, _epo, tempPositionPoint[countCorrect]);
            }

            // Advanced even when points is null, so the index keeps counting valid rows only.
            countCorrect++;
          }
          else
          {
            // Text for rows whose coordinates are missing or out of range.
            row["EventStartPozHtml"] = "Brak GPS";
            row["EventStartPoz"] = "Brak GPS";
          }
        }
      }

      return true;
    }

    public override bool ReadData()
    {
      SqlStmt stmt = null;
      // Stays -1 unless the query loads; otherwise it holds the number of rows read.
      RowsFetched = -1;

      try
      {
        stmt = new SqlStmt(AGS.SqlConn);

        stmt.InitQuery();
        // Selects events that overlap the window, and an event that only touches an edge is
        // excluded. Start and stop are clipped to the window: an event from 08:00 to 10:00 in a
        // 09:00–12:00 window shows 09:00 to 10:00. EventStartTimeDif is measured from the
        // unclipped start. The left join keeps events that have no location, with their location
        // columns null.
        stmt.Append(" SELECT (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS EventStartTime, " +
          @"        (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS EventStopTime,      " +
          @"         av.name AS EventName, ei.idEvent AS IdEvent,                                  " +
          @"         el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart,       " +
          @"         el.locationStartTime AS LocationStartTime,                                    " +
          @"         (CASE WHEN (el.locationStartTime IS NOT NULL) THEN (DATEDIFF(second, el.locationStartTime, ei.start)) ELSE NULL END) AS EventStartTimeDif " +
          @"     FROM Events ei                                                                    " +
          @"     JOIN EventConditions eic ON (eic.idEventCOndition = ei.idEventCondition)          " +
          @"     JOIN AggregationValues av ON (av.idAggregateValue = eic.idAggregateValue)         " +
          @"     LEFT OUTER JOIN EventsLocation el ON (el.idEvent = ei.idEvent)                    " +
          @"    WHERE ei.idMeasureObject = @idMeasureObject                                        " +
          @"      AND ei.start < @stop                                                             " +
          @"      AND ei.stop > @start                                                             ");

        // An AggregationID of 0 means no filter on the aggregation value.
        if (mParam.AggregationID != 0)
          stmt.AppendFormat("AND eic.idAggregateValue = {0} ", mParam.AggregationID);

        stmt.Append(" ORDER BY EventStartTime  ");

        stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);

        stmt.PrepareQuery();

        // Loads into EntryTable, which Recalculate reads next.
        EntryTable.Load(stmt.Execute(CommandBehavior.Default));
        RowsFetched = EntryTable.Rows.Count;

        stmt.Close();
      }
      catch (SqlException exc)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, exc);
        TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + exc.Message,
                            LangTools.LC.Localizer["Messages.SqlError"],
                            System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
        // After logging and showing the error, returning false reports the failed read;
        // base.ReadData is not called.
        return false;
      }
      finally
      {
        if (stmt != null)
          stmt.Close();
      }

      return base.ReadData();
    }
  }
}
