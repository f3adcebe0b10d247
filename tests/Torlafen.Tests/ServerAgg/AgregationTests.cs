using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Torlafen.ASAgregation;
using Torlafen.DataTypes;
using Torlafen.FuelAgregationDefs;
using Torlafen.SrvTools;
using Torlafen.Tests.SqlServer;
using TorlafenServer;
using Xunit;

namespace Torlafen.Tests.ServerAgg
{
    /// <summary>
    /// The aggregation module (Agregation, part 004) as the server's start makes it, against the
    /// SQL Server stand-in loaded with db/.
    /// </summary>
    [Collection("SqlServer")]
    public class AgregationTests
    {
        readonly SqlServerFixture mSql;

        public AgregationTests(SqlServerFixture sql)
        {
            mSql = sql;
        }

        [Fact]
        public void EventBlockSwitchedOff_RunsNoWorker()
        {
            Assert.False(EventWorkerRuns("0"));
            Assert.True(EventWorkerRuns("1"));
        }

        /// <summary>
        /// A tank read every minute: 20 l for 20 minutes, filled at 5 l a minute to 60 l, then 60 l.
        /// The fuel block finds the two levels and writes the rise between them as a fuel change
        /// (addFuelChange) with its line and its two descriptions.
        /// </summary>
        [Fact]
        public void FuelLevelsRisingBetweenTwoLevels_WrittenAsFuelChange()
        {
            DateTime t0 = new DateTime(2026, 3, 2, 8, 0, 0);
            int[] ids = SeedFill(t0);
            try
            {
                int agg = InsertFuelAgregation(ids[2], t0, 30);
                RunAgregation("0", "1", () => Count("SELECT COUNT(*) FROM FuelChanges WHERE idFuelAgregation = " + agg) > 0);

                using (var conn = Open())
                {
                    var cmd = new SqlCommand("SELECT c.idFuelChange, c.idMeasureObject, l1.average, l1.stop, l2.average, l2.start FROM FuelChanges c"
                        + " JOIN FuelLevels l1 ON l1.idFuelLevel = c.idFuelLevelStart JOIN FuelLevels l2 ON l2.idFuelLevel = c.idFuelLevelStop"
                        + " WHERE c.idFuelAgregation = " + agg, conn);
                    int change;
                    using (var dr = cmd.ExecuteReader())
                    {
                        Assert.True(dr.Read());
                        change = dr.GetInt32(0);
                        Assert.Equal(ids[1], dr.GetInt32(1));
                        Assert.Equal(20.0, Convert.ToDouble(dr[2]), 3);
                        Assert.Equal(t0.AddMinutes(19), dr.GetDateTime(3));
                        Assert.Equal(60.0, Convert.ToDouble(dr[4]), 3);
                        Assert.Equal(t0.AddMinutes(27), dr.GetDateTime(5));
                        Assert.False(dr.Read());
                    }
                    // The fill itself: one rising line from 20 l to 60 l, 40 l in the description that counts.
                    Assert.Equal(40.0, Convert.ToDouble(new SqlCommand("SELECT changeVal FROM FuelChangeDesc WHERE best = 1 AND idFuelChange = " + change, conn).ExecuteScalar()), 3);
                    Assert.Equal(2, Count("SELECT COUNT(*) FROM FuelChangeDesc WHERE idFuelChange = " + change));
                    Assert.Equal(20.0, Convert.ToDouble(new SqlCommand("SELECT MIN(startLevel) FROM FuelLines WHERE idFuelChange = " + change, conn).ExecuteScalar()), 3);
                    Assert.Equal(60.0, Convert.ToDouble(new SqlCommand("SELECT MAX(stopLevel) FROM FuelLines WHERE idFuelChange = " + change, conn).ExecuteScalar()), 3);
                }
            }
            finally
            {
                CleanFuel(ids);
            }
        }

