/*
 * Holds one lazily opened SqlConnection that is reused for as long as it stays open. It creates
 * commands and transactions on that connection. Every thousand commands it logs how many commands
 * per second were created.
 */
using System;
using System.Data.SqlClient;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    class ConnectionMngr
    {
        private SqlConnection mConnection;
        private string mConnString;
        private int mCmdCnt = 0;
        private DateTime mStart = DateTime.Now;
        public ConnectionMngr(string connString)
        {
            mConnection = null;
            mConnString = connString;
        }

        /// <summary>
        /// Closes the connection but keeps the reference, so a later GetConnection can open it
        /// again.
        /// </summary>
        public void Dispose()
        {
            if (mConnection != null && mConnection.State != System.Data.ConnectionState.Closed) mConnection.Close();
        }

        /// <summary>
        /// Returns the connection at once if it is open. Otherwise it closes it, sets the stored
        /// string and opens it again.
        /// </summary>
        public SqlConnection GetConnection()
        {
            if (mConnection == null) mConnection = new SqlConnection();
            if (mConnection.State == System.Data.ConnectionState.Open) return mConnection;

            // Closing first moves a broken or half-open connection back to Closed, because Open
            // needs that state.
            mConnection.Close();
            try
            {
                mConnection.ConnectionString = mConnString;
                mConnection.Open();
            }
            catch
            {
                LogMgr.Log(Torlafen.SrvTools.LogMgr.LogLevel.Error, "Agregation: Unable to open connection.");
                // Dropping the failed instance makes the next call build a new SqlConnection.
                mConnection = null;
                throw;
            }
            // When opening fails, the original error is rethrown to the command and transaction
            // helpers.
            return mConnection;
        }

        public SqlTransaction BeginTrans()
        {
            return GetConnection().BeginTransaction();
        }

        public SqlCommand CreateCommand(SqlTransaction trans)
        {
            SqlCommand rc = GetConnection().CreateCommand();
            rc.Transaction = trans;
            // The counter runs 0 to 999, so the log line appears on every thousandth command. For
            // example, 1000 commands over 20 seconds logs 50.0000 per second, and then the timer
            // restarts.
            if (mCmdCnt < 999)
            {
                mCmdCnt++;
            }
            else
            {
                LogMgr.Log(LogMgr.LogLevel.Debug, "AlertMod: SqlCommands frequency = {0:F4} / s", 1000 / ((DateTime.Now - mStart).TotalSeconds));
                mStart = DateTime.Now;
                mCmdCnt = 0;
            }
            
            return rc;
        }

        /// <summary>
        /// Same counting and logging as the overload above, but the command is not attached to a
        /// transaction.
        /// </summary>
        internal SqlCommand CreateCommand()
        {
            SqlCommand rc = GetConnection().CreateCommand();
            if (mCmdCnt < 999)
            {
                mCmdCnt++;
            }
            else
            {
                LogMgr.Log(LogMgr.LogLevel.Debug, "AlertMod: SqlCommands frequency = {0:F4} / s", 1000 / ((DateTime.Now - mStart).TotalSeconds));
                mStart = DateTime.Now;
                mCmdCnt = 0;
            }
            return rc;
        }
    }
}
