/*
 * Builds the RPA fuel and work-time report for a set of vehicles, one day at a time. ReadData
 * first loads each vehicle's combustion value and fuel measure type from MOVehicles. It then walks
 * the chosen period day by day, querying fuel usage and adding up engine work from the vehicle's
 * work events. Depending on the parameters it emits one summary row per vehicle, or a caption row
 * per vehicle followed by its working days, or both, into MainList. Recalculate then flattens
 * MainList into ResultTable, reusing some text columns differently for day rows than for vehicle
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Torlafen.LangTools;
using FentaTo.Log;
using System.Data.SqlClient;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using static Torlafen.Kernel.AGS;
using Torlafen.Reports;
using Torlafen.ResData.Properties;
using BradeZa;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using System.Data.SqlTypes;
using System.Collections;
using DevComponents.DotNetBar.Rendering;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.ResData;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Набор данных и результаит отчета RpaDataSet.
	/// </summary>
	public class RpaDataSet : ReportDataSet
    {
        #region PrivMem

        /// <summary>
        /// Holds a private copy of the parameters made by the Parameters setter; ReadData and the
        /// report builders read the period and the summary/daily flags from it.
        /// </summary>
        private RpaParamsObj mParam = null;
        /// <summary>
        /// Rows produced by the last ReadData, in display order; RecalcPrintTable turns exactly
        /// this list into ResultTable.
        /// </summary>
        private List<RpaItemRow> mMainList = new List<RpaItemRow>();
        /// <summary>
        /// Combustion value per vehicle id, cleared and refilled on every ReadData; a vehicle whose
        /// combustion is NULL gets no entry, so its rows keep FuelUsageNorm empty.
        /// </summary>
        private Dictionary<int, double> dictCombustion = new Dictionary<int, double>();
        /// <summary>
        /// Fuel usage measure type per vehicle id, refilled on every ReadData; vehicles with a NULL
        /// type are absent and keep the row's default measure type.
        /// </summary>
        private Dictionary<int, EFuelUsageMeasureType> dictFuelUsageMeasureType = new Dictionary<int, EFuelUsageMeasureType>();

        #endregion


        /// <summary>
        /// Конструктор
        /// </summary>
        public RpaDataSet()
            : base()
        {
            // The column order here is the order of ResultTable; RecalcPrintTable fills these
            // names, so a renamed column must be renamed there too.
            AddColumn(ResultTable, "RowName", Type.GetType("System.String"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "OrgUnitName", Type.GetType("System.String"));
            AddColumn(ResultTable, "VehicleUniqeName", Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelMeasureTypeStr", Type.GetType("System.String"));

            // Odometer and time columns are strings because RecalcPrintTable stores already
            // formatted text in them, such as "1234.5" or the output of AGS.TimeSpanFormat.
            AddColumn(ResultTable, "OdometerStart", Type.GetType("System.String"));
            AddColumn(ResultTable, "OdometerStop", Type.GetType("System.String"));
            AddColumn(ResultTable, "WorkTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "WorkTimeEngine", Type.GetType("System.String"));
            AddColumn(ResultTable, "StopTime", Type.GetType("System.String"));
            // Fuel columns stay numeric (Double) and receive DBNull when the row has no value.
            AddColumn(ResultTable, "FuelUsageNorm", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsageByNorm", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsageAvg", Type.GetType("System.Double"));

        }


        internal List<RpaItemRow> MainList
        {
            // Returns the live list rather than a copy, so changes made by a caller show up in the
            // next RecalcPrintTable.
            get { return mMainList; }
        }


        /// <summary>
        /// Входные параметры(интервал времени), по которым формируется запрос на выборку данных из БД.
        /// </summary>
        public override IReportParameters Parameters
        {
            get { return mParam; }
            set
            {
                // Copies the incoming object instead of keeping the caller's reference; a value
                // that is not an RpaParamsObj makes the cast throw.
                mParam = new RpaParamsObj((RpaParamsObj)value);
            }
        }      


        /// <summary>
        /// Выборка данных
        /// </summary>
        public override bool ReadData()
        {
            RowsFetched = 0;
            // Refreshing the MOVehicles cache first makes the fuel consumption coefficients
            // current before any row is built.
            AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.MOVehicles);  //чтобы обновить коэффициенты расхода топлива.
            List<int> listIdMoFiltered = mParam.GetMOListFiltrByTags();
            // A null list signals that filtering failed, which is reported as a read failure; an
            // empty list is a valid result and yields an empty report without calling
            // base.ReadData.
            if (listIdMoFiltered == null)
            {
                return false;
            }
            if (listIdMoFiltered.Count == 0)
            {
                mMainList.Clear();
                return true;
            }

            string ids = mParam.GetIdsMOStr(listIdMoFiltered);
            if (String.IsNullOrEmpty(ids))
            {
                return false;
            }
            dictCombustion.Clear();
            dictFuelUsageMeasureType.Clear();
            // Must run before LoadCarData, which copies dictCombustion into each day row as
            // FuelUsageNorm.
            FillCombustion_and_FuelUsageType_FromCardFiles(ids);

            Dictionary<int, List<RpaItemRow>> dict = new Dictionary<int, List<RpaItemRow>>();
            
            List<RpaItemRow> listMO;
            SqlConnection conn = null;
            // The per-vehicle row counts are added onto this starting value inside the loop.
            RowsFetched = -1;
            try
            {
                conn = AGS.SqlConn;

                BradeZa.IBradeZa my = BradeZa.BradeZa.CreateInstance(conn);
                foreach (int idmo in listIdMoFiltered)
                {                    
                    listMO = new List<RpaItemRow>();                    
                    // Work events are ordered by start time and passed to LoadCarData, which scans
                    // the whole sequence once for each day slice.
                    IEnumerable<IVehicleEvent> work = my.GetVehicle(idmo).GetWork(mParam.DateStart, mParam.DateStop).OrderBy(x => x.StartTime);
                    listMO = LoadCarData(work, conn, idmo);
                    // Adding a vehicle id that is already in the dictionary throws, so each id in
                    // the filtered list is expected to occur once.
                    dict.Add(idmo, listMO);
                    RowsFetched += listMO.Count;
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], 
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // The shared connection is unlocked even when a vehicle fails, so later calls can
                // lock it again.
                if(conn != null)
                {
                    AGS.SqlConnMgr.Unlock(conn);
                }
            }

            mMainList.Clear();
            // The summary runs before the daily part, so all vehicle summary rows come ahead of
            // the daily blocks in MainList.
            if (mParam.SummaryRep)
            {
                SummaryReport(dict);
            }
            if (mParam.DailyRep)
            {
                DailyReport(dict);
            }

            return base.ReadData();
        }

        private void SummaryReport(Dictionary<int, List<RpaItemRow>> dict)
        {
            // Takes the shared connection again, because ReadData already unlocked it; it is
            // unlocked again after the loop.
            SqlConnection conn = AGS.SqlConn;
            IBradeZa my = BradeZa.BradeZa.CreateInstance(conn);
            foreach (int idmo in dict.Keys)
            {
                RpaItemRow row = new RpaItemRow();
                row.RowType = ERowType.RowTypeOneCar; 
                row.IdMo = idmo;
                // The measure type is copied only when
                // FillCombustion_and_FuelUsageType_FromCardFiles found a non-NULL value for this
                // vehicle.
                if(dictFuelUsageMeasureType.ContainsKey(idmo))
                {
                    row.FuelMeasureType = dictFuelUsageMeasureType[idmo];
                }
                foreach (RpaItemRow itemRow in dict[idmo])
                {
                    // The vehicle's single summary row is built by folding each of its day rows
                    // into it with AddOneToSum.
                    row.AddOneToSum(itemRow);
                }
                IVehicle vehicle = my.GetVehicle(idmo);
                // Readings are taken at the exact period bounds; the same IsMotoHours field
                // receives both calls, so it ends true if either reading came from engine hours.
                row.OdometerStart = GetOdometer(vehicle, mParam.DateStart, ref row.IsMotoHours);
                row.OdometerStop = GetOdometer(vehicle, mParam.DateStop, ref row.IsMotoHours);
                
                mMainList.Add(row);
            }
            AGS.SqlConnMgr.Unlock(conn);
            // With both report kinds enabled, an empty row is appended to separate the summary
            // block from the daily blocks that follow.
            if (mParam.DailyRep)
            {
                RpaItemRow row = new RpaItemRow();
                row.RowType = ERowType.RowTypeEmpty;
                mMainList.Add(row);
            }
        }

        /// <summary>
        /// Prefers the engine-hours reading and falls back to the odometer only when none exists;
        /// isMotoHours is only ever set to true, never reset, so a caller that passes the same flag
        /// twice keeps true once any reading used engine hours.
        /// </summary>
        private double? GetOdometer(IVehicle vehicle, DateTime dateTime, ref bool isMotoHours)
        {
            double? res = vehicle.GetMotoHours(dateTime);
            if (res.HasValue)
            {
                isMotoHours = true;
            }
            else
            { 
                res = vehicle.GetOdometer(dateTime);
            }
            return res;
        }

        /// <summary>
        /// Writes a caption row for each vehicle, then the day rows in the order LoadCarData
        /// produced them.
        /// </summary>
        private void DailyReport(Dictionary<int, List<RpaItemRow>> dict) 
        {
            SqlConnection conn = AGS.SqlConn;
            IBradeZa my = BradeZa.BradeZa.CreateInstance(conn);
            foreach (int idmo in dict.Keys)
            {
                RpaItemRow carCaptionRow = new RpaItemRow();
                carCaptionRow.RowType = ERowType.RowTypeOneCarDailyCaption;
                carCaptionRow.IdMo = idmo;
                mMainList.Add(carCaptionRow);
                IVehicle vehicle = my.GetVehicle(idmo);
                foreach (RpaItemRow item in dict[idmo])
                {
                    // Only days with a first run, meaning at least one work event overlapped the
                    // day slice, are shown; idle days are skipped.
                    if (item.FirstRun.HasValue)
                    {
                        mMainList.Add(item);
                    }
                    // Readings are also taken for skipped days; because rows are shared by
                    // reference, the added ones get their values even after being placed in
                    // MainList. The stop reading is taken 24 hours after Day, the slice start, so
                    // a first slice starting at 10:00 is read up to 10:00 the next day.
                    if (item.Day.HasValue)
                    {
                        item.OdometerStart = GetOdometer(vehicle, item.Day.Value, ref item.IsMotoHours);
                        item.OdometerStop = GetOdometer(vehicle, item.Day.Value.AddDays(1), ref item.IsMotoHours);
                    }
                }
            }
            AGS.SqlConnMgr.Unlock(conn);
        }

        private void InsertSummary()
        {
            RpaItemRow summRow = new RpaItemRow();
            List<RpaItemRow> listSumm = new List<RpaItemRow>();
            foreach (RpaItemRow dailyRow in mMainList)
            {
                if (dailyRow.RowType == ERowType.RowTypeOneCarDaily)
                {
                    RpaItemRow summDaily = dailyRow.Copy();
                    summDaily.RowType = ERowType.RowTypeOneCar;
                    listSumm.Add(summDaily);
                    summRow.AddOneToSum(summDaily);
                }
            }
            listSumm.Add(summRow);
            if (mParam.DailyRep)
            {
                RpaItemRow row = new RpaItemRow();
                row.RowType = ERowType.RowTypeEmpty;
                listSumm.Add(row);
            }
            if (!mParam.DailyRep)
            {
                mMainList.Clear();
            }
            mMainList.InsertRange(0, listSumm);
        }


        private void FillCombustion_and_FuelUsageType_FromCardFiles(string ids)
        {
            SqlDataReader rdr = null;
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;

                // Each id is parsed back to an int and written out again with invariant culture,
                // so only integer text reaches the IN list of the statement.
                List<string> safeIds = new List<string>();
                foreach (string part in ids.Split(','))
                {
                    int id;
                    if (int.TryParse(part.Trim(), out id))
                    {
                        safeIds.Add(id.ToString(CultureInfo.InvariantCulture));
                    }
                }
                
                StringBuilder sb = new StringBuilder();
                sb.Append(" SELECT veh.idMeasureObject, veh.combustion, veh.IdFuelUsageMeasureType FROM MOVehicles veh ");
                sb.AppendFormat(" WHERE veh.idMeasureObject IN ({0}) ", String.Join(",", safeIds));

                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = sb.ToString();
                rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    // Only non-NULL values are stored; a second row with the same idMeasureObject
                    // would make Add throw an ArgumentException, which this handler does not
                    // catch.
                    if (rdr["combustion"] != DBNull.Value)
                    {
                        dictCombustion.Add((int)rdr["idMeasureObject"], (double)rdr["combustion"]);
                    }
                    if(rdr["IdFuelUsageMeasureType"] != DBNull.Value)
                    {
                        // The stored number is cast directly to EFuelUsageMeasureType, so the
                        // column's values must match the enum's numeric values.
                        dictFuelUsageMeasureType.Add((int)rdr["idMeasureObject"], (EFuelUsageMeasureType)rdr["IdFuelUsageMeasureType"]);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A SQL error is logged and shown but not passed up, so ReadData goes on with
                // whatever entries were read before the failure.
                Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], 
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                    rdr.Dispose();
                }
                rdr = null;
                AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Returns one row per local day slice of the report period for a single vehicle. Example:
        /// a period from 10:00 on day 1 to 15:00 on day 3 gives the slices day 1 10:00 to the end
        /// of day 1, all of day 2, and day 3 from its start to 15:00. Each slice's start and stop
        /// are converted to UTC for the query and the work-event scan.
        /// </summary>
        private List<RpaItemRow> LoadCarData(IEnumerable<IVehicleEvent> work, SqlConnection connection, int idmo)
        {
            SqlDataReader rdr = null;
            List<RpaItemRow> list = new List<RpaItemRow>();
            try
            {
                DateTime dateStart = mParam.DateStart.ToLocalTime();
                DateTime dateStop = mParam.DateStop.ToLocalTime();
                // Clips the first slice to the end of the start day, as GetEndOfDay returns it; a
                // period that ends within that day keeps its own stop.
                if (dateStop > dateStart.GetEndOfDay())
                {
                    dateStop = dateStart.GetEndOfDay();
                }

                StringBuilder sb = new StringBuilder();
                // fuelUsage2 is given the slice bounds; its result is negated and labelled with
                // the slice start.
                sb.Append(" SELECT @start AS WrkDay,  -fu.fuelUsage AS fuelUsage FROM fuelUsage2(NULL, @idMeasureObj, @start, @stop, 0, 1) fu  ");

                // One command object is reused for every day, and only its @start and @stop values
                // are replaced inside the loop.
                SqlCommand cmd = connection.CreateCommand();
                cmd.CommandText = sb.ToString();
                cmd.Parameters.Add("@idMeasureObj", System.Data.SqlDbType.Int).Value = idmo;
                cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = dateStart.ToUniversalTime();
                cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = dateStop.ToUniversalTime();

                while (dateStart < mParam.DateStop.ToLocalTime())
                {
                    cmd.Parameters["@start"].Value = dateStart.ToUniversalTime();
                    cmd.Parameters["@stop"].Value = dateStop.ToUniversalTime();

                    RpaItemRow row = new RpaItemRow();
                    row.IdMo = idmo;
                    // Day stores the slice start in UTC; DailyReport later uses it for odometer
                    // readings.
                    row.Day = dateStart.ToUniversalTime();
                    rdr = cmd.ExecuteReader();
                    if( rdr.Read() && rdr["fuelUsage"] != DBNull.Value )
                    {
                        // The value is unboxed as float first, so the column must come back as SQL
                        // real; a different type would make the unboxing throw.
                        row.FuelUsage = (double)((float)rdr["fuelUsage"]);
                    }
                    // The reader must be closed before the next ExecuteReader on the same
                    // connection.
                    rdr.Close();

                    // Engine seconds, first run and last stop are taken from the in-memory work
                    // events, clipped to this slice.
                    row.WorkTimeEngine = GetWorkTimes(work, dateStart.ToUniversalTime(), dateStop.ToUniversalTime(), 
                        out row.FirstRun, out row.LastStop);
                    if( dictCombustion.ContainsKey(idmo) )
                    {
                         row.FuelUsageNorm = dictCombustion[idmo];
                    }

                    list.Add(row);
                    // Moves to the next local day; its stop is the end of the following day,
                    // clipped below to the report end.
                    dateStart = dateStart.AddDays(1).GetStartOfDay();
                    dateStop = dateStop.AddDays(1).GetEndOfDay();
                    if (dateStop > mParam.DateStop.ToLocalTime())
                    {
                        dateStop = mParam.DateStop.ToLocalTime();
                    }
                }
            }
            catch (SqlException ex)
            {
               // A SQL error is only logged, and the rows built up to that day are still returned.
               Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, ex);
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                    rdr.Dispose();
                }
                rdr = null;
            }
            return list;
        }

        /// <summary>
        /// Adds up the seconds of every work event that overlaps the slice, clipping each event to
        /// the slice bounds. Example: with a slice from 08:00 to 20:00, an event from 06:00 to
        /// 09:30 counts 08:00 to 09:30, which is 5400 seconds, and sets firstRun to 08:00. With no
        /// overlapping events the result is 0 rather than null, and firstRun and lastStop stay
        /// null.
        /// </summary>
        private int? GetWorkTimes(IEnumerable<IVehicleEvent> work, DateTime dateStart, DateTime dateStop,
            out DateTime? firstRun, out DateTime? lastStop)
        {
            firstRun = null;
            lastStop = null;
            int? sumSeconds = 0;
            foreach (IVehicleEvent ev in work)
            {
                // Overlap test with open bounds: an event that ends exactly at dateStart or starts
                // exactly at dateStop is not counted.
                if (ev.StartTime < dateStop && ev.StopTime > dateStart)
                {
                    if (!firstRun.HasValue)
                    {
                        firstRun = ev.StartTime;
                    }
                    if (ev.StartTime < firstRun.Value)
                    {
                        firstRun = ev.StartTime;
                    }
                    // firstRun is clamped to the slice start, so an event that began the day
                    // before reports the slice start.
                    if (firstRun.Value < dateStart)
                    {
                        firstRun = dateStart;                    
                    }
                    if (!lastStop.HasValue)
                    {
                        lastStop = ev.StopTime;
                    }
                    if (ev.StopTime > lastStop.Value)
                    {
                        lastStop = ev.StopTime;
                    }
                    // lastStop is clamped to the slice stop in the same way.
                    if (lastStop.Value > dateStop)
                    {
                        lastStop = dateStop;
                    }

                    DateTime evStart = ev.StartTime < dateStart ? dateStart : ev.StartTime;
                    TimeSpan ts = (ev.StopTime > dateStop ? dateStop : ev.StopTime) - evStart;
                    // Fractions of a second are cut off per event before summing.
                    sumSeconds = sumSeconds + (int)ts.TotalSeconds;

                    
                }
            }
            return sumSeconds;
        }

        /// <summary>
        /// Пересчет строк таблицы
        /// </summary>
        public override bool Recalculate()
        {
            RecalcPrintTable();
            // Tells the base class to show ResultTable, which RecalcPrintTable has just rebuilt.
            UseResultTable = true;
            return true;
        }

        /// <summary>
        /// Пересчет строк таблицы
        /// </summary>
        public void RecalcPrintTable()
        {
            // The table is rebuilt from MainList on every call, so it always reflects the last
            // ReadData.
            ResultTable.Clear();
            foreach (RpaItemRow item in mMainList)
            {
                DataRow row = ResultTable.NewRow();
                row["RowName"] = item.RowName;
                row["RowType"] = (int)item.RowType;
                // Readings are written as text with one decimal; a missing reading becomes DBNull.
                row["OdometerStart"] = item.OdometerStart.HasValue ? String.Format("{0:F1}", item.OdometerStart.Value) : (object)DBNull.Value;
                row["OdometerStop"] = item.OdometerStop.HasValue ? String.Format("{0:F1}", item.OdometerStop.Value) : (object)DBNull.Value; 
                row["FuelUsageNorm"] = item.FuelUsageNorm.HasValue ? item.FuelUsageNorm : (object)DBNull.Value;
                row["FuelUsageByNorm"] = item.FuelUsageByNorm.HasValue ? item.FuelUsageByNorm : (object)DBNull.Value;
                row["FuelUsage"] = item.FuelUsage.HasValue ? item.FuelUsage : (object)DBNull.Value;
                row["FuelUsageAvg"] = item.FuelUsageAvg.HasValue ? item.FuelUsageAvg : (object)DBNull.Value; 
                
                // Day rows reuse the OrgUnitName, VehicleUniqeName and FuelMeasureTypeStr columns
                // for the local weekday and date, the first-run time and the last-stop time.
                if (item.RowType == ERowType.RowTypeDay )
                {
                    row["OrgUnitName"] = item.FirstRun.HasValue ? item.FirstRun.Value.ToLocalTime().ToString("ddd yyyy.MM.dd") : (object)DBNull.Value;
                    row["VehicleUniqeName"] = item.FirstRun.HasValue ? item.FirstRun.Value.ToLocalTime().ToString("HH:mm") : (object)DBNull.Value;
                    row["FuelMeasureTypeStr"] = item.LastStop.HasValue ? item.LastStop.Value.ToLocalTime().ToString("HH:mm") : (object)DBNull.Value;
                    row["WorkTime"] = item.WorkTime.HasValue ? AGS.TimeSpanFormat(item.WorkTime.Value, false, false) : (object)DBNull.Value;
                    row["WorkTimeEngine"] = item.WorkTimeEngine.HasValue ? AGS.TimeSpanFormat(item.WorkTimeEngine.Value, false, false) : (object)DBNull.Value; 
                    row["StopTime"] = item.StopTime.HasValue ? AGS.TimeSpanFormat(item.StopTime.Value, false, false) : (object)DBNull.Value; 
                }

                // Vehicle rows fill the same columns with org unit, vehicle name and measure type
                // text, and show the summed work and stop times.
                if (item.RowType == ERowType.RowTypeOneCar)
                {
                    row["OrgUnitName"] = item.OrgUnitName;
                    row["VehicleUniqeName"] = item.MoName;
                    row["FuelMeasureTypeStr"] = item.FuelMeasureTypeStr;
                    row["WorkTime"] = item.WorkTimeSum.HasValue ? AGS.TimeSpanFormat(item.WorkTimeSum.Value, false, false) : (object)DBNull.Value;
                    row["WorkTimeEngine"] = item.WorkTimeEngine.HasValue ? AGS.TimeSpanFormat(item.WorkTimeEngine.Value, false, false) : (object)DBNull.Value; 
                    row["StopTime"] = item.StopTimeSum.HasValue ? AGS.TimeSpanFormat(item.StopTimeSum.Value, false, false) : (object)DBNull.Value;
                }
                // Caption rows show only the vehicle name, placed in the OrgUnitName column.
                if (item.RowType == ERowType.RowTypeOneCarDailyCaption)
                {
                    row["OrgUnitName"] = item.MoName;
                }
                ResultTable.Rows.Add(row);
            }
        }
    }
}