        /// <summary>
        /// The same fill with a MaxChangeSpeed of 4 l a minute: the levels are found, but a change
        /// faster than that is no fuel change, so the first level is only marked analysed.
        /// </summary>
        [Fact]
        public void FuelLevelsChangingFasterThanMaxChangeSpeed_NoFuelChange()
        {
            DateTime t0 = new DateTime(2026, 3, 2, 8, 0, 0);
            int[] ids = SeedFill(t0);
            try
            {
                int agg = InsertFuelAgregation(ids[2], t0, 4);
                RunAgregation("0", "1", () => Count("SELECT COUNT(*) FROM FuelLevels WHERE analized = 1 AND idFuelAgregation = " + agg) > 0);

                Assert.Equal(2, Count("SELECT COUNT(*) FROM FuelLevels WHERE idFuelAgregation = " + agg));
                Assert.Equal(1, Count("SELECT COUNT(*) FROM FuelLevels WHERE analized = 1 AND average < 30 AND idFuelAgregation = " + agg));
                Assert.Equal(0, Count("SELECT COUNT(*) FROM FuelChanges WHERE idFuelAgregation = " + agg));
            }
            finally
            {
                CleanFuel(ids);
            }
        }

        /// <summary>
        /// A recalculation a user asks for from a time (RecalculateAggreg: database, parameter, from,
        /// user) deletes the levels found from then on with the change ending on them, and queues
        /// the recalculation (FuelRecalculation).
        /// </summary>
        [Fact]
        public void FuelRecalculationAsked_RemovesTheLevelsAndChangesFromThatTime()
        {
            DateTime t0 = new DateTime(2026, 3, 2, 8, 0, 0);
            int[] ids = SeedFill(t0);
            try
            {
                int agg = InsertFuelAgregation(ids[2], t0, 30);
                Agregation ag = StartAgregation("0", "1");
                try
                {
                    WaitFor(() => Count("SELECT COUNT(*) FROM FuelChanges WHERE idFuelAgregation = " + agg) > 0);
                    Assert.Equal(2, Count("SELECT COUNT(*) FROM FuelLevels WHERE idFuelAgregation = " + agg));
                    ag.ProcessMsg(Msg.RecalculateAggreg, SqlServerFixture.Database, ids[2], t0.AddMinutes(25), 1);
                    WaitFor(() => Count("SELECT COUNT(*) FROM FuelRecalculation WHERE idFuelAgregation = " + agg) > 0);
                }
                finally
                {
                    ag.Stop();
                }

                Assert.Equal(0, Count("SELECT COUNT(*) FROM FuelChanges WHERE idFuelAgregation = " + agg));
                Assert.Equal(1, Count("SELECT COUNT(*) FROM FuelLevels WHERE average < 30 AND idFuelAgregation = " + agg));
                Assert.Equal(1, Count("SELECT COUNT(*) FROM FuelLevels WHERE idFuelAgregation = " + agg));
                using (var conn = Open())
                using (var dr = new SqlCommand("SELECT idDBUser, recalcFrom FROM FuelRecalculation WHERE idFuelAgregation = " + agg, conn).ExecuteReader())
                {
                    Assert.True(dr.Read());
                    Assert.Equal(1, dr.GetInt32(0));
                    Assert.Equal(t0.AddMinutes(25), dr.GetDateTime(1));
                }
            }
            finally
            {
                CleanFuel(ids);
            }
        }

        /// <summary>A tank read every minute from t0: 20 l for 20 minutes, filled at 5 l a minute to 60 l, then 60 l for 20 minutes.</summary>
        int[] SeedFill(DateTime t0)
        {
            var readings = new List<double>();
            for (int i = 0; i < 20; i++) readings.Add(20);
            for (int i = 1; i <= 8; i++) readings.Add(20 + 5 * i);
            for (int i = 0; i < 20; i++) readings.Add(60);
            return Seed(ParamTypes.Fuel, "ValuesFuel", t0, readings);
        }

