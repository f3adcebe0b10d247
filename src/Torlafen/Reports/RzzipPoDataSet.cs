/*
 * Loads fuel readings for one report, with every selected parameter joined onto each fuel
 * timestamp, and turns them into a chart table. ReadData builds one parameterised query from
 * GetSelectValues and GetLeftJoins, runs it over the period in two-hour windows inside a
 * transaction, and collects the rows in EntryTable. Recalculate then rebuilds ChartTable from
 * EntryTable's columns. Up to 20000 rows are copied straight across; above that, runs of similar
 * samples are merged through PointValue, whose static settings are set first. In both paths the
 * first two columns are time and fuel, and parameter slots follow in ParamList order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using FentaTo;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Reports
{
    public class RzzipPoDataSet : ReportDataSet
    {
        private RzzipPoParamsObj mParam;
        private DataSet mDs;

        public RzzipPoDataSet()
        {
            mDs = new DataSet();
        }

        #region ReportDataSet Members

        public override IReportParameters Parameters
        {
            get { return mParam; }
            // Stores a new RzzipPoParamsObj built from the given value instead of keeping the
            // caller's instance; a value of another type fails the cast.
            set { mParam = new RzzipPoParamsObj((RzzipPoParamsObj) value); }
        }

        public DataSet TmpDs
        {
            get { return mDs; }
        }

        public override bool ReadData()
        {
            // Rows and columns are both cleared, so the first Load below gives the table the
            // query's column layout.
            EntryTable.Clear();
            EntryTable.Columns.Clear();

            #region Pobiera dane

            SqlStmt sql = null;
            // -1 marks that no read has completed, and it stays so if the query throws.
            RowsFetched = -1;

            try
            {
                sql = new SqlStmt(AGS.SqlConn);

                sql.InitQuery();
                sql.Append(" SELECT a.time, a.value as Fuel ");
                sql.Append(GetSelectValues(mParam));
                sql.Append(" FROM dbo.ValuesFuel a ");
                sql.Append(GetLeftJoins(mParam));
                // a is the fuel table and the par columns come from the joined aliases. Rows are
                // ordered by time because the chart logic compares neighbouring points.
                sql.Append(" WHERE a.time BETWEEN @tstart and @tstop AND a.idParameter = @idParamFuel ORDER BY a.time");
                sql.AddParameter("@tstart", SqlDbType.DateTime, mParam.DateStart);
                sql.AddParameter("@tstop", SqlDbType.DateTime, mParam.DateStop);
                // Fuel rows are filtered by the Index of the Fuel parameter; GetParamId gives -1
                // when the list has none.
                sql.AddParameter("@idParamFuel", SqlDbType.Int, GetParamId(ParamTypes.Fuel, mParam));
                sql.PrepareQueryAndBeginTransaction();

                // Windows are stepped in local time and converted back to UTC for each query. Each
                // window ends one second short of two hours, so consecutive inclusive BETWEEN
                // ranges never share an endpoint. Example: 08:00 to 13:00 gives 08:00–09:59:59,
                // 10:00–11:59:59 and 12:00–13:00, the last one clamped to DateStop.
                DateTime tStart = mParam.DateStart.ToLocalTime();
                DateTime tStop = mParam.DateStop.ToLocalTime();
                if (tStop > tStart.AddHours(2).AddSeconds(-1))
                    tStop = tStart.AddHours(2).AddSeconds(-1);

                while (tStart < mParam.DateStop.ToLocalTime())
                {
                    // Cancellation is checked only between windows; a query already running is not
                    // interrupted.
                    if (CancellationPending)
                        break;

                    sql.SetValue("@tstart", tStart.ToUniversalTime());
                    sql.SetValue("@tstop", tStop.ToUniversalTime());

                    SqlDataReader rdr = sql.Execute(CommandBehavior.Default);
                    // Each window's rows are loaded into EntryTable, and Tick receives the total
                    // row count so far.
                    EntryTable.Load(rdr);
                    Tick(EntryTable.Rows.Count);

                    tStop = tStop.AddHours(2);
                    if (tStop > mParam.DateStop.ToLocalTime())
                        tStop = mParam.DateStop.ToLocalTime();
                    tStart = tStart.AddHours(2);
                }

                // On cancellation the partial rows are dropped and RowsFetched is set to 0, so
                // callers see an empty result.
                if (!CancellationPending)
                    RowsFetched = EntryTable.Rows.Count;
                else
                {
                    RowsFetched = 0;
                    EntryTable.Clear();
                }

                sql.Close();
                sql.Commit();
                // Setting sql to null keeps the finally block from closing and committing a second
                // time.
                sql = null;
            }
            catch (SqlException ex)
            {
                // The statement is closed before the rollback. If the rollback itself throws, that
                // error is logged and shown instead of the SQL error.
                if (sql != null)
                    sql.Close();
                try
                {
                    if (sql != null)
                        sql.Rollback();
                }
                catch (Exception ex1)
                {
                    Logs.Log(Logs.LogLevel.Error, ex1);
                    TorlafenMessageBox.Show(ex1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }

                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sql != null)
                {
                    sql.Close();
                    sql.Commit();
                }
            }

            #endregion

            return base.ReadData();
        }

        public override bool Recalculate()
        {
            // The chart table is rebuilt before filling because both fill paths write into its
            // columns by position.
            GenerateChartTable();
            return CalculateChart();
        }

        #endregion

        #region private funcs

        private void GenerateChartTable()
        {
            if (ChartTable.Columns.Count > 0)
            {
                ChartTable.Clear();
                ChartTable.Columns.Clear();
            }
            for (int i = 0; i < EntryTable.Columns.Count; i++)
            {
                // Boolean columns become Int32 because both fill paths write binary states as
                // numeric levels (10, 8, ...) instead of true or false.
                if (EntryTable.Columns[i].DataType == Type.GetType("System.Boolean"))
                    AddColumn(ChartTable, EntryTable.Columns[i].ColumnName, Type.GetType("System.Int32"));
                else
                    AddColumn(ChartTable, EntryTable.Columns[i].ColumnName, EntryTable.Columns[i].DataType);
            }
        }

        private bool CalculateChart()
        {
            if (RowsFetched <= 20000)
                return CopyTable();

            // Integer division gives a factor of at least 1 here: 45000 rows give 2, which doubles
            // the fuel and voltage tolerances in PointValue.
            PointValue.Accuracy = RowsFetched / 20000;

            int iCarVel = -1;
            int iIdUser = -1;

            // ValuesTypes is rebuilt in ParamList order, so slot i matches row column i + 2, after
            // time and fuel. iCarVel records the slot of the SourceState parameter and iIdUser
            // that of IdUser; if a type repeats, the last one wins.
            PointValue.ValuesTypes.Clear();
            for (int i = 0; i < mParam.ParamList.Count; i++)
            {
                PointValue.ValuesTypes.Add(mParam.ParamList[i].ParamType);
                if (mParam.ParamList[i].ParamType == ParamTypes.SourceState)
                    iCarVel = PointValue.ValuesTypes.Count - 1;
                if (mParam.ParamList[i].ParamType == ParamTypes.IdUser)
                    iIdUser = PointValue.ValuesTypes.Count - 1;
            }

            List<object[]> points = new List<object[]>();
       
            foreach (DataRow row in EntryTable.Rows)
            {
                // The row's values go into a new array so the edits below leave EntryTable
                // unchanged.
                object[] val = new object[row.ItemArray.Length];
                for (int i = 0; i < row.ItemArray.Length; i++)
                    val[i] = row.ItemArray[i];

                // Removes one-sample SourceState blips. When the points on both sides of the
                // previous point agree and it differs, it takes their value, with null read as
                // false. Example: true, false, true makes the middle point true. The array already
                // in points is edited in place.
                if (iCarVel != -1 && (points.Count >= 2))
                {
                    object[] val2 = points[points.Count - 2];
                    object[] val3 = points[points.Count - 1];

                    bool value1 = (System.DBNull.Value.Equals(val2[iCarVel + 2])) ? false : (bool)val2[iCarVel + 2];
                    bool value2 = (System.DBNull.Value.Equals(val3[iCarVel + 2])) ? false : (bool)val3[iCarVel + 2];
                    bool value3 = (System.DBNull.Value.Equals(val[iCarVel + 2])) ? false : (bool)val[iCarVel + 2];
                    if ((value1 == value3) && (value2 != value1))
                        val3[iCarVel + 2] = value1;
                }
                // IdUser is reduced to 12 when a positive id is present and to 0 otherwise. Any
                // card then shows as one level above the binary traces, and different ids are no
                // longer told apart.
                if (iIdUser != -1)
                {
                    if (!System.DBNull.Value.Equals(val[iIdUser + 2]))
                        val[iIdUser + 2] = (int)val[iIdUser + 2] > 0 ? 12 : 0;
                    else
                        val[iIdUser + 2] = 0;
                }

                points.Add(val);
            }

            // last is the first point of the current run and is compared with every new point. A
            // slow drift therefore stays in one run only while it is within tolerance of that
            // first point. A closed run is written as a row at its start time. When it holds at
            // least 0.2 percent of all rows, for example 200 of 100000, a second row at the time
            // of its last matching point is added, so a long plateau keeps its length on the
            // chart.
            PointValue last = null;
            PointValue seek = null;
            int iPoints = 0;
            foreach (object[] val in points)
            {
                seek = new PointValue((DateTime)val[0], (float)val[1]);
                for (int i=2; i<val.Length; i++)
                    seek.Values.Add(val[i]);

                if (last != null)
                {
                    if (!seek.IsLookLike(last))
                    {
                        DataRow dRow = ChartTable.NewRow();
                        UpdateRow(dRow, last.Time, last);
                        ChartTable.Rows.Add(dRow);

                        if (((float)last.LookLikePointsCnt / (float)RowsFetched) >= 0.002)
                        {
                            DataRow dRow1 = ChartTable.NewRow();
                            UpdateRow(dRow1, last.LastPointTime, last);
                            ChartTable.Rows.Add(dRow1);
                            iPoints++;
                        }

                        last = seek;
                        seek = null;

                        iPoints++;
                    }
                    else
                    {
                        last.LastPointTime = seek.Time;
                        last.LookLikePointsCnt++;
                    }
                }
                else
                {
                    last = seek;
                    seek = null;
                }
            }
            // The final run is written out the same way as runs closed inside the loop.
            if (last != null)
            {
                DataRow dRow = ChartTable.NewRow();
                UpdateRow(dRow, last.Time, last);
                ChartTable.Rows.Add(dRow);
                iPoints++;

                if (((float)last.LookLikePointsCnt / (float)RowsFetched) >= 0.002)
                {
                    DataRow dRow1 = ChartTable.NewRow();
                    UpdateRow(dRow1, last.LastPointTime, last);
                    ChartTable.Rows.Add(dRow1);
                    iPoints++;
                }
            }
            // seek is still set only when the last point was merged into the run. It gets its own
            // row so the chart reaches the final sample time.
            if (seek != null)
            {
                DataRow dRow = ChartTable.NewRow();
                UpdateRow(dRow, seek.Time, seek);
                ChartTable.Rows.Add(dRow);
                iPoints++;
            }

            return true;
        }

        private void UpdateRow(DataRow row, DateTime time, PointValue pt)
        {
            // Fuel and all values come from the run's first point; only the time differs between a
            // run's two rows.
            row["Time"] = time.ToLocalTime();
            row["Fuel"] = pt.Fuel;

            int iCol = 2;
            // Binary values get levels 10, 8, 6, ... in the order they occur, so each trace is
            // drawn at its own height below the IdUser level of 12.
            int userNum = 10;
            foreach (object val in pt.Values)
            {
                if (val is bool)
                {
                    bool bval = (bool) val;
                    row[iCol] = (bval) ? userNum : 0;
                    userNum -= 2;
                }
                else
                    row[iCol] = val;

                iCol++;
            }         
        }

        private bool CopyTable()
        {
            // iRfid is the ParamList position of the IdUser parameter, the last one if there are
            // several, and its column is iRfid + 2. This path does not use PointValue.
            int? iRfid = null;

            PointValue.ValuesTypes.Clear();
            for (int i = 0; i < mParam.ParamList.Count; i++)
                if (mParam.ParamList[i].ParamType == ParamTypes.IdUser)
                    iRfid = i;

            foreach (DataRow row in EntryTable.Rows)
            {
                DataRow dRow = ChartTable.NewRow();

                int param1 = 10;

                for (int i = 0; i < row.ItemArray.Length; i++)
                {
                    // Any DateTime value is converted to local time. Booleans take levels 10, 8,
                    // ... in column order, and the IdUser column is reduced to 12 or 0 as in
                    // CalculateChart. No SourceState smoothing happens here.
                    if (row.ItemArray[i] is DateTime)
                    {
                        DateTime t = (DateTime)row.ItemArray[i];
                        dRow[i] = t.ToLocalTime();
                    }
                    else
                        if (row.ItemArray[i] is bool)
                        {
                            bool p = (bool) row.ItemArray[i];
                            dRow[i] = (p) ? param1 : 0;
                            param1 -= 2;
                        }
                        else
                            if ((iRfid != null) && (i == iRfid+2))
                            {
                                if (!System.DBNull.Value.Equals(row.ItemArray[i]))
                                    dRow[i] = (int) row.ItemArray[i] > 0 ? 12 : 0;
                                else
                                    dRow[i] = 0;
                            }
                            else
                                dRow[i] = row.ItemArray[i];
                }

                ChartTable.Rows.Add(dRow);
            }
            return true;
        }

        private int GetParamId(ParamTypes pt, RzzipPoParamsObj par)
        {
            // Returns the Index of the first parameter of the requested type, or -1 when none
            // matches.
            foreach (ParameterObj p in par.ParamList)
            {
                if (p.ParamType == pt)
                    return p.Index;
            }
            return -1;
        }

        private string GetSelectValues(RzzipPoParamsObj par)
        {
            // Each parameter appends ", expr AS par{Index}", continuing the column list after
            // Fuel. GPS fields come from the single vgps alias, IdUser from its RFID join, and
            // every other type from the value column of its t{Index} join. GpsE adds no column.
            // Example: Index 7 of a default type adds ", t7.value AS par7".
            StringBuilder sb = new StringBuilder(" ");
            for (int i = 0; i < par.ParamList.Count; i++)
            {
                switch (par.ParamList[i].ParamType)
                {
                    case ParamTypes.GpsE:
                        break;
                    case ParamTypes.CarVelocity:
                        sb.AppendFormat(", vgps.speed AS par{0} ", par.ParamList[i].Index);
                        break;
                    case ParamTypes.Direction:
                        sb.AppendFormat(", vgps.direction AS par{0} ", par.ParamList[i].Index);
                        break;
                    case ParamTypes.Satellites:
                        sb.AppendFormat(", vgps.visibleSatelites AS par{0} ", par.ParamList[i].Index);
                        break;
                    case ParamTypes.Gsm:
                        sb.AppendFormat(", vgps.gsmLevel AS par{0} ", par.ParamList[i].Index);
                        break;
                    case ParamTypes.IdUser:
                        sb.AppendFormat(", t{0}.idUser AS par{0} ", par.ParamList[i].Index);
                        break;
                    default:
                        sb.AppendFormat(", t{0}.value AS par{0} ", par.ParamList[i].Index);
                        break;
                }
            }

            return sb.ToString();
        }

        private string GetLeftJoins(RzzipPoParamsObj par)
        {
            StringBuilder sb = new StringBuilder(" ");
            // Binary and RFID tables hold intervals and match when a.time falls in [startTime,
            // stopTime); the other tables match the exact fuel timestamp. Each join is aliased
            // t{Index} and filtered on that Index as idParameter.
            bool bCordOk = false;

            for (int i = 0; i < par.ParamList.Count; i++)
            {
                ParameterObj p = par.ParamList[i];
                switch (p.ParamType)
                {
                    case ParamTypes.Ignition:
                    case ParamTypes.Digital:
                    case ParamTypes.SourceState:
                    case ParamTypes.CentralLock:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesBinary t{0} ON " +
                                        "a.time >= t{0}.startTime AND a.time < t{0}.stopTime AND t{0}.idParameter = {0}",
                                        p.Index);
                        break;
                    }
                    case ParamTypes.Voltage:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesVoltage t{0} ON " +
                                        "a.time = t{0}.time AND t{0}.idParameter = {0}",
                                        p.Index);
                        break;
                    }
                    case ParamTypes.Fuel:
                    case ParamTypes.FuelLiters:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesFuel t{0} ON " +
                                        "a.time = t{0}.time AND t{0}.idParameter = {0}",
                                        p.Index);
                        break;
                    }
                    case ParamTypes.OnBoardVoltage:
                    case ParamTypes.BatteryLevel:
                    case ParamTypes.AnalogInput:
                    {
                        sb.AppendFormat(
                            " LEFT JOIN dbo.ValuesAnalog t{0} ON a.time = t{0}.time AND t{0}.idParameter = {0}",
                            p.Index);
                        break;
                    }
                    case ParamTypes.Run:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesDistance t{0} ON a.time = t{0}.time AND t{0}.idParameter = {0}", p.Index);
                        break;
                    }
                    case ParamTypes.Temperature:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesTemperature t{0} ON a.time = t{0}.time AND t{0}.idParameter = {0}", p.Index);
                        break;
                    }
                    case ParamTypes.Pressure:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesPressure t{0} ON a.time = t{0}.time AND t{0}.idParameter = {0}", p.Index);
                        break;
                    }
                    case ParamTypes.Humidity:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesHumidity t{0} ON a.time = t{0}.time AND t{0}.idParameter = {0}", p.Index);
                        break;
                    }
                    case ParamTypes.Current:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesElectricCurrent t{0} ON a.time = t{0}.time AND t{0}.idParameter = {0}", p.Index);
                        break;
                    }
                    case ParamTypes.Movements:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesMove t{0} ON a.time = t{0}.time AND t{0}.idParameter = {0}", p.Index);
                        break;
                    }
                    
                    case ParamTypes.EngineSpeed:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesRotation t{0} ON a.time = t{0}.time AND t{0}.idParameter = {0}", p.Index);
                        break;
                    }
                    case ParamTypes.Accident:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesDigital t{0} ON a.time = t{0}.time AND t{0}.idParameter = {0}", p.Index);
                        break;
                    }
                    case ParamTypes.IdUser:
                    {
                        sb.AppendFormat(" LEFT JOIN dbo.ValuesRFID t{0} ON " +
                                        "a.time >= t{0}.startTime AND a.time < t{0}.stopTime AND t{0}.idParameter = {0}",
                                        p.Index);
                        break;
                    }
                    case ParamTypes.CarVelocity:
                    case ParamTypes.Direction:
                    case ParamTypes.Satellites:
                    case ParamTypes.Gsm:
                    {
                        // All GPS-type parameters share one ValuesGPS join, added once with the
                        // IdMObject of the first such parameter.
                        if (!bCordOk)
                        {
                            sb.AppendFormat(" LEFT JOIN dbo.ValuesGPS vgps ON a.time = vgps.time AND vgps.idMeasureObject = {0}", p.IdMObject);
                            bCordOk = true;
                        }
                        break;
                    }
                    // Types without a case here, such as GpsE, add no join.
                    default:
                        break;
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
