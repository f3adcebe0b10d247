/*
 * Removes one stored notification by passing its id to the delNotification stored procedure on the
 * shared application connection. Delete uses only its argument, not the fields inherited from
 * BaseNotice.
 */
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using FentaTo.Log;
using Torlafen.Maps;
using static Torlafen.Kernel.AGS;
using Shared.Communication3;


namespace Torlafen.Status
{
    class BaseNoticeDel: BaseNotice
    {

        public BaseNoticeDel()
            : base()
        {
        }

        /// <summary>
        /// Deletes a notification through a stored procedure. Always returns true; a SQL error is
        /// only logged and shown to the user.
        /// </summary>
        public bool Delete(int idNotifi)
        {
            bool result = true;
            SqlStmt s = null;

            try
            {
                s = new SqlStmt(Kernel.AGS.SqlConn);

                s.CommandType = System.Data.CommandType.StoredProcedure;
                s.Query = "delNotification";
                s.AddParameter("@idNotification", System.Data.SqlDbType.Int, idNotifi);
                s.ExecuteNonQuery();
                
                // s is set to null after a successful close, so the finally block does not close
                // it again. It stays set only when the call throws.
                s.Close();
                s = null;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Messages.DbSaveError"] + ex.Message, Torlafen.LangTools.LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.ERROR);
            }
            finally
            {
                // This is reached on any exception. Exceptions other than SqlException are not
                // caught, so they still propagate after the statement is closed.
                if (s != null)
                {
                    s.Close();
                }
            }

            return result;
        }
    }
}
