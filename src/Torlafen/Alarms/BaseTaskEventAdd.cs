/*
 * Inserts a new task event by calling the addTaskEvent stored procedure inside a transaction, then
 * stores the id the procedure returns in IdTaskEvent. Database errors are logged, shown to the
 * user and rolled back, and Save reports the outcome as a boolean.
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
    public class BaseTaskEventAdd : BaseTaskEvent
    {
        public BaseTaskEventAdd()
        {
        }

        public bool Save()
        {
            SqlStmt sqlStat = null;
            try
            {
                sqlStat = new SqlStmt(AGS.SqlConn);
                sqlStat.BeginTransaction();
                sqlStat.Query = "addTaskEvent";
                sqlStat.CommandType = CommandType.StoredProcedure;
                // A ReturnValue parameter receives the procedure's RETURN value, which is read
                // back as the new id after execution.
                sqlStat.AddParameter("@idTaskEvent", SqlDbType.Int, ParameterDirection.ReturnValue);
                sqlStat.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject);
                sqlStat.AddParameter("@idTaskType", SqlDbType.Int, IdTaskType);
                sqlStat.AddParameter("@expireTime", SqlDbType.DateTime, ExpireTime);
                // A null or empty Info is sent as SQL NULL with size 0 rather than as an empty
                // string.
                if (string.IsNullOrEmpty(Info))
                    sqlStat.AddParameter("@info", SqlDbType.Text, 0, System.Data.SqlTypes.SqlString.Null);
                else
                    sqlStat.AddParameter("@info", SqlDbType.Text, Info.Length, Info);
                sqlStat.AddParameter("@state", SqlDbType.TinyInt, State);
                sqlStat.AddParameter("@idUser", SqlDbType.Int, IdUser);
                sqlStat.AddParameter("@msgType", SqlDbType.TinyInt, MsgType);
                sqlStat.PrepareQuery();
                sqlStat.ExecuteNonQuery();
                // Set only after ExecuteNonQuery succeeds; when a SqlException is thrown earlier,
                // IdTaskEvent keeps its previous value.
                IdTaskEvent = (int)sqlStat.GetValue("@idTaskEvent");
                sqlStat.Close();
                sqlStat.Commit();
            }
            catch (SqlException ex)
            {
                // Only SqlException is handled here; any other exception leaves Save without a
                // rollback and reaches the caller.
                if (sqlStat != null)
                    sqlStat.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                // A failing rollback is logged and shown as well, and Save returns false in either
                // case.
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
