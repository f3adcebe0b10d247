/*
 * Builds a per-vehicle fuel report that sets positive fuel-level changes recorded for a vehicle
 * against its FMVehicleExpenses records of type 1. It works day by day, with the distance and work
 * time between them and the consumption per 100 km and per hour. ReadData gathers the vehicles'
 * ids and names. Recalculate then walks them: for each one LoadData fills the fuel and expense
 * tables, SetupDetailTable turns them into day rows, and those rows are summed into one result
 * row. The per-vehicle tables, route and work-time lists and the earlier-record flag are shared
 * fields refilled for each vehicle, so these calls must keep this order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using FentaTo.Log;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.DataTypes;
using CardFileType = Torlafen.DataTypes.CardFiles;
using Torlafen.FleetMgr;
using Torlafen.DBTools;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Набор данных для отчета RzzpmtPo
    /// </summary>
    public class RzzpmtPoDataSet : ReportDataSet
    {
        #region Приватные поля

        /// <summary>
        /// Параметры отчета
        /// </summary>
        private RzzpmtPoParamsObj mParam;
        /// <summary>
        /// Таблица распредтанков
        /// </summary>
        private DataTable mDistribTable;
        /// <summary>
        /// Таблица топливных баков
        /// </summary>
        private DataTable mFuelTable;
        /// <summary>
        /// Детализирующа таблица топливных баков
        /// </summary>
        private DataTable mDetailTable;
        /// <summary>
        /// Флаг, что найдена запись начального импульса
        /// </summary>
        private bool mFoundPrev = false;
        /// <summary>
        /// Список машин
        /// </summary>
        private IDictionary<int, string> VehiclesNames;
        /// <summary>
        /// Сдвиг синхронизации
        /// </summary>
        SyncCounterLst mSyncCounterLst = new SyncCounterLst();
        /// <summary>
        /// Список пробегов
        /// </summary>
        RoutesLst mRoutesLst = new RoutesLst();
        /// <summary>
        /// Список рабочего времени
        /// </summary>
        RoutesLst mWorkLst = new RoutesLst();
        #endregion
        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        public RzzpmtPoDataSet() {
            // The chart table holds only the name and the two fuel totals, while the result table
            // below carries the full set of per-vehicle figures that Recalculate fills in.
            AddColumn(ChartTable, "MOName", Type.GetType("System.String"));
            AddColumn(ChartTable, "FuelSum", Type.GetType("System.Double"));
            AddColumn(ChartTable, "FuelSumD", Type.GetType("System.Double"));
            AddColumn(ResultTable, "MOName", Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelSum", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelSumD", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Difference", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LenFromTank", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AvgUsedFuel", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AvgUsedFuelDystr", Type.GetType("System.Double"));
            AddColumn(ResultTable, "WTimeFromTank", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "AvgUsedFuelPH", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AvgUsedFuelDystrPH", Type.GetType("System.Double"));
            AddColumn(ResultTable, "IdMeasureObject", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "FlagOK", Type.GetType("System.Int32"));
            //Детализирующая таблица
            mDetailTable = new DataTable();
            ((ISupportInitialize)mDetailTable).BeginInit();

            // Registered in DataSet like the result table; its columns below mirror the result
            // table's, so a day row and a vehicle total share one shape.
            mDetailTable.TableName = "mDetailTable";

            DataSet.Tables.Add(mDetailTable);


            ((ISupportInitialize)mDetailTable).EndInit();

            AddColumn(mDetailTable, "MOName", Type.GetType("System.String"));
            AddColumn(mDetailTable, "FuelSum", Type.GetType("System.Double"));
            AddColumn(mDetailTable, "FuelSumD", Type.GetType("System.Double"));
            AddColumn(mDetailTable, "Difference", Type.GetType("System.Double"));
            AddColumn(mDetailTable, "LenFromTank", Type.GetType("System.Double"));
            AddColumn(mDetailTable, "FuelUsage", Type.GetType("System.Double"));
            AddColumn(mDetailTable, "AvgUsedFuel", Type.GetType("System.Double"));
            AddColumn(mDetailTable, "AvgUsedFuelDystr", Type.GetType("System.Double"));
            AddColumn(mDetailTable, "WTimeFromTank", Type.GetType("System.Int32"));			//Время наполнения в секундах
            AddColumn(mDetailTable, "AvgUsedFuelPH", Type.GetType("System.Double"));
            AddColumn(mDetailTable, "AvgUsedFuelDystrPH", Type.GetType("System.Double"));
            AddColumn(mDetailTable, "IdMeasureObject", Type.GetType("System.Int32"));
            AddColumn(mDetailTable, "FlagOK", Type.GetType("System.Int32"));
            //Таблица распределительных баков
            mDistribTable = new DataTable();
            ((ISupportInitialize)mDistribTable).BeginInit();

            // No columns are declared for this table: DataTable.Load in LoadData creates them from
            // the result set (date, value) on the first load.
            mDistribTable.TableName = "DistribTable";

            DataSet.Tables.Add(mDistribTable);


            ((ISupportInitialize)mDistribTable).EndInit();
            //Таблица топливных баков
            mFuelTable = new DataTable();
            ((ISupportInitialize)mFuelTable).BeginInit();

            // As with the expense table, its columns (start, stop, changeVal) come from the first
            // DataTable.Load call.
            mFuelTable.TableName = "FuelTable";

            DataSet.Tables.Add(mFuelTable);


            ((ISupportInitialize)mFuelTable).EndInit();
        }

        #endregion
        #region Реализация виртуальных полей и методов класса ReportDataSet

        /// <summary>
        /// Параметры отчета
        /// </summary>
        public override IReportParameters Parameters {
            get {
                return mParam;
            }
            // The incoming value is cast directly, so an object of another parameter type throws
            // InvalidCastException; the field holds a new object built from it, not the caller's
            // instance.
            set {
                // Преобразуем параметры в тот вид, с которыми может работать данный набор данных
                mParam = new RzzpmtPoParamsObj((RzzpmtPoParamsObj)value);
            }
        }

        /// <summary>
        /// Читает данные для отчета в основную таблицу данных
        /// </summary>
        /// <remarks>Метод обязательно должен быть перегружен, поскольку он вызывается в основном потоке
        /// и если осуществлять чтение данных в нем, пользовательский интерфейс будет заблокирован
        /// </remarks>
        public override bool ReadData()
        {
            // Получаем список ID объектов из тегов параметров
            IEnumerable<int> ids = mParam.GetVehiclesIdsFilteredByTags();
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFileType.MeasureObjects) as MeasureObjectsCache;
            // Rebuilt on every call, so Recalculate, which iterates this dictionary, sees only the
            // vehicles of the latest ReadData; a repeated id simply overwrites its entry.
            VehiclesNames = new Dictionary<int, string>();
            // Получаем имена ТС
            foreach (int idMeasureObject in ids)
            {
                MeasureObjectObj moo = cache.GetItem(idMeasureObject);
                VehiclesNames[idMeasureObject] = moo.Name;
            }
            // Указываем сколько объектов будем обрабатывать для правильного отображения прогресса
            RowsFetched = VehiclesNames.Count;
            // И только базовый метод читает данные в основную таблицу
            return base.ReadData();
        }


        /// <summary>
        /// Пересчитывает данные в рассчетные таблицы данных после чтения из базы данных
        /// </summary>
        /// <remarks>Метод обязательно должен быть перегружен, поскольку он вызывается в основном потоке
        /// и если осуществлять пересчет данных в нем, пользовательский интерфейс будет заблокирован
        /// </remarks>
        public override bool Recalculate() {
            // суммарные значения по ТС
            RepDetValues vehSum = new RepDetValues();
            // Устанавливаем, что набор данных будет формировать результирующую таблицу
            // из считанных в основную
            UseResultTable = true;
            // перебираем каждое ТС
            foreach (KeyValuePair<int, string> item in VehiclesNames) {
                // Cancellation stops the loop between vehicles; rows already added stay in
                // ResultTable and RowsFetched then counts only those.
                if (CancellationPending)
                    break;
                int idMO = item.Key;
                DataRow row = ResultTable.NewRow();
                row["MOName"] = item.Value;
                row["idMeasureObject"] = idMO;
                // LoadData must run before SetupDetailTable, which reads mFuelTable and
                // mDistribTable; both methods refill shared tables, so the detail rows summed
                // below are this vehicle's.
                LoadData(idMO);
                SetupDetailTable(idMO);
                // FlagOK starts at 1 and drops to 0 below as soon as any day row has FlagOK other
                // than 1; a vehicle with no day rows keeps 1.
                row["FlagOK"] = 1;
                // vehSum is reused across vehicles, so it must be cleared before summing.
                vehSum.Clear();
                foreach (DataRow dt in mDetailTable.Rows) {
                    // Вычисление суммы
                    if (!DBNull.Value.Equals(dt["FuelSum"])) {
                        if (vehSum.FuelSum != null) {
                            vehSum.FuelSum += (double)dt["FuelSum"];
                        } else {
                            vehSum.FuelSum = (double)dt["FuelSum"];
                        }
                    }
                    if (!DBNull.Value.Equals(dt["FuelSumD"])) {
                        if (vehSum.FuelSumD != null) {
                            vehSum.FuelSumD += (double)dt["FuelSumD"];
                        } else {
                            vehSum.FuelSumD = (double)dt["FuelSumD"];
                        }
                    }
                    if (!DBNull.Value.Equals(dt["LenFromTank"])) {
                        if (vehSum.LenFromTank != null) {
                            vehSum.LenFromTank += (double)dt["LenFromTank"];
                        } else {
                            vehSum.LenFromTank = (double)dt["LenFromTank"];
                        }
                    }
                    if (!DBNull.Value.Equals(dt["FuelUsage"])) {
                        if (vehSum.FuelUsage != null) {
                            vehSum.FuelUsage += (double)dt["FuelUsage"];
                        } else {
                            vehSum.FuelUsage = (double)dt["FuelUsage"];
                        }
                    }
                    if (!DBNull.Value.Equals(dt["WTimeFromTank"])) {
                        if (vehSum.WTimeFromTank != null) {
                            vehSum.WTimeFromTank += (int)dt["WTimeFromTank"];
                        } else {
                            vehSum.WTimeFromTank = (int)dt["WTimeFromTank"];
                        }
                    }
                    // Вычисление флага ОК
                    if ((int)dt["FlagOK"] != 1) {
                        row["FlagOK"] = 0;
                    }
                }
                // Only totals that received a value are copied; the rest keep the DBNull a new row
                // starts with.
                if (vehSum.FuelSum != null) {
                    row["FuelSum"] = vehSum.FuelSum.Value;
                }
                if (vehSum.FuelSumD != null) {
                    row["FuelSumD"] = vehSum.FuelSumD.Value;
                }
                if (vehSum.LenFromTank != null) {
                    row["LenFromTank"] = vehSum.LenFromTank.Value;
                }
                if (vehSum.FuelUsage != null) {
                    row["FuelUsage"] = vehSum.FuelUsage.Value;
                }
                if (vehSum.WTimeFromTank != null) {
                    row["WTimeFromTank"] = vehSum.WTimeFromTank.Value;
                }
                // Difference covers which side has data: FuelSum 120 and FuelSumD 100 give 20,
                // only FuelSumD 100 gives -100, only FuelSum 120 gives 120; with neither it stays
                // DBNull.
                if (!DBNull.Value.Equals(row["FuelSum"]) && !DBNull.Value.Equals(row["FuelSumD"])) {
                    row["Difference"] = (double)row["FuelSum"] - (double)row["FuelSumD"];
                }
                if (DBNull.Value.Equals(row["FuelSum"]) && !DBNull.Value.Equals(row["FuelSumD"])) {
                    row["Difference"] = 0 - (double)row["FuelSumD"];
                }
                if (!DBNull.Value.Equals(row["FuelSum"]) && DBNull.Value.Equals(row["FuelSumD"])) {
                    row["Difference"] = (double)row["FuelSum"];
                }
                // Вычисление удельного
                if (vehSum.FuelUsage != null && vehSum.LenFromTank != null && vehSum.LenFromTank.Value != 0) {
                    row["AvgUsedFuel"] = (100 * vehSum.FuelUsage) / vehSum.LenFromTank;
                }
                if (vehSum.FuelSumD != null && vehSum.LenFromTank != null && vehSum.LenFromTank.Value != 0) {
                    row["AvgUsedFuelDystr"] = (100 * vehSum.FuelSumD) / vehSum.LenFromTank;
                }
                // WTimeFromTank is in seconds, so the factor 3600 gives a per-hour rate: 30 over
                // 10800 s gives 10; zero or missing time leaves DBNull.
                if (vehSum.FuelUsage != null && vehSum.WTimeFromTank != null && vehSum.WTimeFromTank.Value != 0) {
                    row["AvgUsedFuelPH"] = (3600 * vehSum.FuelUsage) / vehSum.WTimeFromTank;
                }
                if (vehSum.FuelSumD != null && vehSum.WTimeFromTank != null && vehSum.WTimeFromTank.Value != 0) {
                    row["AvgUsedFuelDystrPH"] = (3600 * vehSum.FuelSumD) / vehSum.WTimeFromTank;
                }
                ResultTable.Rows.Add(row);
            }
            // Replaces the progress count accumulated while loading with the number of result
            // rows.
            RowsFetched = ResultTable.Rows.Count;
            return true;
        }

        /// <summary>
        /// Загрузка данных по ТС
        /// </summary>
        /// <param name="idMO">ID ТС</param>
        /// <returns></returns>
        public bool LoadData(int idMO) {
            // Both tables are shared across vehicles, so they are emptied first. DataTable.Load
            // below appends to them, and each is filled by two queries in turn: one earlier record
            // before DateStart, then the records in the period in ascending order. GetDates and
            // the day loop in SetupDetailTable rely on that order.
            mDistribTable.Rows.Clear();
            mFuelTable.Rows.Clear();
            SqlStmt stmt = null;
            // Reset per vehicle; set below when either earlier-record query returns a row, and
            // SetupDetailTable then drops the day rows that fall before DateStart.
            mFoundPrev = false;
            try {
                // получаем последнее значение топлива перед начальным
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Fetches the single latest accepted positive change (best description,
                // aggregation value 1) that starts before DateStart, so the first change in the
                // period has a predecessor to measure distance and fuel usage from.
                stmt.Append("SELECT TOP 1 b.start, b.stop, ROUND(b.changeVal, 1) as changeVal");
                stmt.Append("  FROM FuelChanges a ");
                stmt.Append("  JOIN FuelChangeDesc b ON a.idFuelChange = b.idFuelChange AND b.best = 1 ");
                stmt.Append("  JOIN FuelAgregation g ON (g.idFuelAgregation = a.idFuelAgregation) ");
                stmt.Append(" WHERE a.accepted > 0 ");
                stmt.Append("   and a.idMeasureObject = @idMeasureObj ");
                stmt.Append("   and b.Start < @start ");
                stmt.Append("   and b.changeVal > 0 ");
                stmt.Append("   and g.idAggregationValue = @idAgg ");
                stmt.Append(" ORDER BY b.start DESC ");
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
                stmt.AddParameter("@idAgg", SqlDbType.Int, 1);
                stmt.PrepareQuery();
                mFuelTable.Load(stmt.Execute());
                // TOP 1 returns at most one row and the table was just cleared, so a count of 1
                // means the earlier record exists.
                if (mFuelTable.Rows.Count == 1) {
                    mFoundPrev = true;
                }
                stmt.Close();
                // Получаем данные Fuel
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT b.start, b.stop, ROUND(b.changeVal, 1) as changeVal ");
                stmt.Append("  FROM FuelChanges a ");
                stmt.Append("  JOIN FuelChangeDesc b ON a.idFuelChange = b.idFuelChange AND b.best = 1 ");
                stmt.Append("  JOIN FuelAgregation g ON (g.idFuelAgregation = a.idFuelAgregation) ");
                stmt.Append(" WHERE a.accepted > 0 ");
                stmt.Append("   and a.idMeasureObject = @idMeasureObj ");
                // The period is half-open here: a change starting exactly at DateStop is excluded.
                stmt.Append("   and b.Start >= @start ");
                stmt.Append("   and b.Start < @stop ");
                stmt.Append("   and b.changeVal > 0 ");
                stmt.Append("   and g.idAggregationValue = @idAgg ");
                stmt.Append(" ORDER BY b.start ");
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
                stmt.AddParameter("@idAgg", SqlDbType.Int, 1);
                stmt.PrepareQuery();
                mFuelTable.Load(stmt.Execute());
                // Progress counts every fetched row.
                RowsFetched += mFuelTable.Rows.Count;
                stmt.Close();
                // получаем последнее значение расходомера перед начальным
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // The same earlier-record lookup on the expense side: the latest positive expense
                // of type 1 dated before DateStart.
                stmt.Append("SELECT TOP 1 ve.date, ROUND(ve.value, 1) as value ");
                stmt.Append("  FROM FMVehicleExpenses ve ");
                stmt.Append(" WHERE ve.date < @start ");
                stmt.Append("   AND ve.idVehicle = @idMeasureObj ");
                stmt.Append("   and ve.value > 0 ");
                stmt.Append("   AND ve.idEType = @eType ");
                stmt.Append(" ORDER BY ve.date DESC ");
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
                stmt.AddParameter("@eType", SqlDbType.Int, 1);
                stmt.PrepareQuery();
                mDistribTable.Load(stmt.Execute());
                // Either earlier record sets the flag; once true it stays true for this vehicle.
                if (mDistribTable.Rows.Count == 1) {
                    mFoundPrev = true;
                }
                stmt.Close();

                // Получаем данные DIST
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT ve.date, ROUND(ve.value, 1) as value ");
                stmt.Append("  FROM FMVehicleExpenses ve ");
                // Unlike the fuel query, both ends are inclusive, so an expense dated exactly at
                // DateStop is included.
                stmt.Append(" WHERE ve.date >= @start ");
                stmt.Append("   AND ve.date <= @stop ");
                stmt.Append("   AND ve.idVehicle = @idMeasureObj ");
                stmt.Append("   and ve.value > 0 ");
                stmt.Append("   AND ve.idEType = @eType ");
                stmt.Append(" ORDER BY ve.date ");
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
                stmt.AddParameter("@eType", SqlDbType.Int, 1);
                stmt.PrepareQuery();
                mDistribTable.Load(stmt.Execute());
                RowsFetched += mDistribTable.Rows.Count;
                stmt.Close();

                Tick(RowsFetched);
            } catch (SqlException ex) {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                                     LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            } finally {
                if (stmt != null) {
                    stmt.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Данные до отчетного не найдены
        /// </summary>
        /// <returns></returns>
        private bool ReadMinNoTank() {
            // если не находим значения до указанного периода
            DataRow nf = mFuelTable.NewRow();
            nf["start"] = mParam.DateStart.AddDays(-14);
            nf["stop"] = mParam.DateStart.AddDays(-14);
            nf["changeVal"] = 0;
            mFuelTable.Rows.Add(nf);
            return true;
        }

        /// <summary>
        /// Устанавливает все дневные значения
        /// </summary>
        /// 
        /// <param name="idMO">Код ТС</param>
        private void SetupDetailTable(int idMO) {
            // Builds one detail row per calendar day that has fuel changes, expenses or both, from
            // the tables LoadData filled. Day rows before DateStart serve to seed the previous-day
            // summaries and are removed at the end when an earlier record was found. Sync counters
            // are loaded first because GetDates widens the range with them.
            mSyncCounterLst.LoadList(idMO);
            try {
                // A DataException from clearing is swallowed and building continues.
                mDetailTable.Rows.Clear();
            } catch (DataException) { }
            // Counts rows built for days before DateStart.
            int outOfLimit = 0;// Удаляемое кол-во строк
            DateTime startTime, stopTime;
            // With no rows in either table there is nothing to compare; the detail table stays
            // empty and the vehicle's result row gets only name, id and FlagOK 1.
            if (!GetDates(out startTime, out stopTime)) {
                return;
            }
            // Загружаем пробеги и рабочее время
            mRoutesLst.Clear();
            // Routes and work time are loaded over the widened range, so intervals that start at
            // the earlier record, before DateStart, can be measured.
            mRoutesLst.LoadList(idMO, startTime, stopTime);
            RowsFetched += mRoutesLst.Count;
            Tick(RowsFetched);
            mWorkLst.Clear();
            mWorkLst.LoadList(idMO, startTime, stopTime, SystemAgregation.WorkTime);
            RowsFetched += mWorkLst.Count;
            Tick(RowsFetched);
            DateTime t1 = startTime;
            // prevVeh and prevDistr hold the last day that had data on each side, so an interval
            // spans any days in between without data.
            TankDaySummary prevVeh = null, prevDistr = null;
            // t1 starts at the widened start time, possibly mid-day and before DateStart, then
            // moves to the start of each next day; the day lookups compare only the date part, so
            // the time of day in the first step does not matter.
            for (; t1 < mParam.DateStop.ToLocalTime(); t1 = DateUtilities.GetStartOfDay(t1.AddDays(1))) {
                try {
                    TankDaySummary vehTank = GetVehicleTank(t1);
                    TankDaySummary distrTank = GetDistrTank(t1);
                    // Days without data on either side produce no row.
                    if (vehTank == null && distrTank == null) {
                        continue;
                    }
                    // Counted only for days that get a row, so it matches the rows removed from
                    // the front at the end.
                    if (t1 < mParam.DateStart) {
                        outOfLimit++;
                    }
                    DataRow newRow = mDetailTable.NewRow();
                    if (vehTank != null) {
                        newRow["IdMeasureObject"] = vehTank.IdMeasureObject;
                        newRow["FuelSum"] = vehTank.FuelSum;
                        if (prevVeh != null) {
                            // Distance runs from the previous fill-day's first change start to
                            // today's first change start. Fuel usage runs from the previous day's
                            // first start plus its summed change durations to today's first start.
                            double urlTank = mRoutesLst.GetLen(prevVeh.FirstTankStart, vehTank.FirstTankStart);
                            newRow["LenFromTank"] = urlTank;
                            double tankLimVeh = GetFuel(prevVeh.FirstTankStart + prevVeh.TankTime, vehTank.FirstTankStart, idMO);
                            newRow["FuelUsage"] = tankLimVeh;
                            if (urlTank != 0) {
                                // Example: 24 used over 200 km gives 12 per 100 km; zero distance
                                // leaves DBNull.
                                newRow["AvgUsedFuel"] = tankLimVeh * 100 / urlTank;
                            }
                            // Work time is in seconds over the same interval; the per-hour rate
                            // divides by hours, e.g. 24 over 7200 s gives 12.
                            int wtimeVeh = mWorkLst.GetTime(prevVeh.FirstTankStart, vehTank.FirstTankStart);
                            newRow["WTimeFromTank"] = wtimeVeh;
                            if (wtimeVeh > 0) {
                                newRow["AvgUsedFuelPH"] = tankLimVeh / (wtimeVeh / 3600.0);
                            }
                        }
                        prevVeh = vehTank;
                    } else {
                        // A day with no vehicle change gets 0, not DBNull, so Difference can still
                        // be computed.
                        newRow["FuelSum"] = 0;
                    }
                    if (distrTank != null) {
                        newRow["IdMeasureObject"] = distrTank.IdMeasureObject;
                        newRow["FuelSumD"] = distrTank.FuelSum;
                        if (prevDistr != null) {
                            double urlDistr = 0;
                            // Expense-side rates reuse this row's vehicle-interval distance and
                            // time when it has them. Only when the vehicle has no fuel changes at
                            // all (mFuelTable empty) is a separate interval measured between
                            // expense days; otherwise the values stay 0 and no expense rate is
                            // written.
                            if (newRow["LenFromTank"] != DBNull.Value) {
                                urlDistr = (double)newRow["LenFromTank"];
                            } else if (mFuelTable.Rows.Count == 0) {
                                urlDistr = mRoutesLst.GetLen(prevDistr.FirstTankStart, distrTank.FirstTankStart);
                                newRow["LenFromTank"] = urlDistr;
                            }
                            if (urlDistr != 0) {
                                // Uses the amount recorded on the expense side for this day, not
                                // the fuel usage, e.g. 50 over 400 km gives 12.5.
                                newRow["AvgUsedFuelDystr"] = distrTank.FuelSum * 100 / urlDistr;
                            }
                            int wtimeDistr = 0;
                            if (newRow["WTimeFromTank"] != DBNull.Value) {
                                wtimeDistr = (int)newRow["WTimeFromTank"];
                            } else if (mFuelTable.Rows.Count == 0) {
                                wtimeDistr = mWorkLst.GetTime(prevDistr.FirstTankStart, distrTank.FirstTankStart);
                                newRow["WTimeFromTank"] = wtimeDistr;
                            }
                            if (wtimeDistr > 0) {
                                newRow["AvgUsedFuelDystrPH"] = distrTank.FuelSum / (wtimeDistr / 3600.0);
                            }
                        }
                        prevDistr = distrTank;
                    } else {
                        newRow["FuelSumD"] = 0;
                    }
                    // Since days with no data were skipped, FlagOK is 1 only when both sides have
                    // data that day and 0 when just one does.
                    if ((distrTank != null) == (vehTank != null)) {
                        newRow["FlagOK"] = 1;
                    } else {
                        newRow["FlagOK"] = 0;
                    }
                    // With the 0 defaults above both sides hold a value here, so Difference is the
                    // day's change total minus its expense total.
                    if (!DBNull.Value.Equals(newRow["FuelSum"]) && !DBNull.Value.Equals(newRow["FuelSumD"])) {
                        newRow["Difference"] = (double)newRow["FuelSum"] - (double)newRow["FuelSumD"];
                    }

                    mDetailTable.Rows.Add(newRow);
                }
                catch (Exception ex) {
                    Logs.Log(Logs.LogLevel.Error, ex);
                }
            }
            // удаление строк, если входим в период решений
            if (mFoundPrev) {
                for (int i = 0; i < outOfLimit; i++) {
                    mDetailTable.Rows.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Получение суммарного распред бака
        /// </summary>
        /// <param name="t1"></param>
        /// <returns></returns>
        private TankDaySummary GetDistrTank(DateTime t1) {
            // Sums every expense row whose stored date falls on t1's calendar date, and returns
            // null when the day has none. FirstTankStart is the first matching row, which is the
            // earliest since rows are loaded in date order. Dates are compared as stored, without
            // the local-time conversion GetVehicleTank applies.
            TankDaySummary summ = null;
            foreach (DataRow dr in mDistribTable.Rows) {
                DateTime t2 = (DateTime)dr["date"];
                if (t1.Date == t2.Date) {
                    if (summ == null) {
                        summ = new TankDaySummary();
                        summ.FuelSum = (double)dr["value"];
                        summ.FirstTankStart = t2;
                    } else {
                        summ.FuelSum += (double)dr["value"];
                    }
                }
            }
            return summ;
        }

        /// <summary>
        /// Получение суммарного бака по ТС
        /// </summary>
        /// <param name="t1"></param>
        /// <returns></returns>
        private TankDaySummary GetVehicleTank(DateTime t1) {
            // Stored times go through ToLocalTime, which treats a value of Unspecified kind as
            // UTC, and the day match uses local dates. FirstTankStart is converted back to UTC for
            // the route, work-time and fuel-usage lookups. Example: changes 08:00–08:10 and
            // 14:00–14:05 on one day give their summed amounts, TankTime 15 minutes and
            // FirstTankStart at 08:00.
            TankDaySummary summ = null;
            // Сумма по текущим (считанным) бакам
            foreach (DataRow dr in mFuelTable.Rows) {
                DateTime date1 = ((DateTime)dr["start"]).ToLocalTime();
                DateTime date2 = ((DateTime)dr["stop"]).ToLocalTime();
                if (t1.Date == date1.Date) {
                    if (summ == null) {
                        summ = new TankDaySummary();
                        summ.FuelSum = (double)dr["changeVal"];
                        summ.TankTime = date2 - date1;
                        summ.FirstTankStart = date1.ToUniversalTime();
                    } else {
                        summ.FuelSum += (double)dr["changeVal"];
                        summ.TankTime += date2 - date1;
                    }
                }
            }
            return summ;
        }

        /// <summary>
        /// Показания датчика от ближайшего синхронного
        /// </summary>
        /// <param name="t"></returns>
        private double GetCounterValue(DateTime t) {
            BaseSyncCounter sinB = mSyncCounterLst.NearestSmallerSynch(t);
            if (sinB == null) {
                return 0;
            }
            double distr = 0;
            if ((sinB.ReadTime > t) == true) {
                distr = sinB.Counter.Value - mRoutesLst.GetLen(t, sinB.ReadTime.Value);
            } else {
                distr = sinB.Counter.Value + mRoutesLst.GetLen(sinB.ReadTime.Value, t);
            }
            return distr;
        }

        /// <summary>
        /// Показания датчика от ближайшего синхронного
        /// </summary>
        /// <param name="t"></returns>
        private double? GetCounterDistribValue(DateTime t) {
            double? result = 0;
            BaseSyncCounter sinB = mSyncCounterLst.NearestSynch(t);
            if (sinB == null) {
                return null;
            }
            result = sinB.Counter.Value;
            if (t.Date == sinB.ReadTime.Value.Date) {
                return result;
            }
            TimeSpan diff = t - sinB.ReadTime.Value;
            if (Math.Abs(diff.TotalHours) < 10) {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Диапазон, на котором загружается данные (без дополнительных периодов выборки)
        /// </summary>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        private bool GetDates(out DateTime start, out DateTime stop) {
            // Both tables empty means there is no range, and SetupDetailTable stops.
            int fc = mFuelTable.Rows.Count;
            int dc = mDistribTable.Rows.Count;
            if (fc == 0 && dc == 0) {
                start = stop = DateTime.MinValue;
                return false;
            }
            DateTime lr, lr2;
            // The fuel table wins when it has rows: from its first row's start (the earlier
            // record, if found) to its last row's stop. Expense dates are used only when the
            // vehicle has no fuel changes.
            if (mFuelTable.Rows.Count > 0) {
                DataRow firstRow = mFuelTable.Rows[0];
                DataRow lastRow = mFuelTable.Rows[fc - 1];
                start = (DateTime)firstRow["start"];
                stop = (DateTime)lastRow["stop"];
            } else {
                DataRow firstRow = mDistribTable.Rows[0];
                DataRow lastRow = mDistribTable.Rows[dc - 1];
                start = (DateTime)firstRow["date"];
                stop = (DateTime)lastRow["date"];

            }
            // The range is then widened: start moves back to the sync time found for it when that
            // is earlier, and stop moves to the sync time found for it when that is later.
            // Example: start 10:00 with a sync at 06:00 gives 06:00.
            lr = mSyncCounterLst.NearestSmallerSynchTime(start);
            lr2 = mSyncCounterLst.NearestSmallerSynchTime(stop);
            start = start > lr ? lr : start;
            stop = stop > lr2 ? stop : lr2;
            return true;
        }

        /// <summary>
        /// Получение затрат бака
        /// </summary>
        /// <returns></returns>
        private double GetFuel(DateTime start, DateTime stop, int idMO) {
            // Returns the negated fuelUsage from the first row of the fuelUsage database function
            // for the vehicle over the interval. With no row, or after an SQL error that is logged
            // and shown, the result is 0, which the caller stores as the usage.
            double result = 0;
            SqlStmt stmt = null;
            try {
                //Получение данных
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append(" SELECT -fu.fuelUsage AS fuelUsage ");
                stmt.Append("   FROM fuelUsage(NULL, @fidMeasureObj, @fstart, @fstop, 0) fu ");
                stmt.AddParameter("@fstart", SqlDbType.DateTime, start);
                stmt.AddParameter("@fstop", SqlDbType.DateTime, stop);
                stmt.AddParameter("@fidMeasureObj", SqlDbType.Int, idMO);
                stmt.PrepareQuery();
                stmt.Execute();
                if (stmt.Read()) {
                    result = stmt.GetDouble(0);
                    // Each successful read adds one to the progress count.
                    RowsFetched += 1;
                }
                stmt.Close();
            } catch (SqlException ex) {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            } finally {
                if (stmt != null) {
                    stmt.Close();
                }
            }
            return result;
        }
        #endregion
    }
}