        /// <summary>A running fuel aggregation of the parameter from just before t0: levels of 5 points, changes of 10 l or more.</summary>
        int InsertFuelAgregation(int idParameter, DateTime t0, int maxChangeSpeed)
        {
            var main = new MainParams(100, 60, false);
            main.ChangeThreshold = 10;
            main.ChangePoints = 3;
            main.LevelSize = 5;
            main.LevelAccuracy = 1;
            main.MinChangeSpeed = 1;
            main.MaxChangeSpeed = maxChangeSpeed;
            var config = new FuelAlgXMLConfig("FuelTorlafen");
            config.InitDocument();
            config.PutMainParams(main);
            return Insert("INSERT INTO FuelAgregation (idParameter, idAgregationType, params, start, offFlag) VALUES (@p0, @p1, @p2, @p3, 0)",
                idParameter, (byte)FuelAgregationType.Algoritm1, config.XmlConfguration, t0.AddMinutes(-1));
        }

        void CleanFuel(int[] ids)
        {
            Exec("DELETE FROM FuelLines WHERE idFuelChange IN (SELECT c.idFuelChange FROM FuelChanges c JOIN FuelAgregation a ON a.idFuelAgregation = c.idFuelAgregation WHERE a.idParameter = @p0); "
                + "DELETE FROM FuelChangeDesc WHERE idFuelChange IN (SELECT c.idFuelChange FROM FuelChanges c JOIN FuelAgregation a ON a.idFuelAgregation = c.idFuelAgregation WHERE a.idParameter = @p0); "
                + "DELETE FROM FuelChanges WHERE idFuelAgregation IN (SELECT idFuelAgregation FROM FuelAgregation WHERE idParameter = @p0); "
                + "DELETE FROM FuelLevels WHERE idFuelAgregation IN (SELECT idFuelAgregation FROM FuelAgregation WHERE idParameter = @p0); "
                + "DELETE FROM FuelRecalculation WHERE idFuelAgregation IN (SELECT idFuelAgregation FROM FuelAgregation WHERE idParameter = @p0); "
                + "DELETE FROM FuelAgregation WHERE idParameter = @p0", ids[2]);
            Clean(ids, "ValuesFuel");
        }

        /// <summary>
        /// An engine temperature over 80 for three of its minute readings: the event block writes
        /// one event from the first reading over 80 to the last, with the temperature it began at.
        /// </summary>
        [Fact]
        public void TemperatureOverConditionValue_WrittenAsEvent()
        {
            DateTime t0 = new DateTime(2026, 3, 2, 8, 0, 0);
            int[] ids = Seed(ParamTypes.Temperature, "ValuesTemperature", t0, new List<double> { 20, 20, 90, 95, 92, 20, 20 });
            try
            {
                int cond = Insert("INSERT INTO EventConditions (idAggregateValue, idParameter, idSign, start, value, offFlag) VALUES (@p0, @p1, @p2, @p3, 80, 0)",
                    (int)SystemAgregation.Amount, ids[2], (byte)BoolSign.GT, t0.AddMinutes(-1));
                RunAgregation("1", "0", () => Count("SELECT COUNT(*) FROM Events WHERE idEventCondition = " + cond) > 0);

                using (var conn = Open())
                using (var dr = new SqlCommand("SELECT e.idMeasureObject, e.start, e.stop, p.idParameter, p.valueStart, p.valueStartTime FROM Events e"
                    + " JOIN EventsParameters p ON p.idEvent = e.idEvent WHERE e.idEventCondition = " + cond, conn).ExecuteReader())
                {
                    Assert.True(dr.Read());
                    Assert.Equal(ids[1], dr.GetInt32(0));
                    Assert.Equal(t0.AddMinutes(2), dr.GetDateTime(1));
                    Assert.Equal(t0.AddMinutes(4), dr.GetDateTime(2));
                    Assert.Equal(ids[2], dr.GetInt32(3));
                    Assert.Equal(90m, dr.GetDecimal(4));
                    Assert.False(dr.Read());
                }
            }
            finally
            {
                CleanEvents(ids);
            }
        }

