/*
 * Keeps one lazily created SqlConnection and hands out transactions and commands on it, and logs
 * the rate at which commands are created. GetConnection is the path for BeginTrans and both
 * CreateCommand overloads: it returns the connection if it is already open, and otherwise closes
 * it, sets the stored connection string and reopens it. If opening fails, it logs an error, drops
 * the connection and returns null, so the next call starts over with a new SqlConnection.
 */
namespace Torlafen.ASAgregation
{
    using Torlafen.SrvTools;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    class ConnectionMngr
    {
        SqlConnection mConnection;
        String mConnString;
        int mCmdCnt = 0;
        DateTime mStart = DateTime.Now;
        String mName = "";

        public ConnectionMngr(String connString, String name)
        {
            mConnection = null;
            mConnString = connString;
            mName = name;
        }

        public void Dispose()
        {
            if (mConnection.State != ConnectionState.Closed)
                mConnection.Close();
        }

        public SqlConnection GetConnection()
        {
            if (mConnection == null)
                mConnection = new SqlConnection();

            if (mConnection.State == ConnectionState.Open)
                return mConnection;

            // The connection is closed first so that a broken or half-open connection is reset,
            // and ConnectionString can only be changed while the connection is closed.
            mConnection.Close();
            try {
                 mConnection.ConnectionString = mConnString;
                mConnection.Open();
           } catch {
                LogMgr.Log(LogMgr.LogLevel.Error, "Agregation: Unable to open connection.");
                mConnection = null;
            }
            return mConnection;
        }

        public SqlTransaction BeginTrans()
        {
            return GetConnection().BeginTransaction();
        }
        
        public SqlCommand CreateCommand(SqlTransaction trans)
        {
            SqlCommand cmd = GetConnection().CreateCommand();
            cmd.Transaction = trans;
            // The counter climbs from 0 to 999, so the thousandth command logs 1000 divided by the
            // seconds since mStart. For example, 1000 commands in 20 s log 50.0000 / s, and then
            // the counter and the start time reset.
            if ( mCmdCnt < 999 ) {
                ++mCmdCnt;
            } else {
                LogMgr.Log(LogMgr.LogLevel.Information, "{0}: SqlCommands frequency = {1:F4} / s", mName, 1000.0 / (DateTime.Now - mStart).TotalSeconds );
                mStart = DateTime.Now;
                mCmdCnt = 0;
            }
            return cmd;
        }
        
        internal SqlCommand CreateCommand()
        {
            SqlCommand cmd = GetConnection().CreateCommand();
            if ( mCmdCnt < 999 ) {
                ++mCmdCnt;
            } else {
                LogMgr.Log(LogMgr.LogLevel.Information, "{0}: SqlCommands frequency = {1:F4} / s", mName, 1000.0 / (DateTime.Now - mStart).TotalSeconds );
                mStart = DateTime.Now;
                mCmdCnt = 0;
            }
            return cmd;
        }

        public String ConnectionString {
            get { return mConnString; }
        }
    }
}
