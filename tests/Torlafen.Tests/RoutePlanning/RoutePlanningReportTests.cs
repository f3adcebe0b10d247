using System;
using System.Data;
using System.Data.SqlClient;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.RoutePlanning;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.RoutePlanning
{
    /// <summary>
    /// The route planning reports against the SQL stand-in loaded with db/ (db/037_RoutePlanning.sql):
    /// the program's state after login is set up as FormConnect and LoginUser leave it, routes are
    /// saved through the part's procedures, and the report's data set is filled the way
    /// FBaseDockReport fills it (ReadData, then Recalculate).
    /// </summary>
    public class RoutePlanningReportTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        readonly SqlServerFixture mSql;

        public RoutePlanningReportTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // As after login: the report reaches the maps module, whose forms take localized texts.
            LC.Localizer = new TorlafenLocalizer(System.IO.Path.Combine(Torlafen.Tests.Kernel.RepoFiles.ClientDir, "lng"), "Polish");
        }

        public void Dispose()
        {
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        int Exec(SqlConnection c, string sql, params object[] args)
        {
            var cmd = new SqlCommand(sql, c);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        /// <summary>A route with its schedule (addRoutePlannersSchedule), as the planners save it.</summary>
        int AddRoute(SqlConnection c, string name, int idMO, DateTime start)
        {
            var cmd = new SqlCommand("addRoutePlannersSchedule", c) { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.AddWithValue("@archive", false);
            cmd.Parameters.AddWithValue("@name", name);
            cmd.Parameters.AddWithValue("@idMO", idMO);
            cmd.Parameters.AddWithValue("@startTime", start);
            cmd.Parameters.AddWithValue("@stopTime", start.AddHours(8));
            cmd.Parameters.AddWithValue("@orderPoints", true);
            cmd.Parameters.AddWithValue("@defaultBreakTime", 900);
            cmd.Parameters.Add("@idRoutePlanner", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmd.ExecuteNonQuery();
            return (int)cmd.Parameters["@idRoutePlanner"].Value;
        }

        /// <summary>A point (addRoutePlannerPointEx, the id comes back as the return value).</summary>
        int AddPoint(SqlConnection c, int idRoute, int order, int idArea, float segmentLen, bool skip)
        {
            var cmd = new SqlCommand("addRoutePlannerPointEx", c) { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add("@idRoutePlannerPoint", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.AddWithValue("@idRoutePlanner", idRoute);
            cmd.Parameters.AddWithValue("@pointOrder", order);
            cmd.Parameters.AddWithValue("@idArea", idArea);
            cmd.Parameters.AddWithValue("@segmentLen", segmentLen);
            cmd.Parameters.AddWithValue("@skip", skip);
            cmd.ExecuteNonQuery();
            return (int)cmd.Parameters["@idRoutePlannerPoint"].Value;
        }

        [Fact]
        public void RoptPoComparesPlannedRoutesWithTheirExecution()
        {
            DateTime day = new DateTime(2026, 3, 2, 6, 0, 0, DateTimeKind.Utc);
            int idMO;
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                idMO = Exec(c, "INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('WX 1234', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                int a1 = Exec(c, "INSERT INTO Areas (name, idAreaType, tolerance) VALUES ('Shop 1', 1, 10); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                int a2 = Exec(c, "INSERT INTO Areas (name, idAreaType, tolerance) VALUES ('Shop 2', 1, 10); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                int a3 = Exec(c, "INSERT INTO Areas (name, idAreaType, tolerance) VALUES ('Shop 3', 1, 10); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                int idContr = Exec(c, "INSERT INTO Contractors (nameP1, city) VALUES ('Client', 'Krakow'); SELECT CAST(SCOPE_IDENTITY() AS INT)");

                // Route 1: shop 1 visited, shop 2 not; the skipped third point only counts for the
                // planned length (20 km, kept in metres). No stop times are recorded (the SQL
                // stand-in returns AVG over an INT column as FLOAT, where SQL Server keeps INT).
                int r1 = AddRoute(c, "R1", idMO, day);
                int p11 = AddPoint(c, r1, 0, a1, 0f, false);
                int p12 = AddPoint(c, r1, 1, a2, 12345f, false);
                AddPoint(c, r1, 2, a3, 20000f, true);
                Exec(c, "INSERT INTO DeliveryDocuments (idContractor, number, value, idRoutePlannerPoint, idSendState) VALUES (@p0, 'Z/1', 100.50, @p1, 3); SELECT 0", idContr, p11);
                Exec(c, "INSERT INTO DeliveryDocuments (idContractor, number, value, idRoutePlannerPoint, idSendState) VALUES (@p0, 'Z/2', 50, @p1, 3); SELECT 0", idContr, p12);
                int s1 = Exec(c, "SELECT idRoutePlannersSchedule FROM RoutePlannersSchedule WHERE idRoutePlanner = @p0", r1);
                int e1 = Exec(c, "INSERT INTO RoutePlannerExecutions (idRoutePlannersSchedule, routeLen) VALUES (@p0, 22.4); SELECT CAST(SCOPE_IDENTITY() AS INT)", s1);
                Exec(c, "INSERT INTO RoutePlannerItinerary (idRoutePlannerExecution, idRoutePlannerPoint, itineraryNo, arriveTime, departTime, visited) VALUES (@p0, @p1, 1, @p2, @p3, 1); SELECT 0",
                    e1, p11, day.AddHours(1), day.AddHours(1).AddMinutes(5));
                Exec(c, "INSERT INTO RoutePlannerItinerary (idRoutePlannerExecution, idRoutePlannerPoint, itineraryNo, visited) VALUES (@p0, @p1, 1, 0); SELECT 0", e1, p12);

                // Route 2 the next day goes to shop 2 again and visits it: the client counts once,
                // as visited.
                int r2 = AddRoute(c, "R2", idMO, day.AddDays(1));
                int p21 = AddPoint(c, r2, 0, a2, 5000f, false);
                int s2 = Exec(c, "SELECT idRoutePlannersSchedule FROM RoutePlannersSchedule WHERE idRoutePlanner = @p0", r2);
                int e2 = Exec(c, "INSERT INTO RoutePlannerExecutions (idRoutePlannersSchedule, routeLen) VALUES (@p0, 4.6); SELECT CAST(SCOPE_IDENTITY() AS INT)", s2);
                Exec(c, "INSERT INTO RoutePlannerItinerary (idRoutePlannerExecution, idRoutePlannerPoint, itineraryNo, visited) VALUES (@p0, @p1, 1, 1); SELECT 0", e2, p21);

                // A route of the week before stays out of the period.
                AddPoint(c, AddRoute(c, "R0", idMO, day.AddDays(-7)), 0, a1, 1000f, false);
            }

            var ds = new RoptPoDataSet();
            ds.Parameters = new RoptPoParamsObj { DateStart = day.Date, DateStop = day.Date.AddDays(7), VehicleIds = new[] { idMO } };
            Assert.True(ds.ReadData(ds.Parameters) && ds.ReadData());
            Assert.True(ds.Recalculate());

            Assert.Equal(1, ds.RowsFetched);
            DataRow row = ds.ResultTable.Rows[0];
            Assert.Equal("WX 1234", row["MOName"]);
            Assert.Equal(2, row["RoutesCnt"]);
            Assert.Equal(3, row["PointsCnt"]);
            Assert.Equal(2, row["Visited"]);
            Assert.Equal(1, row["NotVisited"]);
            Assert.Equal(1.5, (double)row["AvgPktRoute"], 6);
            // No positive stop time seen: minimum, maximum and average are reported as 0.
            Assert.Equal(0, row["MinTime"]);
            Assert.Equal(0, row["MaxTime"]);
            Assert.Equal(0, row["AvgTime"]);
            Assert.Equal(150.5, (double)row["SumValue"], 6);
            Assert.Equal(2, row["ClientsCnt"]);
            Assert.Equal(2, row["ClientsVisited"]);
            Assert.Equal(0, row["ClientsDiff"]);
            // Planned: 20.0 km + 5.0 km; executed: 22.4 km + 4.6 km; 2 km more is 8 %.
            Assert.Equal(25.0, (double)row["PlanDistance"], 3);
            Assert.Equal(27.0, (double)row["RealDistance"], 3);
            Assert.Equal(8.0, (double)row["DiffPercent"], 3);
        }
    }
}
