using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Reports.Eco_Heavy;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Reports
{
    /// <summary>
    /// The driving-style reports (SAFE_PO/WO, ECO_WO, Eco_Heavy, SPEED_PP, SPEED_D) opened from
    /// MInf.ModInfo and generated as the window's worker does, from a vehicle's routes with their
    /// DynamicStats and the driver's card read by the vehicle, in the SQL stand-in loaded with db/.
    /// </summary>
    [Collection("SqlServer")]
    public class DrivingStyleReportsTests : IDisposable
    {
        readonly SqlServerFixture mSql;
        readonly ReportsConfig mReports;
        readonly Configuration mConfig;

        public DrivingStyleReportsTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            mReports = AGS.Reports;
            mConfig = AGS.Config;
            AGS.Config = new Configuration();
            AGS.Reports = new ReportsConfig();
            AGS.TableColSettings = new TableColumnSettings();
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            TorlafenMessageBox.NoShow = true;
        }

        /// <summary>Workers a test added; they leave the shared database, where the card-file tests list every worker.</summary>
        readonly System.Collections.Generic.List<int> mWorkers = new System.Collections.Generic.List<int>();

        public void Dispose()
        {
            foreach (int w in mWorkers)
                Scalar(FuelAndShiftReportsTests.DeleteWorker(w));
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

        int Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToInt32(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        static FBaseDockReport Open(string name)
        {
            bool isNew;
            var form = (FBaseDockReport)MInf.ModInfo.FormFactory(MInf.ModInfo.Forms.Single(f => f.UniqName == name), out isNew);
            Assert.True(isNew);
            Assert.True(form.InitContent());
            return form;
        }

        static DataRow[] Generate(FBaseDockReport form, IReportParameters prm)
        {
            form.ActRepData.DataSet.Parameters = prm;
            Assert.True(form.ReadData());
            Assert.True(form.Recalculate());
            return form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
        }

        static void Close(FBaseDockReport form)
        {
            MInf.ModInfo.RemoveForm(((IFormPlugin)form).Info);
            form.Dispose();
        }

        static DateTime Day(string day, int hour = 0)
        {
            return DateTime.SpecifyKind(DateTime.Parse(day).AddHours(hour), DateTimeKind.Utc);
        }

        /// <summary>
        /// A vehicle (limit 90 km/h) with two routes of the day, 08:00-09:00 (40 km, 110 km/h) and
        /// 12:00-13:00 (20 km, 90 km/h), and a driver whose card the vehicle read through both.
        /// Their statistics: turns 2+1, brakings 4+2, over 50 km/h above the limit 3+0, eco
        /// accelerations 300/50 each, 4+2 km over 120 km/h, over the limit 2+1 times (120+60 s,
        /// 15 and 5 km/h above it, 3+1 km), over 20 km/h out of/in built-up areas 1/2 and 0/1.
        /// Returns the vehicle and the worker.
        /// </summary>
        int[] AddDrivenRoutes(string name, string lastName, string day)
        {
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('" + name + "', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO MOVehicles (idMeasureObject, globalID, registrationNr, maxSpeed) VALUES (" + mo + ", N'G-" + name + "', N'" + name + "', 90); SELECT 1");
            int param = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('GPS', 1, " + mo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int cond = Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter, start) VALUES (1, " + param + ", '2020-01-01'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            foreach (string[] r in new[] {
                new[] { "08:00", "09:00", "40", "110", "2, 4, 3, 4, 2, 120, 15, 3, 1, 2, 1.5, 0.5" },
                new[] { "12:00", "13:00", "20", "90", "1, 2, 0, 2, 1, 60, 5, 1, 0, 1, 0, 0.3" } })
            {
                int ev = Scalar("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance, maxSpeed) VALUES (" + mo + ", " + cond +
                    ", '" + day + " " + r[0] + "', '" + day + " " + r[1] + "', " + r[2] + ", " + r[3] + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                Scalar("INSERT INTO DynamicStats (idEvent, accelSum, accelCnt, decelSum, decelCnt, accIntensitySum, accelTurnCnt, decelerationCnt, fiftySLCnt, " +
                    "overSpeedLen120, overSpeedCnt, overSpeedTime, overSpeedAvg, overSpeedLen, noBuildArea20Cnt, buildArea20Cnt, noBuildArea20Len, buildArea20Len) VALUES (" +
                    ev + ", 300, 50, 450, 50, 120000, " + r[4] + "); SELECT 1");
            }
            int worker = Scalar("INSERT INTO Persons (name, lastName, acronym) VALUES ('Jan', '" + lastName + "', 'JK'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO WorkersNew (idUser, archived, idAppointment, idOwner) VALUES (" + worker + ", 0, 1, 1); SELECT 1");
            mWorkers.Add(worker);
            Scalar("INSERT INTO ValuesRFID (idParameter, startTime, stopTime, value, idObject, idTable) VALUES (" + param + ", '" + day + " 07:55', '" +
                day + " 13:05', 4711, " + worker + ", 6); SELECT 1");
            return new[] { mo, worker };
        }

        /// <summary>
        /// The day row of SAFE_PO and SAFE_WO: 60 km in 2 routes and 2 hours; per 100 km 5 turns
        /// (rated 75 of 100), 10 brakings (50) and 5 speedings (83.3): 0.4*75 + 0.4*50 + 0.2*83.3.
        /// </summary>
        static void AssertSafeDay(DataRow day, string turns, string brakings, string speedings)
        {
            Assert.Equal(60.0, (double)day["RoutesLen"], 6);
            Assert.Equal(2, day["RoutesCount"]);
            Assert.Equal(30.0, (double)day["AvgSpeed"], 6);
            Assert.Equal(110.0, (double)day["MaxSpeed"], 6);
            Assert.Equal(new[] { 5.0, 10.0, 5.0 }, new[] { Convert.ToDouble(day[turns]), Convert.ToDouble(day[brakings]), Convert.ToDouble(day[speedings]) });
            Assert.Equal(new[] { 75.0, 50.0 }, new[] { (double)day["TurnsRating"], (double)day["BrakingRating"] });
            Assert.Equal(250 / 3.0, (double)day["SpeedLimitRaiting"], 6);
            Assert.Equal(30 + 20 + 50 / 3.0, (double)day["Rating"], 6);
        }

        /// <summary>SAFE_PO: the routes of a vehicle's day summed and rated.</summary>
        [Fact]
        public void SafeDrivingOfVehiclesRatesEachDay()
        {
            int[] ids = AddDrivenRoutes("KR 3901", "Bezpieczny", "2036-03-01");

            FBaseDockReport form = Open("SAFE_PO");
            try
            {
                DataRow[] rows = Generate(form, new SafePoParamsObj
                {
                    DateStart = Day("2036-03-01"),
                    DateStop = Day("2036-03-02"),
                    MOList = new List<int> { ids[0] },
                    SummaryRep = false,
                    DailyRep = true
                });
                Assert.Equal("KR 3901", rows.Single(r => (int)r["RowType"] == (int)ERowType.MoHeader)["RowName"]);
                AssertSafeDay(rows.Single(r => (int)r["RowType"] == (int)ERowType.Row), "TurnsCnt100km", "BrakingCnt100km", "SpeedLimitCnt100km");
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>SAFE_WO: the same routes booked to the driver whose card the vehicle read.</summary>
        [Fact]
        public void SafeDrivingOfWorkersRatesTheRoutesTheyDrove()
        {
            int[] ids = AddDrivenRoutes("KR 3902", "Ostrozny", "2036-03-02");

            FBaseDockReport form = Open("SAFE_WO");
            try
            {
                DataRow[] rows = Generate(form, new SafeWoParamsObj
                {
                    DateStart = Day("2036-03-02"),
                    DateStop = Day("2036-03-03"),
                    WorkersList = new List<int> { ids[1] },
                    SummaryRep = false,
                    DailyRep = true
                });
                AssertSafeDay(rows.Single(r => (int)r["RowType"] == (int)ERowType.WoDailySummaryItem), "TurnsCnt", "BrakingCnt", "SpeedLimitCnt");
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>ECO_WO: a driver's routes of the day with their eco statistics (6 km of 60 over 120 km/h).</summary>
        [Fact]
        public void EcoDrivingOfWorkersSumsTheRoutesTheyDrove()
        {
            int[] ids = AddDrivenRoutes("KR 3903", "Oszczedny", "2036-03-03");

            FBaseDockReport form = Open("ECO_WO");
            try
            {
                DataRow[] rows = Generate(form, new EcoWoParamsObj
                {
                    DateStart = Day("2036-03-03"),
                    DateStop = Day("2036-03-04"),
                    WorkersList = new List<int> { ids[1] },
                    SummaryRep = false,
                    DailyRep = true
                });
                DataRow day = rows.Single(r => (int)r["RowType"] == (int)ERowType.RowWorkerDay);
                Assert.Equal(60.0, (double)day["RoutesLen"], 6);
                Assert.Equal(2, day["RoutesCount"]);
                Assert.Equal(30.0, (double)day["AvgSpeed"], 6);
                Assert.Equal(10.0, (double)day["Speed120Len100"], 6);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>SPEED_PP: a vehicle's routes summed with the speed excess of its driver.</summary>
        [Fact]
        public void SpeedExcessOfVehiclesIsSummedWithTheDriver()
        {
            int[] ids = AddDrivenRoutes("KR 3904", "Szybki", "2036-03-04");

            FBaseDockReport form = Open("SPEED_PP");
            try
            {
                DataRow[] rows = Generate(form, new SpeedPPParamsObj
                {
                    DateStart = Day("2036-03-04"),
                    DateStop = Day("2036-03-05"),
                    RepType = SpeedPPRepType.Vehicles,
                    SpeedRouteLimit = RouteLimit.Over20kmh,
                    MOList = new List<int> { ids[0] },
                    SummaryRep = true,
                    DailyRep = false
                });
                DataRow total = rows.Single();
                Assert.Equal("KR 3904", total["Col1Name"]);
                Assert.Contains("Szybki", (string)total["Col2Name"]);
                Assert.Equal(new object[] { 7200, 60.0, 90.0, 3, 180, 4.0, 110.0, 1, 3 },
                    new[] { total["WorkTime"], total["RoutesLen"], total["SpeedLimit"], total["OSLimitCnt"], total["OSLTime"], total["OSLLen"],
                        total["MaxSpeed"], total["NoBulidAreaCnt"], total["BulidAreaCnt"] });
                Assert.Equal(0.8, (double)total["BulidAreaLen"], 6);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// SPEED_D by drivers: the vehicles a driver's card was read in (GetMOsByWorkers), their
        /// routes summed for the driver and, broken down, for each vehicle he drove.
        /// </summary>
        [Fact]
        public void SpeedExcessOfDriversIsSummedAndBrokenDownByVehicle()
        {
            int[] ids = AddDrivenRoutes("KR 3907", "Predki", "2036-03-07");

            FBaseDockReport form = Open("SPEED_D");
            try
            {
                Assert.IsType<SpeedDParams>(form.ParamPanel);
                DataRow[] rows = Generate(form, new SpeedDParamsObj
                {
                    DateStart = Day("2036-03-07"),
                    DateStop = Day("2036-03-08"),
                    RepType = SpeedPPRepType.Workers,
                    SpeedRouteLimit = RouteLimit.Over20kmh,
                    WOList = new List<int> { ids[1] },
                    SummaryRep = true,
                    DailyRep = true
                });
                // The driver's sum, an empty row, the breakdown's caption and the driver in KR 3907.
                Assert.Equal(4, rows.Length);
                foreach (DataRow r in new[] { rows[0], rows[3] })
                {
                    Assert.Equal(new object[] { 7200, 60.0, 90.0, 3.0, 180, 4.0, 110.0, 1, 3 },
                        new[] { r["WorkTime"], r["RoutesLen"], r["SpeedLimit"], r["OSLimitCnt"], r["OSLTime"], r["OSLLen"],
                            r["MaxSpeed"], r["NoBulidAreaCnt"], r["BulidAreaCnt"] });
                }
                Assert.Equal("KR 3907", ((string)rows[3]["Col2Name"]).Trim());
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>Eco_Heavy: a vehicle's routes give its distance, driving time and mean speed; a shorter vehicle than asked is left out.</summary>
        [Fact]
        public void HeavyVehiclesEcoDrivingSumsTheRoutesAboveTheMinimumLength()
        {
            int[] ids = AddDrivenRoutes("KR 3905", "Ciezki", "2036-03-05");
            int[] shortOne = AddDrivenRoutes("KR 3906", "Lekki", "2036-03-06");

            FBaseDockReport form = Open("Eco_Heavy");
            try
            {
                form.ActRepData.DataSet.Parameters = new EcoHeavyParamsObj
                {
                    DateStart = Day("2036-03-05"),
                    DateStop = Day("2036-03-06", 10),
                    ReportForObjects = true,
                    ObjectIds = new List<int> { ids[0], shortOne[0] },
                    MinimumRouteLength = 50
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                var list = (List<EcoHeavyRow>)form.ActRepData.DataSet.GetType().GetProperty("ResultList", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(form.ActRepData.DataSet);
                // KR 3906 drove 40 km before 10:00 of its day: under the 50 asked for.
                EcoHeavyRow row = list.Single();
                Assert.Equal("KR 3905", row.Name.Trim());
                Assert.Equal(60.0, row.Distance, 6);
                Assert.Equal(TimeSpan.FromHours(2), row.DrivingTime);
                Assert.Equal(30.0, row.AverageSpeed, 6);
                Assert.Equal(110.0, row.MaxSpeed);
                Assert.Equal(1, row.Ordinal);
            }
            finally
            {
                Close(form);
            }
        }
    }
}
