/*
 * Saves expense tags through stored procedures on AGS.SqlConn, without a transaction: AddRecord
 * inserts Name and stores the returned id in IdExpenseTag, which ModRecord and DelRecord use to
 * target the row. Each call creates, prepares, executes and closes its own SqlStmt. SQL errors are
 * logged, handed to AGS.MessageBoxShowSqlException and reported as SqlStmt.NullInt or false; other
 * exceptions propagate.
 */
using Torlafen.Kernel;
using Torlafen.DBTools;

namespace Torlafen.BaseForms
{
    public class BaseExpenseTagWriter : BaseExpenseTag
    {
        /// <summary>
        /// A null Name throws NullReferenceException when its Length is read, outside what the
        /// SqlException catch handles.
        /// </summary>
        public int AddRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC addExpenseTag @name, @id OUTPUT";

                sp.AddParameter("@name", System.Data.SqlDbType.NChar, Name.Length, Name);
                sp.AddParameter("@id", System.Data.SqlDbType.Int, System.Data.ParameterDirection.Output);

                sp.PrepareQuery();
                sp.ExecuteNonQuery();
                // The cast assumes the procedure set @id; the int converts implicitly to SqlInt32,
                // so IdExpenseTag.Value below returns that same number.
                IdExpenseTag = (int)sp.GetValue("@id");
                sp.Close();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                // sp stays null if the SqlException came from creating the statement, so Close is
                // skipped in that case.
                if (sp != null)
                    sp.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sql_e);
                AGS.MessageBoxShowSqlException(sql_e);
                return SqlStmt.NullInt;
            }
            return IdExpenseTag.Value;
        }



        public bool ModRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC modExpenseTag @id, @name";

                sp.AddParameter("@id", System.Data.SqlDbType.Int, IdExpenseTag);
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, Name.Length, Name);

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
                sp.Query = "EXEC delExpenseTag @id";

                // Only the id identifies the row to delete; Name is not sent.
                sp.AddParameter("@id", System.Data.SqlDbType.Int, IdExpenseTag);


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
