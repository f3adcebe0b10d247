/*
 * Deletes one task event, identified by the id given to the constructor, by calling the
 * delTaskEvent stored procedure in a transaction. A SqlException is logged, shown to the user and
 * rolled back, and Save then returns false.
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
    public class BaseTaskEventDel : BaseTaskEvent
    {
        /// <summary>
        /// The id is the only field Save uses, so no other properties need to be set before calling
        /// it.
        /// </summary>
        public BaseTaskEventDel(int id)
            : base()
        {
            IdTaskEvent = id;
        }

        public bool Save()
        {
            SqlStmt sqlStat = null;
            try
            {
                sqlStat = new SqlStmt(AGS.SqlConn);
                sqlStat.BeginTransaction();
                sqlStat.Query = "delTaskEvent";
                sqlStat.CommandType = CommandType.StoredProcedure;
                sqlStat.AddParameter("@idTaskEvent", SqlDbType.Int, IdTaskEvent);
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

                // The rollback is guarded separately, so a second failure still ends in false
                // instead of an exception.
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