        /// <summary>
        /// A condition that stops between two readings: the event still open there ends on the last
        /// reading before the stop, and once it is written the condition is switched off (offFlag).
        /// </summary>
        [Fact]
        public void EventConditionReachingItsStop_ClosesTheOpenEventAndSwitchesItselfOff()
        {
            DateTime t0 = new DateTime(2026, 3, 2, 8, 0, 0);
            int[] ids = Seed(ParamTypes.Temperature, "ValuesTemperature", t0, new List<double> { 20, 20, 90, 95, 92, 20, 20 });
            try
            {
                int cond = Insert("INSERT INTO EventConditions (idAggregateValue, idParameter, idSign, start, stop, value, offFlag) VALUES (@p0, @p1, @p2, @p3, @p4, 80, 0)",
                    (int)SystemAgregation.Amount, ids[2], (byte)BoolSign.GT, t0.AddMinutes(-1), t0.AddMinutes(3.5));
                RunAgregation("1", "0", () => Count("SELECT COUNT(*) FROM EventConditions WHERE offFlag = 1 AND idEventCondition = " + cond) > 0);

                Assert.Equal(1, Count("SELECT COUNT(*) FROM EventConditions WHERE offFlag = 1 AND idEventCondition = " + cond));
                using (var conn = Open())
                using (var dr = new SqlCommand("SELECT start, stop FROM Events WHERE idEventCondition = " + cond, conn).ExecuteReader())
                {
                    Assert.True(dr.Read());
                    Assert.Equal(t0.AddMinutes(2), dr.GetDateTime(0));
                    Assert.Equal(t0.AddMinutes(3), dr.GetDateTime(1));
                    Assert.False(dr.Read());
                }
            }
            finally
            {
                CleanEvents(ids);
            }
        }

        /// <summary>
        /// The vehicle's fixes written as DatabaseMgr writes them (GetQueryLocation: the time a literal
        /// to the second): the event's start position is the fix at its start, which GetLocation reads
        /// with the start as a parameter, not the first fix after it.
        /// </summary>
        [Fact]
        public void EventStartPosition_IsTheFixAtItsStart_WrittenWithALiteralTime()
        {
            DateTime t0 = new DateTime(2026, 12, 14, 15, 15, 1);
            int[] ids = Seed(ParamTypes.Temperature, "ValuesTemperature", t0, new List<double> { 20, 20, 90, 95, 92, 20, 20 });
            int gps = Insert("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('GPS', @p0, @p1)", (int)ParamTypes.Location, ids[1]);
            try
            {
                for (int i = 0; i < 7; i++)
                    Exec("INSERT INTO ValuesLocation (idParameter, time, latitude, longitude) VALUES (@p0, '" + t0.AddMinutes(i).ToString("yyyy-MM-dd HH:mm:ss") + "', @p1, 21.0)", gps, 52.0 + i / 100.0);
                int cond = Insert("INSERT INTO EventConditions (idAggregateValue, idParameter, idSign, start, value, offFlag) VALUES (@p0, @p1, @p2, @p3, 80, 0)",
                    (int)SystemAgregation.Amount, ids[2], (byte)BoolSign.GT, t0.AddMinutes(-1));
                string located = "SELECT l.latitudeStart, l.locationStartTime FROM EventsLocation l JOIN Events e ON e.idEvent = l.idEvent WHERE e.idEventCondition = " + cond;
                RunAgregation("1", "0", () => Count("SELECT COUNT(*) FROM (" + located + ") x") > 0);

                using (var conn = Open())
                using (var dr = new SqlCommand(located, conn).ExecuteReader())
                {
                    Assert.True(dr.Read());
                    Assert.Equal(52.02, dr.GetDouble(0), 6);
                    Assert.True(dr.IsDBNull(1));
                }
            }
            finally
            {
                Exec("DELETE FROM EventsLocation WHERE idEvent IN (SELECT e.idEvent FROM Events e JOIN EventConditions c ON c.idEventCondition = e.idEventCondition WHERE c.idParameter = @p0); "
                    + "DELETE FROM ValuesLocation WHERE idParameter = @p1; DELETE FROM Parameters WHERE idParameter = @p1", ids[2], gps);
                CleanEvents(ids);
            }
        }

