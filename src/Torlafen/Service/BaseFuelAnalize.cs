/*
 * Loads the fuel level plateaus and stored fuel changes of one aggregation from the database. It
 * pairs each two neighbouring levels with their stored change, or with a newly built one, and
 * keeps only the pairs that pass the Params filters. It then attaches lines and descriptions to
 * the kept changes that have a database ID. Read runs the steps in a fixed order: levels, changes,
 * Join, lines, descriptions. Each step resets Result.Format and Result.Count and reports Result
 * through the BackgroundWorker. A SqlException in any step sets Result.Error and stops the run,
 * and Params must be assigned before Read because every query and filter reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.FuelAgregationDefs;
using System.Data;
using System.Data.SqlClient;
using FentaTo.Log;
using Torlafen.LangTools;

namespace Torlafen.Service
{
  internal class BaseFuelAnalize
  {
    public DateTime StartGenerate;
    /// <summary>
    /// Must be set before Read. It supplies the aggregation, measure object and fuel parameter ids,
    /// plus the threshold, direction and grade settings that Join applies.
    /// </summary>
    public FuelAnalizeParams Params;
    /// <summary>
    /// Output of the analysis. Join appends to it and sorts it by start time, and the later steps
    /// fill Lines and descriptions in place. Read never clears it, so a second call adds to the
    /// entries already present.
    /// </summary>
    public List<FuelChange> FuelChanges;
    /// <summary>
    /// One shared progress object for all steps. Each step overwrites Format and Count before
    /// reporting it as the worker's user state.
    /// </summary>
    public FuelAnalizeResult Result;

    public BaseFuelAnalize()
    {
      FuelChanges = new List<FuelChange>();
      Result = new FuelAnalizeResult();
    }
    /// <summary>
    /// Stops at the first load step that returns false. Join cannot fail and does not report per
    /// item, so ShowProgress is turned off around it. That makes the progress text show only the
    /// Join message, with no count. It is turned back on because GetLines and GetDescription report
    /// percentages.
    /// </summary>
    public bool Read(BackgroundWorker worker)
    {
      List<FuelLevel> tmpLevels = new List<FuelLevel>();
      List<FuelChange> tmpChanges = new List<FuelChange>();
      if(!GetLevels(tmpLevels, worker))
      {
        return false;
      }
      if(!GetChanges(tmpChanges, worker))
      {
        return false;
      }
      Result.Format = LC.Localizer["Service.FuelAnalizeJoin"];
      Result.Count = 0;
      Result.ShowProgress = false;
      worker.ReportProgress(0, Result);
      Join(tmpLevels, tmpChanges);
      Result.ShowProgress = true;
      if(!GetLines(worker))
      {
        return false;
      }
      if(!GetDescription(worker))
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// Rows are ordered by start, so list neighbours are neighbours in time; Join depends on this
    /// to form its pairs. The ordinal reads follow the SELECT column order, so both must change
    /// together. Count rises by one per row, and each row is reported.
    /// </summary>
    bool GetLevels(List<FuelLevel> levels, BackgroundWorker worker)
    {
      Result.Format = LC.Localizer["Service.FuelAnalizeGetLevels"];
      Result.Count = 0;
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        stmt.Append("SELECT idFuelLevel, start, stop, average, delta, pointCnt, analized ");
        stmt.Append("  FROM FuelLevels ");
        stmt.Append(" WHERE idFuelAgregation = @idAgg ");
        stmt.Append(" ORDER BY start ");
        stmt.AddParameter("@idAgg", SqlDbType.Int, Params.IdFuelAggregation);
        stmt.PrepareQuery();
        stmt.Execute();
        while(stmt.Read())
        {
          FuelLevel level = new FuelLevel();
          level.IdLevel = stmt.GetInt32(0);
          level.Start = stmt.GetDateTime(1);
          level.Stop = stmt.GetDateTime(2);
          level.Average = stmt.GetFloat(3);
          level.Delta = stmt.GetDouble(4);
          level.PointCnt = stmt.GetInt32(5);
          level.Analized = stmt.GetBoolean(6);
          levels.Add(level);
          Result.Count++;
          worker.ReportProgress(0, Result);
        }
        stmt.Close();
      }
      catch(SqlException e)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        Result.Error = true;
        return false;
      }
      finally
      {
        if(stmt != null)
        {
          stmt.Close();
        }
      }
      return true;
    }
    /// <summary>
    /// Change rows carry only the two level ids. The owning measure object, aggregation and fuel
    /// parameter ids are copied from Params, and the FuelLevel objects are attached later by Join.
    /// </summary>
    bool GetChanges(List<FuelChange> changes, BackgroundWorker worker)
    {
      Result.Format = LC.Localizer["Service.FuelAnalizeGetChanges"];
      Result.Count = 0;
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        stmt.Append("SELECT idFuelChange, idFuelLevelStart, idFuelLevelStop, accepted, algoritmVer ");
        stmt.Append("  FROM FuelChanges ");
        stmt.Append(" WHERE idFuelAgregation = @idAgg ");
        stmt.Append(" ORDER BY idFuelChange ");
        stmt.AddParameter("@idAgg", SqlDbType.Int, Params.IdFuelAggregation);
        stmt.PrepareQuery();
        stmt.Execute();
        while(stmt.Read())
        {
          FuelChange ch = new FuelChange();
          ch.ID = stmt.GetInt32(0);
          ch.LevelStartID = stmt.GetInt32(1);
          ch.LevelStopID = stmt.GetInt32(2);
          // The stored accepted value becomes the change's Grade. This is never null here, unlike
          // changes that Join builds itself.
          ch.Grade = (AcceptFuelChange) stmt.GetInt8(3);
          ch.AlgVer = stmt.GetInt8(4);
          ch.MeasureObjID = Params.IdMeasureObj;
          ch.AggregationID = Params.IdFuelAggregation;
          ch.FuelID = Params.IdFuelParameter;

          changes.Add(ch);
          Result.Count++;
          worker.ReportProgress(0, Result);
        }
        stmt.Close();
      }
      catch(SqlException e)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        Result.Error = true;
        return false;
      }
      finally
      {
        if(stmt != null)
        {
          stmt.Close();
        }
      }
      return true;
    }
    /// <summary>
    /// Walks each adjacent pair of levels (i, i+1), so n levels give at most n-1 candidates, and 0
    /// or 1 level give none. Each pair's stored change is taken out of the list before filtering,
    /// so a stored change can match at most one pair. Stored changes that match no adjacent pair
    /// never reach FuelChanges.
    /// </summary>
    void Join(List<FuelLevel> levels, List<FuelChange> changes)
    {
      for(int i = 0; i < levels.Count - 1; i++)
      {
        FuelLevel level1 = levels[i];
        FuelLevel level2 = levels[i + 1];
        FuelChange ch = GetChange(changes, level1.IdLevel, level2.IdLevel);
        // Small steps are dropped unless they have a stored change graded other than None. For
        // example, with Threshold 5 and averages 40 then 43, the difference is 3, so the pair is
        // skipped when ch is null or its Grade is None.
        if(Params.ThresholdFilter && Math.Abs(level2.Average - level1.Average) < Params.Threshold)
        {
          if(ch == null || ch.Grade == AcceptFuelChange.None)
          {
            continue;
          }
        }
        // Minus keeps falls, and the other non-Both value keeps rises. Equal averages pass both,
        // because only the opposite strict inequality causes a skip.
        if(Params.ChangeType != FuelChangeType.Both)
        {
          if(Params.ChangeType == FuelChangeType.Minus)
          {
            if(level2.Average > level1.Average)
            {
              continue;
            }
          }
          else
          {
            if(level1.Average > level2.Average)
            {
              continue;
            }
          }
        }
        // With no stored change, the pair is kept only when ChangeGrade is not NewOnly. It gets a
        // new change with ID 0 and a null Grade. ID 0 makes GetLines and GetDescription skip it.
        if(ch == null)
        {
          if(Params.ChangeGrade != FuelChangeGrade.NewOnly)
          {
            ch = new FuelChange();
            ch.AlgVer = 0;
            ch.DescNoMove = null;
            ch.DescWidthMove = null;
            ch.Grade = null;
            ch.ID = 0;
            ch.LevelStart = level1;
            ch.LevelStartID = level1.IdLevel;
            ch.LevelStop = level2;
            ch.LevelStopID = level2.IdLevel;
            ch.MeasureObjID = Params.IdMeasureObj;
            ch.AggregationID = Params.IdFuelAggregation;
            ch.FuelID = Params.IdFuelParameter;

            FuelChanges.Add(ch);
          }
        }
        else
        {
          // Old keeps only stored changes graded Undefined or None. Any other mode keeps every
          // stored change, except NewOnly, which keeps only those graded something other than
          // Undefined or None.
          if(Params.ChangeGrade == FuelChangeGrade.Old)
          {
            if(ch.Grade == AcceptFuelChange.Undefined || ch.Grade == AcceptFuelChange.None)
            {
              ch.LevelStart = level1;
              ch.LevelStop = level2;
              FuelChanges.Add(ch);
            }
          }
          else
          {
            if((Params.ChangeGrade != FuelChangeGrade.NewOnly) || !(ch.Grade == AcceptFuelChange.Undefined || ch.Grade == AcceptFuelChange.None))
            {
              ch.LevelStart = level1;
              ch.LevelStop = level2;
              FuelChanges.Add(ch);
            }
          }
        }
      }
      // CompareTo orders by Start, which is LevelStart.Stop, so the result is chronological no
      // matter how the changes were found.
      FuelChanges.Sort();
    }

    /// <summary>
    /// Linear search for the change with this exact start and stop level pair. The match is removed
    /// from the list, so a later pair cannot take it again. Returns null when there is none.
    /// </summary>
    FuelChange GetChange(List<FuelChange> changes, int idLv1, int idLv2)
    {
      for(int i = 0; i < changes.Count; i++)
      {
        FuelChange ch = changes[i];
        if(ch.LevelStartID == idLv1 && ch.LevelStopID == idLv2)
        {
          changes.RemoveAt(i);
          return ch;
        }
      }
      return null;
    }
    private bool GetLines(BackgroundWorker worker)
    {
      Result.Format = LC.Localizer["Service.FuelAnalizeGetLines"];
      Result.Count = 0;
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        stmt.Append("SELECT idFuelLine, start, stop, startLevel, stopLevel, filters, pointCnt, move ");
        stmt.Append("  FROM FuelLines ");
        stmt.Append(" WHERE idFuelChange = @idChange ");
        stmt.Append(" ORDER BY start ");
        stmt.AddParameter("@idChange", SqlDbType.Int);
        stmt.PrepareQuery();
        int idx = 0;
        foreach (FuelChange ch in FuelChanges)
        {
          if (ch.ID != 0)
          {
            // Each stored change gets a fresh list, replacing any Lines it already had.
            ch.Lines = new List<FuelLine>();
            stmt.SetValue(0, ch.ID);
            stmt.Execute();
            while (stmt.Read())
            {
              FuelLine line = new FuelLine();
              line.IdFuelLine = stmt.GetInt32(0);
              line.Start = stmt.GetDateTime(1);
              line.Stop = stmt.GetDateTime(2);
              line.StartVal = stmt.GetFloat(3);
              line.StopVal = stmt.GetFloat(4);
              line.Filter = (FuelLineFilter)stmt.GetInt8(5);
              line.PointCnt = stmt.GetInt32(6);
              line.Move = stmt.GetBoolean(7);
              ch.Lines.Add(line);
            }
            stmt.CloseReader();
            idx++;
            Result.Count = idx * 100 / FuelChanges.Count;
            worker.ReportProgress(0, Result);
          }
        }
        stmt.Close();
      }
      catch(SqlException e)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        Result.Error = true;
        return false;
      }
      finally
      {
        if(stmt != null)
        {
          stmt.Close();
        }
      }
      return true;
    }
    /// <summary>
    /// Reuses one prepared statement per stored change, the same way as GetLines. There is no ORDER
    /// BY, and each row goes into DescWidthMove or DescNoMove by its move flag. If several rows
    /// share a flag, the last one read is the one kept.
    /// </summary>
    private bool GetDescription(BackgroundWorker worker)
    {
      Result.Format = LC.Localizer["Service.FuelAnalizeGetDesc"];
      Result.Count = 0;
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        stmt.Append("SELECT idFuelChangeDesc, start, stop, changeVal, valRate, sdValRate, accepted, best, move ");
        stmt.Append("  FROM FuelChangeDesc ");
        stmt.Append(" WHERE idFuelChange = @idChange ");
        stmt.AddParameter("@idChange", SqlDbType.Int);
        stmt.PrepareQuery();
        int idx = 0;
        foreach(FuelChange ch in FuelChanges)
        {
          if(ch.ID != 0)
          {
            stmt.SetValue(0, ch.ID);
            stmt.Execute();
            while(stmt.Read())
            {
              FuelChangeDesc desc = new FuelChangeDesc();
              desc.IdFuelChangeDesc = stmt.GetInt32(0);
              // A database NULL start or stop becomes a null DateTime. ChangeTime then yields
              // zero.
              if(stmt.IsNull(1))
              {
                desc.Start = null;
              }
              else
              {
                desc.Start = stmt.GetDateTime(1);
              }
              if(stmt.IsNull(2))
              {
                desc.Stop = null;
              }
              else
              {
                desc.Stop = stmt.GetDateTime(2);
              }
              desc.ChangeVal = stmt.GetFloat(3);
              desc.ALR = stmt.GetFloat(4);
              desc.SD = stmt.GetFloat(5);
              desc.Grade = (AcceptFuelChange) stmt.GetInt8(6);
              desc.Best = stmt.GetBoolean(7);
              desc.Move = stmt.GetBoolean(8);
              if(desc.Move)
              {
                ch.DescWidthMove = desc;
              }
              else
              {
                ch.DescNoMove = desc;
              }
            }
            stmt.CloseReader();
            idx++;
            Result.Count = idx * 100 / FuelChanges.Count;
            worker.ReportProgress(0, Result);
          }
        }
        stmt.Close();
      }
      catch(SqlException e)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        Result.Error = true;
        return false;
      }
      finally
      {
        if(stmt != null)
        {
          stmt.Close();
        }
      }
      return true;
    }
  }
}
