/*
 * Builds the rows of a fuel-usage report for the vehicles selected by the report parameters.
 * ReadData loads the combustion norms once, then for each vehicle gathers routes, work events,
 * distributor refuels and tank fuel figures. It turns them into data rows in mMainList, either one
 * per vehicle or one per shift. Recalculate then sorts those rows, wraps each department in
 * separator, info and total rows, puts a department summary with a grand total at the top, and
 * copies everything into ResultTable. ReadData sets the org-unit cache that NewInfoRow later
 * reads, so Recalculate expects ReadData to have run whenever the list holds rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Organizer;

using BradeZa.Vehicle;
using BradeZa.VehicleEvent;

namespace Torlafen.Reports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class FuelAllPolDataSet: ReportDataSet
    {
        /// <summary>
        /// Holds the report parameters; the Parameters setter builds it, and ReadData, LoadFuel
        /// callers and RecalcPrintTable read it.
        /// </summary>
        private FuelAllPolParamsObj mParam;
        private OrgUnitCache CacheOrgUnits; // кэш с списком подразделений
        private MeasureObjectsCache CacheMeasureObjects;
        /// <summary>
        /// Filled by Summarize or SplitByShiftsAndSummarize with data rows, then changed in place
        /// by AddExtRows; ReadData clears it at the start of every load.
        /// </summary>
        FuelAllPolData mMainList = new FuelAllPolData(); // спискок строк отчета

        /// <summary>
        /// One positive fuel expense read by GetFuelDistrib; Fuel is rounded to one decimal in SQL
        /// and Date decides which shift the refuel falls in.
        /// </summary>
        private class FuelDistribItem
        {
            public int IdMO;
            public double Fuel;
            public DateTime Date;
            public FuelDistribItem() {}
        }

        private MethodMeasurement TimeReport = new MethodMeasurement(); //мерялка времени выполнения функции

        /// <summary>
        /// Combustion norm per vehicle id, replaced on every ReadData; vehicles without an entry
        /// get a null norm in their rows.
        /// </summary>
        private Dictionary<int, double?> FuelCombustionNorms = new Dictionary<int, double?>();

        /// <summary>
        /// Column names here must match the keys written in RecalcPrintTable; renaming one side
        /// alone makes row assignment throw.
        /// </summary>
        public FuelAllPolDataSet()
        {
            AddColumn(ResultTable, "IdMo", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "IdOwner", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "MoName", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "OwnerName", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "ShiftName", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "WorkersNames", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelUsed", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelStart", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelStop", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelTank", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelTankFleet", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelTankDiff", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelDown", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "WorkTime", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelUsageAvgH", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "RoutesLen", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsageAvg100Km", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "RowType", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RowName", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelCombustionNorm", System.Type.GetType("System.Double"));
        }

        // список строк данных для печати
        public FuelAllPolData MainList
        {
            get { return mMainList; }
        }

        // данные о парметрах отчета - список для отчета. ( локализация текста в ComboBox'ах) 
        public override Torlafen.Kernel.IReportParameters Parameters
        {
            get { return mParam; }
            // The cast throws InvalidCastException for any other parameter type, and the field
            // gets a new object built from the given one rather than the caller's instance.
            set { mParam = new FuelAllPolParamsObj((FuelAllPolParamsObj)value); }
        }

        // Загружаем данные из базы для 
        public override bool ReadData()
        {
            // The count is reset first so that an early return or an error never leaves the
            // previous load's value.
            RowsFetched = 0;
            TimeReport.StartMeasure("FuelAllPol.ReadData");

            mMainList.Clear();
            // The caches are fetched on every load, and the later steps, including NewInfoRow
            // during Recalculate, use these references.
            CacheMeasureObjects = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            CacheOrgUnits = AGS.CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;

            SqlConnection conn = null;
            try
            {
                //Фильтруем ТС
                List<int> mFiltredIdList = mParam.GetMOListFiltrByTags();
                // A null list means the filter failed, and the load reports failure; an empty list
                // is a valid load with no rows. Both early returns skip StopMeasure and
                // base.ReadData.
                if (mFiltredIdList == null)
                    return false;
                if (mFiltredIdList.Count == 0) // нет объектов
                    return true;

                conn = AGS.SqlConn;
                var bradeZa = BradeZa.BradeZa.CreateInstance(conn);

                // Norms are read once for all vehicles before the loop, so each row only needs a
                // dictionary lookup.
                FuelCombustionNorms = GetFuelNormsForAllVehicles();

                foreach (var idMO in mFiltredIdList)
                {
                    IVehicle vehicle = bradeZa.GetVehicle(idMO);
                    var routes = vehicle.GetRoutes(mParam.DateStart, mParam.DateStop, EventLoadDetails.AllExceptCoordinates);
                    IEnumerable<IVehicleEvent> times = null;
                    // With AggValue other than 1 the work time comes from aggregated vehicle
                    // events; with 1 the routes themselves serve as work-time events, so both
                    // arguments below hold the same sequence.
                    if (mParam.AggValue != 1)
                    {
                        times = vehicle.GetEvents(mParam.DateStart, mParam.DateStop, mParam.AggValue);
                    }
                    else
                    {
                        times = routes;
                    }
                    // Refuels use the same report period as the routes, with both ends inclusive
                    // in the query.
                    var fuelDistribs = GetFuelDistrib(idMO, mParam.DateStart, mParam.DateStop);
                    var mo = CacheMeasureObjects.GetItem(idMO);

                    // UseShifts picks one row per shift that has activity; otherwise each vehicle
                    // gets exactly one row, even when it has no routes or fuel data.
                    if (mParam.UseShifts)
                        SplitByShiftsAndSummarize(mo, routes, times, fuelDistribs, vehicle.HasFuel);
                    else
                        Summarize(mo, routes, times, fuelDistribs, vehicle.HasFuel);
                }

                RowsFetched = mMainList.Count;
            }
            catch (SqlException ex)
            {
                // -1 marks a failed load for callers that read RowsFetched; only SqlException is
                // handled here, and other exceptions propagate after the finally block.
                RowsFetched = -1;
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // The connection is given back through the connection manager instead of being
                // closed, and only if it was obtained.
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }

            TimeReport.StopMeasure("FuelAllPol.ReadData");
            // The base class result becomes the result of a successful load.
            return base.ReadData();
        }

        /// <summary>
        /// Returns the Combustion value for every vehicle that has one; Dictionary.Add throws if
        /// the query yields the same idMeasureObject twice.
        /// </summary>
        private Dictionary<int, double?> GetFuelNormsForAllVehicles()
        {
            TimeReport.StartMeasure("FuelAllPol.GetFuelNormsForAllVehicles");
            SqlConnection conn = null;
            SqlDataReader dr = null;
            var result = new Dictionary<int, double?>();
            try
            {
                conn = AGS.SqlConn;
                var cmd = conn.CreateCommand();
                cmd.CommandText = @"SELECT mo.idMeasureObject, mo.Combustion FROM [dbo].[MOVehicles] mo WHERE mo.Combustion is not null";
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    var idMO = dr.GetInt32(0);
                    double? combustion = dr.IsDBNull(1) ? (double?)null : dr.GetDouble(1);
                    // Because the query excludes null Combustion, every stored value here comes
                    // from a non-null column.
                    result.Add(idMO, combustion);
                }
                dr.Close();
                dr = null;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
            TimeReport.StopMeasure("FuelAllPol.GetFuelNormsForAllVehicles");
            return result;
        }

        /// <summary>
        /// Clips routes, work events and refuels to each shift of the vehicle's owner and
        /// accumulates them into one row per shift number. Rows are kept in a local dictionary and
        /// appended to mMainList only at the end.
        /// </summary>
        private void SplitByShiftsAndSummarize(MeasureObjectObj mo, IEnumerable<IVehicleEvent> routes,
            IEnumerable<IVehicleEvent> workTime, IEnumerable<FuelDistribItem> refuelsFromDistributor, bool hasFuel)
        {
            // Рассчитываем пробеги, сгруппированные по сменам
            var unit = CacheOrgUnits.GetItem(mo.IdOwner);
            var shifts = new ShiftCalculator().Calculate(mParam.DateStart, mParam.DateStop,
                mo.IdOwner, mo.Index, false);
            // A positive ShiftNr keeps only that shift; zero or less keeps every shift the
            // calculator returns.
            if (mParam.ShiftNr > 0)
            {
                shifts = shifts.Where(x => x.Number == mParam.ShiftNr).ToList();
            }
            var fuelData = new Dictionary<int, FuelDataItem>();
            foreach (var shift in shifts)
            {
                // A route overlaps the shift if it starts before the shift ends and ends after it
                // starts. For example, a route from 07:00 to 09:00 overlaps a shift from 08:00 to
                // 20:00, because 07:00 < 20:00 and 09:00 > 08:00.
                var routesInShift = routes.Where(x => x.StartTime < shift.Stop && x.StopTime > shift.Start);
                var workTimeInShift = workTime.Where(x => x.StartTime < shift.Stop && x.StopTime > shift.Start);
                // Refuels use a half-open window, so a refuel exactly at a shift boundary is
                // counted in the shift that starts there, not the one that ends there.
                var refuelsInShift = refuelsFromDistributor.Where(x => x.Date >= shift.Start && x.Date < shift.Stop);

                FuelData fuel = null;
                // Tank figures are queried per shift, so a vehicle with fuel data costs one
                // database call per shift.
                if (hasFuel)
                    fuel = LoadFuel(mo.Index, shift.Start, shift.Stop);

                // A shift gets a row if anything happened: a route, a work event, a refuel, or a
                // fuel reading where NoChanges is false. && binds tighter than ||, so the fuel
                // test only applies when fuel was loaded.
                bool routesNonZero = routesInShift.Any() || workTimeInShift.Any() || refuelsInShift.Any() || fuel != null && !fuel.NoChanges;
                if (routesNonZero)
                {
                    FuelDataItem fuelDataItem;
                    // Rows are keyed by shift number, so shifts from different days with the same
                    // number add into one row.
                    if (!fuelData.TryGetValue(shift.Number, out fuelDataItem))
                    {
                        fuelDataItem = new FuelDataItem
                        {
                            RowType = ERowType.Data,
                            IdMo = mo.Index,
                            IdOwner = mo.IdOwner,
                            MoName = mo.Name,
                            OwnerName = unit.Name,
                            Shift = shift,
                        };
                        fuelData.Add(shift.Number, fuelDataItem);
                    }

                    // Distance is summed through EstimatedDistance with the shift bounds, not
                    // through the route's full Distance as in Summarize; a null estimate counts as
                    // 0.
                    fuelDataItem.RoutesLen = fuelDataItem.RoutesLen.GetValueOrDefault() + routesInShift.Sum(x => x.EstimatedDistance(shift.Start, shift.Stop).GetValueOrDefault());
                    FuelDataItem item = fuelDataItem;
                    double? resolvedFuelCombustionNorm;
                    // A missing id or a vehicle absent from the norms dictionary both give a null
                    // norm.
                    if (fuelDataItem.IdMo == null || !FuelCombustionNorms.TryGetValue(fuelDataItem.IdMo.Value, out resolvedFuelCombustionNorm))
                    {
                        resolvedFuelCombustionNorm = null;
                    }
                    item.FuelCombustionNorm = resolvedFuelCombustionNorm;

                    // Seconds are taken from CommonTime with the shift bounds and truncated to int
                    // per event. For example, 90.7 s and 30.5 s add up to 120.
                    if (workTime.Any())
                        fuelDataItem.WorkTime = fuelDataItem.WorkTime.GetValueOrDefault() + workTimeInShift.Sum(x => (int)(x.CommonTime(shift.Start, shift.Stop).TotalSeconds));
                    fuelDataItem.AppendDrivers(routesInShift.Where(x => x.Driver != null)
                            .Select(x => x.Driver));

                    // Fuel values accumulate across shifts with the same number; HasFuel is set
                    // only when a reading was actually returned.
                    if (fuel != null)
                    {
                        fuelDataItem.HasFuel = true;
                        fuelDataItem.FuelUsed = fuelDataItem.FuelUsed.GetValueOrDefault() + fuel.FuelUsed;
                        fuelDataItem.FuelTank = fuelDataItem.FuelTank.GetValueOrDefault() + fuel.FuelTank;
                        fuelDataItem.FuelDown = fuelDataItem.FuelDown.GetValueOrDefault() + fuel.FuelLoss;
                    }
                    // FuelTankFleet stays null when the shift has no refuels, so the printed cell
                    // is empty rather than 0.
                    if (refuelsInShift.Any())
                        fuelDataItem.FuelTankFleet = fuelDataItem.FuelTankFleet.GetValueOrDefault() + refuelsInShift.Sum(x => x.Fuel);
                }
            }
            // Rows come out in the dictionary's enumeration order; AddExtRows sorts the whole list
            // later.
            mMainList.AddRange(fuelData.Values);
        }

        /// <summary>
        /// Builds the single row for a vehicle over the whole report period, using each route's
        /// full Distance and each event's full EventTime without clipping.
        /// </summary>
        private void Summarize(MeasureObjectObj mo, IEnumerable<IVehicleEvent> routes,
                        IEnumerable<IVehicleEvent> workTime,
                        IEnumerable<FuelDistribItem> refuelsFromDistributor, bool hasFuel)
        {
            var unit = CacheOrgUnits.GetItem(mo.IdOwner);
            FuelDataItem fuelDataItem = new FuelDataItem
            {
                RowType = ERowType.Data,
                IdMo = mo.Index,
                IdOwner = mo.IdOwner,
                MoName = mo.Name,
                OwnerName = unit.Name,
                Shift = null,
                RoutesLen = routes.Sum(x => x.Distance.GetValueOrDefault()),
            };

            FuelDataItem item = fuelDataItem;
            double? resolvedFuelCombustionNorm;
            // IdMo.Value comes straight from mo.Index, so it is set here; a vehicle without a norm
            // gets null.
            if (!FuelCombustionNorms.TryGetValue(fuelDataItem.IdMo.Value, out resolvedFuelCombustionNorm))
            {
                resolvedFuelCombustionNorm = null;
            }
            item.FuelCombustionNorm = resolvedFuelCombustionNorm;

            // WorkTime stays null when there are no events, and RecalcPrintTable then prints an
            // empty string for it.
            if (workTime.Any())
                fuelDataItem.WorkTime = workTime.Sum(x => (int)x.EventTime.TotalSeconds);
            fuelDataItem.AppendDrivers(routes.Where(x => x.Driver != null)
                    .Select(x => x.Driver));

            // HasFuel is set even when LoadFuel returns no row, so such a row is marked as having
            // fuel but has null fuel values.
            if (hasFuel)
            {
                fuelDataItem.HasFuel = true;
                var fuelData = LoadFuel(mo.Index, mParam.DateStart, mParam.DateStop);
                if (fuelData != null)
                {
                    fuelDataItem.FuelDown = fuelData.FuelLoss;
                    fuelDataItem.FuelStart = fuelData.FuelStart;
                    fuelDataItem.FuelStop = fuelData.FuelStop;
                    fuelDataItem.FuelTank = fuelData.FuelTank;
                    fuelDataItem.FuelUsed = fuelData.FuelUsed;
                }
            }
            // Refuel amounts are summed over the whole period; with no refuels the value stays
            // null.
            if (refuelsFromDistributor.Any())
                fuelDataItem.FuelTankFleet = refuelsFromDistributor.Sum(x => x.Fuel);

            mMainList.Add(fuelDataItem);
        }

        /// <summary>
        /// Fuel figures for one vehicle and period; the fields default to 0 when the query returns
        /// nulls for the first three columns.
        /// </summary>
        private class FuelData
        {
            public double FuelUsed;
            public double FuelTank;
            public double FuelLoss;
            public double FuelStart;
            public double FuelStop;

            /// <summary>
            /// True when used, refuelled and lost fuel are all exactly 0. It only feeds the
            /// shift-row test and ignores FuelStart and FuelStop.
            /// </summary>
            public bool NoChanges
            {
                get
                {
                    return FuelUsed == 0 && FuelTank == 0 && FuelLoss == 0;
                }
            }
        }

        /// <summary>
        /// Returns null when the fuelUsage function yields no row, otherwise the first row's
        /// values; any further rows are ignored.
        /// </summary>
        private FuelData LoadFuel(int idMo, DateTime fromTime, DateTime toTime)
        {
            TimeReport.StartMeasure("FuelAllPol.LoadFuel");
            SqlConnection conn = null;
            SqlDataReader dr = null;
            FuelData fuelData = null;
            try
            {
                conn = AGS.SqlConn;
                var cmd = conn.CreateCommand();
                // Usage is negated in SQL, so FuelUsed holds the opposite sign of the stored
                // fuelUsage; for example, -12.5 becomes 12.5.
                cmd.CommandText = @"SELECT -fu.fuelUsage, fu.fuelTank, fu.fuelLoss, fu.fuelStart, fu.fuelStop
 FROM fuelUsage(NULL, @idMO, @start, @stop, 0) fu ";
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = fromTime;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = toTime;
                cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = idMo;
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    fuelData = new FuelData();
                    // GetFloat reads a single-precision column, and the value is widened to double
                    // on assignment.
                    if (!dr.IsDBNull(0))
                        fuelData.FuelUsed = dr.GetFloat(0);
                    if (!dr.IsDBNull(1))
                        fuelData.FuelTank = dr.GetFloat(1);
                    if (!dr.IsDBNull(2))
                        fuelData.FuelLoss = dr.GetFloat(2);

                    // Start and stop levels are read without a null check, unlike the three
                    // columns above.
                    fuelData.FuelStart = dr.GetFloat(3);
                    fuelData.FuelStop = dr.GetFloat(4);
                }
                dr.Close();
                dr = null;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
            TimeReport.StopMeasure("FuelAllPol.LoadFuel");
            return fuelData;
        }

        /// <summary>
        /// Reads every positive expense of type 1 for the vehicle between the two times, both
        /// inclusive, with amounts rounded to one decimal by SQL.
        /// </summary>
        private IEnumerable<FuelDistribItem> GetFuelDistrib(int idMo, DateTime fromTime, DateTime toTime)
        {
            TimeReport.StartMeasure("FuelAllPol.GetFuelDistrib");
            SqlConnection conn = null;
            SqlDataReader dr = null;
            var fuelData = new List<FuelDistribItem>();
            try
            {
                conn = AGS.SqlConn;
                var cmd = conn.CreateCommand();
                cmd.CommandText = @" SELECT ROUND(ve.value, 1), ve.date
  FROM FMVehicleExpenses ve
 WHERE ve.idVehicle = @idMO
   AND ve.date >= @start
   AND ve.date <= @stop
   AND ve.value > 0
   AND ve.idEType = 1 ";
                cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = idMo;
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = fromTime;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = toTime;
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    var item = new FuelDistribItem();
                    item.IdMO = idMo;
                    // GetDouble expects the rounded column to be a float-typed value.
                    item.Fuel = dr.GetDouble(0);
                    item.Date = dr.GetDateTime(1);
                    fuelData.Add(item);
                }
                dr.Close();
                dr = null;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
            TimeReport.StopMeasure("FuelAllPol.GetFuelDistrib");
            return fuelData;
        }

        // Досчитывает и расставляет строки "Данные по ТС" и "Итого" - вызывается без перезагрузки данных
        public override bool Recalculate()
        {
            // Extra rows are rebuilt from the current data rows before the table is refilled, so
            // the printed table always matches the list.
            AddExtRows();
            RecalcPrintTable();
            UseResultTable = true;
            TimeReport.Report();

            return true;
        }

        // Доставляет и расставляет строки "Данные по ТС" и "Итого" в общем списке
        public void AddExtRows()
        {
            // Rows added by an earlier call are dropped so that only data rows are grouped again.
            mMainList.RemoveAll(row => row.RowType != ERowType.Data);

            // Sorting must put rows of the same owner next to each other, because the loop below
            // starts a new department whenever IdOwner changes.
            mMainList.Sort();

            FuelAllPolData tmpList = new FuelAllPolData(); // Список для агрегатов по ТС

            #region // Заполнение списков данных
            // Список для агрегатов по ТС
            // основной список
            FuelDataItem totalItem = null; // Временное итоговое значение по списку агрегатов
            // lastOwner starts at 0, so the first row with a non-zero owner opens a new
            // department.
            int idOwner = -1;
            int lastOwner = 0;

            for (int i = 0; i < mMainList.Count; i++)
            {
                FuelDataItem item = mMainList[i];
                idOwner = item.IdOwner.Value;
                // Rows are inserted before the current index, and i is moved past them so the same
                // data row is still summed next. For example, with owners A, A, B sorted: Empty
                // and Info go at 0 and 1, A rows sit at 2 and 3, then A's total, Empty and Info
                // are inserted at 4, 5 and 6, and B moves to 7.
                if (idOwner != lastOwner) // новое подразделение
                {
                    //Пишем итоги перед этим подразделением
                    if (totalItem != null)
                    {
                        // The previous department's total goes right after its last data row,
                        // ahead of the next separator.
                        mMainList.Insert(i, totalItem);
                        i++;
                    }
                    //Ставим разделительную линию
                    mMainList.Insert(i, NewEmptyRow()); i++;
                    //Ставим информационную линию с названием подразделения
                    mMainList.Insert(i, NewInfoRow(item.IdOwner.Value)); i++;
                    //Новые итоги
                    totalItem = new FuelDataItem();
                    lastOwner = idOwner;
                }
                // Each data row is summed into the total of its own department.
                totalItem.AddOneToSum(item);
            }

            //Пишем итоги последнего подразделения
            if (totalItem != null)
                mMainList.Add(totalItem);

            // Заполняем список агрегатов
            foreach (FuelDataItem item in mMainList)
            {
                // Copies are taken so that marking them as Owner rows in InsertOwnersRows leaves
                // the totals in the body unchanged.
                if (item.RowType == ERowType.Total)
                    tmpList.Add(item.Copy());
            }
            #endregion

            // Вставляем в начало списка подразделения
            InsertOwnersRows(tmpList);
        }
        // вставить в начало списка строки с итоговыми значениями по подразеделениям
        private void InsertOwnersRows(FuelAllPolData tmpList)
        {
            // The grand total is summed from the department totals, not from the data rows again.
            FuelDataItem totalItem = new FuelDataItem();

            foreach (FuelDataItem item in tmpList)  // формируем итог по списку подразделений
            {
                // Each copy becomes a department summary row, so that the RemoveAll in a later
                // AddExtRows call drops it.
                item.RowType = ERowType.Owner;
                totalItem.AddOneToSum(item);
            }

            // The grand total goes after the last department summary, so it prints at the end of
            // the top block.
            tmpList.Add(totalItem);
            // The department summary, followed by one grand total, is placed ahead of all detail
            // rows. AddExtRows removes earlier extra rows first, so calling it again without
            // reloading does not duplicate them.
            mMainList.InsertRange(0, tmpList);
        }

        // создание разделительной строки
        private FuelDataItem NewEmptyRow()
        {
            // A separator row only carries its row type; RecalcPrintTable writes no value columns
            // for it.
            return new FuelDataItem { Shift = null, RowType = ERowType.Empty };
        }

        // Создание информационной строки
        private FuelDataItem NewInfoRow(int idOwner)
        {
            FuelDataItem infoItem = new FuelDataItem();

            // TryGetItem lets an owner that is missing from the cache give an info row with no
            // name instead of failing.
            OrgUnitObj org = CacheOrgUnits.TryGetItem(idOwner);
            if (org != null)
                infoItem.OwnerName = org.Name;
            infoItem.Shift = null;
            infoItem.RowType = ERowType.Info;
            return infoItem;
        }

        // Перевод данных в DataTable для вывода
        public void RecalcPrintTable()
        {
            // The table is cleared and fully refilled from mMainList in list order, so printed
            // rows follow the order AddExtRows built.
            ResultTable.Clear();

            foreach (FuelDataItem pi in mMainList)
            {
                DataRow row = ResultTable.NewRow();
                row["RowType"] = (int)pi.RowType;

                // Nullable values go in as DBNull so that empty cells stay empty instead of
                // showing 0.
                row["IdMo"] = (pi.IdMo.HasValue) ? (object)pi.IdMo : DBNull.Value;
                row["IdOwner"] = (pi.IdOwner.HasValue) ? (object)pi.IdOwner : DBNull.Value;
                row["RowName"] = pi.RowName;

                // Empty rows skip every value column and keep only type, ids and RowName.
                if (pi.RowType == ERowType.Empty) // пустые строки 
                {
                    ResultTable.Rows.Add(row);
                    continue;
                }

                row["MoName"] = pi.MoName;
                row["OwnerName"] = pi.OwnerName;
                row["ShiftName"] = pi.ShiftName;
                row["WorkersNames"] = pi.WorkersNames;
                row["FuelUsed"] = (pi.FuelUsed.HasValue) ? (object)pi.FuelUsed : DBNull.Value;
                row["FuelStart"] = (pi.FuelStart.HasValue) ? (object)pi.FuelStart : DBNull.Value;
                row["FuelStop"] = (pi.FuelStop.HasValue) ? (object)pi.FuelStop : DBNull.Value;
                row["FuelTank"] = (pi.FuelTank.HasValue) ? (object)pi.FuelTank : DBNull.Value;
                row["FuelTankFleet"] = (pi.FuelTankFleet.HasValue) ? (object)pi.FuelTankFleet : DBNull.Value;
                row["FuelTankDiff"] = (pi.FuelTankDiff.HasValue) ? (object)pi.FuelTankDiff : DBNull.Value;
                row["FuelDown"] = (pi.FuelDown.HasValue) ? (object)pi.FuelDown : DBNull.Value;
                // Work time is stored as seconds and written out as a formatted string, where
                // WithDays picks the format; a missing value becomes an empty string, not DBNull.
                row["WorkTime"] = (pi.WorkTime.HasValue) ? AGS.TimeSpanFormat(mParam.WithDays, pi.WorkTime.Value, true, false) : "";
                row["FuelUsageAvgH"] = (pi.FuelUsageAvgH.HasValue) ? (object)pi.FuelUsageAvgH : DBNull.Value;
                row["RoutesLen"] = (pi.RoutesLen.HasValue) ? (object)pi.RoutesLen : DBNull.Value;
                row["FuelUsageAvg100Km"] = (pi.FuelUsageAvg100Km.HasValue) ? (object)pi.FuelUsageAvg100Km : DBNull.Value;
                row["FuelCombustionNorm"] = (pi.FuelCombustionNorm.HasValue) ? (object)pi.FuelCombustionNorm : DBNull.Value;

                // Info rows show only the department name, so any computed tank difference is
                // blanked for them.
                if (pi.RowType == ERowType.Info)
                    row["FuelTankDiff"] = DBNull.Value;

                ResultTable.Rows.Add(row);
            }
        }
    }
}
