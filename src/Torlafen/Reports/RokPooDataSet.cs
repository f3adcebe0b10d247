/*
 * Builds a report of area visits, either per vehicle or per driver, and turns it into rows of a
 * print table. ReadData checks the parameters and picks a path. The vehicle path loads area-visit
 * events, clamped to the period, into one RokPooItem per vehicle and then adds work routes. The
 * driver path first loads the routes each selected worker drove and records the vehicles used,
 * then loads visits for those vehicles and offers each visit to every worker item. Recalculate
 * flattens the chosen dictionary into MainList as header rows followed by day rows, and
 * RecalcPrintTable copies that list into ResultTable. Each database step logs SQL errors, shows a
 * message box, returns false and hands the connection back through SqlConnMgr.Unlock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

using FentaTo.Log;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

using BradeZa;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using FentaTo.SqlRelatedExtension;


namespace Torlafen.Reports
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Подготовка и получение данных по запросу.
	/// </summary>
	public class RokPooDataSet : ReportDataSet
	{
		private RokPooParamsObj mParam;
    /// <summary>
    /// Keyed by measure object id and rebuilt by LoadAreasVisits on each read.
    /// </summary>
    private Dictionary<int, RokPooItem> ResultsByVehicles = new Dictionary<int, RokPooItem>();
    /// <summary>
    /// Keyed by worker id and rebuilt by LoadRoutesForWorkers on each read.
    /// </summary>
    private Dictionary<int, RokPooItem> ResultsByWorkers = new Dictionary<int, RokPooItem>();
    private List<RokPooItemRow> mMainList = new List<RokPooItemRow>();
    private MethodMeasurement TimeReport = new MethodMeasurement();
    private List<int> VehiclesFromWorkers = new List<int>();
    /// <summary>
    /// Used by GetVehicles to turn vehicle ids into names for worker header rows.
    /// </summary>
    private MeasureObjectsCache VehiclesCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;

    /// <summary>
    /// Конструктор datatable
    /// </summary>
    public RokPooDataSet()
			: base()
		{
      // These columns match what RecalcPrintTable writes. The three duration columns are strings
      // because they hold text from DateUtilities.TimeToStr, and RowType is 0 for header rows.
      AddColumn(ResultTable, "AreaName", typeof(string));
      AddColumn(ResultTable, "DayOfWeekName", typeof(string));
      AddColumn(ResultTable, "Date", typeof(DateTime));
      AddColumn(ResultTable, "FirstEntryDate", typeof(DateTime));
      AddColumn(ResultTable, "LastDepartureDate", typeof(DateTime));      
      AddColumn(ResultTable, "DiffTime", typeof(string));
      AddColumn(ResultTable, "VisitDate", typeof(string));
      AddColumn(ResultTable, "StopDate", typeof(string));
      AddColumn(ResultTable, "RowType", typeof(int));
		}

		/// <summary>
		/// параметры БД БД
		/// </summary>
		public override IReportParameters Parameters
		{
			get
			{
				return mParam;
			}
			set
			{
				// The cast throws InvalidCastException when a different IReportParameters type is
				// assigned. The stored object is a new RokPooParamsObj built from the given one.
				mParam = new RokPooParamsObj((RokPooParamsObj)value);
			}
		}

    internal List<RokPooItemRow> MainList
    {
      get { return mMainList; }
    }

		#region IReportDataSet members

		/// <summary>
		/// Извлекаем данные из БД.
		/// </summary>
		/// <returns></returns>
		public override bool ReadData()
		{
			// A value of -1 marks a read that did not finish; the loaders set it to 0 and count
			// rows from there.
			RowsFetched = -1;
			if (mParam.DateStop < mParam.DateStart)
				return false;
      if ((mParam.AreaList == null) || (mParam.AreaList.Count <= 0))
				return false;

      // Any type other than Workers takes the vehicle path, while Recalculate picks the vehicle
      // list only for Vehicles.
      if (mParam.ReportType != RokPooReportType.Workers)
      {
        return GenerateReportByVehicles();
      }
      else
      {
        return GenerateReportByWorkers();
      }
		}
    #region Отчет по водителям
    private bool GenerateReportByWorkers()
    {
      if (mParam.WorkersList == null || mParam.WorkersList.Count <= 0)
        return false;

      var areaIds = AutoRepParams.CreateDataTable(mParam.AreaList);
      var reportPeriod = new TimePeriod(mParam.DateStart, mParam.DateStop);

      // Routes must load first: they fill ResultsByWorkers and VehiclesFromWorkers, which the
      // visit query filters by and AddArea hands visits to.
      if (!LoadRoutesForWorkers())
        return false;

      if (!LoadVisitedAreasForWorkers(reportPeriod, areaIds))
        return false;

      return base.ReadData();
    }

    private bool LoadRoutesForWorkers()
    {      
      TimeReport.StartMeasure("RokPoo.ReadData");
      SqlConnection conn = null;
      RowsFetched = 0;
      // A fresh dictionary and a cleared vehicle list keep a repeated read from adding to the
      // results of an earlier one.
      ResultsByWorkers = new Dictionary<int, RokPooItem>();
      VehiclesFromWorkers.Clear();
      var WorkerCache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;

      try
      {
        if (mParam.WorkersList == null)
          return false;
        // An empty worker list yields an empty result that still counts as a success.
        if (mParam.WorkersList.Count == 0)
          return true;

        conn = AGS.SqlConn;
        var vehicles = BradeZa.BradeZa.CreateInstance(conn).GetVehiclesForWorkersWasDriving(mParam.WorkersList, mParam.DateStart, mParam.DateStop);

        foreach (var vehicle in vehicles)
        {
          // The id is recorded for every vehicle returned, before its routes are filtered, so the
          // later visit query covers each vehicle these workers drove in the period.
          VehiclesFromWorkers.Add(vehicle.VehicleId);
          var drivings = vehicle.GetRoutes(mParam.DateStart, mParam.DateStop, EventLoadDetails.Driver);
          foreach (var d in drivings)
          {
            // Only routes with a known driver who is one of the selected workers count; routes by
            // other drivers of the same vehicle are dropped.
            if (d.Driver != null && d.Driver.IdWorker.HasValue && mParam.WorkersList.Contains(d.Driver.IdWorker.Value))
            {
              var worker = d.Driver.IdWorker.Value;
              if (ResultsByWorkers.ContainsKey(worker))
              {
                ResultsByWorkers[worker].AddRoute(d.StartTime, d.StopTime, vehicle.VehicleId);
              }
              else
              {
                // The first matching route creates the worker entry with that route's vehicle and
                // a full name from the workers cache, or an empty name if the worker is not
                // cached.
                var wo = WorkerCache.TryGetItem(worker);
                string name = wo != null ? wo.FormatName(EWorkerNameFormat.Full) : string.Empty;
                ResultsByWorkers.Add(worker, new RokPooItem(d.IdVehicle, d.Driver.IdWorker.Value, name,
                                                  new TimePeriod(mParam.DateStart, mParam.DateStop)));
                ResultsByWorkers[worker].AddRoute(d.StartTime, d.StopTime, vehicle.VehicleId);
              }
              // RowsFetched counts matched routes, and Tick reports the running count after each
              // vehicle.
              RowsFetched++;
            }
          }
          Tick(RowsFetched);
        }

        foreach (var workerRows in ResultsByWorkers)
        {
          // SetStops runs only after every route of every vehicle has been added to the workers.
          workerRows.Value.SetStops();          
        }

        TimeReport.StopMeasure("RokPoo.ReadData");
      }
      catch (SqlException ex)
      {
        RowsFetched = -1;
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                            LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      finally
      {
        if (conn != null)
          AGS.SqlConnMgr.Unlock(conn);
      }

      return true;
    }

    private bool LoadVisitedAreasForWorkers(TimePeriod reportPeriod, DataTable areaIds)
    {
      var areaCache = AGS.CacheMgr.GetCache(CardFiles.Areas) as AreaCache;
      var voCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;

      SqlConnection conn = null;
      try
      {
        conn = AGS.SqlConn;
        var cmd = conn.CreateCommand();
        // Each visit is clamped to the report period: an in-area event from 08:00 to 12:00 with
        // @start at 10:00 comes back as 10:00 to 12:00. The strict comparisons leave out events
        // that only touch the edges of the period.
        cmd.CommandText = @"
      SELECT ei.idMeasureObject,
             (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS InAreaTime,
             (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS ExitAreaTime,
             ea.idArea
        FROM Events ei
        JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition 
        JOIN EventsAreas ea ON ea.idEvent = ei.idEvent
       WHERE ea.idArea IN (SELECT ObjectID FROM  @ids)
         AND ei.start < @stop AND ei.stop > @start 
         AND eic.idAggregateValue = @aggType 
         AND ei.idMeasureObject IN (SELECT ObjectID FROM @idsMO) ";

        var paramIds = cmd.Parameters.AddWithValue("@ids", areaIds);
        paramIds.SqlDbType = SqlDbType.Structured;
        paramIds.TypeName = "dbo.IdsType";

        // The vehicles come from VehiclesFromWorkers rather than from the parameters, so visits
        // are looked up only for vehicles the selected workers drove.
        var paramIdsMO = cmd.Parameters.AddWithValue("@idsMO", AutoRepParams.CreateDataTable(VehiclesFromWorkers));
        paramIdsMO.SqlDbType = SqlDbType.Structured;
        paramIdsMO.TypeName = "dbo.IdsType";

        cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = reportPeriod.Start;
        cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = reportPeriod.Stop;
        cmd.Parameters.Add("@aggType", SqlDbType.Int).Value = (int)EAggregateValues.IN_AREA;

        using (var reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            int idmo = reader.GetInt32(0);
            var area = new AreaVisit();
            area.EntryDate = reader.GetDateTimeUtc(1);
            area.DepartureDate = reader.GetDateTimeUtc(2);
            area.IdArea = reader.GetInt32(3);
            // Unlike on the vehicle path, the visit carries its vehicle id, because it is not
            // filed under a vehicle key but handed by AddArea to every worker item.
            area.IdVehicle = idmo;
            var ao = areaCache.TryGetItem(area.IdArea);
            area.AreaName = ao != null ? ao.Name : string.Empty;
            AddArea(area);
          }
        }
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
        AGS.SqlConnMgr.Unlock(conn);
      }
      return true;
    }

    private void AddArea(AreaVisit visit)
    {
      // Each visit is offered to every worker, and AddAreaWhenBelong on each item decides whether
      // to keep it, so one visit may end up under several workers or under none.
      foreach (var item in ResultsByWorkers.Values)
      {
        item.AddAreaWhenBelong(visit);
      }
    }
    #endregion

    private bool GenerateReportByVehicles()
    {
      if (mParam.VehiclesList == null || mParam.VehiclesList.Count <= 0)
        return false;

      var reportPeriod = new TimePeriod(mParam.DateStart, mParam.DateStop);
      var areaIds = AutoRepParams.CreateDataTable(mParam.AreaList);
      var voIds = AutoRepParams.CreateDataTable(mParam.VehiclesList);

      // Visits load first because routes are attached only to vehicles that already have an entry.
      if (!LoadAreasVisits(reportPeriod, areaIds, voIds))
        return false;

      // With no visits there is nothing to attach routes to, so the route query is skipped.
      if (ResultsByVehicles.Count == 0) //строк по параметрам нет
        return base.ReadData();

      if (!LoadRoutes(reportPeriod, voIds))
        return false;

      return base.ReadData();
    }

    private bool LoadAreasVisits(TimePeriod reportPeriod, DataTable areaIds, DataTable vehicleIds)
    {
      var areaCache = AGS.CacheMgr.GetCache(CardFiles.Areas) as AreaCache;
      var voCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;

      // The dictionary is rebuilt on each read so that entries from an earlier run are not kept.
      ResultsByVehicles = new Dictionary<int, RokPooItem>();
      SqlConnection conn = null;
      try
      {
        conn = AGS.SqlConn;
        var cmd = conn.CreateCommand();
        // This uses the same clamping and overlap rule as the worker visit query, but filters by
        // the selected vehicles.
        cmd.CommandText = @"
      SELECT ei.idMeasureObject,
             (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS InAreaTime,
             (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS ExitAreaTime,
             ea.idArea
        FROM Events ei
        JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition 
        JOIN EventsAreas ea ON ea.idEvent = ei.idEvent
       WHERE ea.idArea IN (SELECT ObjectID FROM  @ids)
         AND ei.start < @stop AND ei.stop > @start 
         AND eic.idAggregateValue = @aggType 
         AND ei.idMeasureObject IN (SELECT ObjectID FROM @idsMO) ";

        var paramIds = cmd.Parameters.AddWithValue("@ids", areaIds);
        paramIds.SqlDbType = SqlDbType.Structured;
        paramIds.TypeName = "dbo.IdsType";

        var paramIdsMO = cmd.Parameters.AddWithValue("@idsMO", vehicleIds);
        paramIdsMO.SqlDbType = SqlDbType.Structured;
        paramIdsMO.TypeName = "dbo.IdsType";

        cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = reportPeriod.Start;
        cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = reportPeriod.Stop;
        cmd.Parameters.Add("@aggType", SqlDbType.Int).Value = (int)EAggregateValues.IN_AREA;

        using (var reader = cmd.ExecuteReader())
        {
          // RowsFetched counts visit rows, not vehicles.
          RowsFetched = 0;
          while (reader.Read())
          {
            int idmo = reader.GetInt32(0);
            var area = new AreaVisit();
            area.EntryDate = reader.GetDateTimeUtc(1);
            area.DepartureDate = reader.GetDateTimeUtc(2);
            area.IdArea = reader.GetInt32(3);
            var ao = areaCache.TryGetItem(area.IdArea);
            area.AreaName = ao != null ? ao.Name : string.Empty;

            // The first visit of a vehicle creates its item, named from the measure objects cache
            // or left empty if not cached; later visits are appended to that item.
            if (ResultsByVehicles.ContainsKey(idmo))
            {
              ResultsByVehicles[idmo].AddAreaVisit(area);
            }
            else
            {
              var mo = voCache.TryGetItem(idmo);
              var voName = (mo != null) ? (mo.Name) : (string.Empty);

              ResultsByVehicles.Add(idmo, new RokPooItem(idmo, voName,
                                                                      reportPeriod, area));
            }
            RowsFetched++;
          }
        }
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
        AGS.SqlConnMgr.Unlock(conn);
      }

      return true;
    }

    /// <summary>
    /// Загрузка маршрутов
    /// </summary>
    /// <returns></returns>
    private bool LoadRoutes(TimePeriod reportPeriod, DataTable vehicleIds)
    {
      SqlConnection conn = null;
      try
      {
        conn = AGS.SqlConn;
        var cmd = conn.CreateCommand();

        // Work events that overlap the period are selected with inclusive bounds and unclamped
        // times, ordered by start so that each vehicle's routes arrive in time order.
        cmd.CommandText = @"
        SELECT ei.idMeasureObject, ei.start, ei.stop
          FROM Events ei
          JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition 
         WHERE ei.start <= @stop 
           AND ei.stop >= @start 
           AND eic.idAggregateValue = @idWorkAgg 
           AND ei.idMeasureObject IN (SELECT ObjectID FROM @idsMO)
         ORDER BY ei.start";

        var paramIdsMO = cmd.Parameters.AddWithValue("@idsMO", vehicleIds);
        paramIdsMO.SqlDbType = SqlDbType.Structured;
        paramIdsMO.TypeName = "dbo.IdsType";

        // The bounds come straight from the parameters and cover the same range as reportPeriod.
        cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = mParam.DateStart;
        cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = mParam.DateStop;
        cmd.Parameters.Add("@idWorkAgg", SqlDbType.Int).Value = (int)EAggregateValues.WORK;

        using (var reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            int idmo = reader.GetInt32(0);
            DateTime start = reader.GetDateTimeUtc(1);
            DateTime stop = reader.GetDateTimeUtc(2);
            // Routes of vehicles that had no area visit are ignored, and -1 is passed as the
            // vehicle id for these routes.
            if (ResultsByVehicles.ContainsKey(idmo))
            {
              ResultsByVehicles[idmo].AddRoute(start, stop, -1);
            }
          }
        }

        foreach (var vehicleRows in ResultsByVehicles)
        {
          // CheckLastRoute runs once per vehicle, after all of its routes are in.
          vehicleRows.Value.CheckLastRoute();
        }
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
        AGS.SqlConnMgr.Unlock(conn);
      }

      return true;
    }

		/// <summary>
		/// Перестороение результата. 
		/// </summary>
		/// <returns></returns>
		public override bool Recalculate()
		{
      // Only the Vehicles type uses the vehicle dictionary; every other type reads
      // ResultsByWorkers.
      if (mParam.ReportType == RokPooReportType.Vehicles)
        FillMainList();
      else
        FillMainListByWorkers();
      RecalcPrintTable();
			UseResultTable = true;
			return true;
		}
    #endregion

    /// <summary>
    /// заполняет главный список мониторингов
    /// </summary>
    public void FillMainList()
    {
      mMainList.Clear();
      if (ResultsByVehicles == null)
        return;

      // Each vehicle contributes a Car header row followed by its day rows sorted by
      // FirstEntryDate, while dictionary order decides the order of vehicles.
      foreach (var vehicleRows in ResultsByVehicles)
      {
        var item = new RokPooItemRow();
        item.RowType = ERowType.Car;
        item.CarName = vehicleRows.Value.VehicleName;
        mMainList.Add(item);
        var visits = vehicleRows.Value.GroupVisitsByDays();
        if (visits != null && visits.Count > 0)
        {
          var ordered = visits.OrderBy(x => x.FirstEntryDate);
          mMainList.AddRange(ordered);
        }
      }
    }
    public void FillMainListByWorkers()
    {
      mMainList.Clear();
      if (ResultsByWorkers == null)
        return;

      foreach (var workerRows in ResultsByWorkers)
      {
        var item = new RokPooItemRow();
        item.RowType = ERowType.Worker;
        // GetVehicles is evaluated before the GroupVisitsByDays call below and ends by calling
        // AreaVisitsClear on this same item.
        item.WorkerName = workerRows.Value.WorkerName + GetVehicles(workerRows);
        mMainList.Add(item);
        var visits = workerRows.Value.GroupVisitsByDays();
        if (visits != null && visits.Count > 0)
        {
          var ordered = visits.OrderBy(x => x.FirstEntryDate);
          mMainList.AddRange(ordered);
        }
      }
    }

    private string GetVehicles(KeyValuePair<int, RokPooItem> item)
    {
      // The suffix is built from the day rows: ids go into a set so each vehicle appears once, and
      // id 0 and ids missing from the cache are skipped. For ids 5, 5, 0 and 7 named A and B, the
      // result is " (A) (B)" in set order.
      var visits = item.Value.GroupVisitsByDays();
      if (visits == null || visits.Count <= 0)
        return "";
      string result = string.Empty;

      HashSet<int> vehLst = new HashSet<int>();

      foreach (var visit in visits)
      {
        foreach (var veh in visit.Vehicles)
        {
          vehLst.Add(veh);
        }
      }

      foreach (var vehicleID in vehLst)
      {
        if (vehicleID == 0)
          continue;

        var vo = VehiclesCache.TryGetItem(vehicleID);
        if (vo == null)
          continue;
        result += " (" + vo.Name + ")";
      }
      // The item's area visits are cleared after the names have been taken.
      item.Value.AreaVisitsClear();
      return result;
    }

		/// <summary>
		/// Помещает данные из kernelа в таблицу печати объекта  
		/// </summary>
		public void RecalcPrintTable()
		{
			// The table is cleared first so that a repeated recalculation replaces rows rather
			// than appending them.
			ResultTable.Clear();
			if (mMainList == null)
				return;

			foreach (RokPooItemRow item in mMainList)
			{
        DataRow dr = ResultTable.NewRow();
        // Header rows put the car or worker name in the AreaName column with RowType 0 and leave
        // the date and time columns unset.
        if (item.RowType == ERowType.Car || item.RowType == ERowType.Worker)
        {
          dr["AreaName"] = item.RowName;
          dr["RowType"] = 0;
        }
        else
        {
          dr["AreaName"] = item.AreaName;
          // Stored times are converted to local time for display.
          dr["Date"] = item.Date.ToLocalTime();
          dr["DayOfWeekName"] = item.DayOfWeekName;
          dr["FirstEntryDate"] = item.FirstEntryDate.ToLocalTime();
          dr["LastDepartureDate"] = item.LastDepartureDate.ToLocalTime();
          // The three durations are written as text by DateUtilities.TimeToStr.
          dr["DiffTime"] = DateUtilities.TimeToStr(item.DiffTime);
          dr["VisitDate"] = DateUtilities.TimeToStr(item.VisitTime);
          dr["StopDate"] = DateUtilities.TimeToStr(item.StopTime);
          dr["RowType"] = (int)item.RowType;
        }
        ResultTable.Rows.Add(dr);
			}
		}
	}
}
