/*
 * Builds each route planning report window through the shared helpers of the route planning window
 * tests, fills the tables straight with SQL, sets the report's parameters and generates it, then
 * checks the result rows or the grid cell by cell. The constructor puts the program's global AGS
 * state into the shape it has after login, and Dispose puts it back, so each test starts and ends
 * with the same globals. Most tests set the data set's parameters and call ReadData before
 * Recalculate, the order the window's worker uses. The RPT_POL tests instead set the parameter
 * panel and generate from the toolbar, so the grid view is built and can be read.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.RoutePlanning;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.RoutePlanning
{
    /// <summary>
    /// The route planning report windows opened as the main form opens them (MInf.ModInfo's
    /// FormFactory, then InitContent) and generated as the window's worker does (ReadData, then
    /// Recalculate), against the SQL stand-in loaded with db/, with the program's state after login.
    /// </summary>
    [Collection("SqlServer")]
    public class RoutePlanningReportWindowsTests : IDisposable
    {
        /// <summary>
        /// Shared by every test in the "SqlServer" collection; xUnit runs the tests of one
        /// collection one after another, which keeps the static AGS state from being changed by two
        /// tests at once.
        /// </summary>
        readonly SqlServerFixture mSql;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the reports
        /// configuration in use before the constructor replaces it, and Dispose restores it.
        /// </summary>
        readonly ReportsConfig mReports = AGS.Reports;
        readonly Configuration mConfig = AGS.Config;

        /// <summary>
        /// The order matters: the cache connection needs the connection string, the cache manager
        /// needs that connection, and the user's data is read through the database before the
        /// report configuration objects are created.
        /// </summary>
        public RoutePlanningReportWindowsTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            // The fixture's login must exist in the database, or every test fails here before a
            // window is opened.
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // Fresh configuration objects give each test the default settings instead of whatever
            // an earlier test left behind.
            AGS.Config = new Configuration();
            AGS.Reports = new ReportsConfig();
            AGS.TableColSettings = new TableColumnSettings();
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            // Set for the whole test run and cleared first in Dispose.
            TorlafenMessageBox.NoShow = true;
        }

        /// <summary>
        /// Reports and Config are put back from the values saved at construction; the other globals
        /// are set to null instead, and the pooled connections are closed last, after nothing
        /// refers to them.
        /// </summary>
        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.Reports = mReports;
            AGS.Config = mConfig;
            AGS.TableColSettings = null;
            AGS.CliConn = null;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        int Scalar(string sql, params object[] args)
        {
            return RoutePlanningWindowsTests.Scalar(mSql.ConnectionString(), sql, args);
        }

        /// <summary>
        /// Every area gets the same info text, which RRT_TR shows after the name, as "Sklep B; ul.
        /// Dluga".
        /// </summary>
        int Area(string name)
        {
            return Scalar("INSERT INTO Areas (name, info, idAreaType, tolerance) VALUES (@p0, 'ul. Dluga', 1, 10); SELECT CAST(SCOPE_IDENTITY() AS INT)", name);
        }

        /// <summary>
        /// segmentTime is an object so that a test can pass DBNull.Value for a point with no
        /// planned driving time; segmentLen is in metres, counted from the route's start.
        /// </summary>
        int Point(int idRoute, int order, int area, float segmentLen, object segmentTime, bool skip)
        {
            return Scalar("INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea, segmentLen, segmentTime, skip) VALUES (@p0, @p1, @p2, @p3, @p4, @p5); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                idRoute, order, area, segmentLen, segmentTime, skip);
        }

        /// <summary>
        /// stopTime is an object for the same reason. itineraryNo is always 1, so each point has at
        /// most one recorded visit per execution in these tests.
        /// </summary>
        void Visit(int execution, int point, DateTime arrive, DateTime depart, object stopTime, bool visited)
        {
            Scalar("INSERT INTO RoutePlannerItinerary (idRoutePlannerExecution, idRoutePlannerPoint, itineraryNo, arriveTime, departTime, stopTime, visited) VALUES (@p0, @p1, 1, @p2, @p3, @p4, @p5); SELECT 0",
                execution, point, arrive, depart, stopTime, visited);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the module opens the named report as some other
        /// kind of form.
        /// </summary>
        static FBaseDockReport Open(string name)
        {
            return (FBaseDockReport)RoutePlanningWindowsTests.Open(RoutePlanningSettingsTests.Module(), name);
        }

        static void Close(FBaseDockReport form)
        {
            RoutePlanningWindowsTests.Close(RoutePlanningSettingsTests.Module(), form);
        }

        /// <summary>RRT_TR: one route point by point, planned times and lengths against the visits
        /// recorded and the GPS track driven between them.</summary>
        [Fact]
        public void RrtTrComparesEachPointOfARouteWithItsVisitAndTrack()
        {
            DateTime start = new DateTime(2033, 5, 10, 8, 0, 0);
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 3701', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int schedule;
            // Returns the route's id and, through the out argument, the id of the schedule it was
            // saved with; executions are tied to the schedule, not to the route.
            int route = RoutePlanningWindowsTests.AddRoute(mSql.ConnectionString(), mo, start, out schedule);
            int a1 = Area("Sklep A"), a2 = Area("Sklep B"), a3 = Area("Sklep C");
            int contr = Scalar("INSERT INTO Contractors (nameP1, nameP2, city) VALUES ('Hurtownia Wisla', 'Wisla', 'Krakow'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Links the contractor to the second area only, so only the second row has a
            // contractor name, taken from nameP2.
            Scalar("INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1); SELECT 0", contr, a2);
            // Lengths are kept in metres up to the point; the third point is skipped.
            int p1 = Point(route, 0, a1, 0f, 600, false);
            // Planned driving times: 600 s to the first point, 1200 s more to the second.
            int p2 = Point(route, 1, a2, 12300f, 1200, false);
            Point(route, 2, a3, 20000f, DBNull.Value, true);
            // Order type 2 is the one the report marks "TAK" in OrderTel. The first point has no
            // order, so its cell is empty.
            Scalar("INSERT INTO DeliveryDocuments (idContractor, number, idOrderType, idRoutePlannerPoint) VALUES (@p0, 'TEL/1', 2, @p1); SELECT 0", contr, p2);
            // No routeLen here: RRT_TR measures the driven distance from the GPS track, not from
            // the execution's recorded length.
            int exec = Scalar("INSERT INTO RoutePlannerExecutions (idRoutePlannersSchedule) VALUES (@p0); SELECT CAST(SCOPE_IDENTITY() AS INT)", schedule);
            // The first point's visit runs from 5 to 15 minutes after the start, the second's from
            // 50 to 80 minutes, so the GPS samples at 20, 30 and 40 minutes all fall between the
            // two visits.
            Visit(exec, p1, start.AddMinutes(5), start.AddMinutes(15), 600, true);
            Visit(exec, p2, start.AddMinutes(50), start.AddMinutes(80), 1800, true);
            // Driven between the visits: 0.1 degree north, 11.12 km.
            for (int i = 0; i < 3; i++)
                Scalar("INSERT INTO ValuesGPS (idMeasureObject, time, latitude, longitude, speed) VALUES (@p0, @p1, @p2, 19.9, 40); SELECT 0",
                    mo, start.AddMinutes(20 + 10 * i), 50.0 + 0.05 * i);

            // Each test closes its window in finally, so a failed assert does not leave a form
            // open for the next test.
            FBaseDockReport form = Open("RRT_TR");
            try
            {
                Assert.IsType<RrtTrDataSet>(form.ActRepData.DataSet);
                // The route, its schedule and the period of the route's day together pick the one
                // execution inserted above.
                form.ActRepData.DataSet.Parameters = new RrtTrParamsObj
                {
                    MOID = mo, RouteID = route, IdRoutePlannerSchedule = schedule,
                    DateStartRoute = start, DateStopRoute = start.AddHours(8)
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                // Nr numbers the points from 1 in route order; the skipped point still gets a row.
                Assert.Equal(new[] { 1, 2, 3 }, rows.Select(r => (int)r["Nr"]).ToArray());
                Assert.Equal("Sklep B; ul. Dluga", rows[1]["AreaName"]);
                Assert.Equal("Wisla", rows[1]["ContractorName"]);
                Assert.Equal("TAK", rows[1]["OrderTel"]);
                Assert.Equal("", rows[0]["OrderTel"]);
                // Planned: 10 minutes to the first point, then 20 minutes and the 15 minute break.
                Assert.Equal(start.AddMinutes(10), ((DateTime)rows[0]["PlanArriveTime"]).ToUniversalTime());
                // Worked: 600 s is 10 minutes to the first point; 10 + 20 (1200 s) + 15 (the 900 s
                // break) gives 45 minutes. The report's times are converted to UTC before
                // comparing with the inserted values.
                Assert.Equal(start.AddMinutes(45), ((DateTime)rows[1]["PlanArriveTime"]).ToUniversalTime());
                // The stored lengths are running totals in metres; each row shows its own leg in
                // km: 0, 12300 − 0 = 12.3 and 20000 − 12300 = 7.7.
                Assert.Equal(new[] { 0.0, 12.3, 7.7 }, rows.Select(r => (double)r["PlanDistance"]).ToArray());
                Assert.Equal("TAK", rows[1]["Visited"]);
                Assert.Equal(1, rows[2]["Skip"]);
                // The skipped point has no itinerary row, so Visited stays null rather than a yes
                // or no.
                Assert.Equal(DBNull.Value, rows[2]["Visited"]);
                // The track between the first point's departure and the second's arrival.
                Assert.Equal(11.1197, (double)rows[1]["RealDistance"], 3);
                // Worked: 11.1197 − 12.3 = −1.1803 km, which is −9.6 % of the planned 12.3 km and
                // is shown rounded as "-10 %".
                Assert.Equal(11.1197 - 12.3, (double)rows[1]["DiffDistance"], 3);
                Assert.Equal("-10 %", rows[1]["DiffPercent"]);
                // The first point has no earlier departure to measure the track from, so it has no
                // driven distance.
                Assert.Equal(DBNull.Value, rows[0]["RealDistance"]);
                // Sums on the last row: two points to visit (the skipped one not counted), both visited.
                DataRow last = rows[2];
                Assert.Equal("2 / 2 / 0", last["ArriveCount"]);
                // ToLocalTime treats the unspecified start as UTC, so the expected text is the
                // local clock time the report shows for the stored value.
                Assert.Equal(start.AddMinutes(5).ToLocalTime().ToString("HH:mm"), last["MinArrive"]);
                Assert.Equal(start.AddMinutes(80).ToLocalTime().ToString("HH:mm"), last["MaxDepart"]);
                // 2400 s is the sum of the two stop times (600 + 1800) and 1200 s their mean over
                // the two visits.
                Assert.Equal(AGS.TimeSpanFormat(2400, true, false) + " / " + AGS.TimeSpanFormat(1200, true, false), last["StopTime"]);
                // The sum of the legs: 0 + 12.3 + 7.7 = 20 km.
                Assert.Equal("20", last["PlanDistSum"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RRT_PO: the executed routes of a vehicle in the period, one row a route.</summary>
        [Fact]
        public void RrtPoSumsTheExecutedRoutesOfAVehicle()
        {
            DateTime start = new DateTime(2033, 5, 12, 7, 0, 0);
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 3702', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int schedule;
            // Only this route gets an execution; the route added for the next day does not, so
            // exactly one row is expected.
            int route = RoutePlanningWindowsTests.AddRoute(mSql.ConnectionString(), mo, start, out schedule);
            int contr = Scalar("INSERT INTO Contractors (nameP1, city) VALUES ('Odbiorca', 'Krakow'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int p1 = Point(route, 0, Area("Sklep D"), 0f, DBNull.Value, false);
            int p2 = Point(route, 1, Area("Sklep E"), 15000f, DBNull.Value, false);
            Point(route, 2, Area("Sklep F"), 30000f, DBNull.Value, true);
            // Orders without a value: the stand-in returns SUM over a DECIMAL column as INT or
            // FLOAT (SQL Server keeps DECIMAL, which the report reads with GetDecimal).
            Scalar("INSERT INTO DeliveryDocuments (idContractor, number, idOrderType, idRoutePlannerPoint) VALUES (@p0, 'Z/1', 2, @p1); SELECT 0", contr, p1);
            Scalar("INSERT INTO DeliveryDocuments (idContractor, number, idOrderType, idRoutePlannerPoint) VALUES (@p0, 'Z/2', 1, @p1); SELECT 0", contr, p2);
            int exec = Scalar("INSERT INTO RoutePlannerExecutions (idRoutePlannersSchedule, routeLen) VALUES (@p0, 16.5); SELECT CAST(SCOPE_IDENTITY() AS INT)", schedule);
            Visit(exec, p1, start.AddHours(1), start.AddHours(1.5), 1800, true);
            // The second visit is marked not visited and has a stop time of 0, so it counts in
            // NotVisited but not among the stop times.
            Visit(exec, p2, start.AddHours(2), start.AddHours(2), 0, false);
            // A route without an execution is not reported.
            int other;
            RoutePlanningWindowsTests.AddRoute(mSql.ConnectionString(), mo, start.AddDays(1), out other);

            FBaseDockReport form = Open("RRT_PO");
            try
            {
                Assert.IsType<RrtPoDataSet>(form.ActRepData.DataSet);
                // The period runs a week from the route's day, so the route of the next day would
                // fall inside it but for the missing execution.
                form.ActRepData.DataSet.Parameters = new RrtPoParamsObj { DateStart = start.Date, DateStop = start.Date.AddDays(7), MOID = mo };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                Assert.Equal(route, row["idRoutePlanner"]);
                Assert.Equal(schedule, row["idRoutePlannerSchedule"]);
                Assert.Equal("Plan TR", row["RouteName"]);
                // The route name and the default break come from the route the shared helper
                // saves.
                Assert.Equal(900, row["defaultBreakTime"]);
                // The skipped point is left out.
                Assert.Equal(2, row["PointsCnt"]);
                Assert.Equal(1, row["Visited"]);
                Assert.Equal(1, row["NotVisited"]);
                Assert.Equal(0.0, (double)row["SumValue"], 6);
                Assert.Equal(2, row["OrdersCnt"]);
                // Both documents are orders, but only the one of type 2 counts as a telephone
                // order.
                Assert.Equal(1, row["OrdersTelCnt"]);
                // The longest planned length is the route's (30 km, the skipped point's); 16.5 km driven.
                Assert.Equal(30.0, (double)row["PlanDistance"], 3);
                Assert.Equal(16.5, (double)row["RealDistance"], 3);
                Assert.Equal(-13.5, (double)row["DiffDistance"], 3);
                // Worked: 16.5 − 30 = −13.5 km, and −13.5 / 30 = −45 %.
                Assert.Equal(-45.0, (double)row["DiffPercent"], 3);
                // Stop times of the visits that lasted (the first point's half hour only).
                Assert.Equal(new object[] { 1800, 1800, 1800 }, new[] { row["MinTime"], row["MaxTime"], row["AvgTime"] });
                // The first arrival and the last departure of those visits.
                Assert.Equal(start.AddHours(1), ((DateTime)row["FirstPointTime"]).ToUniversalTime());
                Assert.Equal(start.AddHours(1.5), ((DateTime)row["LastPointTime"]).ToUniversalTime());
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RPT_POL generated from its toolbar for two vehicles: the grid shows the unit's
        /// vehicle totals, then each vehicle's header, its executed routes (one row a route) and its
        /// total, and Generate is enabled again.</summary>
        [Fact]
        public void RptPolShowsTheRoutesOfEachVehicleUnderItsHeaderWithTheTotals()
        {
            DateTime start = new DateTime(2033, 5, 16, 7, 0, 0);
            int contr = Scalar("INSERT INTO Contractors (nameP1, city) VALUES ('Odbiorca', 'Krakow'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            var mos = new System.Collections.Generic.List<int>();
            // KR 3703A drives two days, KR 3703B the first one.
            for (int v = 0; v < 2; v++)
            {
                // The index into "AB" gives the names KR 3703A and KR 3703B; vehicle A gets routes
                // on two days (2 − 0), vehicle B only on the first (2 − 1).
                int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES (@p0, 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", "KR 3703" + "AB"[v]);
                mos.Add(mo);
                for (int day = 0; day < 2 - v; day++)
                {
                    int schedule;
                    int route = RoutePlanningWindowsTests.AddRoute(mSql.ConnectionString(), mo, start.AddDays(day), out schedule);
                    int p1 = Point(route, 0, Area("Sklep G"), 0f, DBNull.Value, false);
                    int p2 = Point(route, 1, Area("Sklep H"), 10000f, DBNull.Value, false);
                    // An order taken outside the plan (type 4), without a value (see RRT_PO).
                    Scalar("INSERT INTO DeliveryDocuments (idContractor, number, idOrderType, idRoutePlannerPoint) VALUES (@p0, 'Z/1', 4, @p1); SELECT 0", contr, p2);
                    int exec = Scalar("INSERT INTO RoutePlannerExecutions (idRoutePlannersSchedule, routeLen) VALUES (@p0, 12); SELECT CAST(SCOPE_IDENTITY() AS INT)", schedule);
                    Visit(exec, p1, start.AddDays(day).AddHours(1), start.AddDays(day).AddHours(1.25), 900, true);
                    // On the first day both points are visited, the second with a 1800 s stop; on
                    // the second day the second point is missed with a 0 s stop. This gives A 4
                    // planned, 3 visited, 1 missed and B 2, 2, 0.
                    Visit(exec, p2, start.AddDays(day).AddHours(2), start.AddDays(day).AddHours(2.5), 1800 * (1 - day), day == 0);
                }
            }

            FBaseDockReport form = Open("RPT_POL");
            try
            {
                // Unlike the data-set tests, the parameters go to the panel, because generating
                // from the toolbar takes them from there.
                form.ParamPanel.Parameters = new RptPolParamsObj { DateStart = start.Date, DateStop = start.Date.AddDays(7), MOList = mos };
                Torlafen.Tests.Reports.EventReportsTests.GenerateGridFromToolbar(form);

                DataGridViewRow[] grid = ((RptPolTable)form.ActRepData.TableView).GridTable.Rows.Cast<DataGridViewRow>().ToArray();
                // Each grid row becomes its first five cells, trimmed and joined with "|", so that
                // captions, dates and counts can be compared as one array.
                string[] shown = grid.Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Take(5).Select(c => Convert.ToString(c.Value).Trim()))).ToArray();
                // Day labels use the current culture's short day name in local time, the same way
                // the grid formats its dates.
                string d0 = start.ToLocalTime().ToString("yyyy-MM-dd ddd"), d1 = start.AddDays(1).ToLocalTime().ToString("yyyy-MM-dd ddd");
                // Date or caption | route | planned, visited and missed points. On top the unit's
                // vehicles with their totals, then each vehicle's routes under its header.
                Assert.Equal(new[]
                {
                    "Torlafen||||", "KR 3703A||4|3|1", "KR 3703B||2|2|0", "Razem||6|5|1", "Wszystkie jednostki||||", "Razem||6|5|1",
                    "||||", "KR 3703A Torlafen||||", d0 + "|Plan TR|2|2|0", d1 + "|Plan TR|2|1|1", "Razem||4|3|1",
                    "||||", "KR 3703B Torlafen||||", d0 + "|Plan TR|2|2|0", "Razem||2|2|0"
                }, shown);
                // The first route: its first arrival, average stop (15 and 30 minutes), 20 % more
                // driven than planned and its order outside the plan.
                DataGridViewRow route0 = grid[8];
                // Index 8 is the first-day route of KR 3703A in the expected layout: the unit
                // block, the vehicle header, then its routes.
                Assert.Equal(start.AddHours(1).ToLocalTime().ToString("HH:mm:ss"), route0.Cells[5].Value);
                // 1350 s is the mean of the two stops of that route, 900 and 1800.
                Assert.Equal(AGS.TimeSpanFormat(1350, true), route0.Cells[7].Value);
                // 12 km driven against 10 km planned (the 10000 m of the last point) is 20 % more.
                Assert.Equal(20.0, (double)route0.Cells[14].Value, 3);
                // One order outside the plan per route; the vehicle row in the top block (grid[1])
                // sums KR 3703A's two routes to 2.
                Assert.Equal(new object[] { 1, 2 }, new[] { route0.Cells[17].Value, grid[1].Cells[17].Value });
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RSRP_PO: each contractor point of the vehicle's routes, with its planned visit,
        /// the visit the driver declared, the visit recorded in it and the orders delivered.</summary>
        [Fact]
        public void RsrpPoShowsThePlannedDeclaredAndRecordedVisitOfEachPoint()
        {
            // Dates stay within one local day so the document dates below fall on the route's day.
            DateTime start = new DateTime(2033, 5, 20, 8, 0, 0);
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 3704', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int schedule;
            int route = RoutePlanningWindowsTests.AddRoute(mSql.ConnectionString(), mo, start, out schedule);
            int area = Area("Sklep J");
            int contr = Scalar("INSERT INTO Contractors (nameP1, nameP2, city) VALUES ('Delikatesy Jan', 'Jan', 'Tarnow'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1); SELECT 0", contr, area);
            // Planned an hour after the route's start.
            int point = Scalar("INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea, startTime) VALUES (@p0, 0, @p1, 3600); SELECT CAST(SCOPE_IDENTITY() AS INT)", route, area);
            int exec = Scalar("INSERT INTO RoutePlannerExecutions (idRoutePlannersSchedule) VALUES (@p0); SELECT CAST(SCOPE_IDENTITY() AS INT)", schedule);
            Visit(exec, point, start.AddMinutes(65), start.AddMinutes(85), 1200, true);
            // The declared visit (60 to 90 minutes) encloses the recorded one (65 to 85 minutes),
            // the case where the recorded times and stop are reported.
            Scalar("INSERT INTO ContractorEvents (idContractor, idRoutePlannersSchedule, idRoutePlannerPoint, start, stop, description) VALUES (@p0, @p1, @p2, @p3, @p4, 'Dostawa'); SELECT 0",
                contr, schedule, point, start.AddMinutes(60), start.AddMinutes(90));
            // The day's telephone order and a plain document (no kind) delivered at the point.
            Scalar("INSERT INTO DeliveryDocuments (idContractor, date, number, value, idOrderType, idRoutePlannerPoint) VALUES (@p0, @p1, 'Z/9', 250.5, 2, @p2); SELECT 0",
                contr, start.ToLocalTime().Date.ToUniversalTime(), point);
            Scalar("INSERT INTO DeliveryDocuments (idContractor, date, number, value, idRoutePlannerPoint) VALUES (@p0, @p1, 'WZ/9', 10, @p2); SELECT 0",
                contr, start.ToLocalTime().Date.ToUniversalTime(), point);

            FBaseDockReport form = Open("RSRP_PO");
            try
            {
                Assert.IsType<RsrpPoDataSet>(form.ActRepData.DataSet);
                // A one-day period, the route's own day.
                form.ActRepData.DataSet.Parameters = new RsrpPoParamsObj { DateStart = start.Date, DateStop = start.Date.AddDays(1), MOID = mo };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                Assert.Equal("Delikatesy Jan", row["Name"]);
                Assert.Equal("Tarnow", row["City"]);
                Assert.Equal(point, row["idRoutePlannerPoint"]);
                Assert.Equal(start.AddHours(1), ((DateTime)row["PlanVisitTime"]).ToUniversalTime());
                Assert.Equal(start.AddMinutes(60), ((DateTime)row["DeclareArriveTime"]).ToUniversalTime());
                Assert.Equal(start.AddMinutes(90), ((DateTime)row["DeclareDepartTime"]).ToUniversalTime());
                // The recorded visit lies in the declared one: its times and stop are reported.
                Assert.Equal(start.AddMinutes(65), ((DateTime)row["ArriveTime"]).ToUniversalTime());
                Assert.Equal(start.AddMinutes(85), ((DateTime)row["DepartTime"]).ToUniversalTime());
                Assert.Equal(1200, row["StopTime"]);
                // The two documents' values add up: 250.5 + 10 = 260.5.
                Assert.Equal(260.5, (double)row["Value"], 6);
                // The order's kind (a telephone order), then what the driver wrote.
                Assert.Equal(LC.Localizer["RoutePlan.Telephone"] + "\nDostawa", row["OtherInfo"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RPT_POL: a click on a column header leaves the report as it stands, each
        /// vehicle's routes under its header and the totals in their places.</summary>
        [Fact]
        public void RptPolKeepsItsRowsInPlaceWhenAColumnHeaderIsClicked()
        {
            DateTime start = new DateTime(2033, 5, 23, 7, 0, 0);
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 3704A', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            for (int day = 0; day < 2; day++)
            {
                int schedule;
                int route = RoutePlanningWindowsTests.AddRoute(mSql.ConnectionString(), mo, start.AddDays(day), out schedule);
                int p1 = Point(route, 0, Area("Sklep K"), 0f, DBNull.Value, false);
                int exec = Scalar("INSERT INTO RoutePlannerExecutions (idRoutePlannersSchedule, routeLen) VALUES (@p0, 5); SELECT CAST(SCOPE_IDENTITY() AS INT)", schedule);
                Visit(exec, p1, start.AddDays(day).AddHours(1), start.AddDays(day).AddHours(1.25), 900, true);
            }

            FBaseDockReport form = Open("RPT_POL");
            try
            {
                form.ParamPanel.Parameters = new RptPolParamsObj { DateStart = start.Date, DateStop = start.Date.AddDays(7), MOList = new System.Collections.Generic.List<int> { mo } };
                Torlafen.Tests.Reports.EventReportsTests.GenerateGridFromToolbar(form);
                DataGridView grid = ((RptPolTable)form.ActRepData.TableView).GridTable;
                // A click on the third column's header; the expected rows below are the same
                // layout the report builds without any click.
                Torlafen.Tests.Reports.EventReportsTests.ClickColumnHeader(grid, 2);

                string[] shown = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Take(5).Select(c => Convert.ToString(c.Value).Trim()))).ToArray();
                string d0 = start.ToLocalTime().ToString("yyyy-MM-dd ddd"), d1 = start.AddDays(1).ToLocalTime().ToString("yyyy-MM-dd ddd");
                Assert.Equal(new[]
                {
                    "Torlafen||||", "KR 3704A||2|2|0", "Razem||2|2|0", "Wszystkie jednostki||||", "Razem||2|2|0",
                    "||||", "KR 3704A Torlafen||||", d0 + "|Plan TR|1|1|0", d1 + "|Plan TR|1|1|0", "Razem||2|2|0"
                }, shown);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RRT_PO: a route imported for two days of the week (one route, two schedules),
        /// each day executed, is reported once a day.</summary>
        [Fact]
        public void RrtPoReportsARouteScheduledOnTwoDaysOnceADay()
        {
            DateTime start = new DateTime(2033, 5, 30, 7, 0, 0);
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 3705', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int s1;
            int route = RoutePlanningWindowsTests.AddRoute(mSql.ConnectionString(), mo, start, out s1);
            int p1 = Point(route, 0, Area("Sklep L"), 0f, DBNull.Value, false);
            // The second day's schedule of the same route, as the route import adds it.
            int s2 = Scalar("DECLARE @id INT; EXEC @id = addRoutePlannersSchedule2 @p0, @p1, @p2, @p3, 0, 900; SELECT @id", route, mo, start.AddDays(1), start.AddDays(1).AddHours(8));
            for (int day = 0; day < 2; day++)
            {
                // Each day's execution is tied to that day's schedule, not to the route.
                int exec = Scalar("INSERT INTO RoutePlannerExecutions (idRoutePlannersSchedule, routeLen) VALUES (@p0, 5); SELECT CAST(SCOPE_IDENTITY() AS INT)", day == 0 ? s1 : s2);
                Visit(exec, p1, start.AddDays(day).AddHours(1), start.AddDays(day).AddHours(1.25), 900, true);
            }

            FBaseDockReport form = Open("RRT_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RrtPoParamsObj { DateStart = start.Date, DateStop = start.Date.AddDays(7), MOID = mo };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                // The ids are sorted before comparing, so the test does not depend on the order
                // the report returns its rows in; one row per schedule is expected.
                Assert.Equal(new object[] { s1, s2 }, form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Select(r => r["idRoutePlannerSchedule"]).OrderBy(id => (int)id).ToArray());
            }
            finally
            {
                Close(form);
            }
        }
    }
}
