/*
 * Loads the generated reports tied to one mail report, each joined to the workers linked to it,
 * and turns every result row into a BaseGeneratedReport. ReadWorkerReports is the only entry
 * point. On a SQL error it logs, shows a localized message box and returns null instead of a list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using FentaTo.Log;

using Torlafen.Kernel;
using FentaTo.SqlRelatedExtension;

using Torlafen.LangTools;

using Torlafen.DBTools;

namespace Torlafen.CardFiles
{
    public class BaseGeneratedReport
    {
        public int IdGenReport;
        public int IdMailReport;
        public int GenTime;
        public DateTime GenDate;
        public DateTime RangeStart;
        public DateTime RangeStop;
        public int IdWorker;

        /// <summary>
        /// An idWorker of zero or less skips the worker filter, so rows for all linked workers come
        /// back. Because of the join, one report linked to three workers yields three entries that
        /// differ only in IdWorker. No match gives an empty list, not null.
        /// </summary>
        public static List<BaseGeneratedReport> ReadWorkerReports(int idWorker, int idMailReport)
        {
            List<BaseGeneratedReport> repWorkers = new List<BaseGeneratedReport>();
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Query = @" SELECT g.idGenReport, g.genTime, g.genDate, g.rangeStart, g.rangeStop, rw.idWorker " +
                             @" FROM GeneratedReports g, RelWorkersGeneratedReports rw " +
                             @" WHERE g.idMailReport = @idMailReport AND g.idGenReport = rw.idGenReport ";
                if (idWorker > 0)
                    stmt.Query += @"AND rw.idWorker = @idWorker ";
                
                stmt.AddParameter("@idMailReport", SqlDbType.Int, idMailReport);
                // @idWorker is added as a parameter in both cases, but the query text only
                // references it when the filter clause was appended above.
                stmt.AddParameter("@idWorker", SqlDbType.Int, idWorker);
                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    BaseGeneratedReport repWorker = new BaseGeneratedReport();
                    repWorker.IdGenReport = stmt.GetInt32(0);
                    // The mail report id is not in the select list, so it is copied from the
                    // argument.
                    repWorker.IdMailReport = idMailReport;
                    repWorker.GenTime = stmt.GetInt32(1);
                    repWorker.GenDate = stmt.GetDateTime(2);
                    repWorker.RangeStart = stmt.GetDateTime(3);
                    repWorker.RangeStop = stmt.GetDateTime(4);
                    repWorker.IdWorker = stmt.GetInt32(5);

                    repWorkers.Add(repWorker);
                }

                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
            return repWorkers;
        }
    }
}
