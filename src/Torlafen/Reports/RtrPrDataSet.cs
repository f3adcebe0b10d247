/*
 * Builds the data for a per-driver mileage report. ReadData groups the routes driven in the
 * parameter date range by worker and then by vehicle, keeping one RtrPrData row for each vehicle a
 * worker drove. Recalculate adds a summary row for each worker and a grand total, then
 * SetupReportRows flattens everything into MainList according to the report type flags. The three
 * caches are loaded at the start of ReadData and used later for vehicle, owner and organisation
 * names, so Recalculate must follow ReadData. TimeReport records how long each stage takes.
 */
using Torlafen.Kernel;
using BradeZa;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using FentaTo.Log;

namespace Torlafen.Reports
{
    public class RtrPrDataSet : ReportDataSet
    {
        /// <summary>
        /// Private copy of the report parameters set through Parameters; it supplies the
        /// tag-filtered worker list, the date range and the RepType flags.
        /// </summary>
        private RtrPrParamsObj mParam;
        /// <summary>
        /// Per-worker row lists keyed by worker id. After ReadData each list holds one data row per
        /// vehicle; after Recalculate it is [worker info row, data rows..., worker summary row].
        /// </summary>
        Dictionary<int, List<RtrPrData>> DataByWorkers = new Dictionary<int, List<RtrPrData>>();
        /// <summary>
        /// Final flat sequence of rows exposed through MainList; only SetupReportRows fills it,
        /// during Recalculate.
        /// </summary>
        List<RtrPrData> mMainList = new List<RtrPrData>();
        private WorkersCache CacheWorkers;
        private OrgUnitCache CacheOrgUnits;
        private MeasureObjectsCache CacheMeasureObjects;
        private MethodMeasurement TimeReport = new MethodMeasurement();

        public IEnumerable<RtrPrData> MainList
        {
            get { return mMainList; }
        }

        /// <summary>
        /// Defines the ResultTable columns that RtrPrForm fills from the grid rows. Times are
        /// stored as preformatted strings and RowType as the integer value of ERowType.
        /// </summary>
        public RtrPrDataSet()
        {
            AddColumn(ResultTable, "WorkerName", Type.GetType("System.String"));
            AddColumn(ResultTable, "OwnerName", Type.GetType("System.String"));
            AddColumn(ResultTable, "VehiclesCount", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "StopsTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "RoutesCount", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RoutesTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsageAvg100Km", Type.GetType("System.Double"));
            AddColumn(ResultTable, "WorkStart", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "WorkStop", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RowName", Type.GetType("System.String"));
        }

        public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                // Stores a new RtrPrParamsObj built from the given value rather than the caller's
                // instance; the cast throws InvalidCastException for any other parameter type.
                mParam = new RtrPrParamsObj((RtrPrParamsObj)value);
            }
        }

        /// <summary>
        /// Returns false when the worker list cannot be obtained or a SqlException occurs. Returns
        /// true with no rows when no worker matches the tags; otherwise returns the result of
        /// base.ReadData.
        /// </summary>
        public override bool ReadData()
        {

            // Clears results from an earlier run so that a repeated call starts empty.
            RowsFetched = 0;
            mMainList.Clear();
            DataByWorkers.Clear();

            TimeReport.StartMeasure("RtrPr.RefreshCache");
            // The caches are fetched again on every run; the name lookups here and in Recalculate
            // read these fields.
            CacheMeasureObjects = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MesObjCard) as MeasureObjectsCache;
            CacheWorkers = AGS.CacheMgr.GetCache(DataTypes.CardFiles.WorkerCard) as WorkersCache;
            CacheOrgUnits = AGS.CacheMgr.GetCache(DataTypes.CardFiles.OrgCard) as OrgUnitCache;
            TimeReport.StopMeasure("RtrPr.RefreshCache");

            TimeReport.StartMeasure("RtrPr.ReadData");

