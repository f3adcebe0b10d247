/*
 * Holds the SQL Server reads and writes for e-toll balance alert definitions and the workers who
 * receive them, all through the SqlStmt wrapper on AGS.SqlConn. GetAlerts reads the non-archived
 * definitions and then calls GetAlertReceivers, which attaches each receiver row to its definition
 * in the list. CreateAlert and UpdateAlert run their definition procedure inside a transaction,
 * then pass the same statement to UpdateAlertReceivers, which re-prepares it for each batch of
 * added, deleted and updated receivers before the commit. Every method catches SqlException, logs
 * it and shows a message box instead of rethrowing, so callers cannot tell a failure from an empty
 * or unchanged result.
 */
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using FentaTo.Log;

namespace Torlafen.CardFiles.ETollBalance.Database
{
    internal static class ETollBalanceDatabaseHelper
    {
        #region Alerts

        /// <summary>
        /// Returns every non-archived definition with its receivers filled in. If the read fails
        /// partway, the definitions read so far are still returned and still get their receivers
        /// loaded.
        /// </summary>
        internal static List<ETollBalanceAlertDefinition> GetAlerts()
        {
            List<ETollBalanceAlertDefinition> alerts = new List<ETollBalanceAlertDefinition>();

            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();

                // The column order here fixes the ordinals 0 to 3 used by the GetInt32 and
                // GetBoolean calls below, so both must change together.
                stmt.Query = "SELECT e.idETollBalanceAlertDefinition, e.idETollBalance, e.alertAmount, isDefault " +
                             "FROM dbo.ETollBalanceAlertDefinition e " +
                             "WHERE e.archived = 0";
                stmt.Execute();

                while (stmt.Read())
                {
                    ETollBalanceAlertDefinition alert = new ETollBalanceAlertDefinition();
                    alert.IdETollBalanceAlertDefinition = stmt.GetInt32(0);
                    alert.IdETollBalance = stmt.GetInt32(1);
                    alert.AlertAmount = stmt.GetInt32(2);
                    alert.IsDefault = stmt.GetBoolean(3);

                    alerts.Add(alert);
                }
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"]);
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }

            // Runs after the first statement is closed and uses its own statement, so receivers
            // are attached by matching definition ids in memory rather than through a join.
            GetAlertReceivers(alerts);

            return alerts;
        }

        /// <summary>
        /// Inserts the definition, copies its new id onto the object and its receivers, and then
        /// saves the receiver changes. On a SqlException everything is rolled back and the
        /// exception is not rethrown, so the caller's object may already hold an id that was never
        /// committed.
        /// </summary>
        internal static void CreateAlert(ETollBalanceAlertDefinition alert)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.BeginTransaction();

                stmt.CommandType = CommandType.StoredProcedure;
                stmt.Query = "addETollBalanceAlertDefinition";
                stmt.AddParameter("@idETollBalance", SqlDbType.Int);
                stmt.AddParameter("@alertAmount", SqlDbType.Int);
                // The procedure's return value carries the new definition id, which is read by
                // name after ExecuteNonQuery.
                stmt.AddParameter("@idETollBalanceAlertDefinition", SqlDbType.Int, ParameterDirection.ReturnValue);
                stmt.PrepareQuery();

                // SetValue indexes follow the order of the AddParameter calls. Index 2 is the
                // return-value slot and is left unset.
                stmt.SetValue(0, alert.IdETollBalance);
                stmt.SetValue(1, alert.AlertAmount);
                stmt.ExecuteNonQuery();
                alert.IdETollBalanceAlertDefinition = (int)stmt.GetValue("@idETollBalanceAlertDefinition");

                // New receivers have no parent id until the insert above returns one. For example,
                // if the procedure returns 42, every receiver is stamped with 42 before
                // UpdateAlertReceivers passes that value to addETollBalanceAlertReceiver.
                foreach (ETollBalanceAlertReceiver r in alert.ETollBalanceAlertReceivers)
                {
                    r.IdETollBalanceAlertDefinition = alert.IdETollBalanceAlertDefinition;
                }
                UpdateAlertReceivers(stmt, alert);

