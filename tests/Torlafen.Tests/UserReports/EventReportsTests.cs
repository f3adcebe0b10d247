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
    /// FormFactory: RLOKZD_PO (a vehicle's events of one kind with their places), RD_ARS and
    /// RDPP_ARS (a vehicle's working time day by day).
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

        /// <summary>Work (1) twice, on site (2) and effective (3) on one day, work again two days on.</summary>
        DateTime AddWorkDays(out int idMO)
        {
            var day = new DateTime(2034, 7, 3);
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                idMO = Convert.ToInt32(new SqlCommand("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 8300', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", c).ExecuteScalar());
            }
            AddEvent(idMO, 1, day.AddHours(7), day.AddHours(8));
            AddEvent(idMO, 1, day.AddHours(10), day.AddHours(11));
            AddEvent(idMO, 2, day.AddHours(7), day.AddHours(7.5));
            AddEvent(idMO, 3, day.AddHours(7), day.AddHours(7.25));
            AddEvent(idMO, 1, day.AddDays(2).AddHours(9), day.AddDays(2).AddHours(9).AddMinutes(10));
            AddEvent(idMO + 1000, 1, day.AddHours(7), day.AddHours(20));      // another vehicle
            return day;
        }

        [Fact]
        public void RdArsSumsTheWorkOfEachDay_AndFillsTheDaysWithout()
        {
            int idMO;
            DateTime day = AddWorkDays(out idMO);
            var form = TripReportsTests.Open("RD_ARS");
            try
            {
                form.ActRepData.DataSet.Parameters = new RdArsParamsObj { MOID = idMO, DateStart = day, DateStop = day.AddDays(2).AddHours(12) };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { day, day.AddDays(1), day.AddDays(2) }, rows.Select(r => (DateTime)r["WrkDay"]).ToArray());
                Assert.Equal(day.AddHours(7), (DateTime)rows[0]["StartTime"]);
                Assert.Equal(day.AddHours(11), (DateTime)rows[0]["StopTime"]);
                // Each event counts one second more (both its end seconds).
                Assert.Equal(7202, (int)rows[0]["WrkTimeIgn"]);
                Assert.Equal(1801, (int)rows[0]["WrkTimeR"]);
                Assert.Equal(901, (int)rows[0]["WrkTimeEffAgg"]);
                Assert.Equal(901.0 / 1801.0, (double)rows[0]["EfWrkTimeRPercent"], 6);
                Assert.Equal(4 * 3600, (int)rows[0]["WorkTime"]);
                Assert.Equal(4 * 3600 - 7202, (int)rows[0]["BreakTime"]);
                Assert.Equal(86400 - 7202, (int)rows[0]["BrTimeAll"]);
                Assert.True(DBNull.Value.Equals(rows[1]["StartTime"]));
                Assert.Equal(601, (int)rows[2]["WrkTimeIgn"]);
                Assert.True(DBNull.Value.Equals(rows[2]["WrkTimeR"]));
                Assert.True(DBNull.Value.Equals(rows[2]["EfWrkTimeRPercent"]));
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void RdppArsGivesEachDaysWorkAndTheRestOfTheDayAsBreak()
        {
            int idMO;
            DateTime day = AddWorkDays(out idMO);
            var form = TripReportsTests.Open("RDPP_ARS");
            try
            {
                form.ActRepData.DataSet.Parameters = new RdppArsParamsObj { MOID = idMO, DateStart = day, DateStop = day.AddDays(2).AddHours(12) };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { day, day.AddDays(1), day.AddDays(2) }, rows.Select(r => (DateTime)r["WrkDay"]).ToArray());
                Assert.Equal(7202, (int)rows[0]["WorkTime"]);
                Assert.Equal(86400 - 7202, (int)rows[0]["BreakTime"]);
                Assert.True(DBNull.Value.Equals(rows[1]["WorkTime"]));
                Assert.Equal(day.AddDays(2).AddHours(9), (DateTime)rows[2]["StartTime"]);
                Assert.Equal(601, (int)rows[2]["WorkTime"]);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