        void CleanEvents(int[] ids)
        {
            Exec("DELETE FROM EventsParameters WHERE idEvent IN (SELECT e.idEvent FROM Events e JOIN EventConditions c ON c.idEventCondition = e.idEventCondition WHERE c.idParameter = @p0); "
                + "DELETE FROM Events WHERE idEventCondition IN (SELECT idEventCondition FROM EventConditions WHERE idParameter = @p0); "
                + "DELETE FROM EventConditions WHERE idParameter = @p0", ids[2]);
            Clean(ids, "ValuesTemperature");
        }

        /// <summary>
        /// Device on/off runs with every block off: the frames a device module reports
        /// (MSG_WorkReportr: database, device, connection time, frame time) open a GPRS session of
        /// the device from its connection time, and a frame of another connection opens the next.
        /// </summary>
        [Fact]
        public void DeviceFramesOfTwoConnections_WrittenAsTwoGprsSessions()
        {
            const int idDevice = 987001;
            DateTime conn1 = DateTime.Today.AddHours(6), conn2 = conn1.AddHours(2);
            WriteConfig("0");
            Agregation ag = (Agregation)Program.CreateModules(new MsgRouter(), new LicenceMngr()).Single(m => m is Agregation);
            ag.Reconfigure();
            ag.Start();
            try
            {
                ag.ProcessMsg(Msg.MSG_WorkReportr, SqlServerFixture.Database, idDevice, conn1, conn1.AddMinutes(1));
                ag.ProcessMsg(Msg.MSG_WorkReportr, SqlServerFixture.Database, idDevice, conn2, conn2.AddMinutes(1));
                Stopwatch sw = Stopwatch.StartNew();
                while (Count("SELECT COUNT(*) FROM DeviceGPRSConnections WHERE idDevice = " + idDevice) < 2 && sw.ElapsedMilliseconds < 120000)
                    Thread.Sleep(100);

                using (var conn = Open())
                using (var dr = new SqlCommand("SELECT connect, disconnect FROM DeviceGPRSConnections WHERE idDevice = " + idDevice + " ORDER BY connect", conn).ExecuteReader())
                {
                    Assert.True(dr.Read());
                    Assert.Equal(conn1.ToUniversalTime(), dr.GetDateTime(0));
                    Assert.Equal(conn1.AddMinutes(1).ToUniversalTime(), dr.GetDateTime(1));
                    Assert.True(dr.Read());
                    Assert.Equal(conn2.ToUniversalTime(), dr.GetDateTime(0));
                    Assert.False(dr.Read());
                }
            }
            finally
            {
                ag.Stop();
                Exec("DELETE FROM DeviceGPRSConnections WHERE idDevice = @p0", idDevice);
            }
        }

        /// <summary>
        /// A vehicle scheduled on a planned route of one point (area A) that the area events of
        /// its area detector show it in: the route block writes the execution of the schedule
        /// (addRouteExecution) and the visit of the point with the times of that area event.
        /// </summary>
        [Fact]
        public void AreaEventAtAPlannedPoint_WrittenAsVisitOfTheRouteExecution()
        {
            DateTime now = DateTime.UtcNow;
            DateTime planStart = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(-4);
            DateTime arrive = planStart.AddMinutes(30), depart = planStart.AddMinutes(50);
            int[] ids = Seed(ParamTypes.ptAreaDetector, "ValuesTemperature", planStart, new List<double>());
            int route = 0;
            try
            {
                int point, schedule;
                SeedPlannedVisit(ids, planStart, arrive, depart, out route, out point, out schedule);

                RunAgregation("0", "0", () => Count("SELECT COUNT(*) FROM RoutePlannerItinerary i JOIN RoutePlannerExecutions e ON e.idRoutePlannerExecution = i.idRoutePlannerExecution"
                    + " WHERE e.idRoutePlannersSchedule = " + schedule) > 0, "1");

                using (var conn = Open())
                using (var dr = new SqlCommand("SELECT i.idRoutePlannerPoint, i.itineraryNo, i.arriveTime, i.departTime, i.visited, e.startTime, e.stopTime"
                    + " FROM RoutePlannerItinerary i JOIN RoutePlannerExecutions e ON e.idRoutePlannerExecution = i.idRoutePlannerExecution"
                    + " WHERE e.idRoutePlannersSchedule = " + schedule, conn).ExecuteReader())
                {
                    Assert.True(dr.Read());
                    Assert.Equal(point, dr.GetInt32(0));
                    Assert.Equal(1, dr.GetInt32(1));
                    Assert.Equal(arrive, dr.GetDateTime(2));
                    Assert.Equal(depart, dr.GetDateTime(3));
                    Assert.True(dr.GetBoolean(4));
                    Assert.Equal(arrive, dr.GetDateTime(5));
                    Assert.Equal(depart, dr.GetDateTime(6));
                    Assert.False(dr.Read());
                }
            }
            finally
            {
                CleanPlannedVisit(route, ids);
            }
        }

