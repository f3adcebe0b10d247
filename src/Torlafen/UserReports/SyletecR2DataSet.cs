/*
 * Builds a per-vehicle mileage summary for a date range from work events stored in the database.
 * ReadData loads every event of the selected vehicles that overlaps the range into EntryTable.
 * Recalculate then clips each event to the range, scales its distance to the part that is kept,
 * and sums distance and time per vehicle in ResultDataR2 accumulators. Each accumulator becomes
 * one ResultTable row with total distance, average speed, and the split of distance between
 * weekdays and weekends, given both as totals and as fractions. Parameters must be set before
 * ReadData, because the query and the clipping both read the stored SyletecR2ParamsObj.
 */
namespace Torlafen.UserReports
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Windows.Forms;
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using Torlafen.DBTools;
  using Torlafen.Reports;
  using System.Data;

  public class SyletecR2DataSet : Torlafen.Reports.ReportDataSet
  {

    #region Attributes

    /// <summary>
    /// Parameters 
    /// </summary>
    private SyletecR2ParamsObj mParam = null;

    #endregion Attributes


    #region Constructors

    /// <summary>
    /// Defines the ResultTable schema that Recalculate fills; EntryTable gets its columns from the
    /// query result in ReadData.
    /// </summary>
    public SyletecR2DataSet()
    {
      AddColumn(ResultTable, "IdVehicle", Type.GetType("System.Int32"));
      AddColumn(ResultTable, "Worker", Type.GetType("System.String"));
      AddColumn(ResultTable, "Vehicle", Type.GetType("System.String"));
      AddColumn(ResultTable, "RouteLen", Type.GetType("System.Double"));
      AddColumn(ResultTable, "AvgSpeed", Type.GetType("System.Double"));
      AddColumn(ResultTable, "RouteLenWork", Type.GetType("System.Double"));
      AddColumn(ResultTable, "RouteLenWEnd", Type.GetType("System.Double"));
      AddColumn(ResultTable, "RoutePrWork", Type.GetType("System.Double"));
      AddColumn(ResultTable, "RoutePrWEnd", Type.GetType("System.Double"));
    }

    #endregion Constructors


    #region Properties

    public override IReportParameters Parameters
    {
      get { return mParam; }
      // Stores a new SyletecR2ParamsObj built from the given one; a value of any other type throws
      // InvalidCastException.
      set { mParam = new SyletecR2ParamsObj((SyletecR2ParamsObj)value); }
    }
   
    #endregion Properties

    public override bool ReadData()
    {
      // ToIdList keeps only integer IDs. When no vehicles are left, the method reports zero rows
      // and returns true without querying and without calling base.ReadData.
      string lListVehicles = ToIdList(mParam.GetVehiclesIDCommaStringFilteredByTags());
      if (string.IsNullOrEmpty(lListVehicles))
      {
        RowsFetched = 0;
        return true;
      }

      SqlStmt lStatement = null;
      try
      {
   	    lStatement = new SqlStmt(AGS.SqlConn);
        lStatement.InitQuery();
        lStatement.Append("   SELECT ei.idMeasureObject AS IdVehicle, ei.start AS StartTime, ei.stop AS StopTime, ROUND(ei.distance,1) AS RouteLen, ");
        lStatement.Append("          DATEDIFF(second, ei.start, ei.stop) AS RouteTime, RTRIM(mo.refName) AS Vehicle, ");
        // Worker is a single operator name for the vehicle, or NULL when the vehicle has none;
        // Recalculate shows NULL as ----.
        lStatement.Append("          (SELECT TOP(1) RTRIM(w.lastName) + ' ' + RTRIM(w.name) FROM VehicleOperators vo JOIN Persons w ON vo.idUser = w.idUser ");
        lStatement.Append("            WHERE vo.idVehicle = ei.idMeasureObject) AS Worker ");
        lStatement.Append("     FROM EventConditions eic, Events ei, ViewMObjects mo ");
        lStatement.Append("    WHERE eic.idAggregateValue = @idWorkAgg ");
        lStatement.Append("      AND ei.idEventCOndition = eic.idEventCondition  ");
        // The ID list is inserted as text rather than as a parameter; it holds only the integers
        // and commas that ToIdList produces.
        lStatement.AppendFormat("  AND mo.idMeasureObject IN ({0}) ", lListVehicles);
        lStatement.Append("      AND mo.idMeasureObject = ei.idMeasureObject ");
        // This overlap test keeps events that begin before the range ends and end after it starts.
        // Events reaching past either edge are therefore included and trimmed later by Normalize.
        lStatement.Append("      AND ei.start < @stop ");
        lStatement.Append("      AND ei.stop > @start ");
        lStatement.Append(" ORDER BY ei.idMeasureObject, ei.start  ");
        lStatement.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        lStatement.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        lStatement.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
        lStatement.PrepareQuery();
        EntryTable.Load(lStatement.Execute(CommandBehavior.Default));
        RowsFetched = EntryTable.Rows.Count;
        lStatement.Close();
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        // On a database error the failure is logged and shown to the user, and false is returned;
        // the finally block still closes the statement.
        if (lStatement != null)
          lStatement.Close();
        FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                                                                 MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      finally
      {
        if (lStatement != null)
          lStatement.Close();
      }

      // Reached only after a successful read.
      return base.ReadData();
    }

    /// <summary>
    /// Cleans a comma-separated ID string: each part is trimmed and kept only if it parses as an
    /// integer, so " 12, x,7" becomes "12,7". Null or empty input is returned unchanged. Input with
    /// no valid part yields an empty string, which ReadData treats as no vehicles.
    /// </summary>
    private static string ToIdList(string ids)
    {
      if (string.IsNullOrEmpty(ids))
        return ids;
      List<string> lIds = new List<string>();
      foreach (string lPart in ids.Split(','))
      {
        int lId;
        if (int.TryParse(lPart.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out lId))
          lIds.Add(lId.ToString(CultureInfo.InvariantCulture));
      }
      return string.Join(",", lIds);
    }

    public override bool Recalculate()
    {
      // Holds one accumulator per vehicle ID; the vehicle and worker names come from the first
      // event row seen for that vehicle.
      Dictionary<int, ResultDataR2> lResReport = new Dictionary<int, ResultDataR2>();
      UseResultTable = true;

      for (int lIndex = 0; lIndex < EntryTable.Rows.Count; lIndex++)
      {
        DataRow lRow = EntryTable.Rows[lIndex];
        int lIdVehicle = (int)lRow["IdVehicle"];
        ResultDataR2 lResVehicle;
        if (lResReport.ContainsKey(lIdVehicle))
        {
          lResVehicle = lResReport[lIdVehicle];
        }
        else
        {
          lResVehicle = new ResultDataR2();
          lResVehicle.IdVehicle = lIdVehicle;
          lResVehicle.Vehicle = (string)lRow["Vehicle"];
          lResVehicle.Worker = !DBNull.Value.Equals(lRow["Worker"]) ? (string)lRow["Worker"] : "----";
          lResVehicle.AvgSpeed = 0;
          lResVehicle.RouteLen = 0;
          lResVehicle.RouteTime = 0;
          lResVehicle.RouteLenWEnd = 0;
          lResVehicle.RouteLenWork = 0;
          lResVehicle.RoutePrWEnd = 0;
          lResVehicle.RoutePrWork = 0;
          lResReport.Add(lIdVehicle, lResVehicle);
        }

        double lRouteLen;
        DateTime lStartTime = (DateTime)lRow["StartTime"];
        DateTime lStopTime = (DateTime)lRow["StopTime"];
        int lRouteTime = (int)lRow["RouteTime"];
        // An event without a distance adds neither distance nor time, so it does not lower the
        // average speed.
        if (!DBNull.Value.Equals(lRow["RouteLen"]))
        {
          lRouteLen = (double)lRow["RouteLen"];
          Normalize(ref lRouteLen, ref lRouteTime, ref lStartTime, ref lStopTime);
        }
        else
        {
          lRouteLen = 0;
          lRouteTime = 0;
        }

        lResVehicle.RouteLen += lRouteLen;
        // The day type is decided by the clipped start alone, so an event running from Friday into
        // Saturday counts wholly as weekday distance.
        if (IsWorkDay(lStartTime))
        {
          lResVehicle.RouteLenWork += lRouteLen;
        }
        else
        {
          lResVehicle.RouteLenWEnd += lRouteLen;
        }
        lResVehicle.RouteTime += lRouteTime;
      }

      foreach (int lIdVehicle in lResReport.Keys)
      {
        DataRow lRow = ResultTable.NewRow();
        lRow["IdVehicle"] = lResReport[lIdVehicle].IdVehicle;
        lRow["Worker"] = lResReport[lIdVehicle].Worker;
        lRow["Vehicle"] = lResReport[lIdVehicle].Vehicle;
        lRow["RouteLen"] = lResReport[lIdVehicle].RouteLen;
        if (lResReport[lIdVehicle].RouteTime != 0)
        {
          // This is distance per hour: 120 over 7200 seconds gives 120 / 2.0 = 60. When the total
          // time is zero, AvgSpeed stays DBNull.
          lRow["AvgSpeed"] = lResReport[lIdVehicle].RouteLen / (lResReport[lIdVehicle].RouteTime / 3600.0);
        }
        lRow["RouteLenWork"] = lResReport[lIdVehicle].RouteLenWork;
        lRow["RouteLenWEnd"] = lResReport[lIdVehicle].RouteLenWEnd;
        if (lResReport[lIdVehicle].RouteLen != 0)
        {
          // These are fractions, not percentages: 30 weekday out of 40 total gives 0.75 and 0.25.
          // Both stay DBNull when the total distance is zero.
          lRow["RoutePrWork"] = lResReport[lIdVehicle].RouteLenWork / lResReport[lIdVehicle].RouteLen;
          lRow["RoutePrWEnd"] = lResReport[lIdVehicle].RouteLenWEnd / lResReport[lIdVehicle].RouteLen;
        }
        ResultTable.Rows.Add(lRow);
      }

      return true;
    }

    /// <summary>
    /// Clips an event to the report range and scales its distance in proportion to the time kept.
    /// For example, 50 over 10:00-12:00 (7200 s) with the range starting at 11:00 gives a start of
    /// 11:00, 3600 s and 50 * 3600 / 7200 = 25. The new time comes from the clipped bounds,
    /// truncated to whole seconds.
    /// </summary>
    private void Normalize(ref double routeLen, ref int routeTime, ref DateTime startTime, ref DateTime stopTime)
    {
      if (startTime >= mParam.DateStart && stopTime <= mParam.DateStop)
      {  // no subsetting is performed
        return;
      }
      // restrict to selected timespan
      if (startTime < mParam.DateStart)
      {
        startTime = mParam.DateStart; // new start of event is report start
      }
      if (stopTime > mParam.DateStop)
      {
        stopTime = mParam.DateStop; // new end of event is report end
      }
      int lOldRouteTime = routeTime;
      routeTime = (int)((stopTime - startTime).TotalSeconds); // new event duration
      routeLen = routeLen * (routeTime / (double)lOldRouteTime); // new route length - linear approximation
    }

    private bool IsWorkDay(DateTime dateTime) 
    {
      // ToLocalTime treats a DateTime of unspecified kind, as read from the database, as UTC, so
      // the weekday is judged in local time.
      return dateTime.ToLocalTime().DayOfWeek != DayOfWeek.Saturday && dateTime.ToLocalTime().DayOfWeek != DayOfWeek.Sunday; 
    }

    private DateTime MinDate(DateTime dateTime1, DateTime dateTime2)
    {
      return dateTime1 < dateTime2 ? dateTime1 : dateTime2;
    }

    private DateTime MaxDate(DateTime dateTime1, DateTime dateTime2)
    {
      return dateTime1 > dateTime2 ? dateTime1 : dateTime2;
    }

  }

  /// <summary>
  /// Holds the per-vehicle running totals built by Recalculate; RouteTime is in seconds, and the
  /// distance sums use the unit stored in the database.
  /// </summary>
  class ResultDataR2
  {
    public int IdVehicle;
    public string Worker;
    public string Vehicle;
    public double RouteLen;
    public double AvgSpeed;
    public double RouteLenWork;
    public double RouteLenWEnd;
    public double RoutePrWork;
    public double RoutePrWEnd;
    public int RouteTime;
  }
}