                // The commit comes after the receiver changes, so a failing receiver statement
                // sends control to the Rollback instead of leaving a committed definition without
                // its receivers.
                stmt.Commit();
            }
            catch (SqlException ex)
            {
                // AGS.SqlConn throws SqlException before the statement is created, so stmt can still
                // be null at this point.
                if (stmt != null)
                    stmt.Rollback();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"]);
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
        }

        /// <summary>
        /// Sends only the id and the alert amount. A changed IdETollBalance is not written by this
        /// procedure.
        /// </summary>
        internal static void UpdateAlert(ETollBalanceAlertDefinition alert)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.BeginTransaction();

                stmt.CommandType = CommandType.StoredProcedure;
                stmt.Query = "modETollBalanceAlertDefinition";
                stmt.AddParameter("@idETollBalanceAlertDefinition", SqlDbType.Int);
                stmt.AddParameter("@alertAmount", SqlDbType.Int);
                stmt.PrepareQuery();

                stmt.SetValue(0, alert.IdETollBalanceAlertDefinition);
                stmt.SetValue(1, alert.AlertAmount);
                stmt.ExecuteNonQuery();

                UpdateAlertReceivers(stmt, alert);

                stmt.Commit();
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Rollback();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"]);
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
        }

        /// <summary>
        /// Runs a single procedure call with no transaction and does not touch the receiver lists
        /// held in memory.
        /// </summary>
        internal static void DeleteAlert(int idETollBalanceAlertDefinition)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.CommandType = CommandType.StoredProcedure;
                stmt.Query = "delETollBalanceAlertDefinition";
                stmt.AddParameter("@idETollBalanceAlertDefinition", SqlDbType.Int);
                stmt.PrepareQuery();

                stmt.SetValue(0, idETollBalanceAlertDefinition);
                stmt.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"]);
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
        }

        #region Receivers

        /// <summary>
        /// Loads the non-archived receivers for all definitions in one query and adds each one to
        /// the list entry with the same definition id.
        /// </summary>
        internal static void GetAlertReceivers(List<ETollBalanceAlertDefinition> alerts)
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();

                // The name is built as trimmed last name, a space, then trimmed first name. The
                // subquery uses DISTINCT, so a person with several push configurations still joins
                // once and each receiver row appears once. CROSS APPLY turns the presence of a
                // match into a bit.
                stmt.Query = " SELECT e.idETollBalanceAlertReceiver, e.idETollBalanceAlertDefinition, e.idWorker, e.msgType, " +
                             "        RTRIM(p.lastName) + ' ' + RTRIM(p.name) as name, RTRIM(p.cellPhone), RTRIM(p.email), push.hasPushConfigured " +
                             " FROM dbo.ETollBalanceAlertReceiver e " +
                             " JOIN dbo.WorkersNew w on w.idUser = e.idWorker " +
                             " JOIN dbo.Persons p on p.idUser = w.idUser " +
                             " LEFT JOIN (SELECT DISTINCT idPerson FROM dbo.PushNotificationCfg) pnc on pnc.idPerson = p.idUser " +
                             " CROSS APPLY (SELECT cast(CASE WHEN pnc.idPerson IS NOT NULL THEN 1 ELSE 0 END as bit) hasPushConfigured) push " +
                             " WHERE e.archived = 0";

                stmt.Execute();
                while (stmt.Read())
                {
                    ETollBalanceAlertReceiver r = new ETollBalanceAlertReceiver();
                    r.IdETollBalanceAlertReceiver = stmt.GetInt32(0);
                    r.IdETollBalanceAlertDefinition = stmt.GetInt32(1);
                    r.IdWorker = stmt.GetInt32(2);
                    // msgType is read as a one-byte value and cast straight to AlarmMsgType, with
                    // no check that the value is defined in that enum.
                    r.AlarmMsgTypes = (AlarmMsgType)stmt.GetInt8(3);
                    r.WorkerName = stmt.GetString(4);
                    // A null phone or email column becomes a null string instead of raising an
                    // error.
                    r.WorkerPhoneNumber = stmt.GetString(5, null);
                    r.WorkerEMail = stmt.GetString(6, null);
                    r.WorkerHasPushConfigured = stmt.GetBoolean(7);

                    // A receiver whose definition is missing from the list, such as one whose
                    // definition failed to load, is dropped.
                    if (alerts.Any(x => x.IdETollBalanceAlertDefinition == r.IdETollBalanceAlertDefinition))
                    {
                        alerts.First(x => x.IdETollBalanceAlertDefinition == r.IdETollBalanceAlertDefinition).ETollBalanceAlertReceivers.Add(r);
                    }
                }
                stmt.Close();
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"]);
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
        }

        /// <summary>
        /// Applies the receiver changes tracked on the definition using the caller's statement, in
        /// a fixed order: inserts, then deletes, then updates. Each batch prepares the procedure
        /// once and then rebinds values and executes it once per receiver. Nothing runs when no
        /// receiver has changed.
        /// </summary>
        private static void UpdateAlertReceivers(SqlStmt stmt, ETollBalanceAlertDefinition alert)
        {
            if (!alert.HasAnyReceiverChanged)
            {
                return;
            }

            if (alert.HasReceiversAdded)
            {
                PrepareAddETollBalanceAlertReceiverStatement(stmt);
                foreach (ETollBalanceAlertReceiver r in alert.ReceiversAdded)
                {
                    stmt.SetValue(0, r.IdETollBalanceAlertDefinition);
                    stmt.SetValue(1, r.IdWorker);
                    // The message type goes to a TinyInt parameter, matching the one-byte read in
                    // GetAlertReceivers.
                    stmt.SetValue(2, r.AlarmMsgTypes);
                    stmt.ExecuteNonQuery();
                    // The new receiver id is written back so that a later update or delete of the
                    // same object can target its row.
                    r.IdETollBalanceAlertReceiver = (int)stmt.GetValue("@idETollBalanceAlertReceiver");
                }
            }

            if (alert.HasReceiversDeleted)
            {
                PrepareDeleteETollBalanceAlertReceiverStatement(stmt);
                foreach (ETollBalanceAlertReceiver r in alert.ReceiversDeleted)
                {
                    stmt.SetValue(0, r.IdETollBalanceAlertReceiver);
                    stmt.ExecuteNonQuery();
                }
            }

            if (alert.HasReceiversUpdated)
            {
                PrepareUpdateETollBalanceAlertReceiverStatement(stmt);
                foreach (ETollBalanceAlertReceiver r in alert.ReceiversUpdated)
                {
                    stmt.SetValue(0, r.IdETollBalanceAlertReceiver);
                    stmt.SetValue(1, r.AlarmMsgTypes);
                    stmt.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reset runs first so that the statement left over from the previous command can be
        /// redefined for this procedure before the SetValue indexes 0 to 2 are used.
        /// </summary>
        private static void PrepareAddETollBalanceAlertReceiverStatement(SqlStmt stmt)
        {
            stmt.Reset();

            stmt.CommandType = CommandType.StoredProcedure;
            stmt.Query = "addETollBalanceAlertReceiver";
            stmt.AddParameter("@idETollBalanceAlertDefinition", SqlDbType.Int);
            stmt.AddParameter("@idWorker", SqlDbType.Int);
            stmt.AddParameter("@msgType", SqlDbType.TinyInt);
            // Index 3 is the return value that holds the new receiver id. The caller reads it by
            // name.
            stmt.AddParameter("@idETollBalanceAlertReceiver", SqlDbType.Int, ParameterDirection.ReturnValue);
            stmt.PrepareQuery();
        }

        /// <summary>
        /// Sets up the delete procedure with the receiver id as its only input, bound at index 0 by
        /// the caller.
        /// </summary>
        private static void PrepareDeleteETollBalanceAlertReceiverStatement(SqlStmt stmt)
        {
            stmt.Reset();

            stmt.CommandType = CommandType.StoredProcedure;
            stmt.Query = "delEtollBalanceAlertReceiver";
            stmt.AddParameter("@idETollBalanceAlertReceiver", SqlDbType.Int);
            stmt.PrepareQuery();
        }

        /// <summary>
        /// Sets up the update procedure. Only the message type can change; the worker and the
        /// parent definition are not sent.
        /// </summary>
        private static void PrepareUpdateETollBalanceAlertReceiverStatement(SqlStmt stmt)
        {
            stmt.Reset();

            stmt.CommandType = CommandType.StoredProcedure;
            stmt.Query = "modETollBalanceAlertReceiver";
            stmt.AddParameter("@idETollBalanceAlertReceiver", SqlDbType.Int);
            stmt.AddParameter("@msgType", SqlDbType.TinyInt);
            stmt.PrepareQuery();
        }

        /// <summary>
        /// Sets HasPushConfigured to true on each worker whose Index equals a person id found in
        /// the push configuration table. For example, a row with idPerson 7 flags the worker with
        /// Index 7. Flags are never reset to false, and workers with no matching row are left as
        /// they were.
        /// </summary>
        internal static void UpdateWorkerPushData(List<WorkerListItem> workersList)
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();

                stmt.Query = "SELECT DISTINCT idPerson FROM dbo.PushNotificationCfg";

                stmt.Execute();
                while (stmt.Read())
                {
                    var idPerson = stmt.GetInt32(0);
                    // Worker Index is compared with person ids here, just as the receiver query
                    // joins workers to persons through idUser.
                    var item = workersList.FirstOrDefault(w => w.Index == idPerson);
                    if (item != null)
                    {
                        item.HasPushConfigured = true;
                    }
                }
                stmt.Close();
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"]);
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
        }
        #endregion
        #endregion
    }
}
