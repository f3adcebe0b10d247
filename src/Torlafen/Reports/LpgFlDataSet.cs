/*
 * Builds a per-vehicle fuel report that sets LPG refuelings against petrol (PB) refuelings and
 * against the petrol burned between LPG refuelings. ReadData loads the period's refuelings for the
 * tag-filtered vehicles and groups them by vehicle in mDict. Petrol refuelings are merged onto LPG
 * rows of the same time or day. Then it adds odometer distances between LPG refuelings, petrol
 * used during engine-work intervals, and per-100 km and per-km figures. Recalculate flattens mDict
 * into mMainList as header, detail, summary and empty rows, optionally puts a grand-summary block
 * first, and copies every row into ResultTable. ReadData must run before Recalculate, and
 * mPrevExpense must be filled before the distance and injector steps.
 */
using System.Text;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;
using FentaTo;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using FentaTo.Log;

namespace Torlafen.Reports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Report data set whose state lives in mDict, keyed by vehicle id, and in mPrevExpense, each
    /// vehicle's last LPG refueling before the period. ReadData computes that state; Recalculate
    /// turns it into rows.
    /// </summary>
    public class LpgFlDataSet : ReportDataSet
    {
        #region Data members
        /// <summary>
        ///  текущие  параметры  построения   отчета
        /// </summary>
        private LpgFlParamsObj mParam;
        
        /// <summary>
        ///  список выходных   объектов   по  возрастанию  идентефикаторов
        /// </summary>
        private List<LpgFlItemRow> mMainList = new List<LpgFlItemRow>();

        /// <summary>
        /// список диапазонов  заправок и  списка  объетов
        /// </summary>
        private Dictionary<int, List<LpgFlItemRow>> mDict = new Dictionary<int, List<LpgFlItemRow>>();
       
        /// <summary>
        /// словарь  даты  предыдущей  заправки   (по    идентефикатору   объекта)
        /// </summary>
        private Dictionary<int, DateTime> mPrevExpense = new Dictionary<int, DateTime>();
 
        #endregion

        /// <summary>
        /// Defines the ResultTable schema. RecalcPrintTable writes one value per column under these
        /// exact names, so adding or renaming a column here needs a matching change there.
        /// </summary>
        public LpgFlDataSet()
        {
            //Result table columns
            AddColumn(ResultTable, "RowName", Type.GetType("System.String"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "BetwTanksLen", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TankLPGValue", Type.GetType("System.Double"));
            AddColumn(ResultTable, "BetwAvgUsedLPG", Type.GetType("System.Double"));
            AddColumn(ResultTable, "BetwAvgUsedPBInectors", Type.GetType("System.Double"));
            AddColumn(ResultTable, "BetwAvgUsedPBTanks", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TankPBValue", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AvgPB_LPG", Type.GetType("System.Double"));
            AddColumn(ResultTable, "CostPB", Type.GetType("System.Double"));
            AddColumn(ResultTable, "CostLPG", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Cost1km", Type.GetType("System.Double"));
        }

		#region Public
		//------------------------------------------------------------------------------
		internal List<LpgFlItemRow> MainList
        {
            // Returns the live list rather than a copy, so a caller sees the rows Recalculate last
            // built and any later rebuild.
            get { return mMainList; }
        }
        //------------------------------------------------------------------------------
        public override IReportParameters Parameters
        {
            get { return mParam; }

            // Stores a new LpgFlParamsObj built from the given value. Passing an object of any
            // other type throws InvalidCastException at the cast.
            set { mParam = new LpgFlParamsObj((LpgFlParamsObj)value); }
        }

		//------------------------------------------------------------------------------
		/// <summary>
		///  обращение   к запросу   для  выбора    расхода ТБ   между заправками  
		/// </summary>   
		/// <param name="dict">   словарь   идентефикатора   объекта   к   списку   диапазонов  работы  объекта  ='Экстренная  работа'  </param>
		/// <param name="idParIF">   идентефикатор   параметра  "Расход   топлива"  подсистемы   </param>
		/// <param name="idMo">     идентефикатор   объекта  </param>
		/// <param name="stmt">   запрос   sql</param>
		private void LoadFuelInjectors(ref Dictionary<int, List<Lpg1Tmp>> dict, int idMo, int idParIF, SqlStmt stmt)
        {
            // Indexes dict directly, so idMo must already be a key (GetFuelInjectors checks
            // ContainsKey first), or KeyNotFoundException is thrown.
            foreach (var item in dict[idMo])
            {
                // Only PB intervals get a fuel value. Route intervals only serve CorrectPB to clip
                // the PB intervals.
                if (item.RowType == RowDataType.PB)
                {
                    // Reuses the caller's prepared statement and only rebinds its parameters for
                    // this interval.
                    double? fuelInj = GetInjectorsFuel(item.RouteStart, item.RouteStop, idParIF, stmt);
                    // A null result (no readings, or a difference of zero or less) is stored as 0.
                    // FillFuelInjectorsBetweenLPGTanks skips 0 when it starts a sum.
                    item.FuelInjectors = fuelInj.HasValue ? fuelInj.Value : 0;
                }
            }
        }
		#endregion

		#region ReportDataSet members
		
		//-------------------------------------------------------------------------
        /// <summary>
        /// Чтение  результатов  на  SQL  с использованием   таблицы  Datatype.ResultTable
        /// </summary>
        /// <returns></returns>
        public override bool ReadData()
        {
            //clean for calclulate
            RowsFetched = 0;
            // Refreshes the measure-object cache before the tag filter reads it, so the vehicle
            // list reflects current data.
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.MeasureObjects);
            List<int> foundMOList = mParam.GetMOListFiltrByTags();
            // A null list means the filter failed, and the read reports failure.
            if (foundMOList == null)
            {
                return false;
            }
            // No matching vehicles counts as success with nothing fetched. base.ReadData is not
            // called on this path.
            if (foundMOList.Count == 0)
            {
                return true;
            }

            // The ids are pasted into the SQL text as an IN list, not bound as a parameter, so an
            // empty string would make invalid SQL and is rejected here.
            string idMOList = mParam.GetIdsMOStr(foundMOList);
            if (string.IsNullOrEmpty(idMOList))
            {
                return false;
            }

            List<LpgFleetTankItem> lstFleetTanks = new List<LpgFleetTankItem>();

            //START Заправки
            SqlStmt stmt = null;
            SqlConnection conn = AGS.SqlConn;
            try
            {
                stmt = new SqlStmt(conn);
                stmt.InitQuery();
                // Volume is rounded to one decimal in SQL and again in C#. The fuel type comes
                // from the first FuelType element in the expense's XML info column.
                stmt.Append("  SELECT ve.idExpense, ve.idVehicle, ve.date, ROUND(ve.value, 1) as value, ve.cost,   ");
                stmt.Append("    fuelType = ve.info.value('(/ExtraExpenseParams/FuelType)[1]','varchar(10)' ), ");
                stmt.Append("    ve.idWorker, ve.info  ");
                stmt.Append("  FROM FMVehicleExpenses ve   ");
                stmt.Append("  LEFT JOIN Persons p ON (ve.idWorker = p.idUser) ");
                stmt.Append("  WHERE ve.date >= @start" +
                    "     AND ve.date <= @stop  ");
                // Only refuelings with a positive volume and expense type 1 inside [DateStart,
                // DateStop] inclusive are read.
                stmt.AppendFormat(" AND ve.idVehicle IN ({0}) ", idMOList);
                //Только реальные заправки
                stmt.Append("  and ve.value > 0    ");
                stmt.Append("  AND ve.idEType = @eType ");
                // Rows come sorted by vehicle, then date, so each vehicle's list in mDict stays
                // chronological as ConvertData appends to it. LenBetweenTanks depends on that
                // order.
                stmt.Append("  ORDER BY ve.idVehicle, ve.date ");

                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@eType", SqlDbType.Int, 1); //ET_FUELING

                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    LpgFleetTankItem lpgTank = new LpgFleetTankItem();
                    lpgTank.IdExpense = stmt.GetInt32(0);
                    lpgTank.IdMO = stmt.GetInt32(1);
                    lpgTank.TankTime = stmt.GetDateTime(2);
                    // A database NULL volume is read with the default 0 given as the second
                    // argument.
                    lpgTank.TankValue = Math.Round(stmt.GetDouble(3, 0), 1);
                    // A NULL cost leaves TankCost unset, so CostLPG or CostPB stays empty for that
                    // refueling.
                    if (!stmt.IsNull(4))
                    {
                        lpgTank.TankCost = (double)Math.Round(stmt.GetDecimal(4), 2);
                    }
                    // A missing fuel type is passed as an empty string, and FuelTypesDict decides
                    // which type that becomes. Any result other than eLPG is treated as petrol by
                    // ConvertData.
                    string ft = stmt.GetString(5, "");
                    lpgTank.TankType = FuelTypesDict.StringToFuelType(ft);
                    lstFleetTanks.Add(lpgTank);
                    RowsFetched++;
                }
                //---------------
                stmt.Close();
            }
            catch (SqlException ex)
            {
                // On a SQL error the error is logged and the read fails. The finally block still
                // runs, so Close may be called more than once.
                stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                return false;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
                // The connection is unlocked on every path, including the early return from the
                // catch block.
                AGS.SqlConnMgr.Unlock(conn);
            }
            //END Заправки

            //PREPARE DATA
            ConvertData(lstFleetTanks);
            // The order matters. GetFirstTanks fills mPrevExpense, which LenBetweenTanks and
            // GetFuelInjectors use as each vehicle's starting point. CalcOtherFields divides by
            // the distances and uses the injector sums, so it must come last.
            GetFirstTanks();
            LenBetweenTanks();
            GetFuelInjectors();
            CalcOtherFields();

            return base.ReadData();
        }

        /// <summary>
        /// Печать выходной таблицы
        /// </summary>
        /// <returns></returns>

        public override bool Recalculate()
        {
            // Rebuilds mMainList from mDict on every call, so calling Recalculate again does not
            // duplicate rows or the summary block.
            DictToList();
            if (mParam.SummaryRep)
            {
                // InsertSummary reads the per-vehicle Summary rows that DictToList just added, so
                // it has to run after DictToList.
                InsertSummary();
            }
            // ResultTable is refilled from mMainList only after all row insertions are done.
            RecalcPrintTable();
            UseResultTable = true;
            return true;
        }
		/// <summary>
		/// Формирование итогового бланка
		/// </summary>
        private void InsertSummary()
        {
            // summ collects the grand total across vehicles. Its RowType is left at the class
            // default.
            LpgFlItemRow summ = new LpgFlItemRow();
            List<LpgFlItemRow> newMainList = new List<LpgFlItemRow>();

            // Picks up every per-vehicle Summary row from DictToList. Each one becomes a
            // GroupHeader copy in the summary block and is added into the grand total.
            foreach (var el in mMainList)
            {
                if (el.RowType == ERowType.Summary)
                {
                    // Works on a copy, so the Summary row that stays in the detailed list keeps
                    // its own row type.
                    LpgFlItemRow ii = el.Copy();
                    ii.RowType = ERowType.GroupHeader;
                    newMainList.Add(ii);
                    summ.AddOneToSum(ii);
                }
            }
            newMainList.Add(summ);

            // In a daily report the summary block is followed by an empty row and the detailed
            // list is kept below it. Otherwise the detailed list is cleared, and the report shows
            // only the per-vehicle totals and the grand total.
            if (mParam.DailyRep)
            {
                LpgFlItemRow row = new LpgFlItemRow();
                row.RowType = ERowType.EmptyRow;
                newMainList.Add(row);
            }
            if (!mParam.DailyRep)
            {
                mMainList.Clear();
            }
            // Inserting at index 0 puts the summary block before any remaining detail rows.
            mMainList.InsertRange(0, newMainList);
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Конвертация  исходных данных в  итоговый   бланк
		/// </summary>
		/// <param name="lst"></param>
        private void ConvertData(List<LpgFleetTankItem> lst)
        {
            // Both collections are reset, so one data set can be read again without keeping
            // earlier results.
            mMainList.Clear();
            mDict.Clear();
            // All LPG refuelings are added first, so the second pass can find an LPG row to attach
            // each petrol refueling to.
            foreach (var currIt in lst)
            {
                if (currIt.TankType == FuelTypes.eLPG)
                {
                    AddLpgRec(currIt);
                }
            }
            foreach (var currIt in lst)
            {
                if (currIt.TankType != FuelTypes.eLPG)
                {
                    AddPBRec(currIt);
                }
            }
        }
		//------------------------------------------------------------------------------
		private void AddLpgRec(LpgFleetTankItem it)
        {
            // Each LPG refueling becomes one row. Rows are appended in query order, which is
            // chronological per vehicle.
            LpgFlItemRow newRow = new LpgFlItemRow();
            newRow.IdExpense = it.IdExpense;
            newRow.IdMo = it.IdMO;
            newRow.CostLPG = it.TankCost;
            newRow.TankTime = it.TankTime;
            newRow.TankLPGValue = it.TankValue;
            newRow.TankType = it.TankType;
            // The first refueling of a vehicle creates its list in mDict.
            if (mDict.ContainsKey(it.IdMO))
            {
                mDict[it.IdMO].Add(newRow);
            }
            else
            {
                List<LpgFlItemRow> lst = new List<LpgFlItemRow>();
                lst.Add(newRow);
                mDict.Add(it.IdMO, lst);
            }
        }
		//------------------------------------------------------------------------------
		private void AddPBRec(LpgFleetTankItem it)
        {
            // A vehicle with only petrol refuelings still gets a list in mDict, so it appears in
            // the report.
            List<LpgFlItemRow> lst = null;
            if (mDict.ContainsKey(it.IdMO))
            {
                lst = mDict[it.IdMO];
            }
            else
            {
                lst = new List<LpgFlItemRow>();
                mDict.Add(it.IdMO, lst);
            }
            if (lst != null)
            {
                // First looks for a row with exactly the same time. The search covers LPG rows and
                // petrol-only rows added earlier.
                foreach (var item in lst)
                {
                    // Only the first matching row takes the petrol data. A later petrol refueling
                    // that matches the same row overwrites CostPB and TankPBValue.
                    if (item.TankTime.Equals(it.TankTime))
                    {
                        item.CostPB = it.TankCost;
                        item.TankPBValue = it.TankValue;
                        item.TankTime = it.TankTime;
                        return;
                    }
                }
                //в модуле заправок часы не указывают!
                foreach (var item in lst)
                {
                    // Falls back to the same calendar day. For example, a petrol record at 00:00
                    // matches an LPG row at 10:30 on that day, and the row's TankTime becomes
                    // 00:00. LenBetweenTanks then measures distance from that time.
                    if (item.TankTime.Date.Equals(it.TankTime.Date))
                    {
                        item.CostPB = it.TankCost;
                        item.TankPBValue = it.TankValue;
                        // The merged row takes the petrol refueling's time, which can move it
                        // within the day.
                        item.TankTime = it.TankTime;
                        return;
                    }
                }
            }
            // With no match on time or day, the petrol refueling becomes a row of its own.
            LpgFlItemRow newRow = new LpgFlItemRow();
            newRow.IdExpense = it.IdExpense;
            newRow.IdMo = it.IdMO;
            newRow.CostPB = it.TankCost;
            newRow.TankTime = it.TankTime;
            newRow.TankPBValue = it.TankValue;
            newRow.TankType = it.TankType;
            // The row is appended at the end of the list, after all LPG rows, so the list is no
            // longer strictly chronological.
            lst.Add(newRow);
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Получение последней заправки ГБО  перед заправкой  ПБ 
		/// </summary>
		private void GetFirstTanks()
        {
            // Repeats ReadData's vehicle filter and returns early on the same conditions.
            List<int> foundMOList = mParam.GetMOListFiltrByTags();
            if (foundMOList == null)
            {
                return;
            }
            if (foundMOList.Count == 0)
            {
                return;
            }

            string idMOList = mParam.GetIdsMOStr(foundMOList);
            if (string.IsNullOrEmpty(idMOList))
            {
                return;
            }

            // Cleared only once a vehicle list exists. Each vehicle then gets at most one entry,
            // because the query groups by vehicle.
            mPrevExpense.Clear();

            SqlStmt stmt = null;
            SqlConnection conn = AGS.SqlConn;
            try
            {
                stmt = new SqlStmt(conn);
                stmt.InitQuery();
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@eType", SqlDbType.Int, 1); //ET_FUELING

                // Finds each vehicle's latest LPG refueling strictly before DateStart, so the
                // first LPG refueling in the period has an earlier one to measure from.
                stmt.Append(" SELECT MAX(ve.date), ve.idVehicle ");
                stmt.Append(" FROM FMVehicleExpenses ve ");
                stmt.Append(" WHERE ve.date < @start ");
                stmt.AppendFormat(" AND ve.idVehicle IN ({0}) ", idMOList);
                stmt.Append(" AND ve.idEType = @eType ");
                // The LPG test runs directly on the XML fuel type. Unlike the main query, there is
                // no positive-volume condition.
                stmt.Append(" AND  ve.info.exist('/ExtraExpenseParams/FuelType[text() = \"LPG\"]') = 1 ");
                // GROUP BY gives one row per vehicle, so the Add below cannot hit a duplicate key.
                stmt.Append(" GROUP BY ve.idvehicle ");
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    // Column 1 is the vehicle id and column 0 is the date from MAX.
                    mPrevExpense.Add(stmt.GetInt32(1), stmt.GetDateTime(0));
                }
                stmt.Close();
                return;
            }
            catch (SqlException ex)
            {
                stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                return;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
                AGS.SqlConnMgr.Unlock(conn);
            }
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Расчет  растояния  между ГБО заправками
		/// </summary>
		private void LenBetweenTanks()
        {
            // MaxValue means there is no previous LPG refueling yet.
            DateTime prev = DateTime.MaxValue;
            // Iterates over a copy of the keys, taken once.
            List<int> listIdMo = (new List<int>(mDict.Keys));
            foreach (int key in listIdMo)
            {
                // prev is reset for each vehicle, so distances never carry over from one vehicle
                // to the next.
                prev = DateTime.MaxValue;
                DateTime pp;
                //ищем  предыдущую   заправку
                if (mPrevExpense.TryGetValue(key, out pp))
                { prev = pp; }
                // Relies on the chronological order of the LPG rows. Petrol-only rows are skipped
                // and do not move prev.
                foreach (var item in mDict[key])
                {
                    if (item.TankType == FuelTypes.eLPG)
                    {
                        // Without a previous LPG refueling, the first one in the period only sets
                        // the start point and keeps an empty BetwTanksLen.
                        if (!prev.Equals(DateTime.MaxValue))
                        {
                            // The distance comes from two odometer lookups, for example 12450
                            // minus 12000 gives 450. The row's time then becomes the start of the
                            // next interval.
                            item.BetwTanksLen = GetLenFleetBetweenTanks(prev, item.TankTime, key);
                            prev = item.TankTime;
                        }
                        else
                        {
                            prev = item.TankTime;
                        }
                    }
                }
            }
        }
		//------------------------------------------------------------------------------
		private float GetLenFleetBetweenTanks(DateTime start, DateTime stop, int idmo)
        {
            // GetOdometer returns -1 when there is no reading or the query fails.
            float lenStart = GetOdometer(idmo, start);
            float lenStop = GetOdometer(idmo, stop);
            // A missing reading at either end gives 0. CalcOtherFields treats 0 as "no distance"
            // and leaves the derived fields empty.
            if (lenStart < 0 || lenStop < 0)
            {
                return 0;
            }
            // The absolute value gives a positive distance even if the later reading is smaller.
            return Math.Abs(lenStop - lenStart);
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Получение значения одометра на запрашиваемое  время
		/// </summary>
		/// <param name="idVehicle">Идентификатор удаленного объекта</param>
		/// <param name="dt">Время</param>
		/// <returns></returns>
		public float GetOdometer(int idVehicle, DateTime dt)
        {
            // Each call opens its own statement and unlocks the connection afterwards. Every LPG
            // row with a predecessor costs two such round trips.
            SqlStmt stmt = null;
            SqlConnection conn = AGS.SqlConn;
            // -1 is the "no value" result. It is returned when there is no row, the value is NULL,
            // or a SQL error occurs.
            float rev = -1;
            try
            {
                stmt = new SqlStmt(conn);
                stmt.InitQuery();
                stmt.AddParameter("@idMO", SqlDbType.Int, idVehicle);
                stmt.AddParameter("@time", SqlDbType.DateTime, dt);

                // The odometer value at the given time comes from the database function
                // dbo.GetOdometerNoSynch.
                stmt.Append("  SELECT dbo.GetOdometerNoSynch(@idMO, @time)  ");

                stmt.PrepareQuery();
                stmt.Execute();
                if (stmt.Read())
                {
                    // A NULL result becomes -1 rather than 0, so it cannot be taken for a real
                    // reading of 0.
                    rev = stmt.IsNull(0) ? -1 : (float)stmt.GetFloat(0);
                }
                stmt.Close();
                return rev;
            }
            catch (SqlException ex)
            {
                stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                return -1;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
                AGS.SqlConnMgr.Unlock(conn);
            }
        }
		//------------------------------------------------------------------------------
		private void GetFuelInjectors()
        {
            // tRoutes collects engine-work intervals per vehicle and is shared across the loop
            // below.
            Dictionary<int, List<Lpg1Tmp>> tRoutes = new Dictionary<int, List<Lpg1Tmp>>();
            int idParIF;

            //Получаем Идентефикатор   агрегата  работы   двигателя
            int idAggPb = GetAggregId(false);
            // Without a user-defined aggregate whose name contains "pb", nothing is computed, and
            // every BetwUsedPBInectors stays empty.
            if (idAggPb < 0)
            {
                return;
            }

            DateTime prev = DateTime.MaxValue;
            //Обращение  к  БД
            SqlStmt stmt = null;
            SqlConnection conn = AGS.SqlConn;
            try
            {
                stmt = new SqlStmt(conn);
                stmt.InitQuery();
                // Fuel used over an interval is the largest minus the smallest counter value
                // recorded in it, for example 1520.4 - 1508.1 = 12.3.
                stmt.Append(" SELECT (MAX(v.value)- MIN(v.value)) AS UsedFuel  FROM dbo.ValuesFuel v   ");
                stmt.Append(" WHERE v.time BETWEEN @start and @stop AND v.idParameter = @idParam ");
                // The parameters are declared without values and the statement is prepared once.
                // GetInjectorsFuel rebinds them for each interval.
                stmt.AddParameter("@start", SqlDbType.DateTime);
                stmt.AddParameter("@stop", SqlDbType.DateTime);
                stmt.AddParameter("@idParam", SqlDbType.Int);
                stmt.PrepareQuery();

                //Собираем  данные  для  каждого   параметра   и   обьекта
                foreach (int key in mDict.Keys)
                {
                    // Vehicles without a fuel-used parameter are skipped. An index of 0 or below
                    // counts as "not found".
                    if ((idParIF = FindFuelUsedParam(key)) > 0)
                    {
                        //заправка был   первой   вообще
                        if ((mPrevExpense.ContainsKey(key)))
                        {
                            // Intervals are fetched from the previous LPG refueling, so the first
                            // LPG refueling in the period can be credited with engine work before
                            // DateStart.
                            prev = mPrevExpense[key];
                        }
                        else
                        {
                            // Without an earlier LPG refueling, intervals start at DateStart.
                            prev = mParam.DateStart;
                        }

                        //Получаем последнюю   заправку ГБО  для   объекта
                        List<Lpg1Tmp> lstRouteTmp = GetRoutePBEvents(key, prev, idAggPb);
                        // A null list means the interval query failed, and the vehicle gets no
                        // entry in tRoutes.
                        if (lstRouteTmp != null)
                        {
                            // Keys in mDict are unique, so each vehicle is added to tRoutes only
                            // once.
                            tRoutes.Add(key, lstRouteTmp);
                        }
                        //Корректируем  по длительности состояния "Работа Двигателя"
                        CorrectPB(ref tRoutes);
                        // CorrectPB above runs over every list collected so far, not only this
                        // vehicle's. Only this vehicle's PB intervals then get fuel values here.
                        if (tRoutes.ContainsKey(key))
                        {
                            LoadFuelInjectors(ref tRoutes, key, idParIF, stmt);
                        }

                        // This also goes through every vehicle in mDict that has an entry in
                        // tRoutes, so sums are rebuilt for earlier vehicles on each pass.
                        FillFuelInjectorsBetweenLPGTanks(tRoutes);
                    }
                }
                stmt.Close();
                return;
            }
            catch (SqlException ex)
            {
                stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                return;
            }
            finally
            {
                // The connection is unlocked on every path. The statement is closed in the try and
                // catch blocks.
                AGS.SqlConnMgr.Unlock(conn);
            }
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Расчет  расхода  топлива за  период  между заправками  по   экетрнной  работе
		/// </summary>
		/// <param name="dict">Словарь объекта   к заправкам</param>
		private void FillFuelInjectorsBetweenLPGTanks(Dictionary<int, List<Lpg1Tmp>> dict)
        {
            //перебираем   словарь  агрегатов (несколько  агрегатов могут  относиться  к   одной заправке???? 
            foreach (var tank in mDict)
            {
                // Vehicles without engine-work data keep their current BetwUsedPBInectors.
                if (dict.ContainsKey(tank.Key))
                {
                    // Attributes injector fuel to LPG rows. Each row gets the fuel of the PB
                    // intervals that start after the previous row's time and before its own.
                    List<LpgFlItemRow> lstLPGData = tank.Value;
                    List<Lpg1Tmp> lstPBData = dict[tank.Key];

                    // With no earlier LPG refueling, prev stays MaxValue and no interval can start
                    // after it, so the first row in the list gets no fuel.
                    DateTime prev = DateTime.MaxValue;
                    if (mPrevExpense.ContainsKey(tank.Key))
                    {
                        prev = mPrevExpense[tank.Key];
                    }

                    // Goes through the rows in list order, including petrol-only rows at the end,
                    // and each row's time becomes prev for the next one.
                    foreach (var lpgTankItem in lstLPGData)
                    {
                        // A value from an earlier pass is reset to 0 so that it is summed again. A
                        // null value stays null until a positive interval is found.
                        if (lpgTankItem.BetwUsedPBInectors != null)
                        {
                            lpgTankItem.BetwUsedPBInectors = 0;
                        }

                        foreach (var pbTankItem in lstPBData)
                        {
                            // Both bounds are strict, so an interval that starts exactly at a
                            // refueling time counts for neither neighbour.
                            if (pbTankItem.RouteStart > prev &&
                                pbTankItem.RouteStart < lpgTankItem.TankTime)
                            {
                                // The first positive interval replaces null. After that, values
                                // are added, for example 2.5 then 1.0 gives 3.5. Adding to a null
                                // value keeps it null.
                                if (pbTankItem.FuelInjectors > 0 &&
                                    lpgTankItem.BetwUsedPBInectors == null)
                                {
                                    lpgTankItem.BetwUsedPBInectors = pbTankItem.FuelInjectors;
                                }
                                else
                                {
                                    lpgTankItem.BetwUsedPBInectors += pbTankItem.FuelInjectors;
                                }
                            }
                        }
                        // The next row's window starts at this row's time.
                        prev = lpgTankItem.TankTime;
                    }
                }
            }
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Коррекция расхода  по  заправкам
		/// </summary>
		/// <param name="dict">Словарь объектов к   заправкам </param>
		private void CorrectPB(ref Dictionary<int, List<Lpg1Tmp>> dict)
        {
            //корректируем   заправка  по  бензину между  временем  состояний   "Работа Двигателя"
            bool f = false;
            // rcId keeps counting across all vehicles, so every entry gets an Id unique within
            // this call.
            int rcId = 0;
            // lstTemp holds the clipped PB pieces of the current vehicle and is cleared for each
            // key.
            List<Lpg1Tmp> lstTemp = new List<Lpg1Tmp>();
            foreach (var key in dict.Keys)
            {
                lstTemp.Clear();
                foreach (var item in dict[key])
                {
                    // Ids are reassigned on each call. The removal step below matches pieces to
                    // their source PB entry by these Ids.
                    item.Id = ++rcId;
                    f = false;
                    if (item.RowType == RowDataType.PB)
                    {
                        // Each PB interval is compared with every Route interval of the same
                        // vehicle.
                        foreach (var item2 in dict[key])
                        {
                            // The two intervals strictly overlap. Intervals that only touch at an
                            // endpoint are ignored.
                            if (item2.RowType == RowDataType.Route &&
                                !(item.RouteStart >= item2.RouteStop) &&
                                !(item.RouteStop <= item2.RouteStart))
                            {
                                // The overlapping part is kept as a clipped piece. For example, PB
                                // 08:00–12:00 against Route 09:00–10:00 gives a piece 09:00–10:00.
                                Lpg1Tmp tmpRec = item.Copy();
                                if (item.RouteStart <= item2.RouteStart)
                                {
                                    tmpRec.RouteStart = item2.RouteStart;
                                    f = true;
                                }
                                if (item.RouteStop >= item2.RouteStop)
                                {
                                    tmpRec.RouteStop = item2.RouteStop;
                                    f = true;
                                }
                                if (item.RouteStart >= item2.RouteStart &&
                                    item.RouteStop <= item2.RouteStop)
                                {
                                    f = true;
                                }
                                // Every strict overlap sets f through one of the three tests
                                // above, so each overlapping Route interval adds one piece.
                                if (f)
                                {
                                    lstTemp.Add(tmpRec);
                                }
                            }
                        }
                        // A PB interval that overlaps no Route interval collapses to a single
                        // instant, so its fuel query covers only that moment.
                        if (!f)
                        {
                            item.RouteStop = item.RouteStart;
                        }
                    }
                }
                // Any entry whose Id equals that of a clipped piece is removed. The pieces then
                // replace it at the end of the list.
                List<Lpg1Tmp> lst = dict[key];
                // The index steps back after RemoveAt, so the entry that moves into slot i is
                // still checked.
                for (int i = 0; i < lst.Count; i++)
                {
                    int id = lst[i].Id;
                    Predicate<Lpg1Tmp> pred = delegate(Lpg1Tmp x) { return x.Id == id; };
                    if (lstTemp.Exists(pred))
                    {
                        lst.RemoveAt(i);
                        i--;
                    }
                }
                lst.AddRange(lstTemp);
            }
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Расчет диапазона работы двигателя для объекта и временного промежутка
		/// </summary>
		/// <param name="idMo">объект</param>
		/// <param name="old">нижняя   дата  диапазона</param>
		/// <param name="idAggPb">агрегат двигателя (запрашивалась перед этим запросом)</param>
		/// <returns></returns>
		private List<Lpg1Tmp> GetRoutePBEvents(int idMo, DateTime old, int idAggPb)
        {
            // An empty list means no intervals were found. null is returned only when the query
            // fails.
            List<Lpg1Tmp> rev = new List<Lpg1Tmp>();

            SqlStmt stmt = null;
            SqlConnection conn = AGS.SqlConn;
            try
            {
                stmt = new SqlStmt(conn);
                stmt.InitQuery();
                // Each interval is clipped to [old, DateStop]. For example, an event from before
                // old starts at old.
                stmt.Append(" SELECT ei.idMeasureObject, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS RouteStart,    ");
                // EventName is selected but not read below.
                stmt.Append(" (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS RouteStop, eic.idAggregateValue, RTRIM(av.name) AS EventName  ");
                stmt.Append(" FROM EventConditions eic, Events ei, AggregationValues av   ");
                //стандартное   наименование  агрегата  "Экстренная   работа"
                stmt.AppendFormat("    WHERE eic.idAggregateValue IN (@idWorkAgg, {0} ) ", idAggPb);
                //связь   событий   и  их  наимений
                stmt.Append(" AND ei.idEventCOndition = eic.idEventCondition ");
                //объект
                stmt.Append(" AND ei.idMeasureObject = @idMo ");
                // Only events of aggregate 1 or of the PB aggregate, for this vehicle, are
                // returned, joined to their aggregation value.
                stmt.Append(" AND eic.idAggregateValue = av.idAggregateValue    ");
                //ищем  пересечение  интевалов
                stmt.Append(" AND ei.start < @stop" +
                    "         AND ei.stop > @start ");
                // Intervals come sorted by start time.
                stmt.Append(" ORDER BY ei.idMeasureObject, ei.start  ");

                // The lower bound is the previous LPG refueling or DateStart, as chosen by
                // GetFuelInjectors.
                stmt.AddParameter("@start", SqlDbType.DateTime, old);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
                stmt.AddParameter("@idMo", SqlDbType.Int, idMo);

                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    Lpg1Tmp tmp = new Lpg1Tmp();
                    tmp.IdMo = stmt.GetInt32(0);
                    tmp.RouteStart = stmt.GetDateTime(1);
                    tmp.RouteStop = stmt.GetDateTime(2);
                    int aggr = stmt.GetInt32(3);
                    tmp.RowType = RowDataType.Route;
                    // Rows of the PB aggregate become PB and all others Route. If idAggPb were 1,
                    // every row would be PB.
                    if (aggr == idAggPb)
                    {
                        tmp.RowType = RowDataType.PB;
                    }
                    rev.Add(tmp);
                    // Interval rows are added to the same RowsFetched counter as the refuelings.
                    RowsFetched++;
                }
                stmt.Close();
            }
            catch (SqlException ex)
            {
                stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                // On failure the caller gets null and does not add the vehicle to tRoutes.
                return null;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
                AGS.SqlConnMgr.Unlock(conn);
            }
            // Returned after the finally block has closed the statement and unlocked the
            // connection.
            return rev;
        }

		/// <summary>
		/// Расчет относительных  расходов   (на  100 км)
		/// </summary>
		private void CalcOtherFields()
        {
            //Заправляемый объект  
            foreach (int key in mDict.Keys)
            {
                //заправка
                foreach (var item in mDict[key])
                {
                    //Контроль  на "положительная   длина и   значение  "существует"
                    if (item.BetwTanksLen.HasValue && item.BetwTanksLen.Value != 0 && item.TankLPGValue.HasValue)
                    {
                        // LPG per 100 km, for example 40 l over 500 km gives 8. A missing or zero
                        // distance leaves this and the next three fields empty.
                        item.BetwAvgUsedLPG = (item.TankLPGValue.Value * 100) / item.BetwTanksLen.Value;
                    }
                    // A missing cost counts as 0 here. Only the distance has to be present.
                    if (item.BetwTanksLen.HasValue && item.BetwTanksLen.Value != 0)
                    {
                        double val1 = item.CostLPG.HasValue ? item.CostLPG.Value : 0;
                        double val2 = item.CostPB.HasValue ? item.CostPB.Value : 0;
                        // For example, an LPG cost of 1000 plus a petrol cost of 500 over 500 km
                        // gives 3 per km.
                        item.Cost1km = (val1 + val2) / item.BetwTanksLen.Value;
                    }
                    // Petrol burned by the injectors per 100 km, taken from the injector sum
                    // between LPG refuelings, not from petrol refueling volumes.
                    if (item.BetwTanksLen.HasValue && item.BetwTanksLen.Value != 0 && item.BetwUsedPBInectors.HasValue)
                    {
                        item.BetwAvgUsedPBTanks = (item.BetwUsedPBInectors.Value * 100) / item.BetwTanksLen.Value;
                    }
                    // Combined figure. A missing LPG volume or injector sum counts as 0, for
                    // example (40 + 10) * 100 / 500 gives 10.
                    if (item.BetwTanksLen.HasValue && item.BetwTanksLen.Value != 0)
                    {
                        double val1 = item.TankLPGValue.HasValue ? item.TankLPGValue.Value : 0;
                        double val2 = item.BetwUsedPBInectors.HasValue ? item.BetwUsedPBInectors.Value : 0;

                        // Each of the four values is written only when its condition holds, so
                        // rows without a distance keep them empty.
                        item.AvgPB_LPG = ((val1 + val2) * 100) / item.BetwTanksLen.Value;
                    }
                }
            }
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Подготовка данных для печати
		/// </summary>
        private void DictToList()
        {
            // Replaces any earlier list, including summary rows that InsertSummary added before.
            mMainList.Clear();
            foreach (int key in mDict.Keys)
            {
                // One Summary row per vehicle accumulates all of that vehicle's rows.
                // InsertSummary later gathers these rows.
                LpgFlItemRow summRow = new LpgFlItemRow();
                summRow.RowType = ERowType.Summary;
                summRow.IdMo = key;

                // The Header row carries only the vehicle id and opens the vehicle's block.
                LpgFlItemRow lpgRow = new LpgFlItemRow();
                lpgRow.IdMo = key;
                lpgRow.RowType = ERowType.Header;
                mMainList.Add(lpgRow);                  //объект

                // Detail rows are added in list order: LPG rows first, then petrol-only rows.
                foreach (var item in mDict[key])
                {
                    mMainList.Add(item);
                    summRow.AddOneToSum(item);          //Значения
                }

                mMainList.Add(summRow);                 //итог

                // Each vehicle block ends with an empty row.
                LpgFlItemRow endRow = new LpgFlItemRow();
                endRow.IdMo = key;
                endRow.RowType = ERowType.EmptyRow;
                mMainList.Add(endRow);                  //пустая строка
            }
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Получение  Идентефикатора   агрегата   по переданному   параметру 
		/// </summary>
		/// <param name="isLpg">Если истина  агрегат  работа  ГБО топлива, иначе работа ПБ</param>
		/// <returns>Идентификатор агрегата  или  "-1" если  не найдено</returns>
		public int GetAggregId(bool isLpg)
        {
            // Returns the Index of the first user-defined aggregation value whose name contains
            // the search text. Otherwise it returns -1, which also covers a missing cache.
            AggregationValuesCache aggregCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.AggregationValues) as AggregationValuesCache;
            if (aggregCache == null)
            {
                return -1;
            }
            foreach (AggregateValueObj item in aggregCache.Items)
            {
                if (item.IsUserDefined)
                {
                    // The match ignores case and surrounding spaces, and it is a substring match,
                    // so any name containing "pb" qualifies.
                    string s = item.Name.ToLower().Trim();
                    if (isLpg)
                    {
                        if (s.Contains("lpg"))
                        {
                            return item.Index;
                        }
                    }
                    else
                    {
                        if (s.Contains("pb"))
                        {
                            return item.Index;
                        }
                    }
                }
            }
            // Built-in aggregation values are never returned.
            return -1;
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Подготовка  выходной  таблицы
		/// </summary>
		public void RecalcPrintTable()
        {
            // Only the rows are cleared. The columns from the constructor stay.
            ResultTable.Clear();
            foreach (var item in mMainList)
            {
                // Each null value becomes DBNull.Value, so the report shows an empty cell instead
                // of zero.
                DataRow cur = ResultTable.NewRow();
                cur["RowName"] = item.RowName;
                cur["RowType"] = (int)item.RowType;
                cur["BetwTanksLen"] = item.BetwTanksLen.HasValue
                    ? item.BetwTanksLen : (object)DBNull.Value;
                cur["TankLPGValue"] = item.TankLPGValue.HasValue
                    ? item.TankLPGValue : (object)DBNull.Value;
                cur["BetwAvgUsedLPG"] = item.BetwAvgUsedLPG.HasValue
                    ? item.BetwAvgUsedLPG : (object)DBNull.Value;
                // This column receives BetwUsedPBInectors, the summed injector fuel, not a per-100
                // km figure.
                cur["BetwAvgUsedPBInectors"] = item.BetwUsedPBInectors.HasValue
                    ? item.BetwUsedPBInectors : (object)DBNull.Value;
                cur["BetwAvgUsedPBTanks"] = item.BetwAvgUsedPBTanks.HasValue
                    ? item.BetwAvgUsedPBTanks : (object)DBNull.Value;
                cur["TankPBValue"] = item.TankPBValue.HasValue
                    ? item.TankPBValue : (object)DBNull.Value;
                cur["AvgPB_LPG"] = item.AvgPB_LPG.HasValue
                    ? item.AvgPB_LPG : (object)DBNull.Value;
                cur["CostPB"] = item.CostPB.HasValue
                    ? item.CostPB : (object)DBNull.Value;
                cur["CostLPG"] = item.CostLPG.HasValue
                    ? item.CostLPG : (object)DBNull.Value;
                cur["Cost1km"] = item.Cost1km.HasValue
                    ? item.Cost1km : (object)DBNull.Value;
                // One table row per list entry, in list order, so headers, summaries and empty
                // rows appear where DictToList and InsertSummary placed them.
                ResultTable.Rows.Add(cur);
            }
        }
		//------------------------------------------------------------------------------
		/// <summary>
		/// Расчитать  идентификатор  для параметра "Расход  топлива"  для  объекта
		/// </summary>
		/// <param name="idmo">идентификатор   объекта</param>
		private int FindFuelUsedParam(int idmo)
        {
            // A missing parameters cache gives -1, which GetFuelInjectors treats as "no
            // parameter".
            ParametersCache paramsCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Parameters) as ParametersCache;
            if (paramsCache == null)
            {
                return -1;
            }
			//Перебераем  список    параметров  берем  тот  параметр мобильного устройства
            foreach (ParameterObj mo in paramsCache.Items)       //parameter
            {
                // Returns the first fuel-used parameter found for the vehicle, so a vehicle with
                // several uses whichever comes first in the cache.
                if (idmo == mo.IdMObject && mo.ParamType == ParamTypes.ptFuelUsed)
                {
                    return mo.Index;
                }
            }
            // -1 when the vehicle has no fuel-used parameter.
            return -1;
        }
        //------------------------------------------------------------------------------
        private double? GetInjectorsFuel(DateTime t1, DateTime t2, int idParIF, SqlStmt stmt)
        {
            // The statement must already be prepared with @start, @stop and @idParam. Only their
            // values are set here.
            double? rev = null;

            stmt.SetValue("@start", t1);
            stmt.SetValue("@stop", t2);
            stmt.SetValue("@idParam", idParIF);
            // BETWEEN includes both ends, so a collapsed interval from CorrectPB queries readings
            // at exactly that instant.
            stmt.Execute();
            if (stmt.Read())
            {
                if (!stmt.IsNull(0))
                {
                    // Rounded to one decimal, for example 12.34 gives 12.3.
                    rev = Math.Round(stmt.GetDouble(0, 0), 1);
                }
            }
            // Only the reader is closed, so the prepared statement can serve the next interval.
            stmt.CloseReader();
            // A difference of zero or less becomes null. A null rev fails this comparison and
            // stays null.
            if (rev <= 0)
            {
                rev = null;
            }
            return rev;
        }
		#endregion
	}
}
