/*
 * Stores and loads one row of global configuration held as XML text in the database.
 * AddGlobalConfig inserts the current field values through a stored procedure and keeps the
 * returned id. ModGlobalConfig sends all four fields back together with that id. Read fills the
 * fields from the row that has the given type and no owner. Each method takes its connection from
 * AGS.SqlConn and hands it back through AGS.SqlConnMgr.Unlock in its finally block; only
 * SqlException is caught, logged and reported as false.
 */
namespace Torlafen.Kernel
{
    using Torlafen.DataTypes;
    using Torlafen.DBTools;
    using Torlafen.LangTools;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Text;
    using System.Windows.Forms;
    using FentaTo.Log;

    public class BaseGlobalConfig
    {
        /// <summary>
        /// Set by AddGlobalConfig from the procedure's return value or by Read from the table;
        /// ModGlobalConfig sends it unchanged.
        /// </summary>
        public SqlInt32 IdGlobalConfig;
        public SqlInt32 IdConfigType;
        /// <summary>
        /// Starts as SQL null, and Read only selects rows whose owner is null, so after a
        /// successful Read it is still null.
        /// </summary>
        public SqlInt32 IdOwner = SqlInt32.Null;
        public string Config = "";

        public bool AddGlobalConfig()
        {
            SqlStmt sqlQ = null;
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                sqlQ = new SqlStmt(conn);
                sqlQ.CommandType = CommandType.StoredProcedure;
                sqlQ.Query = "addGlobalConfig";
                // The new id comes back as the procedure's return value rather than as a result
                // column, and it is copied into IdGlobalConfig after execution.
                sqlQ.AddParameter("@idGlobalConfig", SqlDbType.Int, ParameterDirection.ReturnValue);
                sqlQ.AddParameter("@idConfigType", SqlDbType.Int, IdConfigType);
                sqlQ.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
                // The XML parameter size is the text length but never below 1: an empty Config
                // gives size 1, while "<a/>" gives 4.
                int num = (this.Config.Length > 0) ? this.Config.Length : 1;
                sqlQ.AddParameter("@config", SqlDbType.Xml, num, this.Config);
                sqlQ.PrepareQuery();
                sqlQ.ExecuteNonQuery();
                this.IdGlobalConfig = (SqlInt32)((int)sqlQ.GetValue("@idGlobalConfig"));
                sqlQ.Close();
            }
            catch (SqlException exc)
            {
                if (sqlQ != null) sqlQ.Close();
                Logs.Log(Logs.LogLevel.Error, exc);
                return false;
            }
            finally
            {
                if (sqlQ != null)
                {
                    sqlQ.Close();
                }
                // Runs on success, on the false return and when a non-SQL exception escapes, so
                // the connection is handed back in each case.
                AGS.SqlConnMgr.Unlock(conn);
            }
            return true;
        }

        public bool ModGlobalConfig()
        {
            SqlStmt sqlQ = null;
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                sqlQ = new SqlStmt(conn);
                // Parameters are passed by position, so their order here must match the
                // procedure's parameter list.
                sqlQ.Query = "EXEC modGlobalConfig @idGlobalConfig, @idConfigType, @idOwner, @config ";
                sqlQ.AddParameter("@idGlobalConfig", SqlDbType.Int, IdGlobalConfig);
                sqlQ.AddParameter("@idConfigType", SqlDbType.Int, IdConfigType);
                sqlQ.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
                int num = (this.Config.Length > 0) ? this.Config.Length : 1;
                sqlQ.AddParameter("@config", SqlDbType.Xml, num, this.Config);
                sqlQ.PrepareQuery();
                sqlQ.ExecuteNonQuery();
                sqlQ.Close();
            }
            catch (SqlException exc)
            {
                if (sqlQ != null) sqlQ.Close();
                Logs.Log(Logs.LogLevel.Error, exc);
                return false;
            }
            finally
            {
                if (sqlQ != null)
                {
                    sqlQ.Close();
                }
                AGS.SqlConnMgr.Unlock(conn);
            }
            return true;
        }

        public bool Read(GlobalConfigTypes type)
        {
            // A missing or closed connection ends the call with false before any query is sent;
            // only the closed case is logged, with the connection state.
            SqlConnection conn = AGS.SqlConn;
            if (conn == null)
            {
                return false;
            }
            if (conn.State != ConnectionState.Open)
            {
                Logs.Log(Logs.LogLevel.Error, conn.State.ToString());
                return false;
            }
            // Set before querying, so IdConfigType holds the requested type even when no row is
            // found or the query fails.
            this.IdConfigType = (int)type;
            SqlDataReader reader = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT idGlobalConfig, idOwner, config ");
                sb.Append("FROM GlobalConfig ");
                sb.Append("WHERE idConfigType = @idConfigType AND idOwner IS NULL");
                SqlCommand sqlCmd = conn.CreateCommand();
                sqlCmd.CommandText = sb.ToString();
                sqlCmd.Parameters.Add("@IdConfigType", SqlDbType.Int).Value = (int)this.IdConfigType;
                reader = sqlCmd.ExecuteReader();
                // Only the first matching row is used; if none matches, the method still returns
                // true and leaves the other fields as they were.
                if (reader.Read())
                {
                    this.IdGlobalConfig = reader.GetSqlInt32(0);
                    this.IdOwner = reader.GetSqlInt32(1);
                    // Reset first so that a NULL config column yields an empty string rather than
                    // text left over from an earlier read.
                    this.Config = "";
                    if (!reader.IsDBNull(2))
                    {
                        this.Config = reader.GetSqlXml(2).Value;
                    }
                }
                reader.Close();
                reader = null;
            }
            catch (SqlException exc)
            {
                if (reader != null)
                {
                    reader.Close();
                }
                reader = null;
                Logs.Log(Logs.LogLevel.Error, exc);
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
                AGS.SqlConnMgr.Unlock(conn);
            }
            return true;
        }
    }
}
