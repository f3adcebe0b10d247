/*
 * Runs the zone reports ROK_OO, ROK_SO, ROK_SP and ROK_POO, and the unit events report RFOCAC_PO,
 * against rows each test inserts, then checks the generated rows with values worked out by hand
 * from those inserts. Every test follows the same path: insert data, Open the report window, set
 * the parameters, ReadData, then Recalculate, and Close the window in a finally block. The
 * constructor points the static AGS globals at the fixture's database and swaps in fresh
 * configuration objects, and Dispose puts them back. Because that state is static, the class joins
 * the "SqlServer" collection, so xUnit does not run it in parallel with the other classes in that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Reports
{
    /// <summary>
    /// The visits of areas (ROK_OO by vehicles, ROK_SO by areas, ROK_SP each visit, ROK_POO by days)
    /// and the events of a unit (RFOCAC_PO), opened from MInf.ModInfo and generated as the window's
    /// worker does, against the SQL stand-in loaded with db/.
    /// </summary>
    [Collection("SqlServer")]
    public class ZoneReportsTests : IDisposable
    {
        /// <summary>
        /// Used only by Scalar, which opens its own connection for each insert or query instead of
        /// the client's connection manager.
        /// </summary>
        readonly SqlServerFixture mSql;
        /// <summary>
        /// Holds the report and configuration objects that were in AGS before the test, so Dispose
        /// can restore them after the test has used fresh ones.
        /// </summary>
        readonly ReportsConfig mReports;
        readonly Configuration mConfig;

        /// <summary>
        /// xUnit builds a new instance for every test, so this setup and Dispose wrap each test.
        /// The user must load its data from the database first (asserted), because the reports read
        /// as that user.
        /// </summary>
        public ZoneReportsTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            // The reports' captions and messages are looked up through this Polish localizer,
            // which comes from the client's language files.
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // The originals are saved before the assignments below replace them, so each test
            // starts with an empty Configuration and ReportsConfig.
            mReports = AGS.Reports;
            mConfig = AGS.Config;
            AGS.Config = new Configuration();
            AGS.Reports = new ReportsConfig();
            AGS.TableColSettings = new TableColumnSettings();
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            // Kept on for the whole test and reset in Dispose, so a report that fails still leaves
            // no message window waiting for input.
            TorlafenMessageBox.NoShow = true;
        }

        /// <summary>
        /// Undoes the constructor in reverse. Config and Reports are restored to the saved objects,
        /// the rest is cleared, and every pooled connection is closed, so the next test class
        /// starts from a clean AGS.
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

        /// <summary>
        /// Returns the first column of the first row as an int. Each insert below ends with a
        /// SELECT of SCOPE_IDENTITY() or a constant, so that ExecuteScalar has a value to return.
        /// </summary>
        int Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToInt32(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        /// <summary>
        /// Finds the window's form info by its unique name (Single throws if there is none or more
        /// than one) and builds it through the module's factory.
        /// </summary>
        static FBaseDockReport Open(string name)
        {
            bool isNew;
            var form = (FBaseDockReport)MInf.ModInfo.FormFactory(MInf.ModInfo.Forms.Single(f => f.UniqName == name), out isNew);
            // If isNew is false, an earlier test left this window registered, which means its
            // Close did not run.
            Assert.True(isNew);
            Assert.True(form.InitContent());
            return form;
        }

        /// <summary>
        /// The parameters must be set before ReadData. Recalculate then turns the rows it read into
        /// ResultTable, and the rows are copied out so the test can still look at them after the
        /// form is disposed.
        /// </summary>
        static DataRow[] Generate(FBaseDockReport form, IReportParameters prm)
        {
            form.ActRepData.DataSet.Parameters = prm;
            Assert.True(form.ReadData());
            Assert.True(form.Recalculate());
            return form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
        }

        /// <summary>
        /// The form is removed from the module before it is disposed, so the next Open of the same
        /// report is given a new form.
        /// </summary>
        static void Close(FBaseDockReport form)
        {
            MInf.ModInfo.RemoveForm(((IFormPlugin)form).Info);
            form.Dispose();
        }

        /// <summary>
        /// Makes a new EventConditions row for every event, with the given aggregate and parameter
        /// 1, then an event that refers to it. In AddVisits, aggregate 4 marks area visits and 1
        /// marks moving. Start and stop are built as "day time" text, and the event's id is
        /// returned.
        /// </summary>
        int AddEvent(int mo, int agg, string day, string start, string stop, double distance)
        {
            return Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (" + agg + ", 1); " +
                "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo +
                ", CAST(SCOPE_IDENTITY() AS INT), '" + day + " " + start + "', '" + day + " " + stop + "', " + distance + "); " +
                "SELECT CAST(SCOPE_IDENTITY() AS INT)");
        }

        /// <summary>
        /// A vehicle and two areas: visits of the first 10:00-11:00 (12 km) and 14:00-14:30 (3 km),
        /// of the second 12:00-12:20 (5 km), a crossing of the second 13:00-13:05 (flag 0); moving
        /// 10:10-10:20 and 10:30-10:50. Returns vehicle, first area, second area.
        /// </summary>
        int[] AddVisits(string name, string day)
        {
            // Owner 1 is assumed to exist in the loaded database. Each test passes its own vehicle
            // name, so area names and rows never clash between tests.
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('" + name + "', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int a = Scalar("INSERT INTO Areas (name, idAreaType, tolerance) VALUES ('Baza " + name + "', 1, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int b = Scalar("INSERT INTO Areas (name, idAreaType, tolerance) VALUES ('Klient " + name + "', 1, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Each entry is area, start, stop, km and EventsAreas flag. Only the last, 13:00-13:05
            // in the second area, has flag 0, and the reports below leave it out of their visit
            // counts.
            foreach (object[] v in new[] { new object[] { a, "10:00", "11:00", 12, 1 }, new object[] { a, "14:00", "14:30", 3, 1 },
                new object[] { b, "12:00", "12:20", 5, 1 }, new object[] { b, "13:00", "13:05", 1, 0 } })
            {
                int ev = AddEvent(mo, 4, day, (string)v[1], (string)v[2], (int)v[3]);
                Scalar("INSERT INTO EventsAreas (idEvent, idArea, flag) VALUES (" + ev + ", " + v[0] + ", " + v[4] + "); SELECT 1");
            }
            // Both moving stretches fall inside the first visit (10:00-11:00). That leaves three
            // 10-minute gaps, 10:00-10:10, 10:20-10:30 and 10:50-11:00, which count as its stops.
            AddEvent(mo, 1, day, "10:10", "10:20", 2);
            AddEvent(mo, 1, day, "10:30", "10:50", 4);
            return new[] { mo, a, b };
        }

        /// <summary>
        /// ROK_OO: a vehicle's visits summed; the stretches of a visit not covered by moving are its
        /// stops (10:00-11:00: three of 10 minutes; the others one each).
        /// </summary>
        [Fact]
        public void VisitsOfAreasAreSummedByVehicleWithTheirStops()
        {
            int[] ids = AddVisits("KR 3801", "2036-02-03");

            FBaseDockReport form = Open("ROK_OO");
            try
            {
                // Single() also checks that the one vehicle gives exactly one summary row.
                DataRow row = Generate(form, new RokOoParamsObj
                {
                    DateStart = new DateTime(2036, 2, 3, 9, 0, 0),
                    DateStop = new DateTime(2036, 2, 3, 15, 0, 0),
                    VehicleIds = new List<int> { ids[0] },
                    Areas = new List<int> { ids[1], ids[2] }
                }).Single();
                Assert.Equal("KR 3801", row["MoName"]);
                // The crossing is not counted, so VisitCnt is 3. ResidenceTime is 3600+1800+1200 =
                // 6600 s. StayCnt is 3+1+1 = 5 stops. TotalStopTime is 1800+1800+1200 = 4800 s,
                // and AvgPostTime is 4800/5 = 960 s.
                Assert.Equal(new object[] { 3, 6600, 5, 4800, 960, 3 },
                    new[] { row["VisitCnt"], row["ResidenceTime"], row["StayCnt"], row["TotalStopTime"], row["AvgPostTime"], row["VisitStopCnt"] });
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// ROK_SO: one vehicle's visits summed by area; a visit cut by the period counts its part of
        /// the time and distance.
        /// </summary>
        [Fact]
        public void VisitsOfOneVehicleAreSummedByAreaAndCutToThePeriod()
        {
            int[] ids = AddVisits("KR 3802", "2036-02-04");

            FBaseDockReport form = Open("ROK_SO");
            try
            {
                DataRow[] rows = Generate(form, new RokSoParamsObj
                {
                    DateStart = new DateTime(2036, 2, 4, 10, 30, 0),
                    DateStop = new DateTime(2036, 2, 4, 15, 0, 0),
                    MOID = ids[0],
                    Areas = new List<int> { ids[1], ids[2] }
                });
                // One row per area that has a visit inside the period, which starts at 10:30.
                Assert.Equal(2, rows.Length);
                // 10:30-11:00 (moving till 10:50: one stop of 10 minutes, 6 of 12 km) and 14:00-14:30.
                DataRow a = rows.Single(r => (int)r["idArea"] == ids[1]);
                Assert.Equal(new object[] { 2, 2, 2, 2400, 1200 },
                    new[] { a["AllEntranceCnt"], a["StopEntranceCnt"], a["StayCnt"], a["SumStayTime"], a["AvgStayTime"] });
                // Half of the first visit lies inside the period (30 of 60 min), so it brings 6 of
                // its 12 km. The second visit adds its full 3 km: 6+3 = 9 km. SumStayTime is
                // 600+1800 = 2400 s, and AvgStayTime is 2400/2 = 1200 s.
                Assert.Equal(9.0, (double)a["Distance"], 4);
                DataRow b = rows.Single(r => (int)r["idArea"] == ids[2]);
                // AllEntranceCnt is 1 because the 13:00 crossing (flag 0) is not counted; only the
                // 12:00-12:20 visit, 1200 s and 5 km, remains.
                Assert.Equal(new object[] { 1, 1, 1200, 5.0 }, new[] { b["AllEntranceCnt"], b["StayCnt"], b["SumStayTime"], b["Distance"] });
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>ROK_SP: each visit of the areas with its stops (AreasVisitsRep); an unvisited area listed when asked.</summary>
        [Fact]
        public void EachVisitIsListedWithItsStopsAndUnvisitedAreasOnRequest()
        {
            int[] ids = AddVisits("KR 3803", "2036-02-05");
            // An area with no events, used to check the not-visited row.
            int empty = Scalar("INSERT INTO Areas (name, idAreaType, tolerance) VALUES ('Pusty 3803', 1, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");

            FBaseDockReport form = Open("ROK_SP");
            try
            {
                var prm = new RokSpParamsObj
                {
                    DateStart = new DateTime(2036, 2, 5, 9, 0, 0),
                    DateStop = new DateTime(2036, 2, 5, 15, 0, 0),
                    MOID = ids[0],
                    Areas = new List<int> { ids[1], ids[2], empty }
                };
                // Without this, the unvisited area would give no row and only three would be
                // returned.
                prm.ShowNotVisited = true;
                // The unvisited row has no InAreaTime, so it sorts last as DateTime.MaxValue. The
                // visits sort by entry time: the first area at 10:00, the second at 12:00, the
                // first again at 14:00.
                DataRow[] rows = Generate(form, prm).OrderBy(r => r["InAreaTime"] as DateTime? ?? DateTime.MaxValue).ToArray();

                Assert.Equal(4, rows.Length);
                // ResidenceTime is the whole visit, but StayTime counts only its stops. At 10:00
                // that is 3 x 600 = 1800 of 3600 s. The others are stops from start to end. The
                // empty area gives zeros.
                Assert.Equal(new[] { 3600, 1200, 1800, 0 }, rows.Select(r => (int)r["ResidenceTime"]));
                Assert.Equal(new[] { 1800, 1200, 1800, 0 }, rows.Select(r => (int)r["StayTime"]));
                Assert.Equal(new[] { 3, 1, 1, 0 }, rows.Select(r => (int)r["StayCnt"]));
                Assert.Equal(new[] { ids[1], ids[2], ids[1], empty }, rows.Select(r => (int)r["idArea"]));
                Assert.Equal("Pusty 3803", rows[3]["AreaName"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// ROK_POO generated from its toolbar: each vehicle's visits grouped by day and area under the
        /// vehicle's caption: first entry, last departure, the time in the area and the part of it not driven.
        /// </summary>
        [Fact]
        public void VisitsOfAVehicleAreGroupedByDayAndArea()
        {
            int[] ids = AddVisits("KR 3804", "2036-02-06");
            // A second vehicle with its own areas on the same day checks that each vehicle gets
            // its own caption and its own group.
            int[] other = AddVisits("KR 3814", "2036-02-06");

            FBaseDockReport form = Open("ROK_POO");
            try
            {
                // The parameters go into the panel rather than straight into the data set, because
                // this test generates the report from the toolbar as a user does.
                form.ParamPanel.Parameters = new RokPooParamsObj
                {
                    DateStart = new DateTime(2036, 2, 6, 0, 0, 0, DateTimeKind.Utc),
                    DateStop = new DateTime(2036, 2, 7, 0, 0, 0, DateTimeKind.Utc),
                    ReportType = RokPooReportType.Vehicles,
                    VehiclesList = new List<int> { ids[0], other[0] },
                    WorkersList = new List<int>(),
                    AreaList = new List<int> { ids[1], ids[2], other[1], other[2] },
                    ShowVisited = true
                };
                // Each vehicle's caption, then its areas: the time in the area, between the visits and not driven.
                string[] shown = EventReportsTests.GenerateGridFromToolbar(form).Select(r => { string[] c = r.Split('|'); return c[0] + "|" + string.Join("|", c.Skip(5)); }).ToArray();
                // For the first area: from first entry 10:00 to last departure 14:30 is 4:30; in
                // the area 60+30 min = 1:30; stops 30+30 min = 1:00. For the second area: 12:00 to
                // 13:05 is 1:05, and the 20 min visit plus the 5 min crossing give 0:25.
                Assert.Equal(new[] { "KR 3804|||", "Baza KR 3804 |4:30:00|1:30:00|1:00:00", "Klient KR 3804 |1:05:00|0:25:00|0:25:00",
                    "KR 3814|||", "Baza KR 3814 |4:30:00|1:30:00|1:00:00", "Klient KR 3814 |1:05:00|0:25:00|0:25:00" }, shown);
                DataRow a = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().First(r => (string)r["AreaName"] == "Baza KR 3804");
                // The period is given in UTC, and the first entry comes back as local time. So
                // 10:00 UTC is expected after ToLocalTime().
                Assert.Equal(new DateTime(2036, 2, 6, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), a["FirstEntryDate"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// The period as ROK_POO checks it (the only period check of the report windows; none caps
        /// its length): a stop before the start reads nothing and fails, a period of a year is read.
        /// </summary>
        [Fact]
        public void AReversedPeriodIsRefusedAndALongOneRead()
        {
            int[] ids = AddVisits("KR 3807", "2036-02-09");

            FBaseDockReport form = Open("ROK_POO");
            try
            {
                var prm = new RokPooParamsObj
                {
                    DateStart = new DateTime(2036, 2, 10, 0, 0, 0, DateTimeKind.Utc),
                    DateStop = new DateTime(2036, 2, 9, 0, 0, 0, DateTimeKind.Utc),
                    ReportType = RokPooReportType.Vehicles,
                    VehiclesList = new List<int> { ids[0] },
                    AreaList = new List<int> { ids[1], ids[2] }
                };
                // Here the stop is a day before the start.
                form.ActRepData.DataSet.Parameters = prm;
                Assert.False(form.ReadData());
                // RowsFetched of -1 shows that no read was attempted for the refused period.
                Assert.Equal(-1, form.RowsFetched);

                // The same parameters object is reused with a period of a year that still contains
                // the visit day, to show that length is not capped.
                prm.DateStart = new DateTime(2035, 6, 1, 0, 0, 0, DateTimeKind.Utc);
                prm.DateStop = new DateTime(2036, 6, 1, 0, 0, 0, DateTimeKind.Utc);
                Assert.Equal(3, Generate(form, prm).Length);
                Assert.True(form.RowsFetched > 0);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>Answers the next file dialog as the user does: types the path and presses Save.</summary>
        static Timer ChooseFile(string path)
        {
            // A WinForms timer ticks on the UI thread. The dialog is modal and runs its own
            // message loop, so the timer still ticks while the export call is waiting on it.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The dialog's own window is a non-public nested type of CommonDialog, reached by
                // reflection because it is not public. Only a visible one counts.
                Type dialogForm = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic);
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => dialogForm.IsInstanceOfType(f) && f.Visible);
                if (dlg == null)
                    return;
                // The timer is stopped before the dialog is filled in, so the Save button is
                // clicked only once. The caller's using disposes the timer after the export
                // returns.
                timer.Stop();
                // The dialog window keeps its FileDialog in the private field "owner". The file
                // name box and Save button are private fields of FileDialog.
                object owner = dialogForm.GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).PerformClick();
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Calls a non-public instance method of FBaseDockReport by name, such as toolbar handlers
        /// that the test cannot reach directly.
        /// </summary>
        static void Call(FBaseDockReport form, string method, params object[] args)
        {
            typeof(FBaseDockReport).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        /// <summary>
        /// A generated ROK_OO shown in its table and saved by the toolbar's CSV and XML exports to
        /// the files picked in the save dialog: the table's rows as text, the report's rows with
        /// their schema.
        /// </summary>
        [Fact]
        public void AGeneratedReportIsExportedToCsvAndToXml()
        {
            int[] ids = AddVisits("KR 3806", "2036-02-08");
            // A unique temporary folder, so this test's exported files cannot clash with others.
            // It is deleted in the finally block.
            string dir = Path.Combine(Path.GetTempPath(), "rep_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Written into the fresh Configuration from the constructor, so it lasts only for this
            // test.
            AGS.Config.PutValue("/Main/ShowExportedFiles", false);

            FBaseDockReport form = Open("ROK_OO");
            try
            {
                Generate(form, new RokOoParamsObj
                {
                    DateStart = new DateTime(2036, 2, 8, 9, 0, 0),
                    DateStop = new DateTime(2036, 2, 8, 15, 0, 0),
                    VehicleIds = new List<int> { ids[0] },
                    Areas = new List<int> { ids[1], ids[2] }
                });
                // The CSV export writes the table's shown rows, so the report's data must be put
                // into the view first. The XML export works from the report's rows.
                Call(form, "SetDataToView", form.ActRepData);

                string csv = Path.Combine(dir, "rok.csv");
                using (ChooseFile(csv))
                    Call(form, "OnExportToCsv", form, EventArgs.Empty);
                string[] lines = File.ReadAllLines(csv);
                // The vehicle's line must be the only one with its name, and its first
                // ';'-separated field holds the name.
                Assert.Contains("KR 3806", lines.Single(l => l.Contains("KR 3806")).Split(';')[0]);

                string xml = Path.Combine(dir, "rok.xml");
                using (ChooseFile(xml))
                    Call(form, "OnExportToXml", form, EventArgs.Empty);
                var read = new DataTable();
                // ReadXml takes the schema written with the rows. This is why the values below
                // compare as ints and not as text.
                read.ReadXml(xml);
                DataRow row = read.Rows.Cast<DataRow>().Single();
                // These are the ROK_OO sums worked out in the first test: 6600 s, 3 visits, 4800 s
                // of stops.
                Assert.Equal(new object[] { "KR 3806", 6600, 3, 4800 }, new[] { row["MoName"], row["ResidenceTime"], row["VisitCnt"], row["TotalStopTime"] });
            }
            finally
            {
                Close(form);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>RFOCAC_PO: every event of a unit's vehicles counted and summed in hours, cut to the period.</summary>
        [Fact]
        public void EventsOfAUnitAreCountedAndSummedInHours()
        {
            // A new unit under owner 1, so that its vehicle is the only one the report sees.
            int owner = Scalar("INSERT INTO Owners (name, idOwnerParent) VALUES ('Oddzial 3805', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 3805', " + 1 + ", " + owner + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The report counts both aggregates. For the period 08:00-12:00: the 07:00-09:00 event
            // is cut to 1 h, 09:30-10:00 gives 0.5 h, and 13:00-14:00 falls outside.
            AddEvent(mo, 1, "2036-02-07", "07:00", "09:00", 0);
            AddEvent(mo, 4, "2036-02-07", "09:30", "10:00", 0);
            AddEvent(mo, 1, "2036-02-07", "13:00", "14:00", 0);

            FBaseDockReport form = Open("RFOCAC_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RfOcAcPoParamsObj
                {
                    DateStart = new DateTime(2036, 2, 7, 8, 0, 0),
                    DateStop = new DateTime(2036, 2, 7, 12, 0, 0),
                    UnitId = owner
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                // This report's figures are checked in its ChartTable, not in ResultTable.
                DataRow row = form.ActRepData.DataSet.ChartTable.Rows.Cast<DataRow>().Single();
                Assert.Equal("KR 3805", ((string)row["MoName"]).Trim());
                // EventCnt and EventTime come back as float. The expected values are 2 events and
                // 1 + 0.5 = 1.5 h.
                Assert.Equal(2f, row["EventCnt"]);
                Assert.Equal(1.5f, (float)row["EventTime"], 4);
            }
            finally
            {
                Close(form);
            }
        }
    }
}
