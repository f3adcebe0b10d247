/*
 * Builds a per-day fuel report for one vehicle by comparing the fuel the vehicle itself recorded
 * taking on with the fuel entries recorded for it as expenses. ReadData runs two parameterised
 * queries: accepted positive fuel changes go into EntryTable, and expense entries go into the
 * extra TmpTable. Recalculate then walks the requested range one local day at a time and sums each
 * source for that day. It writes one ResultTable row per day that has data in either source. Rows
 * with coordinates are reverse-geocoded in one batch, and the chart rows are copied from the
 * finished ResultTable, so ReadData must run before Recalculate.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using FentaTo.Log;
using Torlafen.MapInterface;
using static Torlafen.Maps.MInf;

namespace Torlafen.Reports
{
    public class RdzpdPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Holds the rows of the second query (vehicle, date, value) alongside EntryTable; it is
        /// registered in the report's DataSet so it lives with the other tables.
        /// </summary>
        private DataTable mTmpTable;
        private RdzpdPoParamsObj mParam;
        public RdzpdPoDataSet() : base()
        {
            AddColumn(ChartTable, "TankDay", Type.GetType("System.String"));
            AddColumn(ChartTable, "FuelSum", Type.GetType("System.Double"));
            AddColumn(ChartTable, "FuelSumD", Type.GetType("System.Double"));
            AddColumn(ResultTable, "IdMeasureObject", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "TankDay", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "FuelSum", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelSumD", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Difference", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TankTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "Latitude", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Longitude", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LocationHtml", Type.GetType("System.String"));
            AddColumn(ResultTable, "Location", Type.GetType("System.String"));
            mTmpTable = new DataTable();
            mTmpTable.BeginInit();
            mTmpTable.TableName = "TmpTable";
            DataSet.Tables.Add(mTmpTable);
            mTmpTable.EndInit();
        }

        public override IReportParameters Parameters
        {
            get { return mParam; }
            // Stores a new object built from the assigned one; assigning anything that is not an
            // RdzpdPoParamsObj throws InvalidCastException at the cast.
            set { mParam = new RdzpdPoParamsObj((RdzpdPoParamsObj)value); }
        }

        public override bool ReadData()
        {
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                qry.InitQuery();
                qry.Append("SELECT a.idMeasureObject, b.start, b.stop, ROUND(b.changeVal,1) AS changeVal, a.latitude, a.longitude ");
                qry.Append("  FROM FuelChanges a ");
                // Only the change description flagged as best is joined, so each fuel change
                // contributes at most one start/stop/value row.
                qry.Append("  JOIN FuelChangeDesc b ON a.idFuelChange = b.idFuelChange AND b.best = 1 ");
                qry.Append("  JOIN FuelAgregation g ON (g.idFuelAgregation = a.idFuelAgregation) ");
                qry.Append(" WHERE a.accepted > 0 ");
                qry.Append("   and a.idMeasureObject = @idMeasureObj ");
                // The range is half-open here (start inclusive, stop exclusive), while the expense
                // query below includes the stop time.
                qry.Append("   and b.Start >= @start ");
                qry.Append("   and b.Start < @stop ");
                qry.Append("   and b.changeVal > 0 ");
                qry.Append("   and g.idAggregationValue = @idAgg ");
                qry.Append(" ORDER BY b.start ");
                qry.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                qry.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                qry.AddParameter("@idMeasureObj", SqlDbType.Int, mParam.MOID);
                qry.AddParameter("@idAgg", SqlDbType.Int, 1);

                qry.PrepareQuery();
                EntryTable.Load(qry.Execute(CommandBehavior.Default));
                // RowsFetched counts the rows of both queries together; the second query adds its
                // count below.
                RowsFetched = EntryTable.Rows.Count;
                qry.Close();
                qry.Commit();

                qry = new SqlStmt(AGS.SqlConn);
                qry.InitQuery();
                qry.Append("SELECT ve.idVehicle, ve.date, ROUND(ve.value, 1) as value");
                qry.Append("  FROM FMVehicleExpenses ve ");
                qry.Append(" WHERE ve.date >= @start ");
                qry.Append("   AND ve.date <= @stop ");
                qry.Append("   AND ve.idVehicle = @idMeasureObj ");
                qry.Append("   and ve.value > 0 ");
                qry.Append("   AND ve.idEType = @eType ");
                qry.Append(" ORDER BY ve.date ");
                qry.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                qry.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                qry.AddParameter("@idMeasureObj", SqlDbType.Int, mParam.MOID);
                qry.AddParameter("@eType", SqlDbType.Int, 1);
                qry.PrepareQuery();
                mTmpTable.Load(qry.Execute(CommandBehavior.Default));
                RowsFetched += mTmpTable.Rows.Count;
                qry.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (qry != null)
                    qry.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // On a database error the user is shown the message and the base ReadData is not
                // reached.
                return false;
            }
            finally
            {
                if (qry != null)
                {
                    qry.Close();
                }
            }

            return base.ReadData();
        }

        public override bool Recalculate()
        {
            // Result rows must exist before SetupChartData runs, because the chart rows are copied
            // from them.
            SetupResultTable();
            SetupChartData();
            UseResultTable = true;
            return true;
        }

        private void SetupResultTable()
        {
            // Iteration is in local time, and every later comparison uses only the Date part, so
            // the time of day of DateStart does not change which day is matched.
            DateTime dt1 = mParam.DateStart.ToLocalTime();

            List<PositionPoint> pts = new List<PositionPoint>();
            while (dt1 < mParam.DateStop.ToLocalTime())
            {
                try
                {
                    TankDaySummary tsTank = GetVehicleTank(dt1);
                    TankDaySummary tsTankDistr = GetDistrTank(dt1);
                    // A day gets a row when either source has data for it; a source with nothing
                    // for that day contributes 0.
                    if (tsTank != null || tsTankDistr != null)
                    {
                        DataRow row = ResultTable.NewRow();
                        row["TankDay"] = dt1.Date;
                        if (tsTank != null)
                        {
                            row["IdMeasureObject"] = tsTank.IdMeasureObject;
                            row["FuelSum"] = tsTank.FuelSum;
                            row["TankTime"] = (int)tsTank.TankTime.TotalSeconds;
                        }
                        else
                        {
                            row["FuelSum"] = 0d;
                            row["TankTime"] = 0;
                        }
                        if (tsTankDistr != null)
                        {
                            // When both sources have data, this overwrites the vehicle's id with
                            // the one from the expense rows.
                            row["IdMeasureObject"] = tsTankDistr.IdMeasureObject;
                            row["FuelSumD"] = tsTankDistr.FuelSum;
                        }
                        else
                        {
                            row["FuelSumD"] = 0d;
                        }
                        // Both sums are never null at this point, so the subtraction is safe to
                        // unbox; e.g. FuelSum 50.0 and FuelSumD 45.5 give a Difference of 4.5.
                        row["Difference"] = (double)row["FuelSum"] - (double)row["FuelSumD"];
                        // 361 is the marker GetVehicleTank sets when the first filling of the day
                        // had no coordinates; such rows get DBNull and are left out of geocoding.
                        if ((tsTank != null) && (tsTank.Lat != 361) && (tsTank.Lon != 361))
                        {
                            row["Latitude"] = tsTank.Lat;
                            row["Longitude"] = tsTank.Lon;
                            PositionPoint pp = new PositionPoint(tsTank.Lon, tsTank.Lat);
                            pts.Add(pp);
                        }
                        else
                        {
                            row["Latitude"] = DBNull.Value;
                            row["Longitude"] = DBNull.Value;
                        }
                        ResultTable.Rows.Add(row);
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one day is logged and the loop goes on with the next day, so
                    // one bad row does not drop the whole report.
                    Logs.Log(Logs.LogLevel.Error, ex);
                }
                // Moves on to the following day; because matching compares only dates, any time
                // within that day would select the same rows.
                dt1 = DateUtilities.GetStartOfDay(dt1.AddDays(1));
            }
            if (pts.Count > 0)
            {
                List<PointDescription> descrs = Degeolocalize(pts);
                if (descrs != null)
                {
                    int i = 0;
                    // The descriptions are matched to rows by position: rows with coordinates were
                    // added in the same order as pts, so the i-th such row takes descrs[i] and
                    // pts[i].
                    foreach (DataRow row in ResultTable.Rows)
                    {
                        if (row["Latitude"] != DBNull.Value && row["Longitude"] != DBNull.Value)
                        {
                            row["LocationHtml"] = AGS.GetDegeolocalizeHtml(descrs[i], 0, pts[i]);
                            row["Location"] = AGS.GetDegeolocalizeText(descrs[i], 0, pts[i]);
                            i++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns one description per point, or null if there is no map service, the service
        /// returns nothing, the counts differ or an exception occurs, so callers never get a
        /// partial list.
        /// </summary>
        private List<PointDescription> Degeolocalize(List<PositionPoint> pts)
        {
            try
            {
                IMapDataService mapDataService = ModInfo.GetMapDataSource();
                if (mapDataService == null) { return null; }
                List<PointDescription> pds = mapDataService.Degeocode(pts, null);
                if (pds == null) { return null; }
                // A count mismatch would break the positional pairing in SetupResultTable, so it
                // is treated as no result.
                if (pds.Count != pts.Count) { return null; }
                return pds;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return null;
            }
        }

        private TankDaySummary GetDistrTank(DateTime t1)
        {
            TankDaySummary ts = null;
            // Scans every expense row for each day, so the cost grows with the number of days
            // times the number of rows.
            foreach (DataRow row in mTmpTable.Rows)
            {
                DateTime ts1 = ((DateTime)row["date"]).ToLocalTime();
                if (t1.Date == ts1.Date)
                {
                    if (ts == null)
                    {
                        ts = new TankDaySummary();
                        // The id is taken from the first matching row; later rows on the same day
                        // only add to FuelSum.
                        ts.IdMeasureObject = (int)row["idVehicle"];
                        ts.FuelSum = (double)row["value"];
                    }
                    else
                    {
                        ts.FuelSum += (double)row["value"];
                    }
                }
            }
            return ts;
        }

        /// <summary>
        /// Sums up the vehicle's fillings that start on the given day
        /// </summary>
        /// <param name="t1">Day to be checked</param>
        /// <returns>Summary of the day's fillings;
        /// null if no tanks found</returns>
        private TankDaySummary GetVehicleTank(DateTime t1)
        {
            TankDaySummary ts = null;
            foreach (DataRow row in EntryTable.Rows)
            {
                // Only the local start date decides the day, so a filling that runs past midnight
                // counts entirely toward the day it began.
                DateTime ts1 = ((DateTime)row["start"]).ToLocalTime();
                DateTime ts2 = ((DateTime)row["stop"]).ToLocalTime();
                if (t1.Date == ts1.Date)
                {
                    if (ts == null)
                    {
                        ts = new TankDaySummary();
                        ts.IdMeasureObject = (int)row["idMeasureObject"];
                        ts.FuelSum = (double)row["changeVal"];
                        // TankTime accumulates the start-to-stop duration of every filling that
                        // day; e.g. fillings of 5 and 7 minutes give 12 minutes.
                        ts.TankTime = ts2 - ts1;
                        // Rows are ordered by start, so the first match is the earliest filling,
                        // and its position and start time represent the whole day.
                        ts.FirstTankStart = ts1;
                        if (row["latitude"] != DBNull.Value && row["longitude"] != DBNull.Value)
                        {
                            ts.Lat = (double)row["latitude"];
                            ts.Lon = (double)row["longitude"];
                        }
                        else
                        {
                            ts.Lat = 361;
                            ts.Lon = 361;
                        }
                    }
                    else
                    {
                        ts.FuelSum += (double)row["changeVal"];
                        ts.TankTime += ts2 - ts1;
                    }
                }
            }
            return ts;
        }

        private void SetupChartData()
        {
            foreach (DataRow rowSrc in ResultTable.Rows)
            {
                DataRow row = ChartTable.NewRow();
                DateTime t = (DateTime)rowSrc["TankDay"];
                // The label is the month and day followed by the current culture's abbreviated
                // weekday name.
                row["TankDay"] = t.ToString("MM-dd - ddd");
                row["FuelSum"] = rowSrc["FuelSum"];
                row["FuelSumD"] = rowSrc["FuelSumD"];
                ChartTable.Rows.Add(row);
            }
        }
    }

    /// <summary>
    /// Holds one day's totals for one source; Lat and Lon are 361 when the first filling had no
    /// position.
    /// </summary>
    public class TankDaySummary
    {
        public int IdMeasureObject;
        public double FuelSum;
        public TimeSpan TankTime;
        public double Lon;
        public double Lat;
        public DateTime FirstTankStart;
    }

}
