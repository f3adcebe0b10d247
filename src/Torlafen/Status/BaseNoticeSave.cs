/*
 * Writes a notification and its recipients in one transaction, and looks up push tokens for
 * recipients. Save calls the addNotification stored procedure and takes the new id from its return
 * value. It then reuses the same statement to call addNotifiRecipient once per recipient, storing
 * each returned id on that recipient. The transaction is committed only after every call succeeds.
 * SetPushTokens fills each push recipient's token list from PushNotificationCfg and does not
 * depend on Save.
 */
using System;
using System.Data;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using static Torlafen.Kernel.AGS;
using Torlafen.DBTools;
using FentaTo.Log;
using Shared.Communication3;
using Torlafen.LangTools;


namespace Torlafen.Status
{
    class BaseNoticeSave : BaseNotice
    {

        public BaseNoticeSave()
            : base()
        {
        }

        /// <summary>
        /// Returns true after the commit and false after a SqlException, which is logged, shown and
        /// followed by a rollback attempt.
        /// </summary>
        public bool Save()
        {
            SqlStmt s = null;

            try
            {
                // A default SqlInt32 is SQL NULL, so with no logged-in user (IdUser 0 or less)
                // idUser is stored as NULL.
                System.Data.SqlTypes.SqlInt32 userId = new System.Data.SqlTypes.SqlInt32();
                if (Glob.User.IdUser > 0)
                    userId = Glob.User.IdUser;

                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.BeginTransaction();
                s.CommandType = System.Data.CommandType.StoredProcedure;
                s.Query = "addNotification";
                s.AddParameter("@idNotification", System.Data.SqlDbType.Int, System.Data.ParameterDirection.ReturnValue);
                s.AddParameter("@idMeasureObject", System.Data.SqlDbType.Int, IdMeasureObject);
                s.AddParameter("@idUser", System.Data.SqlDbType.Int, userId);
                s.AddParameter("@creationTime", System.Data.SqlDbType.DateTime, CreateTime);
                s.AddParameter("@period", System.Data.SqlDbType.Int, Period);
                s.AddParameter("@notifiType", System.Data.SqlDbType.TinyInt, Type);
                s.AddParameter("@state", System.Data.SqlDbType.TinyInt, State);
                s.AddParameter("@params", System.Data.SqlDbType.Xml, Params.Length, Params);
                s.ExecuteNonQuery();
                object id = s.GetValue("@idNotification");
                // The procedure's return value is the new notification id; it is also passed to
                // every recipient call below.
                IdNotification = (int)id;
                // Parameters are cleared so the recipient procedure gets its own list. Its
                // positions are 0 for the return value, 1 for the notification id, 2 for the
                // message type, 3 for the phone, 4 for the mail and 5 for the person.
                s.ClearParams();

                s.Query = "addNotifiRecipient";
                s.AddParameter("@idRecipient", SqlDbType.Int, System.Data.ParameterDirection.ReturnValue);
                s.AddParameter("@idNotification", SqlDbType.Int, IdNotification);
                s.AddParameter("@msgType", SqlDbType.TinyInt);
                s.AddParameter("@cellPhone", SqlDbType.NChar);
                s.AddParameter("@mail", SqlDbType.NChar);
                s.AddParameter("@idPerson", SqlDbType.Int);
                // Each recipient reuses the same parameters, and only positions 2 to 5 change. For
                // an empty Recipients list only the notification row is committed.
                foreach (NoticeRecipient rcp in Recipients)
                {
                    s.SetValue(2, rcp.MsgType);
                    // Phone and mail are sent only when the matching bit is set in MsgType;
                    // otherwise NULL is stored.
                    if ((rcp.MsgType & (byte)NoticeType.SMS) == (byte)NoticeType.SMS)
                        s.SetValue(3, rcp.CellPhone);
                    else
                        s.SetValue(3, System.Data.SqlTypes.SqlString.Null);
                    if ((rcp.MsgType & (byte)NoticeType.EMail) == (byte)NoticeType.EMail)
                        s.SetValue(4, rcp.Mail);
                    else
                        s.SetValue(4, System.Data.SqlTypes.SqlString.Null);
                    // A person id of 0 or less is stored as NULL.
                    if (rcp.IDPerson > 0)
                        s.SetValue(5, rcp.IDPerson);
                    else
                        s.SetValue(5, System.Data.SqlTypes.SqlString.Null);

                    s.ExecuteNonQuery();
                    id = s.GetValue("@idRecipient");
                    rcp.IdRecipient = (int)id;
                }

                s.Commit();

                // Setting s to null after the commit keeps the finally block from rolling back. If
                // an exception other than SqlException escapes, finally still rolls back and
                // closes the statement.
                s = null;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (s != null)
                    s.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.ERROR);
                try
                {
                    if (s != null)
                        s.Rollback();
                }
                catch (Exception ex2)
                {
                    Logs.Log(Logs.LogLevel.Error, ex2);
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.ERROR);
                }
                s = null;
                return false;
            }
            finally
            {
                if (s != null)
                {
                    s.Rollback();
                    s.Close();
                }
            }

            return true;
        }

        // определение токенов для уведомлений PUSH
        public void SetPushTokens()
        {
            // Only recipients with the PUSH bit set and a positive person id are queried, and
            // every token row found is appended to that recipient's PUSHTokens. A SqlException is
            // logged and stops the loop, so tokens already added are kept.
            SqlStmt s = null;

            try
            {
                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.InitQuery();
                s.Append("SELECT [token], [deviceType] FROM [PushNotificationCfg]");
                s.Append(" WHERE [idPerson] = @idPerson ");
                // The statement is prepared once, and the person id is filled by position for each
                // recipient.
                s.AddParameter("@idPerson", System.Data.SqlDbType.Int);
                s.PrepareQuery();
                foreach (NoticeRecipient rcp in Recipients)
                {
                    if ((rcp.MsgType & (byte)NoticeType.PUSH) != 0 && rcp.IDPerson > 0)
                    {
                        s.SetValue(0, rcp.IDPerson);
                        s.Execute();
                        while (s.Read())
                        {
                            rcp.PUSHTokens.Add(s.GetString(0));
                        }
                        s.Close();
                    }
                }
                s = null;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (s != null)
                    s.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
        }


    }
}
