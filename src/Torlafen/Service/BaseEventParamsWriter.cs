/*
 * Saves one threshold event condition by running a stored procedure inside its own transaction.
 * The caller fills the public fields and then calls Save, which picks the procedure from
 * ChangeType. AddNew and Continue read the new condition id from the procedure's return value and
 * store it in Params.IdEventCondition. Update changes the row named by IdCurrentCondition and
 * returns no id. On a SqlException each path logs it, shows a localized message, tries a rollback
 * and returns false.
 */
using System.Data.SqlTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using System.Data;
using Torlafen.LangTools;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;

namespace Torlafen.Service
{
    /// <summary>
    /// Writes one condition with the stored procedure chosen by ChangeType.
    /// </summary>
    class BaseEventParamsWriter
    {
        public SqlInt32 IdMeasureObject;
        /// <summary>
        /// The existing condition that Continue follows on from and Update overwrites. AddNew does
        /// not read it.
        /// </summary>
        public int IdCurrentCondition;
        /// <summary>
        /// Read only by the AddNew path; Continue and Update send no aggregation id.
        /// </summary>
        public int IdAggregateValue;
        /// <summary>
        /// Must be set before Save, because every path reads its parameter id, sign, start, stop,
        /// value and off flag.
        /// </summary>
        public EventConditionParams Params;
        public AggChangeType ChangeType;

        /// <summary>
        /// Returns the chosen path's result, which is true only after its transaction has
        /// committed.
        /// </summary>
        public bool Save()
        {
            // An unrecognised change type writes nothing and reports failure.
            switch (ChangeType)
            {
                case AggChangeType.AddNew:
                    return SaveNewCondition();
                case AggChangeType.Continue:
                    return ContinueCurrent();
                case AggChangeType.Update:
                    return UpdateCondition();
                default:
                    return false;
            }
        }

        #region Save New Condition

