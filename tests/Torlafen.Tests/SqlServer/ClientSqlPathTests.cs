using System;
using Torlafen.Kernel;
using Xunit;

namespace Torlafen.Tests.SqlServer
{
    /// <summary>
    /// The client's SQL path of a crash alarm's confirmation (025 UserInfo through SqlStmt's prepared
    /// statement in a transaction) against the SQL Server stand-in with db/.
    /// </summary>
    [Collection("SqlServer")]
    public class ClientSqlPathTests
    {
        readonly SqlServerFixture mServer;

        public ClientSqlPathTests(SqlServerFixture server)
        {
            mServer = server;
        }

        [Fact]
        public void CrashAlarmConfirmationIsWrittenInATransactionAndReadBack()
        {
            // MainForm.ShowCrashAlarm: an unconfirmed alarm reads as DateTime.MinValue; the user's
            // confirmation goes through SqlStmt's prepared procedure call in a transaction.
            AGS.SqlConnMgr.ConnectionString = mServer.ConnectionString();
            try
            {
                var user = new UserInfo(1);
                var start = new DateTime(2026, 3, 4, 5, 6, 7);
                Assert.Equal(DateTime.MinValue, user.CrashAlarmConfirmed(7, start));
                Assert.True(user.ConfirmCrashAlarm(7, start));
                DateTime? confirmed = user.CrashAlarmConfirmed(7, start);
                Assert.NotEqual(DateTime.MinValue, confirmed.Value);
                Assert.Equal(DateTime.MinValue, new UserInfo(2).CrashAlarmConfirmed(7, start));
            }
            finally
            {
                AGS.SqlConnMgr.CloseAll();
            }
        }

        [Fact]
        public void TwoStatementsAtOnceRunOnTheirOwnConnections()
        {
            AGS.SqlConnMgr.ConnectionString = mServer.ConnectionString();
            try
            {
                // A statement reading in a transaction, as KmRate.GetRates does, while a second one starts, the first
                // time the pool is empty.
                AGS.SqlConnMgr.CloseAll();
                var first = new Torlafen.DBTools.SqlStmt(AGS.SqlConn);
                first.Query = "SELECT 1";
                first.PrepareQueryAndBeginTransaction();
                first.Execute();
                var second = new Torlafen.DBTools.SqlStmt(AGS.SqlConn);
                second.Query = "SELECT 2";
                Assert.Equal(2, Convert.ToInt32(second.ExecuteScalar()));
                Assert.True(first.Read());
                Assert.Equal(1, first.GetInt32(0));
                first.Close();
                first.Commit();
                second.Close();
            }
            finally
            {
                AGS.SqlConnMgr.CloseAll();
            }
        }
    }
}
