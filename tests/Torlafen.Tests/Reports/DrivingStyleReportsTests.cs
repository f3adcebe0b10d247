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
        /// The figures SAFE_PO and SAFE_WO show for km driven in routes of AddDrivenRoutes: minimum 70,
        /// rating 67 (0.4*75 + 0.4*50 + 0.2*83.3), 30 km/h (max 110), 30 km a route, per 100 km 5 turns
        /// (rated 75), 10 brakings (50) and 5 speedings (83).
        /// </summary>
        static string SafeFigures(double km, int routes)
        {
            return string.Format("70|67|{0}|{1}|30|30|110|75|{2:F1}|50|{3:F1}|83|{2:F1}", km, routes, 5.0, 10.0);
        }

        /// <summary>SAFE_PO: two vehicles' days rated, under each vehicle's caption, with its sum, and the vehicles summed above.</summary>
        [Fact]
        public void SafeDrivingOfVehiclesRatesEachDay()
        {
            int[] first = AddDrivenRoutes("KR 3901", "Bezpieczny", "2036-03-01");
            int[] second = AddDrivenRoutes("KR 3911", "Rozwazny", "2036-03-01");

            FBaseDockReport form = Open("SAFE_PO");
            try
            {
                form.ParamPanel.Parameters = new SafePoParamsObj
                {
                    DateStart = Day("2036-03-01"),
                    DateStop = Day("2036-03-02"),
                    MOList = new List<int> { first[0], second[0] },
                    AllCars = true
                };
                string[] shown = EventReportsTests.GenerateGridFromToolbar(form);

                // The headers, each vehicle's line and their sum, then each vehicle's caption, day and sum.
                Assert.Equal(14, shown.Length);
                Assert.StartsWith("|||Statystyki|", shown[0]);
                Assert.StartsWith("Pojazdy|Minimalna ocena|", shown[1]);
                Assert.Equal("Razem|" + SafeFigures(120, 4), shown[4]);
                foreach (string mo in new[] { "KR 3901", "KR 3911" })
                {
                    int caption = Array.FindIndex(shown, r => r.StartsWith(mo + "|Minimalna ocena|"));
                    Assert.Contains(mo + "|" + SafeFigures(60, 2), shown.Take(4));
                    Assert.Equal(new[] { "2036-03-01|" + SafeFigures(60, 2), "Razem|" + SafeFigures(60, 2) }, shown.Skip(caption + 1).Take(2));
                }
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>SAFE_PO with parameters asking for the summary only: the panel takes the choice, so no vehicle's days are shown.</summary>
        [Fact]
        public void SafeDrivingOfVehiclesAskedForTheSummaryOnlyShowsNoDays()
        {
            int[] first = AddDrivenRoutes("KR 3906", "Spokojny", "2036-03-06");
            int[] second = AddDrivenRoutes("KR 3916", "Cierpliwy", "2036-03-06");

            FBaseDockReport form = Open("SAFE_PO");
            try
            {
                form.ParamPanel.Parameters = new SafePoParamsObj
                {
                    DateStart = Day("2036-03-06"),
                    DateStop = Day("2036-03-07"),
                    MOList = new List<int> { first[0], second[0] },
                    AllCars = true,
                    DailyRep = false
                };
                string[] shown = EventReportsTests.GenerateGridFromToolbar(form);

                // The headers, each vehicle's line and their sum.
                Assert.Equal(5, shown.Length);
                Assert.Equal("Razem|" + SafeFigures(120, 4), shown[4]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>SAFE_WO: the same routes booked to the drivers whose cards the vehicles read.</summary>
        [Fact]
        public void SafeDrivingOfWorkersRatesTheRoutesTheyDrove()
        {
            int[] first = AddDrivenRoutes("KR 3902", "Ostrozny", "2036-03-02");
            int[] second = AddDrivenRoutes("KR 3912", "Uwazny", "2036-03-02");

            FBaseDockReport form = Open("SAFE_WO");
            try
            {
                form.ParamPanel.Parameters = new SafeWoParamsObj
                {
                    DateStart = Day("2036-03-02"),
                    DateStop = Day("2036-03-03"),
                    WorkersList = new List<int> { first[1], second[1] },
                    SummaryRep = true,
                    DailyRep = true
                };
                string[] shown = EventReportsTests.GenerateGridFromToolbar(form);

                // The headers, each driver's line and their sum, then each driver's caption, day (with the vehicle) and sum.
                Assert.Equal(14, shown.Length);
                Assert.StartsWith("||||Statystyki|", shown[0]);
                Assert.StartsWith("Pracownicy|Pojazdy|Minimalna ocena|", shown[1]);
                Assert.Equal("Razem|2|" + SafeFigures(120, 4), shown[4]);
                foreach (string[] wo in new[] { new[] { "Jan Ostrozny", "KR 3902" }, new[] { "Jan Uwazny", "KR 3912" } })
                {
                    int caption = Array.FindIndex(shown, r => r.StartsWith(wo[0] + "|Pojazdy|"));
                    Assert.Contains(wo[0] + "|1|" + SafeFigures(60, 2), shown.Take(4));
                    Assert.Equal(new[] { "2036-03-02|(1)  " + wo[1] + ",   |" + SafeFigures(60, 2), "Razem|1|" + SafeFigures(60, 2) }, shown.Skip(caption + 1).Take(2));
                }
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// SAFE_WO: a click on a column's header, ascending then descending, leaves the headers,
        /// each driver's caption, days and sum and the separators where the table puts them.
        /// </summary>
        [Fact]
        public void SortingSafeDrivingOfWorkersKeepsEachDriversRowsTogether()
        {
            int[] first = AddDrivenRoutes("KR 3905", "Ostrozny", "2036-03-05");
            int[] second = AddDrivenRoutes("KR 3915", "Uwazny", "2036-03-05");

            FBaseDockReport form = Open("SAFE_WO");
            try
            {
                form.ParamPanel.Parameters = new SafeWoParamsObj
                {
                    DateStart = Day("2036-03-05"),
                    DateStop = Day("2036-03-06"),
                    WorkersList = new List<int> { first[1], second[1] },
                    SummaryRep = true,
                    DailyRep = true
                };
                string[] shown = EventReportsTests.GenerateGridFromToolbar(form);
                var grid = form.ActRepData.TableView.Controls.OfType<System.Windows.Forms.DataGridView>().First();
                for (int click = 0; click < 2; click++)
                {
                    EventReportsTests.ClickColumnHeader(grid, grid.Columns["ColRoutesLen"].Index);
                    Assert.Equal(shown, grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>()
                        .Select(r => string.Join("|", r.Cells.Cast<System.Windows.Forms.DataGridViewCell>().Select(c => Convert.ToString(c.FormattedValue)))).ToArray());
                }
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>ECO_WO: the drivers' routes of the day with their eco statistics (6 km of 60 over 120 km/h).</summary>
        [Fact]
        public void EcoDrivingOfWorkersSumsTheRoutesTheyDrove()
        {
            int[] first = AddDrivenRoutes("KR 3903", "Oszczedny", "2036-03-03");
            int[] second = AddDrivenRoutes("KR 3913", "Gospodarny", "2036-03-03");

            FBaseDockReport form = Open("ECO_WO");
            try
            {
                form.ParamPanel.Parameters = new EcoWoParamsObj
                {
                    DateStart = Day("2036-03-03"),
                    DateStop = Day("2036-03-04"),
                    WorkersList = new List<int> { first[1], second[1] },
                    SummaryRep = true,
                    DailyRep = true
                };
                string[] shown = EventReportsTests.GenerateGridFromToolbar(form);

                // Rating 73, 4000 energy per km (rated 80), 0.12 g (60), 0.18 g (50), 10 km per 100 over 120 km/h (83).
                Func<int, int, string> eco = (km, routes) =>
                    string.Format("70|73|{0}|{1}|30|30|110|80|4000|60|{2:F3}|50|{3:F3}|83|{4:F1}", km, routes, 0.12, 0.18, 10.0);
                Assert.Equal(14, shown.Length);
                Assert.StartsWith("|||Statystyki|", shown[0]);
                Assert.StartsWith("Pracownicy|Minimalna ocena|", shown[1]);
                Assert.Equal("Razem|" + eco(120, 4), shown[4]);
                foreach (string wo in new[] { "Jan Oszczedny", "Jan Gospodarny" })
                {
                    int caption = Array.FindIndex(shown, r => r.StartsWith(wo + "|Minimalna ocena|"));
                    Assert.Contains(wo + "|" + eco(60, 2), shown.Take(4));
                    Assert.Equal(new[] { "2036-03-03|" + eco(60, 2), "Razem|" + eco(60, 2) }, shown.Skip(caption + 1).Take(2));
                }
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
        /// routes summed for each driver and, broken down, for each vehicle he drove.
        /// </summary>
        [Fact]
        public void SpeedExcessOfDriversIsSummedAndBrokenDownByVehicle()
        {
            int[] first = AddDrivenRoutes("KR 3907", "Predki", "2036-03-07");
            int[] second = AddDrivenRoutes("KR 3917", "Zwawy", "2036-03-07");

            FBaseDockReport form = Open("SPEED_D");
            try
            {
                Assert.IsType<SpeedDParams>(form.ParamPanel);
                form.ParamPanel.Parameters = new SpeedDParamsObj
                {
                    DateStart = Day("2036-03-07"),
                    DateStop = Day("2036-03-08"),
                    RepType = SpeedPPRepType.Workers,
                    SpeedRouteLimit = RouteLimit.Over20kmh,
                    WOList = new List<int> { first[1], second[1] },
                    SummaryRep = true,
                    DailyRep = true
                };
                string[] shown = EventReportsTests.GenerateGridFromToolbar(form);

                // Each driver's sum, an empty row, the breakdown's caption and each driver in his vehicle.
                string figures = string.Format("Torlafen|2:00:00|{0:F1}|90|3|0:03:00|{1:F1}||{2:F1}|3|{3:F1}|1|{4:F1}", 60.0, 4.0, 110.0, 0.8, 1.5);
                Assert.Equal(6, shown.Length);
                Assert.Equal(new[] { "Predki Jan||" + figures, "Zwawy Jan||" + figures }, shown.Take(2).OrderBy(r => r));
                Assert.Equal(new[] { "||||||||||||||", "Rozbicie na pojazdy||||||||||||||" }, shown.Skip(2).Take(2));
                Assert.Equal(new[] { "Predki Jan|KR 3907|" + figures, "Zwawy Jan|KR 3917|" + figures }, shown.Skip(4).OrderBy(r => r));
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>Eco_Heavy: the vehicles' routes give their distance, driving time and mean speed; a vehicle shorter than asked is left out.</summary>
        [Fact]
        public void HeavyVehiclesEcoDrivingSumsTheRoutesAboveTheMinimumLength()
        {
            int[] first = AddDrivenRoutes("KR 3905", "Ciezki", "2036-03-05");
            int[] second = AddDrivenRoutes("KR 3915", "Masywny", "2036-03-05");
            int[] shortOne = AddDrivenRoutes("KR 3906", "Lekki", "2036-03-06");

            FBaseDockReport form = Open("Eco_Heavy");
            try
            {
                form.ParamPanel.Parameters = new EcoHeavyParamsObj
                {
                    DateStart = Day("2036-03-05"),
                    DateStop = Day("2036-03-06", 10),
                    ReportForObjects = true,
                    AllCars = true,
                    ObjectIds = new List<int> { first[0], second[0], shortOne[0] }
                };
                ((System.Windows.Forms.NumericUpDown)form.ParamPanel.GetType().GetField("numericMinRouteLength", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(form.ParamPanel)).Value = 50;
                string[] shown = EventReportsTests.GenerateGridFromToolbar(form);

                // KR 3906 drove 40 km before 10:00 of its day: under the 50 asked for. The other two
                // drove 60 km in 2 hours (30 km/h, max 110) and are summed under them.
                string figures = string.Format("{0:F1}|{1:F1}|2:00:00|{2:F2}|{3:F1}|{4:F1}||0:00:00||||", 100.0, 60.0, 0.0, 30.0, 110.0);
                Assert.Equal(new[] { "1|KR 3905|" + figures, "2|KR 3915|" + figures,
                    string.Format("|Razem||{0:F1}|4:00:00|{1:F2}|{2:F1}||0:00:00|||||", 120.0, 0.0, 30.0) }, shown);
            }
            finally
            {
                Close(form);
            }
        }
    }
}