        /// <summary>
        /// The route block started again while an execution of a planned route runs: the visit of
        /// its point (area A) it stored before, visited after 600 s stopped, keeps its visited flag
        /// when a later drive in the area is counted, and its stop time is counted once: 600 s
        /// before the first drive and 120 s between the two.
        /// </summary>
        [Fact]
        public void RouteExecutionResumedAfterARestart_KeepsTheStoredVisitOfItsPoint()
        {
            DateTime now = DateTime.UtcNow;
            DateTime planStart = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(-4);
            DateTime arrive = planStart.AddMinutes(30), depart = planStart.AddMinutes(50);
            int[] ids = Seed(ParamTypes.ptAreaDetector, "ValuesTemperature", planStart, new List<double>());
            int route = 0;
            try
            {
                int point, schedule;
                SeedPlannedVisit(ids, planStart, arrive, depart, out route, out point, out schedule);
                // Two drives (route events, aggregation 1) in the area: 5 km, then 3 km after 2 minutes.
                int drive = Insert("INSERT INTO EventConditions (idAggregateValue, idParameter, idSign, start, value, offFlag) VALUES (1, @p0, 6, @p1, 0, 0)",
                    ids[2], planStart.AddDays(-1));
                Exec("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (@p0, @p1, @p2, @p3, 5)",
                    ids[1], drive, arrive.AddMinutes(10), arrive.AddMinutes(15));
                Exec("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (@p0, @p1, @p2, @p3, 3)",
                    ids[1], drive, arrive.AddMinutes(17), arrive.AddMinutes(19));
                // What the block stored before it stopped, when the first drive alone was written.
                int exec = Insert("INSERT INTO RoutePlannerExecutions (idRoutePlannersSchedule, startTime, stopTime, stops, stopsTime, routeLen, ready) VALUES (@p0, @p1, @p2, 0, 0, 5, 0)",
                    schedule, arrive, depart);
                Exec("INSERT INTO RoutePlannerItinerary (idRoutePlannerExecution, idRoutePlannerPoint, itineraryNo, arriveTime, departTime, stopTime, visited) VALUES (@p0, @p1, 1, @p2, @p3, 600, 1)",
                    exec, point, arrive, depart);

                RunAgregation("0", "0", () => Count("SELECT COUNT(*) FROM RoutePlannerExecutions WHERE routeLen > 5 AND idRoutePlannerExecution = " + exec) > 0, "1");

                Assert.Equal(1, Count("SELECT COUNT(*) FROM RoutePlannerExecutions WHERE stops = 1 AND stopsTime = 120 AND routeLen = 8 AND idRoutePlannerExecution = " + exec));
                using (var conn = Open())
                using (var dr = new SqlCommand("SELECT stopTime, visited FROM RoutePlannerItinerary WHERE idRoutePlannerExecution = " + exec, conn).ExecuteReader())
                {
                    Assert.True(dr.Read());
                    Assert.Equal(720, dr.GetInt32(0));
                    Assert.True(dr.GetBoolean(1));
                    Assert.False(dr.Read());
                }
            }
            finally
            {
                CleanPlannedVisit(route, ids);
            }
        }