            SqlConnection sqlConn = null;
            try
            {

                // Запрашиваем список работников по выбранным тегам
                List<int> workersIds = mParam.GetWorkersListFiltrByTags();
                if (workersIds == null)
                    return false;

                // An empty selection counts as a successful run with no rows; it returns before a
                // connection is taken and before base.ReadData is called.
                if (workersIds.Count == 0)
                    return true;

                // The connection taken here is returned through SqlConnMgr.Unlock in the finally
                // block, including when a SqlException is caught.
                sqlConn = AGS.SqlConn;

                // Loads only vehicles that one of the selected workers drove in the date range;
                // their routes are still filtered by driver below.
                var vehicles = BradeZa.BradeZa.CreateInstance(sqlConn)
                    .GetVehiclesForWorkersWasDriving(workersIds, mParam.DateStart, mParam.DateStop);

                foreach (IVehicle vehicle in vehicles)
                {

                    // Routes are sorted by start time, so on each update WorkStop becomes the stop
                    // time of the latest route processed for that worker and vehicle.
                    IEnumerable<IVehicleEvent> evts = vehicle.GetRoutes(mParam.DateStart, mParam.DateStop, EventLoadDetails.LoadStartPoint).OrderBy(x => x.StartTime);

                    foreach (IVehicleEvent route in evts)
                    {
                        // Skips routes with no driver, a driver without a worker id, or a driver
                        // outside the selected list.
                        if (route.Driver != null && route.Driver.IdWorker.HasValue && workersIds.Contains(route.Driver.IdWorker.Value))
                        {
                            // Пробуем найти список данных для данного работника
                            List<RtrPrData> workerDataes;
                            if (!DataByWorkers.TryGetValue(route.Driver.IdWorker.Value, out workerDataes))
                            {
                                workerDataes = new List<RtrPrData>();
                                DataByWorkers.Add(route.Driver.IdWorker.Value, workerDataes);
                            }

                            // Пробуем найти строку для данного ТС 
                            RtrPrData data = workerDataes.FirstOrDefault(x => x.IdMeasureObj == route.IdVehicle);

                            // У данного работника нет данных по данному ТС - создаём новую строку
                            if (data == null)
                            {
                                // A new row counts as one route and one vehicle, and RowsFetched
                                // counts rows, not routes. Example: worker 7 drives vehicle 12 on
                                // routes of 10 km/600 s and 5 km/300 s; the first route creates
                                // the row, and the second updates it to 15 km, 900 s and
                                // RoutesCount 2.
                                data = ConvertRouteToRtrPrData(route);
                                workerDataes.Add(data);
                                RowsFetched++;
                            }
                            else // Обновляем старую строку
                            {
                                // A missing route distance adds 0, and the route duration is
                                // truncated to whole seconds.
                                data.Distance += route.Distance.GetValueOrDefault();
                                data.RoutesTime += (int) route.EventTime.TotalSeconds;
                                data.WorkStop = route.StopTime;
                                data.RoutesCount += 1;
                            }
                        }
                    }

                    // Reports progress once per vehicle, using the running row count.
                    Tick(RowsFetched);
                }
            }
            catch (SqlException exc)
            {
                // Only SqlException is handled here; other exceptions propagate after the finally
                // block.
                Logs.Log(Logs.LogLevel.Error, exc);
                return false;
            }
            finally
            {
                if (sqlConn != null)
                    AGS.SqlConnMgr.Unlock(sqlConn);
            }

