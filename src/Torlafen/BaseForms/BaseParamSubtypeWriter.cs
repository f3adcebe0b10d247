/*
 * Saves parameter subtypes through stored procedures on AGS.SqlConn, without a transaction.
 * AddRecord sends AvName and keeps the id the procedure returns in IdParamSubtype; ModRecord and
 * DelRecord then address the row by that id. Each method owns one SqlStmt for its whole call and
 * closes it on success and on SQL error. A SqlException is logged and turned into SqlStmt.NullInt
 * or false; any other exception goes to the caller.
 */
using Torlafen.Kernel;
using Torlafen.DBTools;

namespace Torlafen.BaseForms
{
    public class BaseParamSubtypeWriter : BaseParamSubtype
    {

        /// <summary>
        /// Returns the new id, or SqlStmt.NullInt on a SQL error; AvName must be non-null because
        /// its Length sets the parameter size.
        /// </summary>
        public int AddRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC addParamSubtype @name, @idParamSubtype OUTPUT";

                sp.AddParameter("@name", System.Data.SqlDbType.NVarChar, AvName.Length, AvName);
                sp.AddParameter("@idParamSubtype", System.Data.SqlDbType.Int, System.Data.ParameterDirection.Output);

                sp.PrepareQuery();
                sp.ExecuteNonQuery();
                // The output is only available after ExecuteNonQuery; the cast assumes the
                // procedure assigned it.
                IdParamSubtype = (int)sp.GetValue("@idParamSubtype");
                sp.Close();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                // Null when creating the statement threw, leaving nothing to close.
                if (sp != null)
                    sp.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sql_e);
                AGS.MessageBoxShowSqlException(sql_e);
                return SqlStmt.NullInt;
            }
            return IdParamSubtype.Value;
        }



        public bool ModRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC modParamSubtype @idParamSubtype, @name";

                // Positional EXEC: id first, then name, matching modParamSubtype's order rather
                // than addParamSubtype's.
                sp.AddParameter("@idParamSubtype", System.Data.SqlDbType.Int, IdParamSubtype);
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
                sp.Query = "EXEC delParamSubtype @idParamSubtype";

                sp.AddParameter("@idParamSubtype", System.Data.SqlDbType.Int, IdParamSubtype);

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
