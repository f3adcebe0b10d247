/*
 * Builds a per-area summary of how one measure object entered and stayed in the selected areas
 * over a date range. ReadData loads area-entry events, clipped to the range, into EntryTable. For
 * each entry it then queries a second event group inside that entry's interval and counts the gaps
 * between those events as stays, writing one row per entry into TmpTable. Recalculate folds
 * consecutive TmpTable rows of the same area into totals. FillResultTable writes those totals to
 * ResultTable, filters them by the visited flags and adds zero rows for requested areas that had
 * no entries.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;

using FentaTo.Log;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Reports
{

  public class RokSoDataSet : ReportDataSet
  {
    /// <summary>
    /// Running totals for one area, accumulated while Recalculate walks the sorted TmpTable rows.
    /// </summary>
    private class RowDataRokSo
    {
      public int IdArea;
      public int IdMeasureObject;
      public string AreaName;
      public int AllEntranceCnt;
      public int StopEntranceCnt;
      public int StayCnt;
      public int SumStayTime;
      public double Distance;
    }

    #region Private fields

    /// <summary>
    /// One row per area entry, holding its computed StayTime and StayCnt. ReadData fills it and
    /// Recalculate reads it.
    /// </summary>
    private DataTable mTmpTable;
    private RokSoParamsObj mParam;

    #endregion Private fields

    #region Constructors

    /// <summary>
    /// ResultTable holds one row per area. AvgStayTime exists only in this table and is derived in
    /// FillResultTable.
    /// </summary>
    public RokSoDataSet()
      : base()
    {
      // columns                  
      AddColumn(ResultTable, "idArea", typeof(int));      
      AddColumn(ResultTable, "idMeasureObject", typeof(int));
      AddColumn(ResultTable, "AreaName", typeof(string));
      AddColumn(ResultTable, "AllEntranceCnt", typeof(int));
      AddColumn(ResultTable, "StopEntranceCnt", typeof(int));
      AddColumn(ResultTable, "StayCnt", typeof(int));
      AddColumn(ResultTable, "AvgStayTime", typeof(int));
      AddColumn(ResultTable, "SumStayTime", typeof(int));      
      AddColumn(ResultTable, "Distance", typeof(double));

      // TmpTable is added to the same DataSet that holds the inherited tables, under its own table
      // name.
      mTmpTable = new DataTable();
      mTmpTable.BeginInit();
      mTmpTable.TableName = "TmpTable";
      DataSet.Tables.Add(mTmpTable);
      mTmpTable.EndInit();

      AddColumn(mTmpTable, "idArea", typeof(int));           
      AddColumn(mTmpTable, "idMeasureObject", typeof(int));           
      AddColumn(mTmpTable, "AreaName", typeof(string));
      AddColumn(mTmpTable, "StayCnt", typeof(int));       
      AddColumn(mTmpTable, "ResidenceTime", typeof(int));
      AddColumn(mTmpTable, "InAreaTime", typeof(DateTime));
      AddColumn(mTmpTable, "ExitAreaTime", typeof(DateTime));
      AddColumn(mTmpTable, "StayTime", typeof(int));
      AddColumn(mTmpTable, "Distance", typeof(double));
    }
    #endregion Constructors
    #region Public properties    
    public override IReportParameters Parameters
    {
      get { return mParam; }
      // Stores a new RokSoParamsObj built from the given value instead of keeping the caller's
      // instance. A value of any other type throws InvalidCastException.
      set { mParam = new RokSoParamsObj((RokSoParamsObj)value); }
    }
    #endregion Public properties

    #region Public methods
    public override bool ReadData()
    {

      // wartosc z indeksem 1 oznacza grupe static - wyniki statyczne
      // wartosc z indeksem 4 oznacza OPERATION - wyniki operacji

      SqlStmt cmd = null;

      // -1 means nothing has been calculated yet. Recalculate replaces it with the number of area
      // groups.
      RowsFetched = -1;

      try
      {

        cmd = new SqlStmt(AGS.SqlConn);
        cmd.InitQuery();

        // Each event's start and stop are clipped to the range from @start to @stop, and
        // ResidenceTime is the clipped length in seconds. For example, an event from 09:30 to
        // 10:30 with @start at 10:00 gives InAreaTime 10:00 and ResidenceTime 1800.
        cmd.Append(" SELECT DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) AS ResidenceTime, ");
        cmd.Append("         (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS InAreaTime, ");
        cmd.Append("         (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS ExitAreaTime, ");
        cmd.Append("         ea.idArea, ei.idMeasureObject, 0 as StayTime, 0 as StayCnt, RTRIM(a.name) AS AreaName, ");
        // When an event extends past the range, its distance is prorated by the share that was
        // kept. An event of 3600 s and 30 units clipped to 1800 s gives 15. Events that lie fully
        // inside the range keep their whole distance.
        cmd.Append("         (CASE WHEN ei.start < @start OR ei.stop > @stop THEN ei.distance * DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) / DATEDIFF(second, ei.start, ei.stop) ELSE ei.distance END) AS Distance  ");

        cmd.Append("     FROM Events ei JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition  ");
        cmd.Append("     JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
        cmd.Append("     JOIN Areas a ON a.idArea = ea.idArea ");
        cmd.AppendFormat("    WHERE ea.idArea IN ({0} ) ", GetAreasLst());

        // The strict comparisons keep only events that actually overlap the range. An event that
        // ends exactly at @start or begins exactly at @stop is dropped.
        cmd.Append("      AND ei.start < @stop ");
        cmd.Append("      AND ei.stop > @start ");
        cmd.AppendFormat("AND eic.idAggregateValue = {0} ", 4); //OPERATION
        cmd.Append("      AND ea.flag = 1  ");
        cmd.Append("      AND ei.idMeasureObject = @idMeasureObject ");
        // Sorting by idArea keeps all entries for one area adjacent, which is what Recalculate's
        // grouping depends on.
        cmd.Append("      ORDER BY idArea, InAreaTime ");

        cmd.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        cmd.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        cmd.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);

        cmd.PrepareQuery();

        EntryTable.Load(cmd.Execute(CommandBehavior.Default));
        cmd.Close();


        // This statement is prepared once and executed again for each entry row. Its @start and
        // @stop values are set by position inside the loop.
        cmd = new SqlStmt(AGS.SqlConn);
        cmd.InitQuery();

        cmd.Append(" SELECT ei.start, ei.stop ");
        cmd.Append("   FROM Events ei ");
        cmd.Append("   JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition  ");
        // The non-strict comparisons here also return events that only touch the entry interval at
        // one of its ends.
        cmd.Append("  WHERE ei.start <= @stop ");
        cmd.Append("    AND ei.stop >= @start ");
        cmd.AppendFormat("AND eic.idAggregateValue = {0} ", 1); //STATIC DATA
        cmd.Append("    AND ei.idMeasureObject = @idMeasureObject ");
        cmd.Append("  ORDER BY ei.start ");

        cmd.AddParameter("@start", SqlDbType.DateTime);
        cmd.AddParameter("@stop", SqlDbType.DateTime);
        cmd.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
        cmd.PrepareQuery();

        for (int i = 0; i < EntryTable.Rows.Count; i++)
        {
          DataRow row = EntryTable.Rows[i];

          // Reset for every entry. MinValue means no event from the second query has been read yet
          // for this row.
          DateTime lastExitTime = DateTime.MinValue;

          DataRow tmpRow = mTmpTable.NewRow();
          tmpRow["ResidenceTime"] = row["ResidenceTime"];
          tmpRow["InAreaTime"] = row["InAreaTime"];
          tmpRow["ExitAreaTime"] = row["ExitAreaTime"];
          tmpRow["idArea"] = row["idArea"];
          tmpRow["idMeasureObject"] = row["idMeasureObject"];
          tmpRow["StayTime"] = row["StayTime"];
          tmpRow["StayCnt"] = row["StayCnt"];
          tmpRow["AreaName"] = row["AreaName"];
          tmpRow["Distance"] = row["Distance"];

          cmd.SetValue(0, tmpRow["InAreaTime"]);
          cmd.SetValue(1, tmpRow["ExitAreaTime"]);
          cmd.Execute();

          // Stays are the gaps that the returned events leave uncovered: before the first event,
          // between consecutive events and after the last one. For example, an entry from 10:00 to
          // 11:00 with events 10:10–10:20 and 10:40–10:50 gives gaps of 600, 1200 and 600 s. That
          // makes StayTime 2400 and StayCnt 3.
          while (cmd.Read())
          {
            DateTime start = cmd.GetDateTime(0);
            DateTime stop = cmd.GetDateTime(1);

            if (lastExitTime == DateTime.MinValue)
            {
              // A leading gap counts only when the first event starts after the entry time. An
              // event already running at entry adds nothing.
              if (start > (DateTime)row["InAreaTime"])
              {
                tmpRow["StayTime"] = (int)tmpRow["StayTime"] + (int)(start - (DateTime)tmpRow["InAreaTime"]).TotalSeconds;
                tmpRow["StayCnt"] = (int)tmpRow["StayCnt"] + 1;
              }
            }
            else
            {
              tmpRow["StayTime"] = (int)tmpRow["StayTime"] + (int)(start - lastExitTime).TotalSeconds;
              tmpRow["StayCnt"] = (int)tmpRow["StayCnt"] + 1;
            }

            lastExitTime = stop;
          }

          // A trailing gap counts only if the last event ended before the exit time.
          if (lastExitTime != DateTime.MinValue)
          {
            if (lastExitTime < (DateTime)tmpRow["ExitAreaTime"])
            {
              tmpRow["StayTime"] = (int)tmpRow["StayTime"] + (int)((DateTime)tmpRow["ExitAreaTime"] - lastExitTime).TotalSeconds;
              tmpRow["StayCnt"] = (int)tmpRow["StayCnt"] + 1;
            }
          }
          else
          {
            // When the second query returned no events, the whole entry interval is one stay. For
            // example, 10:00 to 11:00 gives StayTime 3600 and StayCnt 1.
            tmpRow["StayTime"] = (int)((DateTime)tmpRow["ExitAreaTime"] - (DateTime)tmpRow["InAreaTime"]).TotalSeconds;
            tmpRow["StayCnt"] = 1;
          }

          // The reader must be closed before the statement is executed again for the next entry.
          cmd.CloseReader();

          mTmpTable.Rows.Add(tmpRow);
        }
      }
      catch (SqlException e)
      {
        // Only SqlException is caught here: it is logged, shown to the user and reported by
        // returning false. Any other exception propagates once the finally block has closed the
        // statement.
        if (cmd != null)
          cmd.Close();

        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
                                MessageBoxButtons.OK, MessageBoxIconA.Hand);

        return false;
      }
      finally
      {
        if (cmd != null)
        {
          cmd.Close();
        }
      }

      // On success, the return value comes from the base class ReadData.
      return base.ReadData();
    }

    /// <summary>
    /// An area opens a new group whenever its idArea differs from the previous row's. If one area's
    /// rows were ever split into separate runs, they would form separate groups.
    /// </summary>
    public override bool Recalculate()
    {
      UseResultTable = true;
      
      int rows = 0;
      DataRow row = null;

      List<RowDataRokSo> lst = new List<RowDataRokSo>();
      
      // Because the two start values differ, the first row always opens a new group unless its
      // idArea is -1.
      int actArea = -2;
      int lastArea = -1;

      for (int mainId = mTmpTable.Rows.Count, i = 0; i < mainId; i++)
      {
        row = mTmpTable.Rows[i];

        actArea = (int)row["idArea"];     

        if (actArea == lastArea)
        {
          RowDataRokSo addRow = lst[lst.Count - 1];
          // AllEntranceCnt counts every entry row, while StopEntranceCnt counts only entries with
          // at least one stay. For example, three entries with StayCnt 2, 0 and 1 give
          // AllEntranceCnt 3, StopEntranceCnt 2 and StayCnt 3.
          int count = (int)row["StayCnt"];
          addRow.StayCnt += count;
          addRow.AllEntranceCnt++;
          if (count > 0)
          {
            addRow.StopEntranceCnt++;
          }
          addRow.SumStayTime += (int)row["StayTime"];
          // A DBNull distance adds 0; SQL returns NULL here when ei.distance is NULL.
          addRow.Distance += DBNull.Value.Equals(row["Distance"]) ? 0 : (double)row["Distance"];
        }
        else
        {
          lastArea = actArea;

          RowDataRokSo addRow = new RowDataRokSo();
          addRow.IdArea = (int)row["idArea"];
          addRow.IdMeasureObject = (int)row["idMeasureObject"];
          addRow.AreaName = (string)row["AreaName"];
          addRow.StayCnt = (int)row["StayCnt"];
          addRow.AllEntranceCnt = 1;
          if (addRow.StayCnt > 0)
          {
            addRow.StopEntranceCnt = 1;
          }

          addRow.SumStayTime = (int)row["StayTime"];
          addRow.Distance = DBNull.Value.Equals(row["Distance"]) ? 0 : (double)row["Distance"];
          rows++;
          lst.Add(addRow);
        }
      }

      // RowsFetched counts the area groups before FillResultTable filters out visited or
      // not-visited rows.
      RowsFetched = rows;

      FillResultTable(lst);

      return true;
    }

    private void FillResultTable(List<RowDataRokSo> lst)
    {
      // A working copy of the requested area ids. Every area that produced rows is removed from
      // it, so only areas with no entries at all remain.
      List<int> tmpList = new List<int>(mParam.Areas); //lista id areas

      // wypelnienie wierszami danymi
      foreach (RowDataRokSo rd in lst)
      {
        tmpList.Remove(rd.IdArea);
        DataRow row = ResultTable.NewRow();
        
        row["idArea"] = rd.IdArea;
        row["idMeasureObject"] = rd.IdMeasureObject;
        row["AreaName"] = rd.AreaName;
        row["StayCnt"] = rd.StayCnt;
        row["AllEntranceCnt"] = rd.AllEntranceCnt;
        row["StopEntranceCnt"] = rd.StopEntranceCnt;

        // Uses integer division, so 2400 s over 3 stays gives 800. With no stays, AvgStayTime
        // stays DBNull.
        if (rd.StayCnt > 0)
          row["AvgStayTime"] = rd.SumStayTime/rd.StayCnt;

        row["SumStayTime"] = rd.SumStayTime;
        row["Distance"] = rd.Distance;

        // odfiltrowanie wierszy 
        if (rd.StayCnt == 0)
        {
          // jezeli widzimy jednostki ktore nie byly na obszarze
          if (mParam.ShowNotVisited)
          {
            // An area that was entered but had no stay is treated as not visited, so it appears
            // only when ShowNotVisited is set.
            ResultTable.Rows.Add(row);
          }
        }
        else
        {
          // jezeli widzimy jednostki ktore byly na obszarze
          if (mParam.ShowVisited)
          {
            ResultTable.Rows.Add(row);
          }
        }
      }

      // do wyniku trzeba dodac wiersze z obszarow, ktore nie wystapily w wyniku 
      // zapytania SQL 

      // dodajemy wiersze jednostek ktore nie byly na obszarze
      if (mParam.ShowNotVisited)
      {
        // Areas missing from the query result are looked up in the area cache. Ids the cache does
        // not know are left out without any message.
        List<AreaObj> lst1 = GetList(tmpList);

        foreach (AreaObj ao in lst1)
        {
          DataRow row1 = ResultTable.NewRow();

          // In these added rows the counters and distance are 0, while AvgStayTime and SumStayTime
          // stay DBNull.
          row1["idArea"] = ao.Index;
          row1["idMeasureObject"] = mParam.MOID;
          row1["AreaName"] = ao.Name;
          row1["StayCnt"] = 0;
          row1["AllEntranceCnt"] = 0;
          row1["StopEntranceCnt"] = 0;          
          row1["Distance"] = 0;

          ResultTable.Rows.Add(row1);
        }
      }
    }

    private List<AreaObj> GetList(List<int> list1)
    {
      List<AreaObj> lst = new List<AreaObj>();
      
      // If the cache is missing or is not an AreaCache, the list comes back empty and no zero rows
      // are added.
      AreaCache cac = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Areas, CacheRefreshType.OnlyOnChange) as AreaCache;

      if (cac == null)
        return lst;

      foreach (int id in list1)
      {
        AreaObj ao = cac.GetItem(id);
        if (ao != null)
          lst.Add(ao);
      }

      return lst;
    }
    /// <summary>
    /// Joins the requested ids with a comma and a space for the IN list, so [3, 7, 9] gives "3, 7,
    /// 9". An empty list gives an empty string.
    /// </summary>
    private string GetAreasLst()
    {
      string lst = "";

      for (int i = 0; i < mParam.Areas.Count; i++)
      {
        lst += mParam.Areas[i].ToString();

        if (i != mParam.Areas.Count - 1)
          lst += ", ";
      }

      return lst;
    }
    #endregion Public methods
  }
}
