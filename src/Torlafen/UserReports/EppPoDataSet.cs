/*
 * Builds the data for a vehicle route report and lets the user add, edit and delete route
 * descriptions. ReadData asks BaseRepVat for the records that match the current parameters. It
 * keeps them in mRecList with the odometer readings, raises VatReportGenerated and saves two
 * parameter values to the configuration. Recalculate turns each record into a ResultTable row and
 * then rebuilds the export table from those rows. The description methods call stored procedures
 * on the shared SQL connection and patch ResultTable rows in place, so Parameters must be set and
 * ReadData and Recalculate must run before they are used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Maps;
using static Torlafen.Maps.MInf;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Utils;

using Torlafen.DBTools;

using FentaTo.Log;

namespace Torlafen.UserReports
{
    public class EppPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Table added to the data set under the name DescTable with no columns defined here;
        /// FindDesc reads its "start" and "stop" columns.
        /// </summary>
        private DataTable mDescTable;

        /// <summary>
        /// Copy of ResultTable holding only the columns meant for export; SetExportTable fills it
        /// and ExportTable exposes it.
        /// </summary>
        private DataTable mExportTable;

        public class VatReportGeneratedEventArgs : EventArgs
        {
            /// <summary>
            /// Holds BaseRepVat.ResultCode as read in ReadData after the report is built.
            /// </summary>
            internal VatResultCodes RC;

        }

        /// <summary>
        /// Invoked near the end of every ReadData call with a null sender, whether or not records
        /// came back.
        /// </summary>
        public EventHandler<VatReportGeneratedEventArgs> VatReportGenerated;

        /// <summary>
        /// Report parameters; ReadData, SetEventDesc (through MOID) and SetExportTable (through
        /// DefaultDescription) all read it, so it must be set before any of them run.
        /// </summary>
        private EppPoParamsObj mParam;

        /// <summary>
        /// Odometer reading at report start, filled by ReadData; unlike OdometerStop it has no
        /// setter.
        /// </summary>
        private float mOdometerStart;
        public float OdometerStart
        {
            get
            {
                return mOdometerStart;
            }
        }

        /// <summary>
        /// Filled by ReadData, but its setter lets the value be overwritten afterwards.
        /// </summary>
        private float mOdometerStop;
        public float OdometerStop
        {
            get
            {
                return mOdometerStop;
            }
            set
            {
                mOdometerStop = value;
            }
        }

        /// <summary>
        /// Stays null when BaseRepVat has no EPP start reading; ReadData keeps the null instead of
        /// turning it into zero.
        /// </summary>
        private Nullable<float> mOdometerEppStart;
        public Nullable<float> OdometerEppStart
        {
            get
            {
                return mOdometerEppStart;
            }
        }

        private Nullable<float> mOdometerEppStop;
        public Nullable<float> OdometerEppStop
        {
            get
            {
                return mOdometerEppStop;
            }
        }

        /// <summary>
        /// Records from the last ReadData; null until then or when BaseRepVat returns none, in
        /// which case Recalculate does nothing.
        /// </summary>
        List<RepVatRecord> mRecList;

        /// <summary>
        /// Defines the ResultTable columns and adds DescTable and ExportTable to the data set; rows
        /// are filled later by Recalculate and the description methods.
        /// </summary>
        public EppPoDataSet()
            : base()
        {
            AddColumn(ResultTable, "IdEvent", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "IdWorker", Type.GetType("System.Int32"));

            AddColumn(ResultTable, "IdEventDesc", Type.GetType("System.Int32"));

            AddColumn(ResultTable, "RouteDate", Type.GetType("System.DateTime"));

            AddColumn(ResultTable, "RouteStart", Type.GetType("System.DateTime"));

            AddColumn(ResultTable, "RouteStop", Type.GetType("System.DateTime"));

            AddColumn(ResultTable, "RouteTarget", Type.GetType("System.String"));

            AddColumn(ResultTable, "RouteFrom", Type.GetType("System.String"));

            AddColumn(ResultTable, "RouteTo", Type.GetType("System.String"));

            AddColumn(ResultTable, "RouteFromHtml", Type.GetType("System.String"));

            AddColumn(ResultTable, "RouteToHtml", Type.GetType("System.String"));

            AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));

            AddColumn(ResultTable, "Worker", Type.GetType("System.String"));

            AddColumn(ResultTable, "LatitudeStart", Type.GetType("System.Double"));

            AddColumn(ResultTable, "LongitudeStart", Type.GetType("System.Double"));

            AddColumn(ResultTable, "LatitudeStop", Type.GetType("System.Double"));

            AddColumn(ResultTable, "LongitudeStop", Type.GetType("System.Double"));

            AddColumn(ResultTable, "LocStartTime", Type.GetType("System.Int32"));

            AddColumn(ResultTable, "LocStopTime", Type.GetType("System.Int32"));

            // As filled by Recalculate, Count holds the odometer reading at the route end and
            // CounterStartRoute the reading at its start.
            AddColumn(ResultTable, "Count", Type.GetType("System.Double"));

            AddColumn(ResultTable, "CounterStartRoute", Type.GetType("System.Double"));

            mDescTable = new DataTable();
            mDescTable.BeginInit();
            mDescTable.TableName = "DescTable";
            DataSet.Tables.Add(mDescTable);
            mDescTable.EndInit();

            mExportTable = new DataTable();
            mExportTable.BeginInit();
            mExportTable.TableName = "ExportTable";
            DataSet.Tables.Add(mExportTable);
            AddColumn(mExportTable, "RouteDate", Type.GetType("System.DateTime"));
            AddColumn(mExportTable, "RouteTarget", Type.GetType("System.String"));
            AddColumn(mExportTable, "RouteFrom", Type.GetType("System.String"));
            AddColumn(mExportTable, "RouteTo", Type.GetType("System.String"));
            AddColumn(mExportTable, "Distance", Type.GetType("System.Double"));
            AddColumn(mExportTable, "WorkerName", Type.GetType("System.String"));
            AddColumn(mExportTable, "Count", Type.GetType("System.Double"));
            AddColumn(mExportTable, "CounterStartRoute", Type.GetType("System.Double"));
            mExportTable.EndInit();

            UseResultTable = true;
        }

        #region IReportDataSet members
        /// <summary>
        /// The setter stores a new EppPoParamsObj built from the given value rather than the
        /// caller's object; a value of any other IReportParameters type fails the cast with
        /// InvalidCastException.
        /// </summary>
        public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                mParam = new EppPoParamsObj((EppPoParamsObj)value);
            }
        }

        /// <summary>
        /// Empty until Recalculate has run SetExportTable.
        /// </summary>
        public override DataTable ExportTable
        {
            get
            {
                return mExportTable;
            }
        }

        public override bool ReadData()
        {
            // ResultTable is cleared here and not in Recalculate, which only appends rows.
            ResultTable.Clear();

            IMapDataService mds = null;
            // When the maps module is not loaded, mds stays null and BaseRepVat gets no map data
            // source.
            if (AGS.IsMapsModuleLoaded)
            {
                mds = ModInfo.GetMapDataSource();
            }

            BaseRepVat repVat = new BaseRepVat(mds);

            mRecList = repVat.GetVatReport(mParam);

            // The readings are narrowed to float; the EPP readings stay null when the report has
            // none.
            mOdometerStart = (float)repVat.OdometerOnStart;
            mOdometerStop = (float)repVat.OdometerOnStop;
            mOdometerEppStart = repVat.OdometerOnEppStart.HasValue ? (float)repVat.OdometerOnEppStart : (float?)null;
            mOdometerEppStop = repVat.OdometerOnEppStop.HasValue ? (float)repVat.OdometerOnEppStop : (float?)null;

            // A null list gives RowsFetched -1 and an empty list gives 0, so the two cases stay
            // apart.
            if (mRecList != null)
            {
                RowsFetched = mRecList.Count;
                Tick(RowsFetched);
            }
            else
            {
                RowsFetched = -1;
            }

            if (VatReportGenerated != null)
            {
                VatReportGenerated(null,
                    new VatReportGeneratedEventArgs()
                    {
                        RC = repVat.ResultCode
                    });
            }

            // Saves the default description and the HideAddress flag under these configuration
            // keys on every read, even when no records came back.
            AGS.Config.PutValue("/Reports/EPP_PO/DefaultDesc", mParam.DefaultDescription);
            AGS.Config.PutValue("/Reports/HideAddress", mParam.HideAddress);

            return base.ReadData();
        }

        WorkersCache Workers;
        /// <summary>
        /// Returns false without touching either table when ReadData has produced no record list.
        /// </summary>
        public override bool Recalculate()
        {
            if (mRecList == null)
            {
                return false;
            }

            // Workers is a field because GetWorkerName reads it, and SetEventDesc and ModEventDesc
            // call GetWorkerName too, so Recalculate must have run before them.
            Workers = AGS.CacheMgr.GetCache(DataTypes.CardFiles.cfWorkers) as WorkersCache;

            DataRow row = null;

            foreach (RepVatRecord rec in mRecList)
            {
                row = ResultTable.NewRow();

                // A negative IdEvent and a non-positive IdEventDesc become DBNull; FindRow by id
                // skips DBNull rows, so only rows with a positive description id can be found by
                // ModEventDesc.
                row["IdEvent"] = rec.IdEvent < 0 ? DBNull.Value : (object)rec.IdEvent;
                row["IdWorker"] = rec.IdWorker;
                row["IdEventDesc"] = rec.IdEventDesc <= 0 ? DBNull.Value : (object)rec.IdEventDesc;

                // RouteDate takes the start time, so the date column and the start column hold the
                // same value.
                row["RouteDate"] = rec.RouteStart;
                row["RouteStart"] = rec.RouteStart;
                row["RouteStop"] = rec.RouteStop;
                row["Distance"] = rec.Distance;
                if(rec.IdWorker > 0)
                {
                    row["Worker"] = GetWorkerName(rec.IdWorker);
                }
                else
                {
                    row["Worker"] = DBNull.Value;
                }
                row["LatitudeStart"] = rec.LatitudeStart;
                row["LongitudeStart"] = rec.LongitudeStart;
                row["LatitudeStop"] = rec.LatitudeStop;
                row["LongitudeStop"] = rec.LongitudeStop;
                // Location times are 0 for every row built from a record; only SetEventDesc copies
                // them from existing rows.
                row["LocStartTime"] = 0;
                row["LocStopTime"] = 0;
                // The HTML columns get the same text as the plain route columns.
                row["RouteFromHtml"] = rec.RouteFrom;
                row["RouteFrom"] = rec.RouteFrom;
                row["RouteToHtml"] = rec.RouteTo;
                row["RouteTo"] = rec.RouteTo;
                row["CounterStartRoute"] = rec.OdometerStart;
                row["Count"] = rec.Odometer;
                row["RouteTarget"] = rec.RouteTarget;

                ResultTable.Rows.Add(row);
            }

            // The export table is rebuilt after every recalculation so that it matches
            // ResultTable.
            SetExportTable();
            return true;
        }

        /// <summary>
        /// Returns "Name LastName" for a worker found in the cache, e.g. Name "A" and LastName "B"
        /// give "A B". It returns DBNull for a non-positive id or an id the cache lacks. Workers
        /// must already be set.
        /// </summary>
        private object GetWorkerName(int idDriver)
        {
            if (idDriver <= 0)
            {
                return DBNull.Value;
            }

            WorkerCacheObj worker = Workers.TryGetItem(idDriver);

            if (worker == null)
            {
                return DBNull.Value;
            }

            return String.Format("{0} {1}", worker.Name, worker.LastName);
        }

        private void SetExportTable()
        {
            // Clearing first keeps repeated calls from piling up rows; rows are copied in
            // ResultTable order.
            mExportTable.Rows.Clear();
            foreach(DataRow r in ResultTable.Rows)
            {
                DataRow row = mExportTable.NewRow();

                row["RouteDate"] = r["RouteDate"];

                // A row without a target gets the current default description in the export only;
                // ResultTable keeps DBNull.
                if (r["RouteTarget"] != DBNull.Value)
                {
                    row["RouteTarget"] = r["RouteTarget"];
                }
                else
                {
                    row["RouteTarget"] = mParam.DefaultDescription;
                }
                row["RouteFrom"] = r["RouteFrom"];
                row["RouteTo"] = r["RouteTo"];
                row["Distance"] = r["Distance"];
                row["WorkerName"] = r["Worker"];
                row["CounterStartRoute"] = r["CounterStartRoute"];
                row["Count"] = r["Count"];

                mExportTable.Rows.Add(row);
            }
        }
        #endregion

        #region public methods - manipulate of routes description
        //*****************************************************************

        /// <summary> Задава текст описание за маршрут за превозно средство за даден период.
        /// </summary>
        /// <param name="from">
        /// Начало на маршрута.
        /// </param>
        /// <param name="to">
        /// Край на маршрута.
        /// </param>
        /// <param name="len">
        /// Изминато разстояние за периода от from до to.
        /// </param>
        /// <param name="target">
        /// Целта на маршрута.
        /// </param>
        /// <param name="idDriver">
        /// Идент. на шофьор на ТС.
        /// </param>
        /// <remarks>
        /// Обекта на който е зададен маршрута се задава
        /// директно от променливата mParam.
        /// </remarks>
        public DataRow SetEventDesc(DateTime from, DateTime to, float len, int idDriver, string target)
        {
            SqlStmt cmd = null;
            SqlConnection conn = null;

            try
            {
                int ndx;
                // Both ends must match exactly: from against a RouteStart value and to against a
                // RouteStop value. A time that falls inside a route finds nothing, so the method
                // shows an error and returns null.
                DataRow rowStart = FindRow(from, "RouteStart", out ndx);
                int ndxTo;
                DataRow rowStop = FindRow(to, "RouteStop", out ndxTo);
                if (rowStart == null || rowStop == null)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.RouteToDescNotFound"],
                        LC.Localizer["Messages.Error"],
                        MessageBoxButtons.OK,
                        MessageBoxIconA.Error);
                    return null;
                }

                // conn is assigned only after the row lookups, so on the early return the finally
                // block passes a null connection to Unlock.
                conn = AGS.SqlConn;

                cmd = new SqlStmt(conn);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Query = "addEventDescription";

                const string paramIdEventDesc = "@idEventDesc";
                const string paramIdMeasureObject = "@idMeasureObject";
                const string paramStart = "@start";
                const string paramStop = "@stop";
                const string paramTarget = "@target";
                const string paramDistance = "@distance";
                const string paramIdWorker = "@idWorker";

                // The return value parameter is added first because GetValue(0) reads the new
                // description id from position 0 after execution.
                cmd.AddParameter(paramIdEventDesc, SqlDbType.Int, ParameterDirection.ReturnValue);
                cmd.AddParameter(paramIdMeasureObject, SqlDbType.Int, mParam.MOID);
                
                // A non-positive driver id is sent as SQL NULL.
                if(idDriver > 0)
                {
                    cmd.AddParameter(paramIdWorker, SqlDbType.Int, idDriver);
                }
                else
                {
                    cmd.AddParameter(paramIdWorker, SqlDbType.Int, SqlInt32.Null);
                }

                cmd.AddParameter(paramStart, SqlDbType.DateTime, from);
                cmd.AddParameter(paramStop, SqlDbType.DateTime, to);
                cmd.AddParameter(paramDistance, SqlDbType.Real, len);
                // The NChar size is taken from target.Length, so a null target throws
                // NullReferenceException, which the SqlException handler does not catch.
                cmd.AddParameter(paramTarget, SqlDbType.NChar, target.Length, target);

                cmd.ExecuteNonQuery();

                int idDesc = (int)cmd.GetValue(0);

                // The new row merges the replaced rows: start coordinates, start time and
                // RouteFrom come from rowStart, the end ones from rowStop, and distance, target
                // and driver come from the arguments.
                DataRow newRow = ResultTable.NewRow();
                newRow["IdEvent"] = DBNull.Value;

                if (idDriver > 0)
                {
                    newRow["IdWorker"] = idDriver;
                }
                else
                {
                    newRow["IdWorker"] = DBNull.Value;
                }

                newRow["IdEventDesc"] = idDesc;
                newRow["RouteDate"] = from;
                newRow["RouteStart"] = from;
                newRow["RouteStop"] = to;
                newRow["RouteTarget"] = target;
                newRow["RouteFrom"] = rowStart["RouteFrom"];
                newRow["RouteTo"] = rowStop["RouteTo"];
                newRow["RouteFromHtml"] = rowStart["RouteFromHtml"];
                newRow["RouteToHtml"] = rowStop["RouteToHtml"];
                newRow["Distance"] = len;
                newRow["Worker"] = GetWorkerName(idDriver);
                newRow["LatitudeStart"] = rowStart["LatitudeStart"];
                newRow["LongitudeStart"] = rowStart["LongitudeStart"];
                newRow["LatitudeStop"] = rowStop["LatitudeStop"];
                newRow["LongitudeStop"] = rowStop["LongitudeStop"];
                newRow["LocStartTime"] = rowStart["LocStartTime"];
                newRow["LocStopTime"] = rowStop["LocStopTime"];
                // The start reading comes from the first replaced row, the end reading from the
                // last.
                newRow["CounterStartRoute"] = rowStart["CounterStartRoute"];
                newRow["Count"] = rowStop["Count"];

                //Премахва всички редове в межите на новото събитие
                for (int i = ndxTo; i >= ndx; i--)
                {
                    // Rows are removed from the highest index down so the lower indexes stay
                    // valid; e.g. ndx 2 and ndxTo 4 remove rows 4, 3 and 2, and the new row is
                    // then inserted at index 2.
                    ResultTable.Rows.RemoveAt(i);
                }
                //добавя новия ред
                ResultTable.Rows.InsertAt(newRow, ndx);

                return newRow;
            }
            catch (SqlException e)
            {
                Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);

                // SQL Server gives error number 50000 to RAISERROR calls that pass message text;
                // state 10 is shown as a duplicate description, and any other SQL error is shown
                // with its message appended.
                if (e.Number == 50000 && e.State == 10)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.DuplicateRouteDesc"],
                        LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK,
                        MessageBoxIconA.Error);
                }
                else
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                        LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK,
                        MessageBoxIconA.Error);
                }

                return null;
            }
            finally
            {
                // Runs on every exit path, so the command is closed and the connection unlocked
                // after errors and early returns too.
                if (cmd != null)
                {
                    cmd.Close();
                }
                AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Изтрива описанието за маршрут за превозно средство за даден период.
        /// </summary>
        /// <param name="idDesc">
        /// Идентификаторът на описанието.
        /// </param>
        /// <returns>
        /// Булева стойност указваща дали трасето е успешно изтрито.
        /// </returns>
        public bool DelEventDesc(int idDesc)
        {
            SqlStmt cmd = null;
            SqlConnection conn = null;

            try
            {
                int ndx;
                DataRow r = FindRow(idDesc, out ndx);
                
                conn = AGS.SqlConn;

                cmd = new SqlStmt(conn);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Query = "delEventDescription";

                const string paramIdEventDesc = "@idDescription";
                
                cmd.AddParameter(paramIdEventDesc, SqlDbType.Int, idDesc);

                // A negative count from ExecuteNonQuery is reported as a failure with a message
                // box; zero or more counts as success.
                if (cmd.ExecuteNonQuery() >= 0)
                {
                    return true;
                }

                TorlafenMessageBox.Show(LC.Localizer["Messages.DelEventDescError"],
                    LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);

                return false;
            }
            catch (SqlException e)
            {
                Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                    LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);

                return false;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Close();
                }
                AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Редакция на описанието за маршрут за превозно средство за даден период.
        /// </summary>
        /// <param name="idDesc">
        /// Индентификатор на описанието.
        /// </param>
        /// <param name="len">
        /// Изминато разстояние за периода от from до to.
        /// </param>
        /// <param name="target">
        /// Целта на маршрута.
        /// </param>
        /// <param name="idDriver">
        /// Идент. на шофьор на ТС.
        /// </param>
        /// <returns>
        /// DataRow
        /// </returns>
        public DataRow ModEventDesc(int idDesc, float len, int idDriver, string target)
        {
            SqlStmt cmd = null;
            SqlConnection conn = null;

            try
            {
                int ndx;
                DataRow r = FindRow(idDesc, out ndx);

                // Without a ResultTable row carrying this description id, nothing is sent to the
                // database and null is returned.
                if (r == null)
                {
                    return null;
                }

                conn = AGS.SqlConn;

                cmd = new SqlStmt(conn);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Query = "modEventDescription";

                const string paramIdEventDesc = "@idEventDescription";
                const string paramTarget = "@info";
                const string paramDistance = "@distance";
                const string paramIdWorker = "@idWorker";

                cmd.AddParameter(paramIdEventDesc, SqlDbType.Int, idDesc);

                if (idDriver > 0)
                {
                    cmd.AddParameter(paramIdWorker, SqlDbType.Int, idDriver);
                }
                else
                {
                    cmd.AddParameter(paramIdWorker, SqlDbType.Int, SqlInt32.Null);
                }

                cmd.AddParameter(paramDistance, SqlDbType.Real, len);
                cmd.AddParameter(paramTarget, SqlDbType.NChar, target.Length, target);

                // The row changes only after the procedure succeeds, so on failure ResultTable
                // keeps its old values; IdWorker is stored as given, while a non-positive id turns
                // Worker into DBNull.
                if (cmd.ExecuteNonQuery() >= 0)
                {
                    r["Distance"] = len;
                    r["IdWorker"] = idDriver;
                    r["Worker"] = GetWorkerName(idDriver);
                    r["RouteTarget"] = target;
                   
                    return r;
                }

                TorlafenMessageBox.Show(LC.Localizer["Messages.ModEventDescError"],
                    LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);

                return null;
            }
            catch (SqlException e)
            {
                Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                    LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);

                return null;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Close();
                }
                AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Linear search for the first row whose IdEventDesc equals idDesc; rows holding DBNull are
        /// skipped. When none matches, ndx is -1 and the result is null.
        /// </summary>
        private DataRow FindRow(int idDesc, out int ndx)
        {
            for (int i = 0; i < ResultTable.Rows.Count; i++)
            {
                DataRow r = ResultTable.Rows[i];
                if (r["IdEventDesc"] != DBNull.Value && idDesc == (int)r["IdEventDesc"])
                {
                    ndx = i;
                    return r;
                }
            }

            ndx = -1;
            return null;
        }

        /// <summary>
        /// Linear search for the first row whose colName value equals dt exactly, down to the tick;
        /// when none matches, ndx is -1 and the result is null. The cell is cast to DateTime, so a
        /// DBNull in that column throws.
        /// </summary>
        private DataRow FindRow(DateTime dt, string colName, out int ndx)
        {
            for (int i = 0; i < ResultTable.Rows.Count; i++)
            {
                DataRow r = ResultTable.Rows[i];
                                
                if(dt == (DateTime)r[colName])
                {
                    ndx = i;
                    return r;
                }
            }

            ndx = -1;
            return null;
        }

        /// <summary>
        /// Returns the first DescTable row whose start-to-stop range contains rStart, counting both
        /// ends, or null. E.g. start 08:00 and stop 09:00 match 08:00 and 09:00 but not 09:01.
        /// </summary>
        private DataRow FindDesc(DateTime rStart)
        {
            foreach (DataRow r in mDescTable.Rows)
            {
                if (rStart >= (DateTime)r["start"] && rStart <= (DateTime)r["stop"])
                {
                    return r;
                }
            }

            return null;
        }
        #endregion

    }
}
