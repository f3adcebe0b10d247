using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// 040's trip reports against the SQL stand-in, their windows made by the module's FormFactory
    /// as MainForm.RunFromFormInfo makes them: RDTP_PO (the trips of several vehicles, in series of
    /// one vehicle and day).
    /// </summary>
    public class TripReportsTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        readonly SqlServerFixture mSql;
        readonly Configuration mConfig = AGS.Config;

        public TripReportsTests(SqlServerFixture sql)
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
            // The user logged in (the vehicle trees show the units the user sees).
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

        internal static int AddTrip(string connStr, int idMO, DateTime start, DateTime stop, double distance, float maxSpeed)
        {
            using (var c = new SqlConnection(connStr))
            {
                c.Open();
                var cmd = new SqlCommand("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (1, 0); " +
                    "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance, maxSpeed) " +
                    "VALUES (@id, (SELECT MAX(idEventCondition) FROM EventConditions), @start, @stop, @dist, @max); " +
                    "SELECT MAX(idEvent) FROM Events", c);
                cmd.Parameters.AddWithValue("@id", idMO);
                cmd.Parameters.AddWithValue("@start", start);
                cmd.Parameters.AddWithValue("@stop", stop);
                cmd.Parameters.AddWithValue("@dist", distance);
                cmd.Parameters.AddWithValue("@max", maxSpeed);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        void Exec(string sql, params object[] values)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                var cmd = new SqlCommand(sql, c);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        internal static FBaseDockReport Open(string uniqName)
        {
            FormInfo info = Torlafen.UserReports.MInf.ModInfo.Forms.Single(f => f.UniqName == uniqName);
            bool isNew;
            var form = (FBaseDockReport)Torlafen.UserReports.MInf.ModInfo.FormFactory(info, out isNew);
            Assert.True(isNew);
            Assert.True(((IFormInitialize)form).InitContent());
            return form;
        }

        static void Generate(FBaseDockReport form, IReportParameters par)
        {
            form.ActRepData.DataSet.Parameters = par;
            Assert.True(form.ReadData());
            Assert.True(form.Recalculate());
        }

        [Fact]
        public void RdtpPoPutsTheTripsInSeriesOfOneVehicleAndDay()
        {
            var day = new DateTime(2034, 4, 2);
            int first = AddTrip(mSql.ConnectionString(), 71, day.AddHours(7), day.AddHours(8), 40.0, 80f);
            int second = AddTrip(mSql.ConnectionString(), 71, day.AddHours(9), day.AddHours(9.5), 10.0, 50f);
            AddTrip(mSql.ConnectionString(), 71, day.AddDays(1).AddHours(7), day.AddDays(1).AddHours(8), 20.0, 60f);
            AddTrip(mSql.ConnectionString(), 72, day.AddHours(12), day.AddHours(13), 25.0, 70f);
            AddTrip(mSql.ConnectionString(), 73, day.AddHours(12), day.AddHours(13), 5.0, 30f);
            Exec("INSERT INTO EventAttributes (idEvent, idAttribute, intValue) VALUES (@p0, @p1, @p2)",
                first, JPJSData.JPJSAttributeId, JPJSData.JPAttributeValue);
            Exec("INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, latitudeStop, longitudeStop) VALUES (@p0, 52.0, 21.0, 52.1, 21.2)", second);

            var form = Open("RDTP_PO");
            try
            {
                Generate(form, new RdtpPoParamsObj { DateStart = day, DateStop = day.AddDays(2), MOList = new List<int> { 71, 72 } });
                DataRow[] rows = ((RdtpPoDataSet)form.ActRepData.DataSet).ResultTableTmp.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { 71, 71, 71, 72 }, rows.Select(r => (int)r["idMeasureObject"]).ToArray());
                Assert.Equal(new[] { 1, 1, 2, 1 }, rows.Select(r => (int)r["Series"]).ToArray());
                // The break until the vehicle's next trip; the vehicle's last trip has none.
                Assert.Equal(3600, (int)rows[0]["StopTime"]);
                Assert.True(DBNull.Value.Equals(rows[2]["StopTime"]));
                Assert.True(DBNull.Value.Equals(rows[3]["StopTime"]));
                Assert.Equal(40.0, (double)rows[0]["AvgSpeed"], 3);
                Assert.Equal(LC.Localizer["UserReports.JP"], (string)rows[0]["RouteType"]);
                Assert.Equal(LC.Localizer["UserReports.RU"], (string)rows[1]["RouteType"]);
                Assert.False(DBNull.Value.Equals(rows[1]["RouteStartPoz"]));
                Assert.True(DBNull.Value.Equals(rows[0]["RouteStartPoz"]));
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