            TimeReport.StopMeasure("RtrPr.ReadData");
            return base.ReadData();
        }

        /// <summary>
        /// Creates the first row for a worker/vehicle pair from its first route. Driver is non-null
        /// because ReadData checks it first, and names come from the caches loaded in ReadData.
        /// </summary>
        private RtrPrData ConvertRouteToRtrPrData(IVehicleEvent route)
        {
            RtrPrData data = new RtrPrData
            {
                IdMeasureObj = route.IdVehicle,
                IdWorker = route.Driver.IdWorker,
                WorkerName = route.Driver.GetDescription(),
                VehicleName = GetVehicleName(route.IdVehicle),
                OwnerName = GetVehicleOwnerName(route.IdVehicle),
                RoutesCount = 1,
                Distance = route.Distance.GetValueOrDefault(),
                RoutesTime = (int)route.EventTime.TotalSeconds,
                RowType = ERowType.Data,
                VehiclesCount = 1,
                WorkStart = route.StartTime,
                WorkStop = route.StopTime,
            };

            return data;
        }

        /// <summary>
        /// Follows the chain vehicle → measure object → owning org unit, and returns an empty
        /// string when either lookup finds nothing.
        /// </summary>
        private string GetVehicleOwnerName(int idVehicle)
        {
            MeasureObjectObj mo = CacheMeasureObjects.TryGetItem(idVehicle);
            if (mo != null)
            {
                OrgUnitObj org = CacheOrgUnits.TryGetItem(mo.IdOwner);
                if (org == null)
                    return string.Empty;
                else
                    return org.Name;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Same chain as GetVehicleOwnerName but starting from the worker record, so it gives the
        /// worker's organisation rather than the vehicle's.
        /// </summary>
        private string GetOwnerNameForWorker(int idWorker)
        {
            WorkerCacheObj worker = CacheWorkers.TryGetItem(idWorker);
            if (worker != null)
            {
                OrgUnitObj org = CacheOrgUnits.TryGetItem(worker.IdOwner);
                if (org == null)
                    return string.Empty;
                else
                    return org.Name;
            }
            else
                return string.Empty;
        }

        string GetVehicleName(int idVehicle)
        {
            MeasureObjectObj mo = CacheMeasureObjects.TryGetItem(idVehicle);
            if (mo == null)
                return string.Empty;
            else
                return mo.Name;
        }

        // Суммирование строк
        public override bool Recalculate()
        {
            // Must run once after each ReadData, because it inserts an info row and a summary row
            // into the same worker lists. A second pass would treat the inserted info row, which
            // has no WorkStart, as the first data row.
            TimeReport.StartMeasure("RtrPr.Recalculate");

            // Создадим набор строк "Итого по всем ТС"
            RtrPrData summAll = NewSummaryRow();

            // ReadData creates a list only together with its first row, so every worker list has
            // at least one data row and workerList[0] exists.
            foreach(KeyValuePair<int, List<RtrPrData>> pair in DataByWorkers)
            {
                List<RtrPrData> workerList = pair.Value;

                // Создадим "Итого по работникам"
                RtrPrData workerSumm = NewWorkerSummRow(workerList[0]);

                // Суммируем данные по работникам
                for (int i = 1; i < workerList.Count; i++)
                {
                    // The summary starts as a copy of the first row (VehiclesCount 1), and each
                    // further row adds one vehicle because every row is a different vehicle.
                    // Example: rows of 15 km and 20 km give 35 km and VehiclesCount 2.
                    RtrPrData data = workerList[i];

                    workerSumm.Distance += data.Distance;
                    workerSumm.RoutesCount += data.RoutesCount;
                    workerSumm.RoutesTime += data.RoutesTime;
                    workerSumm.StopsTimeSum += data.StopsTime; 

                    // ConvertRouteToRtrPrData sets WorkStart and WorkStop on every data row, so
                    // .Value holds. The summary spans from the earliest start to the latest stop
                    // across the worker's vehicles.
                    workerSumm.WorkStart = MinDate((workerSumm.WorkStart.Value), (data.WorkStart.Value));
                    workerSumm.WorkStop = MaxDate((workerSumm.WorkStop.Value), (data.WorkStop.Value));
                    workerSumm.VehiclesCount++;
                }


                // Добавляем в начало и в конец
                workerList.Insert(0, NewWorkerInfoRow(workerList[0]));
                // The list becomes [info, data rows..., summary]; SetupReportRows relies on the
                // summary being last.
                workerList.Add(workerSumm);

                // Данные для всего отчета
                summAll.Distance += workerSumm.Distance;
                summAll.VehiclesCount += workerSumm.VehiclesCount;
                summAll.RoutesCount += workerSumm.RoutesCount;
                summAll.RoutesTime += workerSumm.RoutesTime;
                summAll.StopsTimeSum += workerSumm.StopsTimeSum;

                // The grand total starts with null dates, so the first worker's dates are taken as
                // they are and later ones are merged with MinDate and MaxDate.
                if (summAll.WorkStart == null)
                    summAll.WorkStart = workerSumm.WorkStart;
                else
                    summAll.WorkStart = MinDate((summAll.WorkStart.Value), (workerSumm.WorkStart.Value));

                if (summAll.WorkStop == null)
                    summAll.WorkStop = workerSumm.WorkStop;
                else
                    summAll.WorkStop = MaxDate((summAll.WorkStop.Value), (workerSumm.WorkStop.Value));

            }

            SetupReportRows(summAll);
            UseResultTable = true;

            TimeReport.StopMeasure("RtrPr.Recalculate");
            // Writes out the timings gathered during ReadData and Recalculate.
            TimeReport.Report();

            return true;
        }

        /// <summary>
        /// Appends to mMainList, which ReadData cleared. The Workers flag adds one summary line per
        /// worker plus the grand total. The Cars flag adds each worker's full block, preceded by an
        /// empty separator row. With both flags, the worker summaries come first.
        /// </summary>
        private void SetupReportRows(RtrPrData summAll)
        {
            /// Создадим список данных для фактического отчета
            // Определим сколько будет строк в результирующей таблице
            // Группировка отчета по р-м, по ТС, по тому и другому - определяет содержимое отчета


            if ((mParam.RepType & RtrPrParamsObj.RtrPrRepType.Workers) == RtrPrParamsObj.RtrPrRepType.Workers)
            {

                foreach (KeyValuePair<int, List<RtrPrData>> pair in DataByWorkers)
                {
                    // Берем последнюю сводку по работнику в качестве строки отчета
                    RtrPrData data = pair.Value.Last().Copy();
                    // The copy keeps the worker's own summary row unchanged in its list; only the
                    // copy gets the WorkerSummary type and the worker's organisation as owner.
                    data.RowType = ERowType.WorkerSummary;

                    if (data.IdWorker != null)
                    {
                        data.OwnerName = GetOwnerNameForWorker(data.IdWorker.Value);
                    }

                    mMainList.Add(data);
                }

                // The grand total is added only in Workers mode, and only when at least one worker
                // has data.
                if (DataByWorkers.Count > 0)
                    mMainList.Add(summAll);

            } 

            
            if ((mParam.RepType & RtrPrParamsObj.RtrPrRepType.Cars) == RtrPrParamsObj.RtrPrRepType.Cars)
            {
                foreach (KeyValuePair<int, List<RtrPrData>> pair in DataByWorkers)
                {
                    // The empty row carries only the worker id and separates one worker's block
                    // from the next.
                    mMainList.Add(NewEmptyRow(pair.Key));
                    mMainList.AddRange(pair.Value);
                }

            }

        }

        /// <summary>
        /// MinDate and MaxDate return the first argument when the two values are equal.
        /// </summary>
        private DateTime MinDate(DateTime dt1, DateTime dt2)
        {
            return dt1 <= dt2 ? dt1 : dt2;
        }

        private DateTime MaxDate(DateTime dt1, DateTime dt2)
        {
            return dt1 >= dt2 ? dt1 : dt2;
        }


        private RtrPrData NewWorkerInfoRow(RtrPrData data)
        {
            // Обрезаем лишнее и получаем данный по работнику
            RtrPrData workerInfoRow = new RtrPrData();
            workerInfoRow.IdWorker = data.IdWorker;
            workerInfoRow.WorkerName = data.WorkerName;

            workerInfoRow.RowType = ERowType.WorkerInfo;

            if (workerInfoRow.IdWorker != null)
            {
                workerInfoRow.OwnerName = GetOwnerNameForWorker(workerInfoRow.IdWorker.Value);
            }

            return workerInfoRow;
        }

        /// <summary>
        /// Copies the worker's first data row. OwnerName is cleared because the copied owner
        /// belongs to the first vehicle only, and StopsTimeSum is seeded from that row because the
        /// summing loop starts at index 1.
        /// </summary>
        private RtrPrData NewWorkerSummRow(RtrPrData data)
        {
            RtrPrData res = data.Copy();
            res.OwnerName = String.Empty;
            res.StopsTimeSum = data.StopsTime;
            res.RowType = ERowType.Summary;
            return res;
        }

        /// <summary>
        /// Grand total row; its dates stay null until Recalculate merges in the first worker's
        /// dates, and StopsTimeSum starts at zero so sums begin from 0.
        /// </summary>
        private RtrPrData NewSummaryRow()
        {
            RtrPrData res = new RtrPrData();
            res.RowType = ERowType.Summary;
            res.StopsTimeSum = 0;
            return res;
        }

        /// <summary>
        /// Separator row with only the worker id and RowType set; RecalcPrintTable writes only its
        /// RowType.
        /// </summary>
        private RtrPrData NewEmptyRow(int idWorker)
        {
            RtrPrData data = new RtrPrData();
            data.IdWorker = idWorker;
            data.RowType = ERowType.Empty;
            return data;
        }
        
    }
}
