/*
 * Updates task events in two ways, each a stored-procedure call in its own transaction. Save sends
 * this instance's id, expiry time, info, user and message type to modTaskEvent. SetState takes all
 * its input as arguments and sends a new state, its time and a note to setTaskEventState, ignoring
 * the instance fields. Both log and show any SqlException, try a rollback and return false; on
 * success they return true.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Data.SqlClient;
using FentaTo.Log;

namespace Torlafen.Alarms
{
    public class BaseTaskEventEdit : BaseTaskEvent
    {
        public BaseTaskEventEdit()
        {
        }

        /// <summary>
        /// Measure object, task type and state are not passed to modTaskEvent, so this call cannot
        /// change them; state changes go through SetState.
        /// </summary>
        public bool Save()
        {
            SqlStmt sqlStat = null;
            try
            {
                sqlStat = new SqlStmt(AGS.SqlConn);
                sqlStat.BeginTransaction();
                sqlStat.Query = "modTaskEvent";
                sqlStat.CommandType = CommandType.StoredProcedure;
                sqlStat.AddParameter("@idTaskEvent", SqlDbType.Int, IdTaskEvent);
                sqlStat.AddParameter("@expireTime", SqlDbType.DateTime, ExpireTime);
                // A null or empty Info becomes SQL NULL with size 0.
                if (string.IsNullOrEmpty(Info))
                    sqlStat.AddParameter("@info", SqlDbType.Text, 0, System.Data.SqlTypes.SqlString.Null);
                else
                    sqlStat.AddParameter("@info", SqlDbType.Text, Info.Length, Info);
                sqlStat.AddParameter("@idUser", SqlDbType.Int, IdUser);
                sqlStat.AddParameter("@msgType", SqlDbType.TinyInt, MsgType);
                sqlStat.PrepareQuery();
                sqlStat.ExecuteNonQuery();
                sqlStat.Close();
                sqlStat.Commit();
            }
            catch (SqlException ex)
            {
                if (sqlStat != null)
                    sqlStat.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                try
                {
                    if (sqlStat != null)
                        sqlStat.Rollback();
                }
                catch (Exception e)
                {
                    Logs.Log(Logs.LogLevel.Error, e);
                    TorlafenMessageBox.Show(e.Message,
                        LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the idTaskEvent argument, not the IdTaskEvent field, so it can be called on a new
        /// instance for any event.
        /// </summary>
        public bool SetState(int idTaskEvent, DataTypes.ETaskEventState state, DateTime date, string info)
        {
            SqlStmt sqlStat = null;
            try
            {
                sqlStat = new SqlStmt(AGS.SqlConn);
                sqlStat.BeginTransaction();
                sqlStat.Query = "setTaskEventState";
                sqlStat.CommandType = CommandType.StoredProcedure;
                sqlStat.AddParameter("@idTaskEvent", SqlDbType.Int, idTaskEvent);
                // The enum is cast to byte to match the TinyInt parameter.
                sqlStat.AddParameter("@state", SqlDbType.TinyInt, (byte)state);
                // The caller supplies the state time; the current time is not taken here.
                sqlStat.AddParameter("@stateTime", SqlDbType.DateTime, date);
                if (string.IsNullOrEmpty(info))
                    sqlStat.AddParameter("@info", SqlDbType.Text, 0, System.Data.SqlTypes.SqlString.Null);
                else
                    sqlStat.AddParameter("@info", SqlDbType.Text, info.Length, info);
                sqlStat.PrepareQuery();
                sqlStat.ExecuteNonQuery();
                sqlStat.Close();
                sqlStat.Commit();
            }
            catch (SqlException ex)
            {
                if (sqlStat != null)
                    sqlStat.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                // Rollback failures are caught apart from the original error, so SetState returns
                // false rather than throwing.
                try
                {
                    if (sqlStat != null)
                        sqlStat.Rollback();
                }
                catch (Exception e)
                {
                    Logs.Log(Logs.LogLevel.Error, e);
                    TorlafenMessageBox.Show(e.Message,
                        LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                return false;
            }

            return true;
        }


    }

}
