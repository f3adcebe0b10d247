/*
 * Manages SQL Server connections from one stored connection string: a reused internal connection
 * that may carry a single open transaction, plus fresh connections handed to callers. All paths go
 * through GetConnection. It reuses an open connection, switching its database when asked, or
 * otherwise opens it from a copy of the stored settings. BeginTransaction must come before
 * GetCommand for commands to join the transaction, and Commit or Rollback ends it.
 */
using System;
using System.Data.SqlClient;

namespace FentaTo
{
    public class SQLConnMgr
    {
        /// <summary>
        /// Template for every connection. Each open builds a copy from it, so a per-call database
        /// name never changes it.
        /// </summary>
        private SqlConnectionStringBuilder ConnStringBuilder;
        private SqlConnection SqlConn = null;
        private SqlTransaction SqlTrans = null;
        
        /// <summary>
        /// Copies the connection string, so later edits to the caller's builder do not affect this
        /// instance.
        /// </summary>
        public SQLConnMgr( SqlConnectionStringBuilder connStringBuilder)
        {
            ConnStringBuilder = new SqlConnectionStringBuilder(connStringBuilder.ConnectionString);
        }
        /// <summary>
        /// Uses SQL Server authentication with the given login. Connections start in the master
        /// database unless a call names another.
        /// </summary>
        public SQLConnMgr(string serverAddress, string userName, string password)
        {
            ConnStringBuilder = new SqlConnectionStringBuilder();
            ConnStringBuilder.DataSource = serverAddress;
            ConnStringBuilder.InitialCatalog = "master";
            ConnStringBuilder.UserID = userName;
            ConnStringBuilder.Password = password;
        }
        public bool IsTransactionOpen
        {
            get
            {
                return this.SqlTrans != null;
            }
        }
        /// <summary>
        /// Closes only the internal connection. Connections from GetNewConnection belong to their
        /// callers.
        /// </summary>
        public void Dispose()
        {
            if (this.SqlConn != null)
            {
                this.SqlConn.Close();
            }
        }
        public SqlConnection GetInternalConnection()
        {
            return GetConnection(ref this.SqlConn, "");
        }
        public SqlConnection GetInternalConnection(string dbName)
        {
            return GetConnection(ref this.SqlConn, dbName);
        }
        /// <summary>
        /// Only one transaction can be open at a time. It lives on the internal connection until
        /// Commit or Rollback clears the field.
        /// </summary>
        public void BeginTransaction()
        {
            if (this.SqlTrans != null)
            {
                throw new Exception("Transaction already opened");
            }

            SqlConnection conn = GetInternalConnection();
            this.SqlTrans = conn.BeginTransaction();
        }
        public SqlCommand GetCommand()
        {
            SqlConnection conn = GetInternalConnection();

            if (conn == null)
            {
                return null;
            }

            SqlCommand cmd = conn.CreateCommand();
            if (this.SqlTrans != null)
            {
                cmd.Transaction = this.SqlTrans;
            }
            return cmd;
        }
        public void Rollback()
        {
            if (this.SqlTrans != null)
            {
                this.SqlTrans.Rollback();
                this.SqlTrans = null;
            }
        }
        public void Commit()
        {
            if (this.SqlTrans != null)
            {
                this.SqlTrans.Commit();
                this.SqlTrans = null;
            }
        }
        public string GetDatabaseName()
        {
            if (SqlConn == null)
            {
                return "";
            }
            return SqlConn.Database;
        }
        public string GetServerAddress()
        {
            if (SqlConn == null)
            {
                return "";
            }
            return SqlConn.DataSource;
        }
        /// <summary>
        /// Returns a separate connection on each call, so work on it stays outside the internal
        /// transaction.
        /// </summary>
        public SqlConnection GetNewConnection()
        {
            SqlConnection conn = null;
            return GetConnection(ref conn, "");
        }
        public SqlConnection GetNewConnection(string dbName)
        {
            SqlConnection conn = null;
            return GetConnection(ref conn, dbName);
        }
        public SqlConnection GetConnection(ref SqlConnection conn)
        {
            return GetConnection(ref conn, "");
        }
        /// <summary>
        /// Reuses conn when it is already open. If switching its database throws, conn is closed
        /// and reopened below with a new connection string. An empty dbName keeps the stored
        /// catalog. If opening fails, the error is logged and null is returned, so callers must
        /// check for null.
        /// </summary>
        public SqlConnection GetConnection(ref SqlConnection conn, string dbName)
        {
            if (conn == null)
            {
                conn = new SqlConnection();
            }

            if (conn.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    if (!String.IsNullOrEmpty(dbName))
                    {
                        if (conn.Database != dbName)
                        {
                            conn.ChangeDatabase(dbName);
                        }
                    }
                    return conn;
                }
                catch
                {
                    conn.Close();
                }
            }

            try
            {
                SqlConnectionStringBuilder connStrBilder = new SqlConnectionStringBuilder(ConnStringBuilder.ConnectionString);

                if (dbName != "")
                {
                    connStrBilder.InitialCatalog = dbName;
                }

                conn.ConnectionString = connStrBilder.ConnectionString;

                conn.Open();

                return conn;
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex, string.Format( "GetConnection failed. DBName='{0}'; UserName='{1}'", ConnStringBuilder.InitialCatalog, ConnStringBuilder.UserID));
                return null;
            }
        }
        /// <summary>
        /// Polls until the query runs without error on a connection to dbName. It waits 10 seconds
        /// after each failed attempt or null connection, and throws once the 10-minute Timeout
        /// reports expiry. The query result is discarded; only its success counts.
        /// </summary>
        public SqlConnection WaitForDatabaseActivation(SqlConnection conn, string dbName, string selectScalarQueryToCheckActivation)
        {
            if (conn == null)
            {
                conn = new SqlConnection();
            }

            Timeout t = new Timeout(10, Timeout.ETimeUnit.MIN, false);

            do
            {
                if (t.IsTimeout())
                {
                    throw new Exception("WaitForDatabaseActivation failed");
                }
                try
                {
                    conn = GetConnection(ref conn, dbName);
                    if (conn != null)
                    {
                        SqlCommand cmd = conn.CreateCommand();
                        cmd.CommandText = selectScalarQueryToCheckActivation;
                        cmd.ExecuteScalar();
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(10000);
                    }
                }
                catch (Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                    System.Threading.Thread.Sleep(10000);
                }
            } while (true);
            return conn;
        }
    }
}
