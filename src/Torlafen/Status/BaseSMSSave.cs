/*
 * Stores one text message through the addSMS stored procedure inside a transaction. The new id
 * comes from the procedure's return value, and the user comes from the logged-in user rather than
 * from the IdUser field. A SQL error is logged and shown, the transaction is rolled back and Save
 * returns false.
 */
using System;
using System.Data;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.DBTools;
using FentaTo.Log;
using Torlafen.LangTools;


namespace Torlafen.Status
{
    class BaseSMSSave : BaseSMS
    {

        public BaseSMSSave()
            : base()
        {
        }

        /// <summary>
        /// Inserts one message in a transaction and fills IdSMS from the procedure's return value.
        /// Returns false after a SQL error.
        /// </summary>
        public bool Save()
        {
            SqlStmt s = null;

            try
            {
                // A default SqlInt32 is SQL NULL, so the message is stored without a user unless
                // the current user id is positive.
                System.Data.SqlTypes.SqlInt32 userId = new System.Data.SqlTypes.SqlInt32();
                if (Glob.User.IdUser > 0)
                    userId = Glob.User.IdUser;

                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.BeginTransaction();

                s.CommandType = System.Data.CommandType.StoredProcedure;
                s.Query = "addSMS";
                // Registered as the return value, so it carries the id produced by the procedure
                // and is read back after execution.
                s.AddParameter("@idSMS", System.Data.SqlDbType.Int, System.Data.ParameterDirection.ReturnValue);
                s.AddParameter("@smsType", System.Data.SqlDbType.TinyInt, Type);
                s.AddParameter("@sendTime", System.Data.SqlDbType.DateTime, SendTime);
                // Number and Message must not be null, because their lengths set the parameter
                // sizes.
                s.AddParameter("@phone", System.Data.SqlDbType.NChar, Number.Length, Number);
                s.AddParameter("@message", System.Data.SqlDbType.NChar, Message.Length, Message);
                s.AddParameter("@state", System.Data.SqlDbType.TinyInt, State);
                s.AddParameter("@idUser", System.Data.SqlDbType.Int, userId);
                s.PrepareQuery();
                s.ExecuteNonQuery();
                object id = s.GetValue("@idSMS");
                IdSMS = (int)id;
                s.Close();

                s.Commit();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (s != null)
                    s.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.ERROR);
                try
                {
                    // The rollback sits in its own try, so a failure there is also logged and
                    // shown, and Save still returns false.
                    if (s != null)
                        s.Rollback();
                }
                catch (Exception ex2)
                {
                    Logs.Log(Logs.LogLevel.Error, ex2);
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.ERROR);
                }
                return false;
            }
            finally
            {
                if (s != null)
                {
                    // Runs after both paths. After the rollback in the catch block, the statement
                    // is closed once more here.
                    s.Close();
                }
            }

            return true;
        }
    }
}
