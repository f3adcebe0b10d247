/*
 * Builds the eco-driving report for vehicles. ReadData takes the vehicle list from the parameters
 * and loads each vehicle's routes with dynamic statistics while holding a pooled SQL connection.
 * It then releases the connection and passes the routes to ConvertData, which sums them into day
 * rows and vehicle totals and orders them in mMainList according to SummaryRep and DailyRep.
 * Recalculate turns mMainList into ResultTable rows, skipping headers and writing DBNull for
 * missing values. Parameters must be set before ReadData, because every step reads mParam.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
    /// <summary>
    /// Data of the eco-driving report of vehicles (ECO_PO), as ECO_WO's for workers: the routes of
    /// the chosen vehicles with their dynamic statistics, summed per vehicle and day. The list holds
    /// the header rows (Header1, Header2 with the summary), the summary (a Data row per vehicle and
    /// the Summary of all) and the breakdown (a Car row per vehicle, its Data rows by day, an Empty
    /// row).
    /// </summary>
    public class EcoPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Set only through Parameters, whose setter needs an EcoPoParamsObj (any other type throws
        /// on the cast) and stores a new EcoPoParamsObj built from it.
        /// </summary>
        private EcoPoParamsObj mParam;
        /// <summary>
        /// Rows in report order; ReadData clears the list before refilling it.
        /// </summary>
        private List<EcoPoItemRow> mMainList = new List<EcoPoItemRow>();

        public EcoPoDataSet()
        {
            // Column names, including the "Raiting" spellings as they stand, must match those
            // written in RecalcPrintTable.
            AddColumn(ResultTable, "RowName", typeof(string));
            AddColumn(ResultTable, "RowType", typeof(int));
            AddColumn(ResultTable, "MinRating", typeof(double));
            AddColumn(ResultTable, "Rating", typeof(double));
            AddColumn(ResultTable, "RoutesLen", typeof(double));
            AddColumn(ResultTable, "RoutesCount", typeof(int));
            AddColumn(ResultTable, "AvgSpeed", typeof(double));
            AddColumn(ResultTable, "AvgRouteLen", typeof(double));
            AddColumn(ResultTable, "MaxSpeed", typeof(double));
            AddColumn(ResultTable, "EnergySumRaiting", typeof(double));
            AddColumn(ResultTable, "EnergySum1km", typeof(double));
            AddColumn(ResultTable, "AvgAccelRating", typeof(double));
            AddColumn(ResultTable, "AvgAccel", typeof(double));
            AddColumn(ResultTable, "AvgDecelRaiting", typeof(double));
            AddColumn(ResultTable, "AvgDecel", typeof(double));
            AddColumn(ResultTable, "SpeedExceedingRating", typeof(double));
            AddColumn(ResultTable, "SpeedExceedingLen100", typeof(double));
        }

        internal List<EcoPoItemRow> MainList
        {
            get { return mMainList; }
        }

        public override IReportParameters Parameters
        {
            get { return mParam; }
            set { mParam = new EcoPoParamsObj((EcoPoParamsObj)value); }
        }

        public override bool ReadData()
        {
            // Counts the loaded routes for progress; it is -1 after a database error.
            RowsFetched = 0;
            mMainList.Clear();
            List<int> moList = mParam.GetMOListFiltrByTags();
            // A null list aborts the read; an empty list gives a report with only header and
            // summary rows.
            if (moList == null)
                return false;
            Dictionary<int, List<IVehicleEvent>> routes = new Dictionary<int, List<IVehicleEvent>>();
            SqlConnection con = null;
            try
            {
                // Only SqlException is caught; any other exception propagates, but the finally
                // block still unlocks the connection.
                con = AGS.SqlConn;
                BradeZa.IBradeZa bradeZa = BradeZa.BradeZa.CreateInstance(con);
                foreach (int idMo in moList)
                {
                    // ToList reads the routes now, while the connection is still held.
                    routes[idMo] = bradeZa.GetVehicle(idMo).GetRoutes(mParam.DateStart, mParam.DateStop, EventLoadDetails.DynamicStatistic).ToList();
                    RowsFetched += routes[idMo].Count;
                    Tick(RowsFetched);
                }
            }
            catch (SqlException sEx)
            {
                RowsFetched = -1;
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sEx);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sEx.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (con != null)
                    AGS.SqlConnMgr.Unlock(con);
            }
            // Conversion runs after the connection is released.
            ConvertData(routes);
            return base.ReadData();
        }

        /// <summary>One Data row a day of the period (local days), each summing the routes begun that day.</summary>
        private void ConvertData(Dictionary<int, List<IVehicleEvent>> routes)
        {
            List<EcoPoItemRow> totals = new List<EcoPoItemRow>();
            List<EcoPoItemRow> breakdown = new List<EcoPoItemRow>();
            foreach (KeyValuePair<int, List<IVehicleEvent>> vehicle in routes)
            {
                // Every non-empty row gets MinRating 70; header and empty rows leave it unset.
                EcoPoItemRow total = new EcoPoItemRow { IdMo = vehicle.Key, RowType = ERowType.Car, MinRating = 70 };
                List<EcoPoItemRow> days = new List<EcoPoItemRow>();
                // Days run from local midnight of the start while the day is before the local
                // stop: start at 08:00 on day D and stop at 10:00 on day D+2 gives D, D+1 and D+2,
                // while a stop at midnight of D+2 gives only D and D+1.
                DateTime day = mParam.DateStart.ToLocalTime().Date;
                while (day < mParam.DateStop.ToLocalTime())
                {
                    EcoPoItemRow row = new EcoPoItemRow { IdMo = vehicle.Key, Day = day, MinRating = 70 };
                    // A route counts on the local day it starts, even if it runs past midnight;
                    // every day scans all of the vehicle's routes.
                    foreach (IVehicleEvent ev in vehicle.Value.Where(e => e.StartTime.ToLocalTime() >= day && e.StartTime.ToLocalTime() < day.AddDays(1)))
                        AddRoute(row, ev);
                    days.Add(row);
                    total.AddOneToSum(row);
                    day = day.AddDays(1);
                }
                // Summing marks a row as a sum (EcoWoItemRow.AddOneToSum): its kind is set after.
                total.RowType = ERowType.Car;
                totals.Add(total);
                breakdown.Add(total);
                breakdown.AddRange(days);
                // The Empty row separates vehicles in the breakdown.
                breakdown.Add(new EcoPoItemRow { IdMo = vehicle.Key, RowType = ERowType.Empty });
            }

            // Header1 always comes first, so with neither option the list holds only it.
            mMainList.Add(new EcoPoItemRow { IdMo = -1, RowType = ERowType.Header1 });
            if (mParam.SummaryRep)
            {
                mMainList.Add(new EcoPoItemRow { IdMo = -1, RowType = ERowType.Header2 });
                EcoPoItemRow sum = new EcoPoItemRow { IdMo = -1, RowType = ERowType.Summary, MinRating = 70 };
                foreach (EcoPoItemRow total in totals)
                {
                    // The summary takes total.Copy() and retypes it as Data, while the total keeps
                    // its Car kind for the breakdown.
                    EcoPoItemRow row = total.Copy();
                    row.RowType = ERowType.Data;
                    mMainList.Add(row);
                    sum.AddOneToSum(row);
                }
                sum.RowType = ERowType.Summary;
                mMainList.Add(sum);
                // The separator is added only when the breakdown follows.
                if (mParam.DailyRep)
                    mMainList.Add(new EcoPoItemRow { IdMo = -1, RowType = ERowType.Empty });
            }
            if (mParam.DailyRep)
                mMainList.AddRange(breakdown);
        }

        /// <summary>
        /// Adds a route: its time, length, top speed and eco statistics; the length over the limit is
        /// the statistics' over-120 km/h one, or the over-160 km/h one for the higher limit.
        /// </summary>
        private void AddRoute(EcoPoItemRow row, IVehicleEvent ev)
        {
            // Without statistics only time, length, count and speed change; the eco sums keep
            // their previous values, which can be null.
            IEcoDriving eco = ev.DynamicStatistic == null ? null : ev.DynamicStatistic.EcoDriving;
            row.RoutesTime += (int)ev.EventTime.TotalSeconds;
            row.RoutesLen += ev.Distance.GetValueOrDefault();
            row.RoutesCount += 1;
            // Zero total time keeps the previous AvgSpeed; for example 45 length units over 1800 s
            // gives 45 * 3600 / 1800 = 90 per hour.
            if (row.RoutesTime > 0)
                row.AvgSpeed = row.RoutesLen * 3600 / row.RoutesTime;
            // RoutesCount is at least 1 here, so there is no division by zero.
            row.AvgRouteLen = row.RoutesLen / row.RoutesCount;
            row.MaxSpeed = Math.Max(row.MaxSpeed, ev.MaxSpeed.GetValueOrDefault());
            if (eco == null)
                return;
            // Each nullable sum starts from 0 at the first route with statistics and stays null if
            // no route has any; the int casts truncate.
            row.AccelSum = row.AccelSum.GetValueOrDefault() + (int)eco.AccelerateSum.GetValueOrDefault();
            row.AccelCnt = row.AccelCnt.GetValueOrDefault() + (int)eco.AccelerateAmount.GetValueOrDefault();
            row.DecelSum = row.DecelSum.GetValueOrDefault() + (int)eco.DecelerateySum.GetValueOrDefault();
            row.DecelCnt = row.DecelCnt.GetValueOrDefault() + (int)eco.DecelerateAmount.GetValueOrDefault();
            row.AccIntensitySum = row.AccIntensitySum.GetValueOrDefault() + (int)eco.AccIntensitySum.GetValueOrDefault();
            // Any SpeedLimit value other than Over140kmh takes the over-120 length.
            row.OverSpeedLen = row.OverSpeedLen.GetValueOrDefault() + (mParam.SpeedLimit == EcoPoParamsObj.SpeedLimitExceeding.Over140kmh
                ? eco.Over160SpeedLen.GetValueOrDefault() : eco.Over120SpeedLen.GetValueOrDefault());
        }

        public override bool Recalculate()
        {
            RecalcPrintTable();
            UseResultTable = true;
            return true;
        }

        /// <summary>The rows but the headers in print form; null values stay empty cells.</summary>
        public void RecalcPrintTable()
        {
            // Clear removes rows but keeps the columns added in the constructor.
            ResultTable.Clear();
            foreach (EcoPoItemRow row in mMainList)
            {
                if (row.RowType == ERowType.Header1 || row.RowType == ERowType.Header2)
                    continue;
                DataRow drow = ResultTable.NewRow();
                drow["RowName"] = row.RowName;
                drow["RowType"] = (int)row.RowType;
                // Empty rows get only their name and type; their other cells stay DBNull.
                if (row.RowType != ERowType.Empty)
                {
                    // The object cast boxes the nullable value, so null becomes DBNull, which
                    // DataRow requires in place of null.
                    drow["MinRating"] = (object)row.MinRating ?? DBNull.Value;
                    drow["Rating"] = (object)row.Rating ?? DBNull.Value;
                    drow["RoutesLen"] = row.RoutesLen;
                    drow["RoutesCount"] = row.RoutesCount;
                    drow["AvgSpeed"] = (object)row.AvgSpeed ?? DBNull.Value;
                    drow["AvgRouteLen"] = row.AvgRouteLen;
                    drow["MaxSpeed"] = row.MaxSpeed;
                    drow["EnergySumRaiting"] = (object)row.EnergySumRating ?? DBNull.Value;
                    drow["EnergySum1km"] = (object)row.EnergySum1km ?? DBNull.Value;
                    drow["AvgAccelRating"] = (object)row.AvgAccelRating ?? DBNull.Value;
                    drow["AvgAccel"] = (object)row.AvgAccel ?? DBNull.Value;
                    drow["AvgDecelRaiting"] = (object)row.AvgDecelRating ?? DBNull.Value;
                    drow["AvgDecel"] = (object)row.AvgDecel ?? DBNull.Value;
                    drow["SpeedExceedingRating"] = (object)row.SpeedExceedingRating ?? DBNull.Value;
                    drow["SpeedExceedingLen100"] = (object)row.SpeedExceedingLen100 ?? DBNull.Value;
                }
                ResultTable.Rows.Add(drow);
            }
        }
    }
}