        /// <summary>
        /// Inserts a condition and copies the id the procedure returns back into Params.
        /// </summary>
        private bool SaveNewCondition()
        {
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                // The transaction is opened before the command is set up, so the procedure call
                // runs inside it and the Rollback in the catch has something to undo.
                qry.BeginTransaction();
                qry.CommandType = CommandType.StoredProcedure;
                qry.Query = "addEventConditionEx";
                // The new id arrives as the procedure's return value, not as a result set.
                qry.AddParameter("@idEventCondition", SqlDbType.Int, ParameterDirection.ReturnValue);
                qry.AddParameter("@idParameter", SqlDbType.Int, Params.IdParameter);
                qry.AddParameter("@idAggregateValue", SqlDbType.Int, IdAggregateValue);
                // The BoolSign enum is sent as a tiny integer, the same form the readers cast back
                // with GetInt8.
                qry.AddParameter("@idSign", SqlDbType.TinyInt, Params.Sign);
                qry.AddParameter("@start", SqlDbType.DateTime, Params.StartTime);
                // A missing stop time is sent as database null so the condition stays open-ended.
                if (Params.StopTime.HasValue)
                {
                    qry.AddParameter("@stop", SqlDbType.DateTime, Params.StopTime.Value);
                }
                else
                {
                    qry.AddParameter("@stop", SqlDbType.DateTime, SqlDateTime.Null);
                }
                qry.AddParameter("@value", SqlDbType.Decimal, Params.Value);
                qry.AddParameter("@offFlag", SqlDbType.Bit, Params.Off);
                qry.PrepareQuery();
                qry.ExecuteNonQuery();
                // The return value parameter is only filled once ExecuteNonQuery has run, so this
                // read must come after it.
                object id = qry.GetValue("@idEventCondition");
                // The cast assumes the return value is a non-null int; the transaction has not
                // been committed yet at this point.
                Params.IdEventCondition = new SqlInt32((int)id);
                // The statement is closed before Commit, so Commit must not depend on the open
                // command.
                qry.Close();
                qry.Commit();
            }
            catch (SqlException ex)
            {
                // The statement is closed before Rollback, in the same order as Close before
                // Commit on the success path.
                if (qry != null)
                    qry.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // Rollback is attempted after reporting; a rollback failure is logged and shown
                // separately so the first error is not lost.
                try
                {
                    if (qry != null)
                        qry.Rollback();
                }
                catch (Exception rbe)
                {
                    Logs.Log(Logs.LogLevel.Error, rbe);
                    TorlafenMessageBox.Show(rbe.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                // Params.IdEventCondition keeps its old value when the procedure call itself
                // fails, because the assignment comes after ExecuteNonQuery.
                return false;
            }
            finally
            {
                // On success Close has already run, so this is a second call; Close has to accept
                // being called more than once.
                if (qry != null)
                    qry.Close();
            }
            return true;
        }
        #endregion

        #region ContinueCurrent
        /// <summary>
        /// Adds a follow-on condition to IdCurrentCondition and stores the new id returned by the
        /// procedure in Params.
        /// </summary>
        private bool ContinueCurrent()
        {
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                qry.BeginTransaction();
                qry.CommandType = CommandType.StoredProcedure;
                // Unlike a new condition, no aggregation id is passed; only the current condition
                // id links the two.
                qry.Query = "addNextEventConditionEx";
                // The return value gets its own name here because @idEventCondition is already an
                // input that carries the current condition.
                qry.AddParameter("@idNewEventCondition", SqlDbType.Int, ParameterDirection.ReturnValue);
                qry.AddParameter("@idEventCondition", SqlDbType.Int, IdCurrentCondition);
                qry.AddParameter("@idParameter", SqlDbType.Int, Params.IdParameter);
                qry.AddParameter("@idSign", SqlDbType.TinyInt, Params.Sign);
                qry.AddParameter("@start", SqlDbType.DateTime, Params.StartTime);
                if (Params.StopTime.HasValue)
                {
                    qry.AddParameter("@stop", SqlDbType.DateTime, Params.StopTime.Value);
                }
                else
                {
                    qry.AddParameter("@stop", SqlDbType.DateTime, SqlDateTime.Null);
                }
                qry.AddParameter("@value", SqlDbType.Decimal, Params.Value);
                qry.AddParameter("@offFlag", SqlDbType.Bit, Params.Off);
                qry.PrepareQuery();
                qry.ExecuteNonQuery();
                // Example: with IdCurrentCondition 7 and a return value of 12,
                // Params.IdEventCondition becomes 12 while IdCurrentCondition stays 7.
                object id = qry.GetValue("@idNewEventCondition");
                Params.IdEventCondition = new SqlInt32((int)id);
                qry.Close();
                qry.Commit();
            }
            catch (SqlException ex)
            {
                if (qry != null)
                    qry.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (qry != null)
                        qry.Rollback();
                }
                catch (Exception rbe)
                {
                    Logs.Log(Logs.LogLevel.Error, rbe);
                    TorlafenMessageBox.Show(rbe.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            finally
            {
                if (qry != null)
                    qry.Close();
            }
            return true;
        }
        #endregion

        #region Update Condition
        /// <summary>
        /// Overwrites the condition IdCurrentCondition in place; Params.IdEventCondition is not
        /// read or changed.
        /// </summary>
        private bool UpdateCondition()
        {
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                qry.BeginTransaction();
                qry.CommandType = CommandType.StoredProcedure;
                // This path adds no return value parameter, so nothing is read back after the
                // call.
                qry.Query = "modEventCondition";
                // The row to change comes only from IdCurrentCondition, and no aggregation id is
                // sent, so this path cannot move a condition to another aggregation.
                qry.AddParameter("@idEventCondition", SqlDbType.Int, IdCurrentCondition);
                qry.AddParameter("@idParameter", SqlDbType.Int, Params.IdParameter);
                qry.AddParameter("@idSign", SqlDbType.TinyInt, Params.Sign);
                qry.AddParameter("@start", SqlDbType.DateTime, Params.StartTime);
                if (Params.StopTime.HasValue)
                {
                    qry.AddParameter("@stop", SqlDbType.DateTime, Params.StopTime.Value);
                }
                else
                {
                    qry.AddParameter("@stop", SqlDbType.DateTime, SqlDateTime.Null);
                }
                qry.AddParameter("@value", SqlDbType.Decimal, Params.Value);
                qry.AddParameter("@offFlag", SqlDbType.Bit, Params.Off);
                qry.PrepareQuery();
                // Unlike the insert paths, nothing is read back, so the statement can be closed
                // right after the call.
                qry.ExecuteNonQuery();
                qry.Close();
                qry.Commit();
            }
            catch (SqlException ex)
            {
                if (qry != null)
                    qry.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                // The message uses the save-error text, as on the other write paths, and not the
                // read-error text the loaders use.
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (qry != null)
                        qry.Rollback();
                }
                catch (Exception rbe)
                {
                    Logs.Log(Logs.LogLevel.Error, rbe);
                    TorlafenMessageBox.Show(rbe.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            finally
            {
                if (qry != null)
                    qry.Close();
            }
            // True here means modEventCondition ran without a SqlException and the commit went
            // through.
            return true;
        }
        #endregion

    }
}
