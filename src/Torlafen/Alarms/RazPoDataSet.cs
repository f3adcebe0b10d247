/*
 * Fetches each measure object's alarm count and total alarm duration for a period, a set of alarm
 * types and a set of vehicles, then turns them into chart rows. ReadData runs one grouped SQL
 * query into EntryTable. Recalculate converts each entry row into a ChartTable row with the
 * duration in hours. The constructor defines the ChartTable columns that the chart binds to.
 */
using System;
using System.Collections.Generic;
using System.Data;

using FentaTo;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Reports;

namespace Torlafen.Alarms
{
  /// <summary>
  /// Zestawienie "Zdarzenia w czasie postoju"
  /// </summary>
  public class RazPoDataSet : ReportDataSet
  {
    private RazPoParamsObj mParam;

    public RazPoDataSet()
    {
      AddColumn(ChartTable, "MOName", Type.GetType("System.String"));
      AddColumn(ChartTable, "EventTime", Type.GetType("System.Single"));
      AddColumn(ChartTable, "EventCnt", Type.GetType("System.Single"));
    }

    /// <summary>
    /// Parametry zestawienia (filtr).
    /// </summary>
    public override IReportParameters Parameters
    {
      get { return mParam; }
      // Stores a new RazPoParamsObj built from the given value rather than the caller's object. A
      // value of another type throws InvalidCastException.
      set { mParam = new RazPoParamsObj((RazPoParamsObj)value); }
    }

    public override bool ReadData()
    {
      // The vehicle IDs, already narrowed by the tag filter in the parameters, are re-parsed so
      // that only integers reach the SQL text.
      string idvlist = ToIdList(mParam.GetVehiclesIDCommaStringFilteredByTags());

      SqlStmt statement = null;
      string alarmList = "";

      // With no alarm types selected the list stays empty and the IN clause gets NULL, matching nothing.
      if (mParam.Alarms != null && mParam.Alarms.Count > 0)
      {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (AlarmTypeObj alarmType in mParam.Alarms)
        {
          sb.AppendFormat("{0},", alarmType.Index);
        }
        alarmList = sb.ToString().TrimEnd(',');
      }

      // -1 marks a read that has not finished. On success it is replaced by the number of loaded
      // rows, and on an SqlException it stays -1 and the method returns false.
      RowsFetched = -1;
      try
      {
        statement = new SqlStmt(AGS.SqlConn);
        statement.InitQuery();
        statement.Append("SELECT mo.idMeasureObject, RTRIM(mo.name) AS MOName, COUNT(*) AS AlarmCnt, ");
        // For an open alarm, DATEDIFF yields NULL and SUM skips it. The time therefore covers
        // closed alarms only, while COUNT(*) counts all of them.
        statement.Append("       SUM(DATEDIFF(second, a.StartTime, a.StopTime)) AS AlarmTime ");
        statement.Append("  FROM Alarms a ");
        statement.Append("  JOIN AlarmDefinitions d ON (a.idAlarmDef = d.idAlarmDef) ");
        statement.Append("  JOIN MeasureObjects mo ON (mo.idMeasureObject = a.idMeasureObject) ");
        // Only alarms that started strictly inside the period are counted, and the StopTime
        // condition also keeps alarms that are still open. An alarm that began before @start is
        // left out even if it was still active during the period.
        statement.Append(" WHERE (a.StartTime < @stop AND a.StartTime > @start) ");
        statement.Append("   AND (a.StopTime > @start OR a.StopTime IS NULL) ");
        statement.AppendFormat(" AND d.idAlarmType IN ({0}) ", alarmList.Length > 0 ? alarmList : "NULL");
        // An empty vehicle list also gives IN (NULL), so no rows come back.
        statement.AppendFormat("  AND mo.idMeasureObject IN ({0}) ", string.IsNullOrEmpty(idvlist) ? "NULL" : idvlist);
        statement.Append(" GROUP BY mo.idMeasureObject, mo.name ");
        statement.Append(" ORDER BY mo.name ");
        statement.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        statement.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        statement.PrepareQuery();

        EntryTable.Load(statement.Execute());
        RowsFetched = EntryTable.Rows.Count;
        statement.Close();
      }
      catch(System.Data.SqlClient.SqlException e)
      {
        if (statement != null)
          statement.Close();
        FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(
          LangTools.LC.Localizer["Messages.DbReadError"] +
          e.Message,
          LangTools.LC.Localizer["Messages.SqlError"],
          System.Windows.Forms.MessageBoxButtons.OK,
          MessageBoxIconA.Error
        );
        return false;
      }
      finally
      {
        if (statement != null)
        {
          statement.Close();
        }
      }
      return base.ReadData();
    } /* ReadData() */

    /// <summary>
    /// Przelicza wymagane pola raportu.
    /// </summary>
    public override bool Recalculate()
    {
      // Builds one chart row per measure-object row loaded by ReadData.
      foreach (DataRow er in EntryTable.Rows)
      {
        DataRow cr = ChartTable.NewRow();
        cr["MOName"] = er["MOName"];
        cr["EventCnt"] = er["AlarmCnt"];
        if (er["AlarmTime"] != DBNull.Value)
        {
          // AlarmTime is in seconds, so dividing by 3600.0 gives hours; for example, 5400 s
          // becomes 1.5. When every alarm of that object is still open the sum is NULL, and the
          // chart row keeps NULL.
          cr["EventTime"] = (float)((int)er["AlarmTime"] / 3600.0);
        }
        else
        {
          cr["EventTime"] = DBNull.Value;
        }
        ChartTable.Rows.Add(cr);
      }
      return true;
    } /* Recalculate() */

    /// <summary>
    /// Keeps only the comma-separated parts that parse as integers and rejoins them; for example, "
    /// 3, x,7" becomes "3,7". Null or empty input is returned unchanged, and input with no valid
    /// part yields an empty string. ReadData turns both cases into NULL.
    /// </summary>
    private static string ToIdList(string ids)
    {
      if (string.IsNullOrEmpty(ids))
        return ids;

      List<string> result = new List<string>();
      foreach (string part in ids.Split(','))
      {
        int id;
        if (int.TryParse(part.Trim(), out id))
          result.Add(id.ToString());
      }
      return string.Join(",", result.ToArray());
    } /* ToIdList() */

  } /* class RazPoDataSet */
}
