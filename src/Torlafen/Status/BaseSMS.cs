/*
 * Holds text message rows and loads the current user's messages from the SMS table, then marks the
 * inbound ones as read. Each GetSMSList overload builds a TOP query filtered by user and reads the
 * rows newest first into a list that ends up oldest first. It then closes that statement and opens
 * a second one for marking. The phone overload calls setSMSState for each listed unread inbound
 * message, and the type overload calls markSMSReaded once for the user. The number marked comes
 * back through the out parameter, and a SQL error gives a null list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using FentaTo.Log;
using Torlafen.Maps;
using static Torlafen.Kernel.AGS;
using Shared.Communication3;


namespace Torlafen.Status
{
    /// <summary>
    /// A text message row. The kind of message is held in Type, and State tells whether it has been
    /// read.
    /// </summary>
    class BaseSMS
    {
        public int IdSMS;
        /// <summary>
        /// Filled by the readers from Glob.User.IdDbUser. BaseSMSSave ignores it and takes the user
        /// from Glob.User.IdUser.
        /// </summary>
        public int IdUser;
        /// <summary>
        /// Compared with SMSState.SMS_READED. Marking a message as read updates only the database
        /// row, so the listed messages keep the state they were read with.
        /// </summary>
        public byte State;
        public byte Type;
        public DateTime SendTime;
        /// <summary>
        /// Trimmed on read with RTRIM. BaseSMSSave sizes its parameter by this string's length.
        /// </summary>
        public string Number;
        public string Message;
    }

    class BaseSMSRead: BaseSMS
    {
        public BaseSMSRead()
            : base()
        {
        }

        /// <summary>
        /// Always returns false and reads nothing.
        /// </summary>
        public bool Read(int idSMS)
        {
            return false;

        }

        // read SMSes list
        public List<BaseSMS> GetSMSList(int cnt, string number, out int marked)
        {
            // Set before the query, so the out value is zero when nothing is marked or the query
            // fails early.
            marked = 0;
            List<BaseSMS> lst = new List<BaseSMS>();
            SqlStmt s = null;

            try
            {
                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.InitQuery();
                // cnt is written directly into the query text, so it must be a non-negative
                // integer.
                s.AppendFormat("SELECT TOP {0} idSMS, state, sendTime, RTRIM(phone), RTRIM(message), smsType", cnt);
                s.Append("  FROM SMS");
                s.Append(" WHERE phone = @phone");
                s.Append("   AND (smsType = @type1 OR smsType = @type2)");
                // A positive user id selects that user's rows. Otherwise only rows with no user
                // match, which is how BaseSMSSave stores ids of zero or less.
                if (Glob.User.IdUser > 0)
                    s.Append(" AND idUser = @idUser");
                else
                    s.Append(" AND idUser IS NULL");
                // TOP keeps the newest cnt rows, and idSMS breaks ties between rows with the same
                // send time.
                s.Append(" ORDER BY sendTime DESC, idSMS DESC");
                // @idUser is added even when the query uses IS NULL, so the SetValue indexes below
                // keep the same order.
                s.AddParameter("@idUser", System.Data.SqlDbType.Int);
                // The phone parameter is fixed at 10 characters.
                s.AddParameter("@phone", System.Data.SqlDbType.NChar, 10);
                s.AddParameter("@type1", System.Data.SqlDbType.TinyInt);
                s.AddParameter("@type2", System.Data.SqlDbType.TinyInt);
                s.PrepareQuery();
                s.SetValue(0, Glob.User.IdUser);
                s.SetValue(1, number);
                // Both inbound messages and inbound call info rows for the number are listed.
                s.SetValue(2, (byte)SMSType.INBOUND);
                s.SetValue(3, (byte)SMSType.INBOUND_CALL_INFO);
                s.Execute();
                while (s.Read())
                {
                    BaseSMS msg = new BaseSMS();
                    msg.IdSMS = s.GetInt32(0);
                    msg.State = s.GetInt8(1);
                    // IdUser is taken from the current user, not from the row.
                    msg.IdUser = Glob.User.IdDbUser;
                    msg.SendTime = s.GetDateTime(2);
                    msg.Number = s.GetString(3);
                    msg.Message = s.GetString(4);
                    msg.Type = s.GetInt8(5);

                    // Rows come newest first and are inserted at the front, so the list ends up
                    // oldest first.
                    if (lst.Count > 0)
                        lst.Insert(0, msg);
                    else
                        lst.Add(msg);
                }
                // The reader statement is closed before a new statement is opened on the same
                // connection.
                s.Close();

                // set state of all to read
                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.CommandType = System.Data.CommandType.StoredProcedure;
                s.InitQuery();
                s.Query = "setSMSState";
                // Prepared once without a value. Each message sets its id at index 0 and runs the
                // procedure again.
                s.AddParameter("@idSMS", System.Data.SqlDbType.Int);
                s.AddParameter("@state", System.Data.SqlDbType.TinyInt, (byte)SMSState.SMS_READED);
                s.PrepareQuery();
                foreach (BaseSMS sms in lst)
                {
                    // message apeared in list already readed
                    if (sms.Type == (byte)SMSType.INBOUND && sms.State != (byte)SMSState.SMS_READED)
                    {
                        s.SetValue(0, sms.IdSMS);
                        s.ExecuteNonQuery();
                        // marked counts only the rows updated here. With five listed rows, of
                        // which two are unread INBOUND and one is INBOUND_CALL_INFO, it becomes 2.
                        marked++;
                    }
                }
                s.Close();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (s != null)
                    s.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                // If the error comes during marking, marked keeps the count of messages already
                // updated, while the list is dropped.
                lst = null;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            return lst;
        }

        // read SMSes list
        public List<BaseSMS> GetSMSList(int cnt, SMSType type, out int marked)
        {
            marked = 0;
            List<BaseSMS> lst = new List<BaseSMS>();
            SqlStmt s = null;

            try
            {
                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.InitQuery();
                // Uses the same TOP pattern as the phone overload, so cnt has the same limits.
                s.AppendFormat("SELECT TOP {0} idSMS, state, sendTime, RTRIM(phone), RTRIM(message), smsType", cnt);
                s.Append("  FROM SMS");
                s.Append(" WHERE smsType = @type ");
                if (Glob.User.IdUser > 0)
                    s.Append("  AND idUser = @idUser");
                else
                    s.Append("  AND idUser IS NULL ");

                s.Append(" ORDER BY sendTime DESC, idSMS DESC");
                s.AddParameter("@idUser", System.Data.SqlDbType.Int);
                s.AddParameter("@type", System.Data.SqlDbType.TinyInt);
                s.PrepareQuery();
                // Index 0 is @idUser and index 1 is @type, following the order in which the
                // parameters were added.
                s.SetValue(0, Glob.User.IdUser);
                s.SetValue(1, (byte)type);
                s.Execute();
                while (s.Read())
                {
                    BaseSMS msg = new BaseSMS();
                    msg.IdSMS = s.GetInt32(0);
                    msg.State = s.GetInt8(1);
                    msg.IdUser = Glob.User.IdDbUser;
                    msg.SendTime = s.GetDateTime(2);
                    msg.Number = s.GetString(3);
                    msg.Message = s.GetString(4);
                    msg.Type = s.GetInt8(5);

                    if (lst.Count > 0)
                        lst.Insert(0, msg);
                    else
                        lst.Add(msg);
                }
                s.Close();

                // mark cell phone messages as readed
                if (type == SMSType.INBOUND)
                {
                    s = new SqlStmt(Kernel.AGS.SqlConn);
                    s.CommandType = System.Data.CommandType.StoredProcedure;
                    s.Query = "markSMSReaded";
                    s.AddParameter("@idUser", System.Data.SqlDbType.Int);
                    s.SetValue(0, Glob.User.IdUser);
                    s.PrepareQuery();
                    // The count comes from the procedure and can cover more messages than the
                    // listed cnt.
                    marked = s.ExecuteNonQuery();
                    s.Close();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (s != null)
                    s.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                lst = null;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            return lst;
        }
    }
}
