/*
 * Drives the analysis module's report windows against the fixture's SQL Server database. Each test
 * inserts its own vehicles, routes, readings and expenses, opens the window through the module's
 * form factory, and builds parameters for a period around those rows. It then generates the report
 * the way the window's worker does. The constructor rebuilds the global AGS state a logged-in
 * client has, including connections, cache, user, localizer, table column settings, client link
 * and a private copy of the settings file; Dispose takes that state down again. Generate runs
 * ReadData, Recalculate and SetDataToView synchronously, after which tests read the window's
 * grids, tables and result rows through reflection, and MapSession adds a connected maps module
 * where a window needs one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using MapCenterStandIn;
using Torlafen.Analisys;
using Torlafen.ClientConn;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.MapCenter;
using Torlafen.Tests.Maps;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Analysis
{
    /// <summary>
    /// The analysis module's (003) windows and reports against the SQL stand-in loaded with db/,
    /// with the program's state after login: each window is made as its module's FormFactory makes
    /// it and initialised, and a report is generated as the window's worker does (ReadData,
    /// Recalculate) for a period and vehicles the test put rows in.
    /// </summary>
    [Collection("SqlServer")]
    public class AnalysisDbTests : IDisposable
    {
        /// <summary>
        /// Kept so the tests can open fresh connections for the raw SQL they insert and check.
        /// </summary>
        readonly SqlServerFixture mSql;
        /// <summary>
        /// The configuration in place before the test, put back by Dispose.
        /// </summary>
        readonly Configuration mConfig;
        /// <summary>
        /// A per-test temporary folder, kept apart from other runs by the GUID in its name. It
        /// serves as ApplicationDataPath and also receives the CSV export, and Dispose deletes it
        /// with everything in it.
        /// </summary>
        readonly string mCfgFile;

        public AnalysisDbTests(SqlServerFixture sql)
        {
            mSql = sql;
            // Order matters. The cache connection comes from the connection manager only once its
            // connection string points at the fixture, the cache manager needs that connection,
            // and ReadUserData reads the fixture's login through them. A false result fails the
            // test before any window is made.
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            // Polish texts are loaded, which the event table's assertions on route, stop and
            // length labels expect.
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // Set so a message box raised by the code under test does not block the test thread;
            // Dispose clears it.
            TorlafenMessageBox.NoShow = true;
            // What MainForm sets up after login: the column settings of the tables, the server link.
            AGS.TableColSettings = new TableColumnSettings();
            AGS.CliConn = new ClientConn2();
            // The settings file as the program loads it at start (which also sets AGS.Reports).
            mConfig = AGS.Config;
            mCfgFile = Path.Combine(Path.GetTempPath(), "analysis-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mCfgFile);
            AGS.ApplicationDataPath = mCfgFile;
            // LoadConfig is given only the file name, so the copy is placed in the folder just
            // made ApplicationDataPath before a new Configuration loads it. Every PutValue in a
            // test then changes this copy, not the repository's file.
            File.Copy(Path.Combine(RepoFiles.ClientDir, "Galtavan.cfg"), AGS.ApplicationDataPath + @"\" + "Galtavan.cfg");
            AGS.Config = new Configuration();
            AGS.Config.LoadConfig("Galtavan.cfg");
        }

        public void Dispose()
        {
            // Undoes the constructor roughly in reverse. The earlier configuration comes back
            // first, the temporary folder goes, then the globals are nulled and the pooled
            // connections closed.
            AGS.Config = mConfig;
            Directory.Delete(mCfgFile, true);
            TorlafenMessageBox.NoShow = false;
            AGS.CliConn = null;
            AGS.TableColSettings = null;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        /// <summary>
        /// Runs one SQL batch on its own connection and returns ExecuteScalar's value. That is the
        /// first column of the first row of the first result set, or null when the batch yields no
        /// rows.
        /// </summary>
        object Query(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        /// <summary>
        /// Batches passed here end in a SELECT so there is a value to convert. For example "INSERT
        /// ...; SELECT 1" gives 1, and a SELECT of a CAST identity or a COUNT converts directly.
        /// </summary>
        int Scalar(string sql)
        {
            return Convert.ToInt32(Query(sql));
        }

        int Vehicle(string name)
        {
            // SCOPE_IDENTITY gives the new measure object's id as a decimal, and the CAST turns it
            // into an INT before Scalar converts it.
            return Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('" + name + "', 2, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
        }

        /// <summary>The report window as the module's FormFactory hands it out, initialised.</summary>
        static T Open<T>(T form, ushort idForm, string name) where T : FBaseDockReport, IFormPlugin
        {
            // The FormInfo is set by hand and marked open before InitContent, which must return
            // true for the window to be used.
            form.Info = new FormInfo(9500, idForm, name, EFormType.Form, EGrantObjType.Plugin, "", "", "", EDialogType.None, null);
            form.Info.IsOpen = true;
            Assert.True(form.InitContent());
            return form;
        }

        static T Field<T>(object o, string name)
        {
            // Looks only at the object's runtime type with instance binding, so unlike
            // AlarmsUi.Field it does not walk base classes. A private field declared on a base
            // class is not found, GetField returns null, and the call throws
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>The report window of the name as MainForm.RunFromFormInfo gets it from the module, initialised.</summary>
        static FBaseDockReport FromModule(string name)
        {
            // Single throws when the module has no form, or more than one form, with this unique
            // name.
            FormInfo info = Torlafen.Analisys.MInf.ModInfo.Forms.Single(f => f.UniqName == name);
            bool isNew;
            var form = (FBaseDockReport)Torlafen.Analisys.MInf.ModInfo.FormFactory(info, out isNew);
            // True shows the factory made the window rather than handing back one still
            // registered. Close's RemoveForm is what keeps this true for the next test that opens
            // the same window.
            Assert.True(isNew);
            Assert.True(form.InitContent());
            return form;
        }

        static void Close(FBaseDockReport form)
        {
            // The form is taken out of the module's list before it is disposed, so the module no
            // longer holds it once it is gone.
            Torlafen.Analisys.MInf.ModInfo.RemoveForm(((IFormPlugin)form).Info);
            form.Dispose();
        }

        /// <summary>The window's report for the parameters, made as its worker makes it, shown in its views.</summary>
        static void Generate(FBaseDockReport form, IReportParameters prm)
        {
            // The parameters go onto the data set directly, bypassing the window's parameter
            // panel.
            form.ActRepData.DataSet.Parameters = prm;
            // The data set is given the window's own private mWorker, read from FBaseDockReport by
            // reflection. Code that works through BWorker then has the worker the window itself
            // would pass.
            form.ActRepData.DataSet.BWorker = (System.ComponentModel.BackgroundWorker)typeof(FBaseDockReport)
                .GetField("mWorker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            // The steps run in the worker's order on the test thread: read the rows, compute, then
            // the private SetDataToView puts ActRepData into the table, chart and grid views. Each
            // must return true, so a failing step stops the test there.
            Assert.True(form.ReadData());
            Assert.True(form.Recalculate());
            Assert.True((bool)typeof(FBaseDockReport).GetMethod("SetDataToView", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { form.ActRepData }));
        }

        int Parameter(int mo, ParamTypes type)
        {
            // Inserts a parameter named P of the given type on the vehicle and returns its new id.
            return Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('P', " + (int)type + ", " + mo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
        }

        static ParameterObjExt ParamExt(int id, int mo, ParamTypes type)
        {
            // Mirrors that row in the object a report's parameter list holds, with Index set to
            // the row's id and Name matching the inserted "P" plus the id.
            return new ParameterObjExt { Index = id, IdMObject = mo, ParamType = type, Name = "P" + id };
        }

        /// <summary>The map module connected to a MapCenter stand-in on a free local port, as MainForm leaves it after login.</summary>
        sealed class MapSession : IDisposable
        {
            /// <summary>
            /// The MapCenter server the maps module connects to, started on the port found in the
            /// constructor.
            /// </summary>
            readonly MapCenterServer mServer;
            /// <summary>
            /// A fresh tile cache folder per session, removed in Dispose.
            /// </summary>
            readonly string mCacheDir = Path.Combine(Path.GetTempPath(), "maps_" + Guid.NewGuid().ToString("N"));

            public MapSession()
            {
                int port;
                // A port counts as free when a loopback listener can start on it. The listener is
                // stopped at once so the server can bind the same port. A port already in use
                // throws SocketException, and another random port from 20000 to 32767 is tried.
                while (true)
                {
                    port = new Random().Next(20000, 32768);
                    var l = new TcpListener(IPAddress.Loopback, port);
                    try { l.Start(); }
                    catch (SocketException) { continue; }
                    l.Stop();
                    break;
                }
                // The maps settings point the module at that loopback port for MapCenter and for
                // the alternative tile servers, with the cache in the session's folder.
                // LoadLocalValues is then invoked by reflection so the maps settings object
                // rereads what was just put.
                AGS.Config.PutValue("/Main/Maps/MapCenterAddress", "127.0.0.1");
                AGS.Config.PutValue("/Main/Maps/MapCenterPort", port);
                AGS.Config.PutValue("/Main/Maps/AlternativeMapQueryFormat", "{0}/{1}/{2}.png");
                AGS.Config.PutValue("/Main/Maps/AlternativeMapServers/Server", "http://127.0.0.1:" + port);
                AGS.Config.PutValue("/Main/Maps/CachePath", mCacheDir);
                AGS.Config.Maps.GetType().GetMethod("LoadLocalValues").Invoke(AGS.Config.Maps, null);
                // The server must be listening before the module is initialised and connected.
                mServer = new MapCenterServer(port);
                mServer.Start();
                Torlafen.Maps.MInf.ModInfo.InitModule();
                // ConfigureMapService with the licence is expected to throw here.
                // SetVerifiedLicence then puts the module into its licensed state, and only after
                // that does Connect run.
                Assert.ThrowsAny<Exception>(() => Torlafen.Maps.MInf.ModInfo.ConfigureMapService(MapCenterDataSourceTests.Licence));
                MapsModuleTests.SetVerifiedLicence(Torlafen.Maps.MInf.ModInfo);
                Torlafen.Maps.MInf.ModInfo.Connect();
                // The analysis windows consult this flag for whether a map is available; the test
                // without maps asserts it is false.
                AGS.IsMapsModuleLoaded = true;
            }

            public void Dispose()
            {
                // Takes the session down in the reverse order of the constructor. A failure
                // deleting the cache folder is swallowed so it cannot mask the test's own outcome.
                AGS.IsMapsModuleLoaded = false;
                Torlafen.Maps.MInf.ModInfo.Disconnect();
                mServer.Dispose();
                try { Directory.Delete(mCacheDir, true); } catch { }
            }
        }

        /// <summary>A route of the vehicle: an event of its GPS parameter's moving condition.</summary>
        int Route(int mo, string start, string stop, double km, int aggregate = 1)
        {
            // Each route gets its own GPS parameter and an event condition on it with the given
            // aggregate value. The default is 1, or a caller passes an AggregateValues member.
            int cond = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('GPS', 1, " + mo + "); " +
                "INSERT INTO EventConditions (idAggregateValue, idParameter, start) VALUES (" + aggregate + ", CAST(SCOPE_IDENTITY() AS INT), '2020-01-01'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The event carries start, stop and distance. Kilometres are formatted with the
            // invariant culture so SQL always gets a point as separator whatever the thread's
            // culture: 42.5 is sent as 42.5, never 42,5. Returns the event's id, which callers use
            // to attach more rows.
            return Scalar("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance, maxSpeed) VALUES (" + mo + ", " + cond + ", '" + start + "', '" + stop + "', " +
                km.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", 90); SELECT CAST(SCOPE_IDENTITY() AS INT)");
        }

        [Fact]
        public void ParameterSheetChartsTheReadingsOfTheChosenParameter()
        {
            int mo = Vehicle("WE 1011");
            int fuel = Parameter(mo, ParamTypes.Fuel_Level);
            // Two readings fall on the first day and one on the next morning. The period ends at
            // the first day's midnight, so only 55 and 41.5 are expected on the chart.
            Scalar("INSERT INTO ValuesFuel (idParameter, time, value) VALUES (" + fuel + ", '2026-08-03 08:00', 55); " +
                   "INSERT INTO ValuesFuel (idParameter, time, value) VALUES (" + fuel + ", '2026-08-03 09:00', 41.5); " +
                   "INSERT INTO ValuesFuel (idParameter, time, value) VALUES (" + fuel + ", '2026-08-04 09:00', 10); SELECT 1");
            // With ShowChart on, the window builds an AspPoChart as its chart view, which the
            // assertions below read.
            AGS.Config.PutValue("/Main/Analisys/ASP_PO/ShowChart", true);
            FBaseDockReport form = FromModule("ASP_PO");
            try
            {
                var prm = new AspPoParamsObj
                {
                    DateStart = new DateTime(2026, 8, 3, 0, 0, 0, DateTimeKind.Utc), DateStop = new DateTime(2026, 8, 4, 0, 0, 0, DateTimeKind.Utc),
                    MOID = mo, VehicleName = "WE 1011", ParamList = new List<ParameterObjExt> { ParamExt(fuel, mo, ParamTypes.Fuel_Level) }
                };
                prm.InitializeParamsLst();
                Generate(form, prm);

                var chart = Assert.IsType<AspPoChart>(form.ActRepData.ChartView);
                // The series for the chosen parameter is looked up by the SeriesNo the parameter
                // object carries after generation.
                Steema.TeeChart.Styles.Series series = chart.TeeChartView.Series[prm.ParamList[0].SeriesNo];
                Assert.Equal(new[] { 55d, 41.5d }, series.YValues.Value);
                // X values are OLE Automation dates. They are turned back into DateTime with
                // FromOADate to compare with the reading times as inserted.
                Assert.Equal(new[] { new DateTime(2026, 8, 3, 8, 0, 0), new DateTime(2026, 8, 3, 9, 0, 0) },
                    series.XValues.Value.Select(DateTime.FromOADate).ToArray());
            }
            finally
            {
                Close(form);
            }
        }

        // A vehicle with a position and two fuel readings on the day.
        int Readings(string name, DateTime day, out int fuel)
        {
            int mo = Vehicle(name);
            Parameter(mo, ParamTypes.GPS_POSITION);
            fuel = Parameter(mo, ParamTypes.Fuel_Level);
            // The parameters cache is refreshed after the two new parameters are inserted, so the
            // report's lookups can find them.
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.Parameters);
            // The day as a date prefix with a trailing space, to which each insert appends its
            // time.
            string d = day.ToString("yyyy-MM-dd ");
            // One position at eight, and fuel readings of 62 at eight and 60 half an hour later;
            // Scalar needs the closing SELECT 1.
            Scalar("INSERT INTO ValuesGPS (idMeasureObject, time, longitude, latitude, speed) VALUES (" + mo + ", '" + d + "08:00', 21.01, 52.22, 40); " +
                   "INSERT INTO ValuesFuel (idParameter, time, value) VALUES (" + fuel + ", '" + d + "08:00', 62); " +
                   "INSERT INTO ValuesFuel (idParameter, time, value) VALUES (" + fuel + ", '" + d + "08:30', 60); SELECT 1");
            return mo;
        }

        // Those readings generated in ASPM_PO: its two rows, which the table fills in its own worker.
        void GenerateReadings(FBaseDockReport form, int mo, int fuel, string name, DateTime day)
        {
            var prm = new AspPoParamsObj
            {
                DateStart = day, DateStop = day.AddDays(1),
                MOID = mo, VehicleName = name, ParamList = new List<ParameterObjExt> { ParamExt(fuel, mo, ParamTypes.Fuel_Level) }
            };
            prm.InitializeParamsLst();
            Generate(form, prm);
            var table = form.ActRepData.BrwsTable;
            // The result table fills in its own worker, so the test pumps the message loop with
            // DoEvents and sleeps 25 ms a turn. It waits for at most 4800 turns, about two
            // minutes, until both rows are in. The assertion after the loop fails if they never
            // arrive.
            for (int i = 0; i < 4800 && table.TableModel.Rows.Count < 2; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
            Assert.Equal(2, table.TableModel.Rows.Count);
        }

        [Fact]
        public void VehicleAnalysisListsTheReadingsWithTheirPositionAndExportsThemToCsv()
        {
            var day = new DateTime(2026, 8, 5, 0, 0, 0, DateTimeKind.Utc);
            int fuel, mo = Readings("WE 1012", day, out fuel);
            // The map session is connected before the window is made, so the window is built with
            // the maps module loaded.
            var maps = new MapSession();
            FBaseDockReport form = FromModule("ASPM_PO");
            // Written into the per-test folder, which Dispose removes along with the settings
            // copy.
            string csv = Path.Combine(mCfgFile, "aspm.csv");
            try
            {
                GenerateReadings(form, mo, fuel, "WE 1012", day);
                // With maps loaded, the result row's point column holds the reading's position as
                // a PointInfo.
                Assert.IsType<Torlafen.MapControl.PointInfo>(form.ActRepData.DataSet.ResultTable.Rows[0]["point"]);

                // What the window's CSV export writes once its file dialog is answered.
                ExportCsv.ExportToCsv(form.ActRepData.BrwsTable, form.ActRepData.DataSet.EntryTable, csv);
                // The file holds one line ahead of the two readings, which follow in time order:
                // 62, then 60.
                string[] lines = File.ReadAllLines(csv);
                Assert.Equal(3, lines.Length);
                Assert.Contains("62", lines[1]);
                Assert.Contains("60", lines[2]);
            }
            finally
            {
                // The window closes before the map session disconnects the module and stops the
                // server.
                Close(form);
                maps.Dispose();
            }
        }

        [Fact]
        public void EventsOfAVehicleListItsRoutesWithTheirLengths()
        {
            int mo = Vehicle("WE 1013");
            // A 42.5 km route from seven to eight and a 12 km route from ten to half past, leaving
            // two hours between them.
            Route(mo, "2026-08-07 07:00", "2026-08-07 08:00", 42.5);
            Route(mo, "2026-08-07 10:00", "2026-08-07 10:30", 12);
            var maps = new MapSession();
            FBaseDockReport form = FromModule("AP_PO");
            try
            {
                Generate(form, new ApPoParamsObj
                {
                    DateStart = new DateTime(2026, 8, 7, 0, 0, 0, DateTimeKind.Utc), DateStop = new DateTime(2026, 8, 8, 0, 0, 0, DateTimeKind.Utc),
                    MOID = mo, VehicleName = "WE 1013"
                });
                // The routes in time order with the stop between them.
                string[] rows = Field<global::XPTable.Models.Table>(form.ActRepData.TableView, "EventTable").TableModel.Rows.Cast<global::XPTable.Models.Row>()
                    .Select(r => string.Join("|", r.Cells.Cast<global::XPTable.Models.Cell>().Select(c => c.Text))).ToArray();
                // Route, stop, route. The stop's time is ten minus eight, shown as 02:00:00, and
                // lengths print with one decimal, so 12 appears as 12.0 km.
                Assert.Equal(3, rows.Length);
                Assert.Contains("Trasa nr 1", rows[0]);
                Assert.Contains("Dł.: 42.5 km", rows[0]);
                Assert.Contains("Postój", rows[1]);
                Assert.Contains("Czas: 02:00:00", rows[1]);
                Assert.Contains("Dł.: 12.0 km", rows[2]);
            }
            finally
            {
                Close(form);
                maps.Dispose();
            }
        }

        // Without the maps module (a licence without maps) the windows have no map: the readings
        // and the events are still listed and can be selected.
        [Fact]
        public void VehicleAnalysisAndEventsWithoutTheMapsModuleListTheirRows()
        {
            // Holds only if every earlier MapSession was disposed, so this test runs with no maps
            // module.
            Assert.False(AGS.IsMapsModuleLoaded);
            var day = new DateTime(2026, 8, 20, 0, 0, 0, DateTimeKind.Utc);
            int fuel, mo = Readings("WE 1021", day, out fuel);
            FBaseDockReport form = FromModule("ASPM_PO");
            try
            {
                GenerateReadings(form, mo, fuel, "WE 1021", day);
                var table = form.ActRepData.BrwsTable;
                // Selecting a cell of the second row leaves one selected item in the table even
                // without a map.
                table.TableModel.Selections.SelectCell(1, 1);
                Assert.Equal(1, table.SelectedItems.Length);
            }
            finally
            {
                Close(form);
            }

            Route(mo, "2026-08-20 07:00", "2026-08-20 08:00", 42.5);
            Route(mo, "2026-08-20 10:00", "2026-08-20 10:30", 12);
            form = FromModule("AP_PO");
            try
            {
                Generate(form, new ApPoParamsObj
                {
                    DateStart = new DateTime(2026, 8, 20, 0, 0, 0, DateTimeKind.Utc), DateStop = new DateTime(2026, 8, 21, 0, 0, 0, DateTimeKind.Utc),
                    MOID = mo, VehicleName = "WE 1021"
                });
                var events = Field<global::XPTable.Models.Table>(form.ActRepData.TableView, "EventTable");
                // The two routes and the stop between them.
                Assert.Equal(3, events.TableModel.Rows.Count);
                // The first route selected shows its details.
                events.TableModel.Selections.SelectCell(0, 1);
                Assert.NotEqual(0, Field<global::XPTable.Models.Table>(form.ActRepData.TableView, "DescTable").TableModel.Rows.Count);
                // The routes filter unchecked leaves the stop between them.
                var routes = Field<DevComponents.DotNetBar.ButtonItem>(form.ActRepData.TableView, "BItemRoutes");
                // Checked is set first, then the filter handler is invoked with the button as
                // sender, as a click on it would invoke it.
                routes.Checked = false;
                form.ActRepData.TableView.GetType().GetMethod("OnBItemFilterClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form.ActRepData.TableView, new object[] { routes, EventArgs.Empty });
                Assert.Equal(1, events.TableModel.Rows.Count);
            }
            finally
            {
                Close(form);
            }
        }

        // CostAllDataSet reads SUM(cost) as the decimal SQL Server gives for a DECIMAL column.
        [Fact]
        public void CostPerKmDividesEachVehiclesExpensesByItsRoutes()
        {
            int mo = Vehicle("WE 1014");
            // One 150 km route inside the month.
            Route(mo, "2026-08-10 08:00", "2026-08-10 10:00", 150);
            // Two expenses of different types, 300 and 150, both inside the period.
            Scalar("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value, cost) VALUES (" + mo + ", 1, '2026-08-10 12:00', 40, 300); " +
                   "INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value, cost) VALUES (" + mo + ", 2, '2026-08-11 12:00', 1, 150); SELECT 1");
            FBaseDockReport form = FromModule("COST_ALL");
            try
            {
                Generate(form, new CostAllParamsObj
                {
                    DateStart = new DateTime(2026, 8, 1, 0, 0, 0, DateTimeKind.Utc), DateStop = new DateTime(2026, 8, 31, 0, 0, 0, DateTimeKind.Utc), MOList = new List<int> { mo }
                });
                var grid = Field<DataGridView>(form.ActRepData.TableView, "Grid");
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First();
                Assert.Equal(300d, row.Cells[1].Value);
                Assert.Equal(150d, row.Cells[2].Value);
                // 450 is 300 plus 150, 150 is the route's length, and 3 is the 450 divided by the
                // 150 km.
                Assert.Equal(450d, row.Cells[10].Value);
                Assert.Equal(150d, row.Cells[12].Value);
                Assert.Equal(3d, row.Cells[13].Value);
                Assert.Equal(2d, row.Cells[14].Value);
                Assert.Equal(225d, row.Cells[15].Value);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void MileageLogRatesTheDailyKilometres()
        {
            int mo = Vehicle("WE 1015");
            Route(mo, "2026-08-12 08:00", "2026-08-12 09:00", 100);
            // Two rate bands from the same start: capacity 900 at 0.5, and a band with no capacity
            // at 0.8.
            Scalar("INSERT INTO KmRates (dateFrom, capacity, rate) VALUES ('2000-01-01', 900, 0.5); INSERT INTO KmRates (dateFrom, capacity, rate) VALUES ('2000-01-01', NULL, 0.8); SELECT 1");
            FBaseDockReport form = FromModule("KM_POL");
            try
            {
                // The day's bounds are the local midnights converted to UTC, as a date range
                // picked in the window would give.
                Generate(form, new KmPolParamsObj
                {
                    DateStart = new DateTime(2026, 8, 12, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(), DateStop = new DateTime(2026, 8, 13, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(),
                    MOID = mo, VehicleName = "WE 1015", EngineCapacity = 1600
                });
                // The day at the rate of engines over 900 cm3, then the totals row.
                DataGridViewRow[] rows = Field<DataGridView>(form.ActRepData.TableView, "Grid").Rows.Cast<DataGridViewRow>().ToArray();
                Assert.Equal(2, rows.Length);
                // 100 km at the 0.8 rate gives 80. The totals row repeats 80 because the period
                // has only one day.
                Assert.Equal(100d, rows[0].Cells[3].Value);
                Assert.Equal(0.8, (double)rows[0].Cells[4].Value, 6);
                Assert.Equal(80d, (double)rows[0].Cells[5].Value, 6);
                Assert.Equal("Razem", rows[1].Cells[0].Value);
                Assert.Equal(80d, (double)rows[1].Cells[5].Value, 6);
                // An engine of a band's own capacity takes that band's rate.
                Generate(form, new KmPolParamsObj
                {
                    DateStart = new DateTime(2026, 8, 12, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(), DateStop = new DateTime(2026, 8, 13, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(),
                    MOID = mo, VehicleName = "WE 1015", EngineCapacity = 900
                });
                // An engine of exactly 900 falls into the 900 band, so 0.5 replaces 0.8.
                Assert.Equal(0.5, (double)Field<DataGridView>(form.ActRepData.TableView, "Grid").Rows[0].Cells[4].Value, 6);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>The fuel details of a refuel as the expense window makes them.</summary>
        static Torlafen.Utils.CommonClasses.Expences.ExtraExpenseParams Fuel()
        {
            // The extra parameters CreateExtraParams makes for the Fuel expense type, attached to
            // each refuel the tests add.
            return Torlafen.Utils.CommonClasses.Expences.ExtraExpenseParams.CreateExtraParams(BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes.Fuel);
        }

        [Fact]
        public void FuelPerRefuelTakesTheRoutesSinceThePreviousOne()
        {
            int mo = Vehicle("WE 1016");
            // A route and the work time between the two refuels, under the seeded aggregation rows.
            Route(mo, "2026-08-14 09:00", "2026-08-14 11:00", 500, (int)AggregateValues.MovingVehicle);
            // The same span with 0 km under WorkVehicle gives the two hours of work without adding
            // distance.
            Route(mo, "2026-08-14 09:00", "2026-08-14 11:00", 0, (int)AggregateValues.WorkVehicle);
            // Refuels at eight, before the route, and at noon, after it. Only the second has a
            // route and work time since a previous refuel.
            Assert.True(BaseExpenses.AddExpense(new CostItem { IdVehicle = mo, IdEType = 1, Date = new DateTime(2026, 8, 14, 8, 0, 0, DateTimeKind.Utc), Quantity = 50, Cost = 300, ExtraParams = Fuel() }));
            Assert.True(BaseExpenses.AddExpense(new CostItem { IdVehicle = mo, IdEType = 1, Date = new DateTime(2026, 8, 14, 12, 0, 0, DateTimeKind.Utc), Quantity = 40, Cost = 240, ExtraParams = Fuel() }));
            FBaseDockReport form = FromModule("AV_FUEL_PO");
            try
            {
                // Parameters are set on the window's panel here, not passed to Generate, because
                // the generation below starts from the window's toolbar.
                form.ParamPanel.Parameters = new AvFuelPoParamsObj
                {
                    DateStart = new DateTime(2026, 8, 14, 0, 0, 0, DateTimeKind.Utc), DateStop = new DateTime(2026, 8, 15, 0, 0, 0, DateTimeKind.Utc), MOID = mo
                };
                // Generated twice in the window from its toolbar: the same rows, the two refuels and the sums.
                string[] first = Torlafen.Tests.Reports.EventReportsTests.GenerateFromToolbar(form);
                // Generating again must yield identical rows, so nothing from the first run is
                // left over or counted twice.
                Assert.Equal(first, Torlafen.Tests.Reports.EventReportsTests.GenerateFromToolbar(form));
                var rows = form.ActRepData.BrwsTable.TableModel.Rows.Cast<global::XPTable.Models.Row>().Select(r => r.Cells.Cast<global::XPTable.Models.Cell>().Select(c => c.Data).ToArray()).ToArray();
                Assert.Equal(3, rows.Length);
                // 240 for 40 l, 500 km and 2 h of work since the first refuel: 6 a litre, 8 l/100 km, 20 l/h.
                Assert.Equal(new object[] { 40d, 6d, 240d }, new[] { rows[1][2], rows[1][5], rows[1][6] }.Select(v => (object)Convert.ToDouble(v)).ToArray());
                // 7200 is the two hours of work in seconds.
                Assert.Equal(new object[] { 500d, 8d, 7200d, 20d }, new[] { rows[1][11], rows[1][12], rows[1][15], rows[1][16] }.Select(v => (object)Convert.ToDouble(v)).ToArray());
                // The totals row: 50 plus 40 litres gives 90, and 300 plus 240 gives 540.
                Assert.Equal(90d, Convert.ToDouble(rows[2][2]));
                Assert.Equal(540d, Convert.ToDouble(rows[2][6]));
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void FuelPerRefuelNamesTheDriverOfTheExpense()
        {
            int mo = Vehicle("WE 1018");
            // A person and a worker row for them, both deleted again in finally.
            int driver = Scalar("INSERT INTO Persons (name, lastName, acronym, idCountry) VALUES ('Adam', 'Tankowski', 'AT', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Query("INSERT INTO WorkersNew (idUser, archived, idAppointment, idOwner) VALUES (" + driver + ", 0, 1, 1)");
            // The refuel names that person as its idWorker.
            Assert.True(BaseExpenses.AddExpense(new CostItem { IdVehicle = mo, IdEType = 1, Date = new DateTime(2026, 8, 18, 8, 0, 0, DateTimeKind.Utc), Quantity = 30, Cost = 180, ExtraParams = Fuel(), idWorker = driver }));
            // The workers as the program holds them after login.
            AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Workers);
            FBaseDockReport form = FromModule("AV_FUEL_PO");
            try
            {
                Generate(form, new AvFuelPoParamsObj
                {
                    DateStart = new DateTime(2026, 8, 18, 0, 0, 0, DateTimeKind.Utc), DateStop = new DateTime(2026, 8, 19, 0, 0, 0, DateTimeKind.Utc), MOID = mo, VehicleName = "WE 1018"
                });
                // The worker who poured is read from the workers' cache, registered as Workers.
                var table = form.ActRepData.BrwsTable;
                // The same bounded wait as GenerateReadings, here for the single refuel row.
                for (int i = 0; i < 4800 && table.TableModel.Rows.Count < 1; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                // The ninth cell holds the worker's last name, then the first name.
                Assert.Equal("Tankowski Adam", table.TableModel.Rows[0].Cells[8].Data);
            }
            finally
            {
                Close(form);
                // The worker row is deleted before the person row it refers to.
                Query("DELETE FROM WorkersNew WHERE idUser = " + driver + "; DELETE FROM Persons WHERE idUser = " + driver);
            }
        }

        [Fact]
        public void DrivingStyleSumsTheRoutesOfEachVehicle()
        {
            int mo = Vehicle("WE 1017");
            // A MOVehicles row for the vehicle with a global id and registration number.
            Scalar("INSERT INTO MOVehicles (idMeasureObject, globalID, registrationNr) VALUES (" + mo + ", N'G-1017', N'WE 1017'); SELECT 1");
            int ev = Route(mo, "2026-08-17 08:00", "2026-08-17 10:00", 120);
            // The statistics are tied to the event id that Route returned.
            Scalar("INSERT INTO DynamicStats (idEvent, maxSpeed, overSpeedCnt, overSpeedTime) VALUES (" + ev + ", 80, 2, 60); SELECT 1");
            // This window belongs to DDynModInfo, not ModInfo, so it is made and removed there
            // rather than through FromModule and Close.
            FormInfo info = Torlafen.Analisys.MInf.DDynModInfo.Forms.Single(f => f.UniqName == "ADYN_PO");
            bool isNew;
            var form = (FBaseDockReport)Torlafen.Analisys.MInf.DDynModInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(form.InitContent());
                Generate(form, new ADynPoParamsObj
                {
                    DateStart = new DateTime(2026, 8, 17, 0, 0, 0, DateTimeKind.Utc), DateStop = new DateTime(2026, 8, 18, 0, 0, 0, DateTimeKind.Utc), VehicleIds = new[] { mo }
                });
                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                // 120 km, then 7200 seconds for the two-hour route, then one route.
                Assert.Equal(120d, Convert.ToDouble(row["RouteLen"]), 3);
                Assert.Equal(7200, row["RouteTime"]);
                Assert.Equal(1, row["RoutesCnt"]);
            }
            finally
            {
                Torlafen.Analisys.MInf.DDynModInfo.RemoveForm(info);
                form.Dispose();
            }
        }

        [Fact]
        public void ExpensesAreAddedListedAndTheirDescriptionEdited()
        {
            int mo = Vehicle("WE 1001");
            // Only the window's parameter panel type is checked. The expense itself is read
            // through a CostPoDataSet used without a window.
            using (var form = Open(new CostPoForm(), 9506, "COST_PO"))
                Assert.IsType<CostPoParams>(form.ParamPanel);

            var item = new CostItem { IdVehicle = mo, IdEType = 1, Date = new DateTime(2026, 4, 3, 10, 0, 0, DateTimeKind.Utc), Quantity = 50, Cost = 300 };
            Assert.True(BaseExpenses.AddExpense(item));
            // MAX returns the id just inserted, since the new vehicle has no other expense.
            int id = Scalar("SELECT MAX(idExpense) FROM FMVehicleExpenses WHERE idVehicle = " + mo);

            var param = new CostPoParamsObj { DateStart = new DateTime(2026, 4, 1), DateStop = new DateTime(2026, 4, 30), MOList = new List<int> { mo }, ExpenseTypesList = new List<int> { 1, 2 } };
            var ds = new CostPoDataSet { Parameters = param };
            Assert.True(ds.ReadData());
            Assert.True(ds.Recalculate());
            // ExpensesDict is keyed by vehicle id, and Single fails unless exactly that one
            // expense is listed.
            CostItem read = ds.ExpensesDict[mo].Single();
            Assert.Equal(id, read.IdExpense);
            Assert.Equal(300d, read.Cost);
            Assert.Equal(50d, read.Quantity);

            // ModExpense changes the description stored in the info column; the query below reads
            // it back.
            Assert.True(BaseExpenses.ModExpense(id, "Tankowanie Orlen"));
            Assert.Equal("Tankowanie Orlen", Query("SELECT info FROM FMVehicleExpenses WHERE idExpense = " + id));
        }

        [Fact]
        public void CostWindowRestoresTheSavedExpenseTypes()
        {
            int mo = Vehicle("WE 1031");
            FBaseDockReport form = FromModule("COST_PO");
            try
            {
                // Setting Parameters on the panel and reading them back must give the same
                // vehicles and expense types.
                var panel = (CostPoParams)form.ParamPanel;
                panel.Parameters = new CostPoParamsObj { DateStart = new DateTime(2026, 4, 1), DateStop = new DateTime(2026, 4, 30), MOList = new List<int> { mo }, ExpenseTypesList = new List<int> { 2 } };
                var read = (CostPoParamsObj)panel.Parameters;
                Assert.Equal(new List<int> { mo }, read.MOList);
                Assert.Equal(new List<int> { 2 }, read.ExpenseTypesList);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void ExpenseEditedInItsWindowIsSavedAndShownInTheList()
        {
            int mo = Vehicle("WE 1019");
            Assert.True(BaseExpenses.AddExpense(new CostItem { IdVehicle = mo, IdEType = 2, Date = new DateTime(2026, 4, 8, 10, 0, 0, DateTimeKind.Utc), Quantity = 1, Cost = 150 }));
            int id = Scalar("SELECT MAX(idExpense) FROM FMVehicleExpenses WHERE idVehicle = " + mo);
            FBaseDockReport form = FromModule("COST_PO");
            // A WinForms timer, whose Tick runs on this thread while the modal edit dialog's
            // message loop is running.
            var timer = new Timer { Interval = 100 };
            try
            {
                Generate(form, new CostPoParamsObj { DateStart = new DateTime(2026, 4, 1), DateStop = new DateTime(2026, 4, 30), MOList = new List<int> { mo }, ExpenseTypesList = new List<int> { 1, 2 } });
                var grid = Field<DataGridView>(form.ActRepData.TableView, "Grid");
                grid.Rows[0].Selected = true;
                // The edit window (ModExpenseForm) as the user answers it: a new cost, then OK.
                timer.Tick += (s, e) =>
                {
                    var dlg = Application.OpenForms.OfType<ModExpenseForm>().FirstOrDefault();
                    if (dlg == null)
                        return;
                    // Stopped before acting, so later ticks do nothing while the dialog closes.
                    timer.Stop();
                    Field<TextBox>(dlg, "TBCost").Text = "175.5";
                    Field<OkCancelLogo>(dlg, "okCancelLogo1").ButtonOK.PerformClick();
                };
                timer.Start();
                // MIEdit_Click opens the dialog for the selected grid row and returns only after
                // it closes, so the checks below see the saved edit.
                form.ActRepData.TableView.GetType().GetMethod("MIEdit_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.ActRepData.TableView, new object[] { null, EventArgs.Empty });

                Assert.Equal(175.5, Convert.ToDouble(Query("SELECT cost FROM FMVehicleExpenses WHERE idExpense = " + id)), 3);
                // Still one expense: the edit changed the row rather than adding a new one.
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM FMVehicleExpenses WHERE idVehicle = " + mo));
                // The grid shows the new cost without the report being generated again.
                Assert.Equal(175.5, (double)grid.Rows[0].Cells[5].Value, 3);
            }
            finally
            {
                // Disposed first, so a timer still running because the dialog never showed stops
                // ticking.
                timer.Dispose();
                Close(form);
            }
        }

        [Fact]
        public void ExpenseChangedToARefuelInItsWindowIsSavedAsARefuel()
        {
            int mo = Vehicle("WE 1024");
            Assert.True(BaseExpenses.AddExpense(new CostItem { IdVehicle = mo, IdEType = 2, Date = new DateTime(2026, 4, 10, 10, 0, 0, DateTimeKind.Utc), Quantity = 45, Cost = 270 }));
            int id = Scalar("SELECT MAX(idExpense) FROM FMVehicleExpenses WHERE idVehicle = " + mo);
            FBaseDockReport form = FromModule("COST_PO");
            var timer = new Timer { Interval = 100 };
            try
            {
                Generate(form, new CostPoParamsObj { DateStart = new DateTime(2026, 4, 1), DateStop = new DateTime(2026, 4, 30), MOList = new List<int> { mo }, ExpenseTypesList = new List<int> { 1, 2 } });
                Field<DataGridView>(form.ActRepData.TableView, "Grid").Rows[0].Selected = true;
                // The service expense turned into a refuel of the first fuel type, then OK.
                timer.Tick += (s, e) =>
                {
                    var dlg = Application.OpenForms.OfType<ModExpenseForm>().FirstOrDefault();
                    if (dlg == null)
                        return;
                    timer.Stop();
                    Field<ComboExpenseTypes>(dlg, "comboExpenseTypes1").SelectedType = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes.Tankowanie;
                    // The fuel type combo is found on the dialog's mCanvasEx, and its first entry
                    // is chosen.
                    Field<ComboBox>(Field<CanvFuelEx>(dlg, "mCanvasEx"), "CBFuelType").SelectedIndex = 0;
                    Field<OkCancelLogo>(dlg, "okCancelLogo1").ButtonOK.PerformClick();
                };
                timer.Start();
                form.ActRepData.TableView.GetType().GetMethod("MIEdit_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.ActRepData.TableView, new object[] { null, EventArgs.Empty });

                // Type 1 is the type the refuels in this class are added with. The quantity stays
                // at 45.
                Assert.Equal(1, Scalar("SELECT idEType FROM FMVehicleExpenses WHERE idExpense = " + id));
                Assert.Equal(45d, Convert.ToDouble(Query("SELECT value FROM FMVehicleExpenses WHERE idExpense = " + id)), 3);
            }
            finally
            {
                timer.Dispose();
                Close(form);
            }
        }

        [Fact]
        public void FuelConsumptionSumsTheRefuelsAndTheRoutesOfEachVehicle()
        {
            int mo = Vehicle("WE 1002");
            // A condition with aggregate value 1 and parameter 0, used by the event inserted next.
            int cond = Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (1, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // One 200 km route of two hours, and three expenses: two of type 1 for 40 and 20, and
            // one of type 2 for 5.
            Scalar("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo + ", " + cond + ", '2026-05-04 08:00', '2026-05-04 10:00', 200); " +
                   "INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo + ", 1, '2026-05-04 12:00', 40); " +
                   "INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo + ", 1, '2026-05-05 12:00', 20); " +
                   "INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo + ", 2, '2026-05-05 12:00', 5); SELECT 1");
            using (var form = new AvFuelForm())
            {
                // The window is only built to check its parameter panel; the figures come from an
                // AvFuelDataSet used on its own.
                form.Info = new FormInfo(9500, 9504, "AV_FUEL", EFormType.Form, EGrantObjType.Plugin, "", "", "", EDialogType.None, null);
                Assert.True(form.InitContent());
                Assert.IsType<AvFuelParams>(form.ParamPanel);
            }

            var ds = new AvFuelDataSet { Parameters = new AvFuelParamsObj { DateStart = new DateTime(2026, 5, 1), DateStop = new DateTime(2026, 5, 31), MOList = new List<int> { mo } } };
            Assert.True(ds.ReadData());
            Assert.True(ds.Recalculate());
            FuelCostData row = ds.FuelCostList.Single(r => r.IdMO == mo);
            // 60 is 40 plus 20, without the type 2 expense of 5. 7200 is the route's two hours in
            // seconds. 60 litres over 200 km gives 30 l/100 km.
            Assert.Equal(60d, row.SumTank);
            Assert.Equal(7200, row.WorkTime);
            Assert.Equal(200d, row.Distance);
            Assert.Equal(30d, row.AvsUsage100km, 3);
        }

        [Fact]
        public void AgcvWindowSumsTheRoutesOfEachVehicleForThePeriod()
        {
            int mo = Vehicle("WE 1003");
            int cond = Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (1, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo + ", " + cond + ", '2026-07-06 08:00', '2026-07-06 09:00', 80); " +
                   "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo + ", " + cond + ", '2026-07-06 10:00', '2026-07-06 12:00', 120); SELECT 1");
            // FreeInstance is called before and after, so the window starts from a new data set
            // instance and leaves none behind for other tests.
            AgCvDataSet.FreeInstance();
            try
            {
                using (var form = new AGCVForm())
                {
                    form.Info = new FormInfo(9500, 9503, "AGCVForm", EFormType.FormFromFileSystem, EGrantObjType.Plugin, "", "", "", EDialogType.None, null);
                    // Shown before use, and the pickers get the UTC day's bounds as local times.
                    form.Show();
                    var dtFrom = Field<DateTimePicker>(form, "DtFrom");
                    var dtTo = Field<DateTimePicker>(form, "DtTo");
                    dtFrom.Value = new DateTime(2026, 7, 6, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
                    dtTo.Value = new DateTime(2026, 7, 7, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
                    // Clicking Apply fills the vehicle list before PerformClick returns, which the
                    // lookup below relies on.
                    Field<Button>(form, "BApply").PerformClick();

                    ListViewItem row = Field<ListView>(form, "LvVehicles").Items.Cast<ListViewItem>()
                        .Single(i => ((FilteredData.VehicleStatObject)i.Tag).IDVehicle == mo);
                    var stat = (FilteredData.VehicleStatObject)row.Tag;
                    // 80 plus 120 km, and one hour plus two hours.
                    Assert.Equal(200f, stat.RouteLength, 3);
                    Assert.Equal(3f, stat.RouteTime, 3);
                }
            }
            finally
            {
                AgCvDataSet.FreeInstance();
            }
        }

        // A route read after a later one (the query has no order) and the routes of a last day the
        // period ends in count as well.
        [Fact]
        public void AgcvWindowCountsARouteReadAfterALaterOneAndThePeriodsLastPartialDay()
        {
            int mo = Vehicle("WE 1023");
            int cond = Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (1, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Inserted out of time order. The period ends at noon on the second day, so that day's
            // morning route counts too: 40 + 20 + 30 gives 90 km, and 2 + 1 + 1 gives 4 hours.
            Scalar("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo + ", " + cond + ", '2026-07-09 10:00', '2026-07-09 12:00', 40); " +
                   "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo + ", " + cond + ", '2026-07-09 07:00', '2026-07-09 08:00', 20); " +
                   "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo + ", " + cond + ", '2026-07-10 08:00', '2026-07-10 09:00', 30); SELECT 1");
            AgCvDataSet.FreeInstance();
            try
            {
                using (var form = new AGCVForm())
                {
                    form.Info = new FormInfo(9500, 9503, "AGCVForm", EFormType.FormFromFileSystem, EGrantObjType.Plugin, "", "", "", EDialogType.None, null);
                    form.Show();
                    Field<DateTimePicker>(form, "DtFrom").Value = new DateTime(2026, 7, 9, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
                    Field<DateTimePicker>(form, "DtTo").Value = new DateTime(2026, 7, 10, 12, 0, 0, DateTimeKind.Utc).ToLocalTime();
                    Field<Button>(form, "BApply").PerformClick();

                    var stat = (FilteredData.VehicleStatObject)Field<ListView>(form, "LvVehicles").Items.Cast<ListViewItem>()
                        .Single(i => ((FilteredData.VehicleStatObject)i.Tag).IDVehicle == mo).Tag;
                    Assert.Equal(90f, stat.RouteLength, 3);
                    Assert.Equal(4f, stat.RouteTime, 3);
                }
            }
            finally
            {
                AgCvDataSet.FreeInstance();
            }
        }

        // RwfPoDataSet reads its vehicle columns by name as the query spells them (mo.Combustion); the
        // stand-in names a plain column as db/025 declares it (combustion).
        [Fact]
        public void VehicleWorkAgainstTheNormSumsTheRoutesAndRefuelsOfThePeriod()
        {
            int mo = Vehicle("WE 1018");
            // The combustion of 8 is the 8 l/100 km norm behind FuelNormUsage.
            Scalar("INSERT INTO MOVehicles (idMeasureObject, globalID, registrationNr, combustion) VALUES (" + mo + ", N'G-1018', N'WE 1018', 8); SELECT 1");
            // Routes on two days, 100 km over two hours and 50 km over one. Together they give 150
            // km, two days of use and three hours.
            Route(mo, "2026-08-18 08:00:00.000", "2026-08-18 10:00:00.000", 100);
            Route(mo, "2026-08-19 08:00:00.000", "2026-08-19 09:00:00.000", 50);
            // One refuel of 40 l for 240, and another expense of 90 that FuelCosts leaves out.
            Scalar("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value, cost) VALUES (" + mo + ", 1, '2026-08-18 12:00', 40, 240); " +
                   "INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value, cost) VALUES (" + mo + ", 2, '2026-08-18 12:00', 1, 90); SELECT 1");
            FBaseDockReport form = FromModule("RWF_PO");
            try
            {
                // Monday to Friday: five working days of an 8-hour norm.
                Generate(form, new RwfPoParamsObj
                {
                    DateStart = new DateTime(2026, 8, 17, 0, 0, 0, DateTimeKind.Utc), DateStop = new DateTime(2026, 8, 21, 23, 0, 0, DateTimeKind.Utc),
                    MOList = new List<int> { mo }, DailyNorm = 8
                });
                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                Assert.Equal("WE 1018", row["RegistrationNr"]);
                Assert.Equal(150d, (double)row["Distance"], 3);
                Assert.Equal(40d, (double)row["Fuel"], 3);
                Assert.Equal(240d, (double)row["FuelCosts"], 3);
                Assert.Equal(12d, (double)row["FuelNormUsage"], 3);       // 8 l/100 km over 150 km
                Assert.Equal(5, row["WorkingDaysCount"]);
                Assert.Equal(2, row["CarUserTime"]);
                Assert.Equal(40d, (double)row["DailyUsage"], 3);          // 2 days of 5
                Assert.Equal(7.5, (double)row["WorkingHoursUsage"], 3);   // 3 h of 40
                Assert.Equal(5, row["ReportDaysCount"]);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void PeriodEndingBeforeItsStartIsRefused()
        {
            using (var panel = new CostAllParams())
            {
                // A stop before the start makes the panel return no parameters at all.
                panel.DtRange.StartUTC = new DateTime(2026, 6, 2, 0, 0, 0, DateTimeKind.Utc);
                panel.DtRange.StopUTC = new DateTime(2026, 6, 1, 0, 0, 0, DateTimeKind.Utc);
                Assert.Null(panel.Parameters);
            }
            // RWF_PO's data set refuses it before it reads anything.
            FBaseDockReport form = FromModule("RWF_PO");
            try
            {
                Assert.IsType<RwfPoParams>(form.ParamPanel);
                form.ActRepData.DataSet.Parameters = new RwfPoParamsObj
                {
                    DateStart = new DateTime(2026, 6, 2, 0, 0, 0, DateTimeKind.Utc), DateStop = new DateTime(2026, 6, 1, 0, 0, 0, DateTimeKind.Utc), MOList = new List<int> { 1 }
                };
                // The data set's ReadData returns false for the inverted period.
                Assert.False(form.ReadData());
            }
            finally
            {
                Close(form);
            }
            // ApPoParams refuses the same inverted period.
            using (var panel = new ApPoParams())
            {
                panel.DtRange.StartUTC = new DateTime(2026, 6, 2, 0, 0, 0, DateTimeKind.Utc);
                panel.DtRange.StopUTC = new DateTime(2026, 6, 1, 0, 0, 0, DateTimeKind.Utc);
                Assert.Null(panel.Parameters);
            }
        }

        [Fact]
        public void DynamicDriveSettingsPageSavesAndReadsTheChartChoice()
        {
            using (var canv = new AnalisysCfgCanv())
            {
                // InitContent builds the page and SetContent loads the setting into the box; the
                // fresh settings copy has the chart shown.
                canv.InitContent();
                canv.SetContent();
                var box = Field<CheckBox>(canv, "ChBoxShowChart");
                Assert.True(box.Checked);
                box.Checked = false;
                // GetContent writes the box back. Reading with a default of true and getting false
                // shows the value was stored.
                Assert.True(canv.GetContent());
                Assert.False(AGS.Config.GetValue("/Main/Analisys/ASP_PO/ShowChart", true));
                box.Checked = true;
                // SetContent reloads from the settings, so the true just set in the box is
                // replaced by the stored false.
                canv.SetContent();
                Assert.False(box.Checked);
            }
        }
    }
}
