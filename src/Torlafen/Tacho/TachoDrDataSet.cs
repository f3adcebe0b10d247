/*
 * Loads the tachograph driver report data for one parameter set. ReadData first turns the
 * parameter tag filter into a list of worker ids, then runs two queries on one locked connection:
 * one status row per worker into MainList, and the worker's downloaded files within the report
 * period into FileList. Both queries splice the same id string into an IN clause and bind the same
 * start and stop dates, so both lists cover the same workers and the same period. Recalculate only
 * switches the base report to its result table, whose display columns are declared in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;


using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Reports;

namespace Torlafen.Tacho
{
    public class TachoDrDataSet : ReportDataSet
    {
        /// <summary>
        /// Private copy made by the Parameters setter; ReadData takes the tag filter, the worker id
        /// string and DateStart/DateStop from it.
        /// </summary>
        private TachoDrParamsObj mParam;
        /// <summary>
        /// One entry per TachoDriverStatus row, in worker id then last-load order; cleared at the
        /// start of every ReadData.
        /// </summary>
        internal List<TachoDriverItemRow> MainList = new List<TachoDriverItemRow>();
        /// <summary>
        /// One entry per downloaded file that matches the period, in worker id then load date
        /// order; also cleared on every ReadData.
        /// </summary>
        internal List<TachoDriverFileRow> FileList = new List<TachoDriverFileRow>();

        /// <summary>
        /// Declares the columns of the base ResultTable that the report displays; rows are not
        /// filled here.
        /// </summary>
        public TachoDrDataSet()
        {
            //Columns for display
            base.AddColumn(ResultTable, "WorkerName", System.Type.GetType("System.String"));
            base.AddColumn(ResultTable, "FilesCnt", System.Type.GetType("System.Int32"));
            base.AddColumn(ResultTable, "Last", System.Type.GetType("System.DateTime"));
            base.AddColumn(ResultTable, "Next", System.Type.GetType("System.DateTime"));
            base.AddColumn(ResultTable, "State", System.Type.GetType("System.Int32"));
        }

        public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                // The value is copied through the copy constructor, so later changes to the
                // caller's object do not reach this dataset; a value of any other parameter type
                // fails the cast.
                mParam = new TachoDrParamsObj((TachoDrParamsObj)value);
            }
        }

        public override bool ReadData()
        {
            // Counters and lists are reset before any early return, so a failed read leaves no
            // rows from an earlier run.
            RowsFetched = 0;
            MainList.Clear();
            FileList.Clear();

            // A null id list or an empty id string ends the read with false before any connection
            // is taken.
            List<int> list = mParam.GetMOListFiltrByTags();
            if (list == null)
                return false;
            string str = mParam.GetIdsMOStr(list);
            if (string.IsNullOrEmpty(str))
                return false;

            SqlStmt stmt = null;
            // This connection is handed back through SqlConnMgr.Unlock in the finally block,
            // whether the queries succeed or fail.
            SqlConnection connection = AGS.SqlConn;
            try
            {
                //MainList
                stmt = new SqlStmt(connection);
                stmt.InitQuery();
                // The cnt subquery applies the same period test as the file query below, counting
                // each worker's matching files at the time of this query.
                stmt.Append(
                    @" SELECT tvs.idWorker, tvs.lastLoadDate, tvs.nextLoadDate, tvs.status, 
          (select count(*) from TachoDriverFiles t where t.idWorker = tvs.idWorker AND (t.dateFrom BETWEEN @start and @stop OR t.dateFrom is null OR t.dateTo BETWEEN @start AND @STOP OR (t.dateFrom < @start AND t.dateTo > @stop))) as cnt,
          tvs.autoDownload, tvs.downloadedBytesCount, tvs.rfid ");
                stmt.Append(" FROM TachoDriverStatus tvs ");
                stmt.AppendFormat("   WHERE tvs.idWorker IN ({0}) ", str);
                stmt.Append(" order by tvs.idWorker, tvs.lastLoadDate ");
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    TachoDriverItemRow row = new TachoDriverItemRow();
                    row.IdWorker = stmt.GetInt32(0);
                    // Missing load dates stay null instead of being read as a DateTime.
                    if (stmt.IsNull(1))
                        row.LastLoad = null;
                    else row.LastLoad = stmt.GetDateTime(1);
                    if (stmt.IsNull(2))
                        row.NextLoad = null;
                    else row.NextLoad = stmt.GetDateTime(2);
                    // The stored integer status is cast straight to TachoStatus without a range
                    // check.
                    row.Status = (TachoStatus)stmt.GetInt32(3);
                    row.Count = stmt.GetInt32(4);
                    row.AutoDownload = stmt.GetBoolean(5);
                    row.DownloadedBytesCount = stmt.GetInt32(6);
                    row.RFID = stmt.GetInt64(7);
                    MainList.Add(row);
                }
                stmt.CloseReader();
                stmt.Close();



                //FileList
                stmt = new SqlStmt(connection);
                stmt.InitQuery();
                stmt.Append(@" select t.idWorker, RTRIM(t.fileName), t.loadDate, t.dateFrom, t.dateTo, t.idTachoDriverFiles from TachoDriverFiles t  ");
                stmt.AppendFormat("   WHERE t.idWorker IN ({0}) ", str);
                // A file is kept when its start or end falls inside the period, or when it has no
                // start date at all; a file spanning the whole period with both dates outside is
                // matched as well.
                stmt.Append("   AND (t.dateFrom BETWEEN @start and @stop  OR t.dateFrom is null OR t.dateTo BETWEEN @start AND @STOP OR (t.dateFrom < @start AND t.dateTo > @stop)) ");
                stmt.Append(" order by t.idWorker, t.loadDate ");
                // Example with a period of 1 to 31 March: a file from 25 Feb to 5 Mar is kept
                // because its end falls inside; a file from 1 Jan to 1 Feb is dropped; BETWEEN
                // includes both ends.
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    TachoDriverFileRow row = new TachoDriverFileRow();
                    row.IdWorker = stmt.GetInt32(0);
                    row.FileName = stmt.GetString(1);
                    row.LoadDate = stmt.GetDateTime(2);
                    row.DateFrom = (stmt.IsNull(3)) ? (DateTime?)null : stmt.GetDateTime(3);
                    row.DateTo = (stmt.IsNull(4)) ? (DateTime?)null : stmt.GetDateTime(4);
                    row.Id = stmt.GetInt32(5); //idTachoDriverFiles
                    FileList.Add(row);
                    // RowsFetched counts file rows only; status rows in MainList are not counted.
                    RowsFetched++;
                }
                stmt.CloseReader();
                stmt.Close();


            }
            catch (SqlException sqlex)
            {
                stmt.Close();
                // A SQL error is logged and reported as false; the lists keep any rows read before
                // the failure.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sqlex);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
                AGS.SqlConnMgr.Unlock(connection);
            }

            return true;
        }
        public override bool Recalculate()
        {
            // Recalculate does not touch MainList or FileList; it only sets the report to use
            // ResultTable and always returns true.
            RecalcPrintTable();
            UseResultTable = true;
            return true;
        }
        public void RecalcPrintTable()
        {
        }
    }
}
