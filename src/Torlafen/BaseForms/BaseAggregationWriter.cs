/*
 * Saves aggregation values through stored procedures on AGS.SqlConn without a transaction:
 * AddRecord inserts AvName and stores the returned id in IdAggregateValue, which ModRecord and
 * DelRecord then use to address the row. Each call creates its own SqlStmt, binds fields as
 * parameters, prepares, executes and closes it. A SqlException is logged and handed to
 * AGS.MessageBoxShowSqlException, and the method reports failure as SqlStmt.NullInt or false; any
 * other exception reaches the caller.
 */
using Torlafen.Kernel;
using Torlafen.DBTools;

namespace Torlafen.BaseForms
{
    public class BaseAggregationWriter : BaseAggregation
    {
        /// <summary>
        /// Returns the new id, or SqlStmt.NullInt after a SQL error; a null AvName throws
        /// NullReferenceException when its Length is read, which the SqlException catch does not
        /// handle.
        /// </summary>
        public int AddRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                // The second procedure argument is the fixed value 1 on every call; EXEC passes
                // arguments by position, so their order here must match the procedure's.
                sp.Query = "EXEC addAggregationValue @name, 1, @idAggregateValue OUTPUT";

                sp.AddParameter("@name", System.Data.SqlDbType.NVarChar, AvName.Length, AvName);
                sp.AddParameter("@idAggregateValue", System.Data.SqlDbType.Int, System.Data.ParameterDirection.Output);

                sp.PrepareQuery();
                sp.ExecuteNonQuery();
                // The output is read only after ExecuteNonQuery; the cast assumes the procedure
                // set it, and the int then converts implicitly to SqlInt32.
                IdAggregateValue = (int)sp.GetValue("@idAggregateValue");
                sp.Close();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                // sp is still null if the SqlException came from creating the statement, so there
                // is nothing to close.
                if (sp != null)
                    sp.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sql_e);
                AGS.MessageBoxShowSqlException(sql_e);
                return SqlStmt.NullInt;
            }
            return IdAggregateValue.Value;
        }



        public bool ModRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC modAggregationValue @idAggregateValue, @name";

                sp.AddParameter("@idAggregateValue", System.Data.SqlDbType.Int, IdAggregateValue);
                sp.AddParameter("@name", System.Data.SqlDbType.NVarChar, AvName.Length, AvName);

                sp.PrepareQuery();

                sp.ExecuteNonQuery();

                sp.Close();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                if (sp != null)
                    sp.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sql_e);
                AGS.MessageBoxShowSqlException(sql_e);
                return false;
            }
            return true;
        }

        public bool DelRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC delAggregationValue @idAggregateValue";

                sp.AddParameter("@idAggregateValue", System.Data.SqlDbType.Int, IdAggregateValue);

                sp.PrepareQuery();

                sp.ExecuteNonQuery();

                sp.Close();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                if (sp != null)
                    sp.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sql_e);
                AGS.MessageBoxShowSqlException(sql_e);
                return false;
            }
            return true;
        }
    }
}
