using System;
using System.Data;
using System.Data.SqlClient;
using FentaTo.Log;
using Torlafen.Kernel;

namespace Torlafen.Utils.CommonClasses.Fleet
{
    /// <summary>Database steps of reprocessing fuel-card transactions.</summary>
    public static class Helper
    {
        /// <summary>
        /// Deletes the expenses made from the transactions of one vehicle (all when idMO is null)
        /// from..to and unlinks those transactions; false after a database error.
        /// </summary>
        public static bool DelExpensesFromFuelBuyTransactions(int? idMO, DateTime from, DateTime to)
        {
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                const string where = "transactionDate >= @from AND transactionDate <= @to AND (@idMO IS NULL OR idMeasureObject = @idMO)";
                cmd.CommandText = "DELETE FROM FMVehicleExpenses WHERE idExpense IN (SELECT idExpense FROM FuelBuyTransactions WHERE " + where + "); " +
                    "UPDATE FuelBuyTransactions SET idMeasureObject = NULL, idExpense = NULL WHERE " + where;
                cmd.Parameters.Add("@from", SqlDbType.DateTime).Value = from;
                cmd.Parameters.Add("@to", SqlDbType.DateTime).Value = to;
                cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = idMO.HasValue ? (object)idMO.Value : DBNull.Value;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return false;
            }
            finally
            {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
        }
    }
}