        /// <summary>
        /// A planned route of one point (area A) with the vehicle of ids scheduled on it for 2 h from
        /// planStart, and the area event of its area detector in A from arrive to depart, as the event
        /// block writes it: in-area condition (aggregation 4, sign 6, value 0).
        /// </summary>
        void SeedPlannedVisit(int[] ids, DateTime planStart, DateTime arrive, DateTime depart, out int route, out int point, out int schedule)
        {
            int area = Insert("INSERT INTO Areas (name, idAreaType, tolerance) VALUES (@p0, 1, 0)", "AG-AREA");
            route = Insert("INSERT INTO RoutePlanners (name, archive) VALUES (@p0, 0)", "AG-ROUTE");
            point = Insert("INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea, idVisitCondition) VALUES (@p0, 1, @p1, @p2)",
                route, area, (int)VisitAreaConditions.vfsAll);
            schedule = Insert("INSERT INTO RoutePlannersSchedule (idRoutePlanner, idMO, startTime, stopTime) VALUES (@p0, @p1, @p2, @p3)",
                route, ids[1], planStart, planStart.AddHours(2));
            int cond = Insert("INSERT INTO EventConditions (idAggregateValue, idParameter, idSign, start, value, offFlag) VALUES (4, @p0, 6, @p1, 0, 0)",
                ids[2], planStart.AddDays(-1));
            int evt = Insert("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop) VALUES (@p0, @p1, @p2, @p3)", ids[1], cond, arrive, depart);
            Exec("INSERT INTO EventsAreas (idEvent, idArea, flag) VALUES (@p0, @p1, 0)", evt, area);
        }

        void CleanPlannedVisit(int route, int[] ids)
        {
            Exec("DELETE FROM RoutePlannerItinerary WHERE idRoutePlannerExecution IN (SELECT e.idRoutePlannerExecution FROM RoutePlannerExecutions e"
                + " JOIN RoutePlannersSchedule s ON s.idRoutePlannersSchedule = e.idRoutePlannersSchedule WHERE s.idRoutePlanner = @p0); "
                + "DELETE FROM RoutePlannerExecutions WHERE idRoutePlannersSchedule IN (SELECT idRoutePlannersSchedule FROM RoutePlannersSchedule WHERE idRoutePlanner = @p0); "
                + "DELETE FROM RoutePlannersSchedule WHERE idRoutePlanner = @p0; DELETE FROM RoutePlannerPoints WHERE idRoutePlanner = @p0; "
                + "DELETE FROM RoutePlanners WHERE idRoutePlanner = @p0; DELETE FROM Areas WHERE name = 'AG-AREA'; "
                + "DELETE FROM EventsAreas WHERE idEvent IN (SELECT e.idEvent FROM Events e JOIN EventConditions c ON c.idEventCondition = e.idEventCondition WHERE c.idParameter = @p1)", route, ids[2]);
            CleanEvents(ids);
        }

        /// <summary>Starts Agregation with the event, fuel and route blocks as given and stops it once done holds (at most 2 minutes).</summary>
        void RunAgregation(string eventBlockOn, string fuelBlockOn, Func<bool> done, string routeBlockOn = "0")
        {
            Agregation ag = StartAgregation(eventBlockOn, fuelBlockOn, routeBlockOn);
            try
            {
                WaitFor(done);
            }
            finally
            {
                ag.Stop();
            }
        }

        Agregation StartAgregation(string eventBlockOn, string fuelBlockOn, string routeBlockOn = "0")
        {
            WriteConfig(eventBlockOn, fuelBlockOn, routeBlockOn);
            Agregation ag = (Agregation)Program.CreateModules(new MsgRouter(), new LicenceMngr()).Single(m => m is Agregation);
            ag.Reconfigure();
            ag.Start();
            return ag;
        }

        static void WaitFor(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 120000)
                Thread.Sleep(200);
        }

