/*
 * Checks whether the current user has any unread inbound SMS. It counts SMS rows with the inbound
 * type and state 0, filtered by the user's id or, when no user is logged in, by a NULL user.
 */
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using FentaTo.Log;

namespace Torlafen.Status
{
    public static class SMSCheck
    {
        public static bool HaveNewSMS()
        {
            bool result = false;
            SqlStmt s = null;

            try
            {
                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.InitQuery();
                s.Append("SELECT COUNT (*) ");
                s.Append("  FROM SMS");
                s.AppendFormat(" WHERE smsType = {0} ", (byte)SMSType.INBOUND);
                s.Append("   AND state = 0 ");
                // A user id of 0 or less means no logged-in user, which is matched against rows
                // whose idUser is NULL.
                if (Glob.User.IdUser > 0)
                    s.Append("   AND idUser = @idUser");
                else
                    s.Append("   AND idUser IS NULL ");
                // The parameter is declared and set in both branches, so the single SetValue(0)
                // call works either way.
                s.AddParameter("@idUser", System.Data.SqlDbType.Int);
                s.PrepareQuery();
                s.SetValue(0, Glob.User.IdUser);
                object num = s.ExecuteScalar();
                s.Close();
                // Only an int count greater than zero yields true; a null or non-int result, or a
                // SqlException, leaves false.
                if (num != null && num is int)
                    result = (int)num > 0;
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

            return result;
        }

    }
}
