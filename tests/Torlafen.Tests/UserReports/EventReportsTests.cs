using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// 040's event reports against the SQL stand-in, their windows made by the module's
    /// FormFactory: RLOKZD_PO (a vehicle's events of one kind with their places).
    /// </summary>
    public class EventReportsTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        readonly SqlServerFixture mSql;
        readonly Configuration mConfig = AGS.Config;

        public EventReportsTests(SqlServerFixture sql)
        {
            mSql = sql;
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            AGS.Config = new Configuration();
            if (AGS.Reports == null)
                AGS.Reports = new ReportsConfig();
            if (AGS.TableColSettings == null)
                AGS.TableColSettings = new TableColumnSettings();
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            TorlafenMessageBox.NoShow = true;
        }

        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.CliConn = null;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
            AGS.Config = mConfig;
        }

        int AddEvent(int idMO, int idAggregateValue, DateTime start, DateTime stop)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                var cmd = new SqlCommand("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (@agg, 0); " +
                    "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop) " +
                    "VALUES (@id, (SELECT MAX(idEventCondition) FROM EventConditions), @start, @stop); " +
                    "SELECT MAX(idEvent) FROM Events", c);
                cmd.Parameters.AddWithValue("@agg", idAggregateValue);
                cmd.Parameters.AddWithValue("@id", idMO);
                cmd.Parameters.AddWithValue("@start", start);
                cmd.Parameters.AddWithValue("@stop", stop);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void RlokzdPoListsTheVehiclesEventsOfTheKindClippedToThePeriod()
        {
            var t0 = new DateTime(2034, 5, 10, 8, 0, 0);
            int early = AddEvent(81, 3, t0.AddHours(-1), t0.AddHours(1));   // 'Effective work', begun before the period
            AddEvent(81, 3, t0.AddHours(2), t0.AddHours(3));
            AddEvent(81, 2, t0.AddHours(2), t0.AddHours(3));                // another kind
            AddEvent(82, 3, t0.AddHours(2), t0.AddHours(3));                // another vehicle
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                var cmd = new SqlCommand("INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, locationStartTime) VALUES (@id, 50.0, 19.9, @t)", c);
                cmd.Parameters.AddWithValue("@id", early);
                cmd.Parameters.AddWithValue("@t", t0.AddHours(-1).AddSeconds(-30));
                cmd.ExecuteNonQuery();
            }

            var form = TripReportsTests.Open("RLOKZD_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RlokzdPoParamsObj { MOID = 81, AggregationID = 3, DateStart = t0, DateStop = t0.AddHours(5) };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(2, rows.Length);
                Assert.All(rows, r => Assert.Equal("Effective work", ((string)r["EventName"]).Trim()));
                Assert.Equal(t0, (DateTime)rows[0]["EventStartTime"]);
                Assert.Equal(30, (int)rows[0]["EventStartTimeDif"]);
                Assert.False(DBNull.Value.Equals(rows[0]["EventCoords"]));
                Assert.True(DBNull.Value.Equals(rows[1]["EventCoords"]));
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
