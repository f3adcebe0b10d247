/*
 * Builds a speed report from vehicle routes in a date range, grouped either by vehicle or by
 * worker. ReadData first loads worker-to-vehicle links for the period through ReadWoMoLinks and
 * turns the chosen ids into a vehicle id list. It then queries routes with their speed statistics,
 * tags each route with a worker via FindRouteWorker, and passes the routes to ConvertData, which
 * fills mMainList with summary, detail and separator rows in display order. Recalculate then
 * copies mMainList into ResultTable, so ReadData must run before it, and Parameters must be set
 * before either, since both read mParam.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using A=Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using System.Data.SqlClient;
using System.Data;
using Torlafen.Kernel;
using FentaTo.Log;

namespace Torlafen.Reports
{
	public class SpeedDDataSet : ReportDataSet
	{
    /// <summary>
    /// Set only through Parameters; ReadData and the Convert methods read it without a null check.
    /// </summary>
    private SpeedDParamsObj mParam;
    /// <summary>
    /// Report rows in display order; rebuilt by each successful ReadData and read by
    /// RecalcPrintTable.
    /// </summary>
    private List<SpeedDItemRow> mMainList = new List<SpeedDItemRow>();
    /// <summary>
    /// Worker-vehicle assignment intervals for the period, loaded by ReadWoMoLinks and read by
    /// FindRouteWorker and GetMOsFromWorkers.
    /// </summary>
    private List<WorkerToCar> mWorkersCarsList = new List<WorkerToCar>();
		
    public SpeedDDataSet()
		{
			// Result Table
			AddColumn(ResultTable,"Col1Name",Type.GetType("System.String"));
			AddColumn(ResultTable,"Col2Name",Type.GetType("System.String"));
			AddColumn(ResultTable,"OrgUnit",Type.GetType("System.String"));
			AddColumn(ResultTable,"RowType",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"RepType",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"WorkTime",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"RoutesLen",Type.GetType("System.Double"));
			AddColumn(ResultTable,"SpeedLimit",Type.GetType("System.Double"));
			AddColumn(ResultTable,"OSLimitCnt",Type.GetType("System.Double"));
			AddColumn(ResultTable,"OSLTime",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"OSLLen",Type.GetType("System.Double"));
			AddColumn(ResultTable,"OSLAvgSpeed",Type.GetType("System.Double"));
			AddColumn(ResultTable,"MaxSpeed",Type.GetType("System.Double"));
			AddColumn(ResultTable,"NoBulidAreaCnt",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"BulidAreaCnt",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"NoBulidAreaLen",Type.GetType("System.Double"));
			AddColumn(ResultTable,"BulidAreaLen",Type.GetType("System.Double"));
    }
    
    internal List<SpeedDItemRow> MainList
    {
      get { return mMainList; }
    }
		
		public override IReportParameters Parameters 
		{
			get{return mParam;}  
			// Stores a new SpeedDParamsObj built from the given value; a value of any other type
			// makes the cast throw InvalidCastException.
			set{mParam = new SpeedDParamsObj((SpeedDParamsObj)value);}
		}
    
		public override bool ReadData()
		{
			RowsFetched = 0;
      // Odswiez cache
      AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.MeasureObjects);
      List<int> idList = null;
      // Vehicles mode: the filtered ids are vehicles and links are looked up per vehicle. Workers
      // mode: the filtered ids are workers, links are looked up per worker, and the vehicle list
      // comes from those links.
      if (mParam.RepType == SpeedPPRepType.Vehicles)
      {
        idList = (mParam.GetMOListFiltrByTags());
        ReadWoMoLinks(idList, false);
      }
      else
      {
        idList = (mParam.GetWOListFiltrByTags());
        ReadWoMoLinks(idList, true);
        // With no links at all this yields null, so a workers report with no assignments in the
        // period returns false at the next check rather than producing an empty list.
        idList = GetMOsFromWorkers();
      }
      
      if (idList == null) return false;
      // An empty id list clears old rows and counts as success without querying.
      if (idList.Count == 0) { mMainList.Clear(); return true; }
      string ids = mParam.GetIdsStr(idList);
      if (string.IsNullOrEmpty(ids)) return false;

			List<SpeedTmp> tempList = new List<SpeedTmp>();
      SqlStmt stmt = null;
			SqlConnection con = AGS.SqlConn;
			try
			{            
				stmt = new SqlStmt(con);           
				stmt.InitQuery();
        stmt.Append("  SELECT ei.idMeasureObject,ei.start AS RouteStart, ei.stop AS RouteStop,  ");
        stmt.Append("  ROUND(ei.distance,1) AS Distance, ei.maxSpeed AS MaxSpeed,  ");
        stmt.Append("  DATEDIFF(second, (ei.start), (ei.stop)) AS RouteTime, ");
        stmt.Append("  ds.overSpeedCnt , ds.overSpeedTime, ds.overSpeedAvg, ROUND(ds.overSpeedLen,3), ");
        // SpeedRouteLimit picks which set of build/no-build area statistics fills result columns
        // 10 to 13; the reading code below is the same for both.
        if (mParam.SpeedRouteLimit == RouteLimit.Over20kmh)
        {
				  stmt.Append("  ds.noBuildArea20Cnt, ds.buildArea20Cnt, ROUND(ds.noBuildArea20Len,1) , ROUND(ds.buildArea20Len,1), ");
        }
        else
        {
				  stmt.Append("  ds.noBuildArea50Cnt, ds.buildArea50Cnt, ROUND(ds.noBuildArea50Len,1 ), ROUND(ds.buildArea50Len,1), ");
        }
				stmt.Append("  mo.maxSpeed ");
				stmt.Append("  FROM EventConditions eic, Events ei   ");
        stmt.Append("  LEFT OUTER JOIN DynamicStats ds ON (ds.idEvent = ei.idEvent)  ");
				stmt.Append("  LEFT OUTER JOIN MOVehicles mo ON (mo.idMeasureObject = ei.idMeasureObject)  ");
				// Routes are kept when they overlap the period at all (start before @stop and stop
				// after @start), so a route from 23:30 to 00:30 matches a period starting at
				// 00:00.
				stmt.Append("  WHERE eic.idAggregateValue = @idWorkAgg  ");
        stmt.AppendFormat(" AND ei.idMeasureObject IN ({0}) ", ids);
				stmt.Append("  AND ei.idEventCOndition = eic.idEventCondition  ");
				stmt.Append(" AND ei.start < @stop  ");
				stmt.Append(" AND ei.stop > @start  ");
				stmt.Append(" ORDER BY ei.idMeasureObject, ei.start ");
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
				stmt.PrepareQuery();
				stmt.Execute();
				while (stmt.Read()) 
        {
          SpeedTmp ss = new SpeedTmp();
          ss.IdMo = stmt.GetInt32(0);
          ss.RouteStart = stmt.GetDateTime(1);
          ss.RouteStop = stmt.GetDateTime(2);
          ss.RoutesLen = Math.Round(stmt.GetDouble(3, 0), 1);
          ss.MaxSpeed = Math.Round(stmt.GetDouble(4, 0), 1);
          ss.RouteTime = stmt.GetInt32(5);
          // From here the statistics are nullable: a route with no DynamicStats row leaves them
          // null, and AddOneToSum then leaves the matching total unset.
          ss.OSLimitCnt = stmt.IsNull(6) ? (int?)null : stmt.GetInt32(6);
          ss.OSLTime = stmt.IsNull(7) ? (int?)null : stmt.GetInt32(7);
          ss.OSLLen = stmt.IsNull(9) ? (double?)null : stmt.GetDouble(9);
          ss.NoBulidAreaCnt = stmt.IsNull(10) ? (int?)null : stmt.GetInt32(10);
          ss.BulidAreaCnt = stmt.IsNull(11) ? (int?)null : stmt.GetInt32(11);
          ss.NoBulidAreaLen = stmt.IsNull(12) ? (double?)null : stmt.GetDouble(12);
          ss.BulidAreaLen = stmt.IsNull(13) ? (double?)null : stmt.GetDouble(13);
          // Column 14 is the vehicle's own limit from MOVehicles, read as a 16-bit integer;
          // AddOneToSum keeps the highest across a group.
          ss.CarSpeedLimit = stmt.IsNull(14) ? (int?)null : stmt.GetInt16(14);

          // IdWo is -1 when no link covers the route.
          ss.IdWo = FindRouteWorker(ss);
          // Workers mode drops routes with no matching worker; vehicles mode keeps them, and their
          // worker name later shows as empty.
          if (mParam.RepType == SpeedPPRepType.Workers)
          {
            if (ss.IdWo > 0)
            { tempList.Add(ss); }
          }
          else
          {
            tempList.Add(ss);
          }
          // Counts every route read, including ones dropped above.
          RowsFetched++;
				}
				stmt.Close();
			}
			catch (SqlException e)
			{
				stmt.Close();
        FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Debug, e);
				return false;
			}
			finally
			{
				if (stmt != null) stmt.Close();
				// The shared connection is unlocked on every exit path, including the early
				// SqlException return.
				AGS.SqlConnMgr.Unlock(con);
			} 
      // Old rows are cleared only after a successful query, so a failed read leaves the previous
      // report rows in place.
      mMainList.Clear();
      ConvertData(tempList);
      return base.ReadData();
		}
    
    private void ConvertData(List<SpeedTmp> listTmp)
    {
      // Any other RepType value leaves mMainList empty.
      if (mParam.RepType == SpeedPPRepType.Workers) ConvertDataByWorkers(listTmp);
      else if (mParam.RepType == SpeedPPRepType.Vehicles) ConvertDataByMOs(listTmp);
    }
    
    /// <summary>
    /// Groups routes twice: one Sum row per worker and one WorkDetail row per worker-vehicle pair.
    /// The first route for a key creates the row and later ones are folded in by AddOneToSum;
    /// routes (W1,V1),(W1,V2),(W1,V1) give one W1 sum row and two detail rows.
    /// </summary>
    private void ConvertDataByWorkers(List<SpeedTmp> listTmp)
    {
      ListSpeedDRows wList = new ListSpeedDRows();
      ListSpeedDRows woList = new ListSpeedDRows();
      foreach (SpeedTmp tmp in listTmp)
      {
        SpeedDItemRow wSuma = wList.FindWO(tmp.IdWo);
        if (wSuma == null) wList.Add(tmp, ERowType.Sum, SpeedPPRepType.Workers);
        else wSuma.AddOneToSum(tmp);

        SpeedDItemRow wRow = woList.FindWO(tmp.IdWo, tmp.IdMo);
        if (wRow == null) woList.Add(tmp, ERowType.WorkDetail, SpeedPPRepType.Workers);
        else wRow.AddOneToSum(tmp);
      }
      if (wList.Count == 0 && woList.Count == 0) return;

      // Layout: summary rows, an empty separator when both parts are shown, then the info row and
      // detail rows; with neither SummaryRep nor DailyRep set nothing is added.
      if (mParam.SummaryRep)
      {
        // add wList
        mMainList.AddRange(wList);
        if (mParam.DailyRep)
        {
          //jezeli jest zaznaczony wariant "Rozbic na datyem"
          //to wstawia miedzy tabele informacje
          mMainList.Add(NewEmptyRow());
        }
      }
      if (mParam.DailyRep)
      {
        // add info row
        mMainList.Add(NewInfoRow());
        // add woList
        mMainList.AddRange(woList);
      }
    }

    /// <summary>
    /// Mirrors ConvertDataByWorkers with the roles swapped: one Sum row per vehicle and one MeasObj
    /// row per vehicle-worker pair, keyed by the route's IdWo, which may be -1.
    /// </summary>
    private void ConvertDataByMOs(List<SpeedTmp> listTmp)
    {
      ListSpeedDRows mList = new ListSpeedDRows();
      ListSpeedDRows moList = new ListSpeedDRows();
      foreach (SpeedTmp tmp in listTmp)
      {
        SpeedDItemRow mSuma = mList.FindMO(tmp.IdMo);
        if (mSuma == null) mList.Add(tmp, ERowType.Sum, SpeedPPRepType.Vehicles);
        else mSuma.AddOneToSum(tmp);

        SpeedDItemRow mRow = moList.FindMO(tmp.IdMo, tmp.IdWo);
        if (mRow == null) moList.Add(tmp, ERowType.MeasObj, SpeedPPRepType.Vehicles);
        else mRow.AddOneToSum(tmp);
      }
      if (mList.Count == 0 && moList.Count == 0) return;

      if (mParam.SummaryRep)
      {
        // add Rows
        mMainList.AddRange(mList);
        if (mParam.DailyRep)
        {
          //jezeli jest zaznaczony wariant "Rozbic na datyem"
          //to wstawia miedzy tabele informacje
          mMainList.Add(NewEmptyRow());
        }
      }
      if (mParam.DailyRep)
      {
        // add info row
        mMainList.Add(NewInfoRow());
        // add Rows
        mMainList.AddRange(moList);
      }
    }
		
		/// <summary>
		/// Rebuilds ResultTable from mMainList and switches output to it; nothing here reports
		/// failure, so it always returns true.
		/// </summary>
		public override bool Recalculate()
		{
			RecalcPrintTable();
			UseResultTable = true;
			return true;
		}

    /// <summary>
    /// Returns the first link for the route's vehicle whose interval overlaps the route, not the
    /// one with the largest overlap: links 08:00-12:00 for W1 and 12:00-16:00 for W2 with a route
    /// 11:30-13:00 give W1 if that link comes first.
    /// </summary>
    private int FindRouteWorker(SpeedTmp r)
    {
      if (mWorkersCarsList == null) return -1;
      if (mWorkersCarsList.Count == 0) return -1;
      int idWorker = -1;
      foreach (WorkerToCar wc in mWorkersCarsList)
      {
        if (r.IdMo == wc.IdMo && wc.Start < r.RouteStop && wc.Stop > r.RouteStart)
        {
          return wc.IdWo;
        }
      }
      return idWorker;
    }
    
    /// <summary>
    /// Distinct vehicle ids from the links in first-seen order; null, not an empty list, when there
    /// are no links.
    /// </summary>
    private List<int> GetMOsFromWorkers()
    {
      if (mWorkersCarsList == null) return null;
      if (mWorkersCarsList.Count == 0) return null;
      List<int> result = new List<int>();
      foreach (WorkerToCar wc in mWorkersCarsList)
      {
        if (!result.Contains(wc.IdMo)) result.Add(wc.IdMo);
      }
      return result;
    }
    
    private bool ReadWoMoLinks(List<int> idList, bool workers)
    {
      // Cleared before the null and empty checks, so on those early returns no previous links
      // stay in the list.
      mWorkersCarsList.Clear();
      if (idList == null) return false;
      if (idList.Count == 0) return true;
      SqlConnection con = AGS.SqlConn;
      // The direction selects which table-valued function is queried; both are read as the same
      // four columns.
      string functionName = workers ? "GetMOsByWorkers" : "GetWorkersByMOs";
      try
      {
        // The id list is sent as one table-valued parameter of type dbo.IdsType, unlike ReadData,
        // which inlines ids into the SQL text.
        DataTable ids = AutoRepParams.CreateDataTable(idList);
        SqlCommand cmd = con.CreateCommand();
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = String.Format(" SELECT idMeasureObj, idWorker, start, stop FROM {0}( @start, @stop, @ids) ", functionName);
        cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = mParam.DateStart;
        cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = mParam.DateStop;
        SqlParameter p = cmd.Parameters.AddWithValue("@ids", ids);
        p.SqlDbType = SqlDbType.Structured;
        p.TypeName = "dbo.IdsType";
        using (SqlDataReader reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            WorkerToCar wmObj = new WorkerToCar();
            wmObj.IdMo = reader.GetInt32(0);
            wmObj.IdWo = reader.GetInt32(1);
            wmObj.Start = reader.GetDateTime(2);
            wmObj.Stop = reader.GetDateTime(3);
            mWorkersCarsList.Add(wmObj);
          }
        }
      }
      catch (SqlException e)
      {
        FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Debug, e);
        // Links read before the exception stay in mWorkersCarsList.
        return false;
      }
      finally
      {
        AGS.SqlConnMgr.Unlock(con);
      }
      return true;
    }
    
    /// <summary>
    /// Blank separator placed between the summary and detail parts.
    /// </summary>
    private SpeedDItemRow NewEmptyRow()
    {
      SpeedDItemRow emptyRow = new SpeedDItemRow();
      emptyRow.RowType = ERowType.EmptyRow;
      return emptyRow;
    }

    /// <summary>
    /// Header row before the detail part; its label comes from GetRowName based on RepType.
    /// </summary>
    private SpeedDItemRow NewInfoRow()
    {
      SpeedDItemRow infoRow = new SpeedDItemRow();
      infoRow.RowType = ERowType.InfoCol;
      infoRow.RepType = mParam.RepType;
      return infoRow;
    }

		public void RecalcPrintTable()
		{
			ResultTable.Clear();
      foreach (SpeedDItemRow r in mMainList)
      {
        // Chart row types are skipped and never reach ResultTable.
        if (r.RowType != ERowType.ChartCol && r.RowType != ERowType.ChartRow)
        {
          DataRow row = ResultTable.NewRow();
          row["RowType"] = (int)r.RowType;
          row["RepType"] = (int)r.RepType;
          // Separator and info rows get only their name and the two type columns; the other
          // columns stay unset.
          if (r.RowType == ERowType.EmptyRow || r.RowType == ERowType.InfoCol)
          {
            row["Col1Name"] = r.GetRowName();
            ResultTable.Rows.Add(row);
          }
          else
          {

            row["Col1Name"] = r.GetRowName();
            row["Col2Name"] = r.GetCol2Value();
            row["OrgUnit"] = r.GetColOrgUnit();
            row["WorkTime"] = r.WorkTime.HasValue ? r.WorkTime.Value : (object)DBNull.Value;
            row["RoutesLen"] = r.RoutesLen.HasValue ? r.RoutesLen.Value : (object)DBNull.Value;
            row["SpeedLimit"] = r.SpeedLimit.HasValue ? r.SpeedLimit.Value : (object)DBNull.Value;
            row["OSLimitCnt"] = r.OSLimitCnt.HasValue ? r.OSLimitCnt.Value : (object)DBNull.Value;
            row["OSLTime"] = r.OSLTime.HasValue ? r.OSLTime.Value : (object)DBNull.Value;
            row["OSLLen"] = r.OSLLen.HasValue ? r.OSLLen.Value : (object)DBNull.Value;
            // The average over-limit speed is derived at print time from OSLLen and OSLTime rather
            // than stored.
            row["OSLAvgSpeed"] = r.GetOSLAvgSpeed().HasValue ? r.GetOSLAvgSpeed().Value : (object)DBNull.Value;
            row["MaxSpeed"] = r.MaxSpeed.HasValue ? r.MaxSpeed.Value : (object)DBNull.Value;
            row["NoBulidAreaCnt"] = r.NoBulidAreaCnt.HasValue ? r.NoBulidAreaCnt.Value : (object)DBNull.Value;
            row["BulidAreaCnt"] = r.BulidAreaCnt.HasValue ? r.BulidAreaCnt.Value : (object)DBNull.Value;
            row["NoBulidAreaLen"] = r.NoBulidAreaLen.HasValue ? r.NoBulidAreaLen.Value : (object)DBNull.Value;
            row["BulidAreaLen"] = r.BulidAreaLen.HasValue ? r.BulidAreaLen.Value : (object)DBNull.Value;
            ResultTable.Rows.Add(row);
          }
        }
      }
		}
	}
};   
