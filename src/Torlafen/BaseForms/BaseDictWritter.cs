/*
 * Writes rows of name-only dictionaries through shared stored procedures, with DictName choosing
 * which dictionary each call touches. Each method builds a SqlStmt on AGS.SqlConn, binds Id, Name
 * and DictName as needed, executes once and closes the statement. There is no transaction step,
 * commit or rollback; on a SqlException the statement is closed, the error logged and shown, and a
 * failure value returned. AddRecord puts the new key into Id for later ModRecord or DelRecord
 * calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Torlafen.Kernel;
using Torlafen.DBTools;

namespace Torlafen.BaseForms
{
    public class BaseDictWritter
    {
        /// <summary>
        /// Row key within the dictionary named by DictName; set by AddRecord or by the caller.
        /// </summary>
        public SqlInt32 Id;
        public string Name;
        /// <summary>
        /// Must be non-null for every method, since its Length sizes the NChar parameter.
        /// </summary>
        public string DictName;

        /// <summary>
        /// Метод добавления в базы данных. Кпроцедуре addDictionaryRow определяется во всех справочниках
        /// </summary>
        /// <returns></returns>
        public int AddRecord()
        {
            SqlStmt sqlStmt = null;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.Query = "EXEC addDictionaryRow @name, @dictName, @id OUTPUT";
                sqlStmt.AddParameter("@name", SqlDbType.NChar, Name.Length, Name);
                sqlStmt.AddParameter("@dictName", SqlDbType.NChar, DictName.Length, DictName);
                sqlStmt.AddParameter("@id", SqlDbType.Int, ParameterDirection.Output);
                // Uses PrepareQuery rather than the transaction variant, so nothing in this class
                // commits or rolls back.
                sqlStmt.PrepareQuery();
                sqlStmt.ExecuteNonQuery();
                object itemk = sqlStmt.GetValue("@id");
                // A DBNull output makes the method return 0 and leaves Id unchanged.
                if (DBNull.Value.Equals(itemk))
                {
                    sqlStmt.Close();
                    return 0;
                }
                // For example, an output of 7 sets Id to 7, and the method returns 7.
                this.Id = (SqlInt32)((int)itemk);
                sqlStmt.Close();
            }
            catch (SqlException err)
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
                AGS.MessageBoxShowSqlException(err);
                // Returned on SqlException only; other exceptions propagate to the caller.
                return SqlStmt.NullInt;
            }
            return this.Id.Value;
        }

        /// <summary>
        /// Метод модификации в базах данных
        /// </summary>
        /// <returns></returns>
        public bool ModRecord()
        {
            SqlStmt sqlStmt = null;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.Query = "EXEC modDictionaryRow @id, @name, @dictName";
                // Id, Name and DictName are all sent, so the procedure receives the new name and
                // the dictionary that holds the row.
                sqlStmt.AddParameter("@id", SqlDbType.Int, Id);
                sqlStmt.AddParameter("@name", SqlDbType.NChar, Name.Length, this.Name);
                sqlStmt.AddParameter("@dictName", SqlDbType.NChar, DictName.Length, DictName);
                sqlStmt.PrepareQuery();
                sqlStmt.ExecuteNonQuery();
                sqlStmt.Close();
            }
            catch (SqlException err)
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
                AGS.MessageBoxShowSqlException(err);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Метод для удаления из базы данных. Кпроцедуре delDictionaryRow определяется во всех справочниках
        /// </summary>
        /// <returns></returns>
        public bool DelRecord()
        {
            SqlStmt sqlStmt = null;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.Query = "EXEC delDictionaryRow @id, @dictName";
                // Name is not sent, so only Id and DictName need to be set before a delete.
                sqlStmt.AddParameter("@id", SqlDbType.Int, Id);
                sqlStmt.AddParameter("@dictName", SqlDbType.NChar, DictName.Length, DictName);
                sqlStmt.PrepareQuery();
                sqlStmt.ExecuteNonQuery();
                sqlStmt.Close();
            }
            catch (SqlException err)
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
                AGS.MessageBoxShowSqlException(err);
                return false;
            }
            return true;
        }
    }
}
