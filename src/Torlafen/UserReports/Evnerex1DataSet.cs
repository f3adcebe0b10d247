/*
 * Builds the per-day result table for this report. The constructor defines eight typed columns,
 * and the Parameters setter stores a copy of the panel's parameters. ReadData loads the events
 * that overlap the date range for one measure object into EntryTable. Recalculate walks day by day
 * from the local start to the local stop and adds one row per day, filled from Random rather than
 * from the loaded events. Parameters must be set before ReadData or Recalculate, since both read
 * mParam without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using FentaTo.Log;

namespace Torlafen.UserReports
{
  public class Evnerex1DataSet : ReportDataSet
    {
    /// <summary>
    /// Private copy of the report parameters, set only through Parameters; it stays null until
    /// then.
    /// </summary>
    Evnerex1ParamsObj mParam;
    
    public Evnerex1DataSet() 
      {
      // Column types matter: Recalculate stores doubles in the Distance and FUsageKM columns and
      // ints in the Time columns, and its casts on the Time columns rely on Int32.
      AddColumn(ResultTable, "Day", System.Type.GetType("System.DateTime"));
      AddColumn(ResultTable, "Distance", System.Type.GetType("System.Double"));
      AddColumn(ResultTable, "Time", System.Type.GetType("System.Int32"));
      AddColumn(ResultTable, "DistanceBusines", System.Type.GetType("System.Double"));
      AddColumn(ResultTable, "TimeBusines", System.Type.GetType("System.Int32"));
      AddColumn(ResultTable, "DistancePriv", System.Type.GetType("System.Double"));
      AddColumn(ResultTable, "TimePriv", System.Type.GetType("System.Int32"));
      AddColumn(ResultTable, "FUsageKM", System.Type.GetType("System.Double"));
      }

    //-----------------------------------------------------------------------------
    public override IReportParameters Parameters  
      { 
      get { return mParam; } 
      // Stores a copy built from the given object, so later edits to the panel's parameter object
      // do not change this report; a non-Evnerex1ParamsObj value throws on the cast.
      set { mParam = new Evnerex1ParamsObj((Evnerex1ParamsObj)value); }
      }

    //-----------------------------------------------------------------------------
    public override bool Recalculate()
      {
      DateTime d1 = mParam.DateStart;
	    // ToLocalTime leaves a Local value unchanged and treats Unspecified as UTC, so rows are
	    // grouped by local calendar days.
	    d1 = d1.ToLocalTime();
      DateTime d2 = mParam.DateStop;
	    d2 = d2.ToLocalTime();

      TimeSpan t = d2 - d1;

      // Whole days only: a range of 1 day 22 hours gives dni = 1, so the fractional part of each
      // random distance stays below 1.
      double dni = t.Days;
      
      var rand = new Random();
      while (d2 > d1.GetEndOfDay())
      {
        d2 = d1.GetEndOfDay();
      }

      // Days are counted by d1 against the local stop, so a partial last day still gets a row.
      while (d1 < mParam.DateStop.ToLocalTime())
        {
        // Private distance is an integer from 0 to 39 plus a fraction below dni; business distance
        // below is 0 to 199 plus the same kind of fraction, and Distance is their sum.
        var dAlegro = rand.Next(0, 40) + rand.NextDouble()*dni;
        var dBusiness = rand.Next(0, 200) + rand.NextDouble() * dni;
        var dAll = dBusiness + dAlegro;

        DataRow row = ResultTable.NewRow();
        row["Day"] = d1.Date;
        row["Distance"] = dAll;
        row["DistancePriv"] = dAlegro;
        row["DistanceBusines"] = dBusiness;

        // Next(8, 12) yields 8 to 11, and adding NextDouble keeps the value in [8, 12).
        row["FUsageKM"] = rand.Next(8, 12) + rand.NextDouble();
        row["TimePriv"] = rand.Next(0, 8000);
        row["TimeBusines"] = rand.Next(0, 43000);
        // The values just stored are boxed ints, so the casts succeed; the total ranges from 0 to
        // 7999 + 42999 = 50998.
        row["Time"] = (int) row["TimePriv"] + (int) row["TimeBusines"];
        // Every day after the first starts at GetStartOfDay of the following date, so d1 no longer
        // keeps the start time's hour.
        d1 = d1.AddDays(1).GetStartOfDay();
        d2  = d2.AddDays(1).GetEndOfDay();
        if (d2 > mParam.DateStop.ToLocalTime())
          {
          d2  = mParam.DateStop.ToLocalTime();
          }

        ResultTable.Rows.Add(row);
        }


      // Marks ResultTable, not EntryTable, as the data to show before the base class finishes.
      UseResultTable = true;
      return base.Recalculate();
    }
    //-------------------------------------------------------------------------
    private void FillList(List<EventObj> list, DateTime t1, DateTime t2, DataTable table)
      {
      foreach (DataRow row in table.Rows)
        {
        var start = (DateTime)row["start"];
        var stop = (DateTime)row["stop"];

        if (start < t2 
          && stop > t1
          )
          {
          var sp = DBNull.Value.Equals(row["distance"]) 
                 ? 0
                 : (float)row["distance"];
          var ev = new EventObj(start, stop, sp);
          ev.Trim(t1, t2);
          list.Add(ev);
          }
        }
      }

    //-----------------------------------------------------------------------------
    public override bool ReadData()
      {
      SqlStmt c =null;
      // A value of -1 marks the fetch as not done; it becomes the loaded row count only after Load
      // succeeds.
      RowsFetched = -1;
      try
        {
        c = new SqlStmt(AGS.SqlConn);
        c.InitQuery();
        c.Append("   SELECT ei.start, ei.stop, ei.distance ");
        c.Append("     FROM ViewEvents ei  ");
        c.Append("    WHERE ei.idAggregateValue = @idAgregWork  ");
        c.Append("      AND ei.idMeasureObject = @idMeasureObj  ");
        // Overlap test: an event is read if it begins before the range stop and ends after the
        // range start, so events that only touch an endpoint are excluded.
        c.Append("      AND ei.start < @stop  ");
        c.Append("      AND ei.stop > @start ");
        // Dates go to SQL as stored in the parameters, without the local conversion used in
        // Recalculate.
        c.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        c.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        c.AddParameter("@idMeasureObj", SqlDbType.Int, mParam.MOID);
        c.AddParameter("@idAgregWork", SqlDbType.Int, 1);
      
        c.PrepareQuery();
        EntryTable.Load(c.Execute());
        RowsFetched = EntryTable.Rows.Count;
        c.Close();
        }
      catch (System.Data.SqlClient.SqlException sql)
        {
        if (c != null)
            c.Close();
        Logs.Log(Logs.LogLevel.Error, sql);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sql.Message
                           ,LC.Localizer["Messages.SqlError"]
                           ,MessageBoxButtons.OK
                           ,MessageBoxIconA.Error
                           );
        return false;
        }
      finally   
        {
        c?.Close(); 
        }
        // Reached only when the query succeeded.
        return base.ReadData();
      }
  }
}