        /// <summary>An owner, its vehicle, a parameter of the type and its readings a minute apart from t0. Returns the ids: owner, vehicle, parameter.</summary>
        int[] Seed(ParamTypes type, string table, DateTime t0, List<double> readings)
        {
            int owner = Insert("INSERT INTO Owners (name) VALUES (@p0)", "AG-OWNER");
            int mo = Insert("INSERT INTO MeasureObjects (name, type, idOwner) VALUES (@p0, 1, @p1)", "AG-TRUCK", owner);
            int par = Insert("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES (@p0, @p1, @p2)", type.ToString(), (int)type, mo);
            for (int i = 0; i < readings.Count; i++)
                Exec("INSERT INTO " + table + " (idParameter, time, value) VALUES (@p0, @p1, @p2)", par, t0.AddMinutes(i), (float)readings[i]);
            return new[] { owner, mo, par };
        }

        void Clean(int[] ids, string table)
        {
            Exec("DELETE FROM " + table + " WHERE idParameter = @p2; DELETE FROM Parameters WHERE idParameter = @p2; "
                + "DELETE FROM MeasureObjects WHERE idMeasureObject = @p1; DELETE FROM Owners WHERE idOwner = @p0", ids[0], ids[1], ids[2]);
        }

        SqlConnection Open()
        {
            var conn = new SqlConnection(mSql.ConnectionString());
            conn.Open();
            return conn;
        }

        SqlCommand Command(SqlConnection conn, string sql, object[] args)
        {
            var cmd = new SqlCommand(sql, conn);
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
            return cmd;
        }

        int Insert(string sql, params object[] args)
        {
            using (var conn = Open())
                return Convert.ToInt32(Command(conn, sql + "; SELECT CAST(SCOPE_IDENTITY() AS INT)", args).ExecuteScalar());
        }

        void Exec(string sql, params object[] args)
        {
            using (var conn = Open())
                Command(conn, sql, args).ExecuteNonQuery();
        }

        int Count(string sql)
        {
            using (var conn = Open())
                return Convert.ToInt32(new SqlCommand(sql, conn).ExecuteScalar());
        }

        /// <summary>Starts Agregation with setting 10000 EventBlockOn and reads its "Is event thread working" state.</summary>
        bool EventWorkerRuns(string eventBlockOn)
        {
            WriteConfig(eventBlockOn);
            Agregation ag = (Agregation)Program.CreateModules(new MsgRouter(), new LicenceMngr()).Single(m => m is Agregation);
            ag.Reconfigure();
            ag.Start();
            try
            {
                Stopwatch sw = Stopwatch.StartNew();
                bool working = false;
                while (!working && sw.ElapsedMilliseconds < 3000)
                {
                    working = (bool)ag.GetStateList().Single(s => s.Name == "Is event thread working").Value;
                    Thread.Sleep(100);
                }
                return working;
            }
            finally
            {
                ag.Stop();
            }
        }

        void WriteConfig(string eventBlockOn, string fuelBlockOn = "0", string routeBlockOn = "0")
        {
            string pass = Convert.ToBase64String(Encoding.ASCII.GetBytes(SqlServerFixture.Password));
            string xml = "<GaltavanColector>"
                + "<config id=\"4000\" value=\"" + mSql.DataSource + "\" />"
                + "<config id=\"4001\" value=\"" + SqlServerFixture.Login + "\" />"
                + "<config id=\"4002\" value=\"" + pass + "\" />"
                + "<config id=\"10000\" value=\"" + eventBlockOn + "\" />"
                + "<config id=\"10001\" value=\"" + fuelBlockOn + "\" />"
                // EventDelay, FuelDelay: the workers' pause between objects (ms).
                + "<config id=\"10003\" value=\"50\" />"
                + "<config id=\"10004\" value=\"50\" />"
                + "<config id=\"10008\" value=\"" + routeBlockOn + "\" />"
                + "<config id=\"10009\" value=\"50\" />"
                + "</GaltavanColector>";
            // Where ModuleBase.Reconfigure reads it: XmlDocument.Load takes its "\\" as a URI's "/".
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaltavanColectorCfg.xml"), xml);
        }
    }
}
