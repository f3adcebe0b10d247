/*
 * Reads the offFlag of one event condition, matching the given id against idEventCondition. It
 * returns the flag as a nullable bool: true or false from the row, or null when nothing usable
 * comes back. On an SQL error it logs the exception, shows a message and also returns null.
 */
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;

namespace Torlafen.Service
{
    static class BaseEventStatus
    {
        public static bool? GetEventAggregationFlag(int idAgg)
        {
            bool? flag = null;
            SqlStmt qry = null;
            try
            {
                qry = new SqlStmt(AGS.SqlConn);
                qry.InitQuery();
                qry.Append("SELECT offFlag FROM EventConditions WHERE idEventCondition = @idEventCondition");
                qry.AddParameter("@idEventCondition", SqlDbType.Int, idAgg);
                qry.PrepareQuery();
                // If no row matches or offFlag is NULL, flag stays null.
                flag = qry.ExecuteScalar() as bool?;
                qry.Close();
            }
            catch (SqlException ex)
            {
                if (qry != null)
                    qry.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // If the query itself throws, flag has not been assigned, so the caller gets null
                // just as for a missing row; only the message box shows the difference.
                return flag;
            }
            finally
            {
                if (qry != null)
                    qry.Close();
            }
            return flag;
        }
    }
}
