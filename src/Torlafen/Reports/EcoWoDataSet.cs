/*
 * Builds a per-driver eco-driving report. ReadData collects the route events of the tag-filtered
 * workers in the report period. ConvertData groups those routes by worker into one row per local
 * calendar day, followed by a worker total. Recalculate then optionally puts a summary block in
 * front, adds header markers at the top and flattens mMainList into ResultTable for printing.
 * mMainList is the state these steps share: ReadData rebuilds it and Recalculate extends it in
 * place, so Recalculate depends on a preceding ReadData.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
    public class EcoWoDataSet : ReportDataSet
    {
        /// <summary>
        /// Private copy of the report parameters, made by the Parameters setter and read by every
        /// step.
        /// </summary>
        private EcoWoParamsObj mParam;
        /// <summary>
        /// Display rows in report order; the position of a row in this list is its position in the
        /// printed table.
        /// </summary>
        private List<EcoWoItemRow> mMainList = new List<EcoWoItemRow>();
        MethodMeasurement TimeReport = new MethodMeasurement();

        /// <summary>
        /// Column names here are the keys RecalcPrintTable writes to, so a renamed column must be
        /// renamed there too.
        /// </summary>
        public EcoWoDataSet() 
        {
            AddColumn( ResultTable , "RowName", Type.GetType("System.String") );
            AddColumn( ResultTable , "RowType", Type.GetType("System.Int32") );
            AddColumn( ResultTable , "MinRating", Type.GetType("System.Double") );
            AddColumn( ResultTable , "Rating", Type.GetType("System.Double") );
            AddColumn( ResultTable , "RoutesLen", Type.GetType("System.Double") );
            AddColumn( ResultTable , "RoutesCount", Type.GetType("System.Int32") );
            AddColumn( ResultTable , "AvgSpeed", Type.GetType("System.Double") );
            AddColumn( ResultTable , "AvgRouteLen", Type.GetType("System.Double") );
            AddColumn( ResultTable , "MaxSpeed", Type.GetType("System.Double") );
            AddColumn( ResultTable , "EnergySumRaiting", Type.GetType("System.Double") );
            AddColumn( ResultTable , "EnergySum1km", Type.GetType("System.Double") );
            AddColumn( ResultTable , "AvgAccelRating", Type.GetType("System.Double") );
            AddColumn( ResultTable , "AvgAccel", Type.GetType("System.Double") );
            AddColumn( ResultTable , "AvgDecelRaiting", Type.GetType("System.Double") );
            AddColumn( ResultTable , "AvgDecel", Type.GetType("System.Double") );
            AddColumn( ResultTable , "Speed120Len100Raiting", Type.GetType("System.Double") );
            AddColumn( ResultTable , "Speed120Len100", Type.GetType("System.Double") );
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers see and can change the same rows the
        /// report prints.
        /// </summary>
        internal List<EcoWoItemRow > MainList { get { return this.mMainList; } }

        public override IReportParameters Parameters
        {
            get
            {
                return this.mParam;
            }

            set
            {
                // Copies the incoming object through the copy constructor, so later changes to the
                // caller's object do not reach the report; a value of another parameter type fails
                // the cast with InvalidCastException.
                this.mParam = new EcoWoParamsObj((EcoWoParamsObj)value);
            }
        }

        public override bool ReadData()
        {
            // Both counters are reset here, so a second ReadData starts from an empty report
            // rather than adding to the previous one.
            this.RowsFetched = 0;
            this.mMainList.Clear();
            TimeReport.StartMeasure("EcoWo.ReadData");

            //--обновить кэш контроллера
            AGS.CacheMgr.RefreshCache( DataTypes.CardFiles.CtrlAlg );
            //--

            List<EcoWo1Tmp> list = new List<EcoWo1Tmp>();
            SqlConnection con = null;
            try
            {
                List<int> wo_lst = mParam.GetWorkersListFiltrByTags();
                // A null list is treated as a failed filter and ends the read with false, before
                // any connection is taken.
                if( wo_lst == null )
                {
                    return false;
                }
                // With no workers the read succeeds but returns before ConvertData and
                // base.ReadData, leaving mMainList empty.
                if( wo_lst.Count == 0 )
                {
                    return true;
                }
                // The connection comes from a shared manager and is handed back with Unlock in the
                // finally block rather than closed here.
                con = AGS.SqlConn;

                IEnumerable<IVehicle> resultObject = BradeZa.BradeZa.CreateInstance(con).GetVehiclesForWorkersWasDriving(wo_lst, this.mParam.DateStart, this.mParam.DateStop);

                foreach (IVehicle vehicle in resultObject)
                {
                    // Driver and DynamicStatistic details are requested because the filter and the
                    // eco fields below read ev.Driver and ev.DynamicStatistic.
                    foreach (IVehicleEvent ev in vehicle.GetRoutes(this.mParam.DateStart, this.mParam.DateStop,
                        EventLoadDetails.Driver | EventLoadDetails.DynamicStatistic))
                    {
                        if (ev.Driver != null)
                        {
                            if (ev.Driver.IdWorker.HasValue)
                            {
                                // A vehicle can have routes by drivers outside the requested set
                                // in the same period, so each route is checked against wo_lst
                                // again.
                                if (wo_lst.Contains(ev.Driver.IdWorker.Value))
                                {
                                    EcoWo1Tmp item = new EcoWo1Tmp();
                                    item.IdMo = ev.IdVehicle;
                                    item.IdWo = ev.Driver.IdWorker.Value;
                                    item.RouteStart = ev.StartTime;
                                    item.RouteStop = ev.StopTime;
                                    // Missing measurements become 0, so a route without statistics
                                    // still counts as a route with zero distance and zero events.
                                    item.Distance = ev.Distance.GetValueOrDefault();
                                    item.MaxSpeed = ev.MaxSpeed.GetValueOrDefault();
                                    // Route duration is truncated to whole seconds, for example
                                    // 90.9 s becomes 90.
                                    item.RouteTime = (int)ev.EventTime.TotalSeconds;
                                    item.AccelCnt = ev.DynamicStatistic.EcoDriving.AccelerateAmount.GetValueOrDefault();
                                    item.AccelSum = ev.DynamicStatistic.EcoDriving.AccelerateSum.GetValueOrDefault();
                                    item.AccIntensitySum = ev.DynamicStatistic.EcoDriving.AccIntensitySum.GetValueOrDefault();
                                    item.DecelCnt = ev.DynamicStatistic.EcoDriving.DecelerateAmount.GetValueOrDefault();
                                    item.DecelSum = ev.DynamicStatistic.EcoDriving.DecelerateySum.GetValueOrDefault();
                                    item.Over120SpeedLen = ev.DynamicStatistic.EcoDriving.Over120SpeedLen.GetValueOrDefault();

                                    list.Add(item);
                                    RowsFetched++;
                                }
                            }
                        }
                    }

                    // Progress is reported once per vehicle with the running total of accepted
                    // routes.
                    Tick(RowsFetched);
                }

                TimeReport.StopMeasure("SafeWo.ReadData");
            }
            catch (SqlException sEx)
            {
                // -1 marks a failed read for code that looks at RowsFetched. Only SqlException is
                // caught; any other exception propagates after the finally block.
                RowsFetched = -1;
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sEx);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sEx.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                return false;
            }
            finally
            {
                if (con != null)
                {
                    AGS.SqlConnMgr.Unlock(con);
                }
            }

            // конвертировать результат в формат представления
            this.ConvertData(list);

            // The base class decides the final result once the rows are in mMainList.
            return base.ReadData();
        }

        /// <summary>
        /// Must run after ReadData. Order matters: InsertSummary inserts at index 0 first, then
        /// InsertHeader inserts at index 0 again, so the header markers end up above the summary.
        /// </summary>
        public override bool Recalculate()
        {
            TimeReport.StartMeasure("EcoWo.Recalculate");

            if (this.mParam.SummaryRep)  //делаем итоги
                InsertSummary();

            this.InsertHeader();
            // создать итоговую таблицу для печати
            this.RecalcPrintTable();

            // Switches the report to the table just filled by RecalcPrintTable.
            this.UseResultTable = true;

            TimeReport.StopMeasure("EcoWo.Recalculate");
            TimeReport.Report();
            return true;
        }

        /// <summary>
        /// Header rows carry IdWo -1 so that they match no real worker; the second header is only
        /// added in summary mode, matching the extra block InsertSummary creates.
        /// </summary>
        private void InsertHeader()
        {
            List<EcoWoItemRow> headers = new List<EcoWoItemRow>();
            EcoWoItemRow headerRow = new EcoWoItemRow();
            headerRow.IdWo = -1;
            headerRow.RowType = ERowType.RowHeader;
            headers.Add(headerRow);
            if (this.mParam.SummaryRep)
            {
                headerRow = new EcoWoItemRow();
                headerRow.IdWo = -1;
                headerRow.RowType = ERowType.RowHeader2;
                headers.Add(headerRow);
            }

            this.mMainList.InsertRange(0, headers);
        }

        /// <summary>
        /// Collects a copy of every worker total, typed as a plain worker row, so the original
        /// totals in the daily section stay unchanged. tabSumRow accumulates them into a grand
        /// total.
        /// </summary>
        private void InsertSummary()
        {
            EcoWoItemRow tabSumRow = new EcoWoItemRow();
            List<EcoWoItemRow> mainHeadLst = new List<EcoWoItemRow>();
            foreach (EcoWoItemRow drow in this.mMainList)
            {
                if (drow.RowType == ERowType.RowWorkerTotal)
                {
                    EcoWoItemRow row = drow.Copy(); ;
                    row.RowType = ERowType.RowWorker;
                    mainHeadLst.Add(row);
                    tabSumRow.AddOneToSum(row);
                }
            }
            
            mainHeadLst.Add(tabSumRow);
            // In daily mode the per-day detail stays below the summary, separated by an empty row.
            if (this.mParam.DailyRep)
            {
                EcoWoItemRow emptyRow = new EcoWoItemRow();
                emptyRow.RowType = ERowType.EmptyRow;
                mainHeadLst.Add(emptyRow);
            }

            // Otherwise the detail is dropped. With two workers the list becomes [worker 1 total,
            // worker 2 total, grand total] before the headers are added.
            if (!this.mParam.DailyRep)
            {
                this.mMainList.Clear();
            }
            this.mMainList.InsertRange(0, mainHeadLst);
        }

        /// <summary>
        /// Groups the routes by worker, then writes for each worker a caption row, one row per
        /// local day of the period, a total row and an empty separator row.
        /// </summary>
        private void ConvertData(List<EcoWo1Tmp> lst)
        {
            TimeReport.StartMeasure("EcoWo.ConvertData");

            Dictionary<int, List<EcoWo1Tmp>  > sortOnWo = new Dictionary<int, List<EcoWo1Tmp>  >(); //сортировка по водителям
            List<EcoWo1Tmp >  sortLst = null;

            foreach (EcoWo1Tmp tmpItem in lst)
            {
                if (sortOnWo.ContainsKey(tmpItem.IdWo)) { sortLst = sortOnWo[tmpItem.IdWo]; }
                else
                {
                    sortLst = new List<EcoWo1Tmp >();
                    sortOnWo.Add(tmpItem.IdWo, sortLst);
                }
                sortLst.Add(tmpItem);
            }
            mMainList.Clear();
            foreach (int WoId in sortOnWo.Keys)
            {
                EcoWoItemRow woRow = new EcoWoItemRow();  //делаем строку по водителю
                woRow.RowType = ERowType.RowDepart;
                woRow.IdWo = WoId;//Wo
                mMainList.Add(woRow);
                // The day windows are built in local time. Example: with a start at 14:00 and a
                // stop at 10:00 two days later, the windows are 14:00 to the end of day one, the
                // whole of day two, and the start of day three to 10:00.
                DateTime bDate = this.mParam.DateStart.ToLocalTime();  //дата начала дня = началу отчета
                DateTime eDate = this.mParam.DateStop.ToLocalTime();   //дата окончания дня = концу отчета
                if (eDate > bDate.GetEndOfDay()) //если период выходит за первый день, то eDate присваивается конец первого дня
                {
                    eDate = bDate.GetEndOfDay();
                }
                EcoWoItemRow totalRowByWo = new EcoWoItemRow(); //делаем строку с итогом по водителю
                totalRowByWo.RowType = ERowType.RowWorkerTotal;
                totalRowByWo.IdWo = WoId;//Wo
                // A row is emitted for every day in the period, even a day without routes; its
                // nullable fields then stay null and print as empty cells.
                while (bDate < this.mParam.DateStop.ToLocalTime())
                {
                    // Local window bounds are converted back to UTC to compare them with the route
                    // start times.
                    DateTime bDateUtc = bDate.ToUniversalTime();
                    DateTime eDateUtc = eDate.ToUniversalTime();

                    EcoWoItemRow Row = new EcoWoItemRow();
                    Row.Day = bDate;
                    Row.IdWo = WoId;
                    Row.RowType = ERowType.RowWorkerDay;
                    // The same fixed minimum rating is written into every day row.
                    Row.MinRating = 70;

                    //раскладываем строки по дням
                    foreach (EcoWo1Tmp tmpRowKey in sortOnWo[WoId])
                    {
                        // A route is assigned to a day by its start time only, so a route that
                        // runs past midnight counts entirely toward the day it started.
                        if (tmpRowKey.RouteStart >= bDateUtc && tmpRowKey.RouteStart < eDateUtc)
                        {
                            Row.RoutesTime += tmpRowKey.RouteTime;
                            // Fields are set to 0 on the first matching route, so only days that
                            // have routes get numbers instead of nulls.
                            if (Row.RoutesLen == null) Row.RoutesLen = 0;
                            Row.RoutesLen += tmpRowKey.Distance;
                            if (Row.RoutesCount == null) Row.RoutesCount = 0;
                            Row.RoutesCount += 1;
                            if (Row.RoutesTime > 0)
                            {
                                // Recomputed from the running totals after each route, so it ends
                                // as the day's overall average. Example: 30 distance units over
                                // 1800 s gives 30 * 3600 / 1800 = 60 per hour.
                                Row.AvgSpeed = Row.RoutesLen * 3600 / Row.RoutesTime;
                            }
                            if (Row.AvgRouteLen == null) { Row.AvgRouteLen = 0; }
                            // Average route length is total length over route count, for example
                            // 30 over 3 routes gives 10.
                            if ((Row.RoutesCount != null) && (Row.RoutesCount.Value > 0)) { Row.AvgRouteLen = Row.RoutesLen / (double)Row.RoutesCount; }
                            if (Row.MaxSpeed == null) { Row.MaxSpeed = 0; }
                            // Keeps the highest maximum speed of any route that started in the
                            // window.
                            if (tmpRowKey.MaxSpeed > Row.MaxSpeed) { Row.MaxSpeed = tmpRowKey.MaxSpeed; }
                            if (Row.AccelSum == null) Row.AccelSum = 0;
                            Row.AccelSum += tmpRowKey.AccelSum;
                            if (Row.AccelCnt == null) Row.AccelCnt = 0;
                            Row.AccelCnt += tmpRowKey.AccelCnt;
                            if (Row.DecelSum == null) Row.DecelSum = 0;
                            Row.DecelSum += tmpRowKey.DecelSum;
                            if (Row.DecelCnt == null) Row.DecelCnt = 0;
                            Row.DecelCnt += tmpRowKey.DecelCnt;
                            if (Row.AccIntensitySum == null) Row.AccIntensitySum = 0;
                            Row.AccIntensitySum += tmpRowKey.AccIntensitySum;
                            if (Row.OverSpeedLen == null) Row.OverSpeedLen = 0;
                            Row.OverSpeedLen += tmpRowKey.Over120SpeedLen;
                        }
                    }
                    mMainList.Add(Row);
                    // The worker total accumulates every day row, including days without routes.
                    totalRowByWo.AddOneToSum(Row); //добавляем строку к итогу по водителю
                    // After the first window, days run from the start to the end of each following
                    // day; the check below cuts the last day at the report stop.
                    bDate = bDate.AddDays(1).GetStartOfDay(); //дата начала дня = началу следующего дня
                    eDate = eDate.AddDays(1).GetEndOfDay();   //дата окончания дня = концу сдедующего дня
                    if (eDate > this.mParam.DateStop.ToLocalTime()) //если конец дня выходит за конец периода, то eDate присваивается конец периода
                    {
                        eDate = this.mParam.DateStop.ToLocalTime();
                    }
                }
                mMainList.Add(totalRowByWo);
                //делаем пустую строку после сортировки водителей
                EcoWoItemRow emptyRow = new EcoWoItemRow();
                emptyRow.RowType = ERowType.EmptyRow;
                emptyRow.IdWo = WoId;
                mMainList.Add(emptyRow);
            }
            TimeReport.StopMeasure("EcoWo.ConvertData");
        }

        /// <summary>
        /// Rebuilds ResultTable from mMainList. Header markers exist only in the list and are
        /// skipped; caption and empty rows carry only their name and type; in every other row a
        /// null value becomes DBNull.
        /// </summary>
        public void RecalcPrintTable()
        {
            ResultTable.Clear();
            foreach (EcoWoItemRow row in mMainList)
            {
                if (row.RowType == ERowType.RowHeader || row.RowType == ERowType.RowHeader2)
                {
                    continue;
                }

                DataRow drow = ResultTable.NewRow();
                drow["RowName"] = row.RowName;
                drow["RowType"] = (int)row.RowType;
                if ((row.RowType == ERowType.EmptyRow) || (row.RowType == ERowType.RowDepart))
                {
                    ResultTable.Rows.Add(drow);
                }
                else
                {
                    drow["MinRating"] = row.MinRating != null ? (object)row.MinRating.Value : DBNull.Value;
                    drow["Rating"] = row.Rating != null ? (object)row.Rating.Value : DBNull.Value;
                    drow["RoutesLen"] = row.RoutesLen != null ? (object)row.RoutesLen.Value : DBNull.Value;
                    drow["RoutesCount"] = row.RoutesCount != null ? (object)row.RoutesCount.Value : DBNull.Value;
                    drow["AvgSpeed"] = row.AvgSpeed != null ? (object)row.AvgSpeed.Value : DBNull.Value;
                    drow["AvgRouteLen"] = row.AvgRouteLen != null ? (object)row.AvgRouteLen.Value : DBNull.Value;
                    drow["MaxSpeed"] = row.MaxSpeed != null ? (object)row.MaxSpeed.Value : DBNull.Value;
                    drow["EnergySumRaiting"] = row.EnergySumRating != null ? (object)row.EnergySumRating.Value : DBNull.Value;
                    drow["EnergySum1km"] = row.EnergySum1km != null ? (object)row.EnergySum1km.Value : DBNull.Value;
                    drow["AvgAccelRating"] = row.AvgAccelRating != null ? (object)row.AvgAccelRating.Value : DBNull.Value;
                    drow["AvgAccel"] = row.AvgAccel != null ? (object)row.AvgAccel.Value : DBNull.Value;
                    drow["AvgDecelRaiting"] = row.AvgDecelRating != null ? (object)row.AvgDecelRating.Value : DBNull.Value;
                    drow["AvgDecel"] = row.AvgDecel != null ? (object)row.AvgDecel.Value : DBNull.Value;
                    drow["Speed120Len100Raiting"] = row.Speed120Rating != null ? (object)row.Speed120Rating.Value : DBNull.Value;
                    drow["Speed120Len100"] = row.Speed120Len100 != null ? (object)row.Speed120Len100.Value : DBNull.Value;
                    ResultTable.Rows.Add(drow);
                }
            }
        }
    }
}
