using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MapCenterStandIn;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.MapCenter;
using Torlafen.Tests.Maps;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// 040's reports that draw on a map of their own, with the maps module loaded and connected
    /// (behind its licence check) to the MapCenter stand-in: RD_PO (a vehicle's trips day by day),
    /// RLOKZDM_PO (a vehicle's events of every kind with the places they began at), PPWOK_PO (the
    /// vehicles that were near a place).
    /// </summary>
    [Collection("MapCenter")]
    public class MapReportsTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        readonly SqlServerFixture mSql;
        readonly Configuration mConfig = AGS.Config;
        readonly bool mMapsLoaded = AGS.IsMapsModuleLoaded;
        readonly MapCenterServer mServer;
        readonly string mCacheDir = Path.Combine(Path.GetTempPath(), "maps_" + Guid.NewGuid().ToString("N"));

        public MapReportsTests(SqlServerFixture sql)
        {
            mSql = sql;
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            AGS.Config = new Configuration();
            // The address format is read from the settings once; the view settings page (018) sets it too.
            AGS.TXTFormat = "";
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
            int port = FreePort();
            AGS.Config.PutValue("/Main/Maps/MapCenterAddress", "127.0.0.1");
            AGS.Config.PutValue("/Main/Maps/MapCenterPort", port);
            AGS.Config.PutValue("/Main/Maps/AlternativeMapQueryFormat", "{0}/{1}/{2}.png");
            AGS.Config.PutValue("/Main/Maps/AlternativeMapServers/Server", "http://127.0.0.1:" + port);
            AGS.Config.PutValue("/Main/Maps/CachePath", mCacheDir);
            AGS.Config.Maps.GetType().GetMethod("LoadLocalValues").Invoke(AGS.Config.Maps, null);
            mServer = new MapCenterServer(port);
            mServer.Start();
            ConnectMaps();
            // MainForm.LoadModules sets this once the maps module is registered.
            AGS.IsMapsModuleLoaded = true;
        }

        /// <summary>As ReportsMapTests.ConnectMaps: kept apart so MInf is named after the localizer is set.</summary>
        static void ConnectMaps()
        {
            Torlafen.Maps.MInf.ModInfo.InitModule();
            Assert.ThrowsAny<Exception>(() => Torlafen.Maps.MInf.ModInfo.ConfigureMapService(MapCenterDataSourceTests.Licence));
            MapsModuleTests.SetVerifiedLicence(Torlafen.Maps.MInf.ModInfo);
            // What MapCenterDataSourceEx.Init does after the check: the data source's own Init
            // (the default degeocoding layers the reports' address look-ups use).
            object service = typeof(Torlafen.Maps.ModuleInfo).GetField("MapCenterDataService", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Torlafen.Maps.MInf.ModInfo);
            ((Torlafen.MapCenter.MapCenterDataSource)typeof(Torlafen.Maps.MapCenterDataService).GetField("DataSource", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service)).Init();
            Torlafen.Maps.MInf.ModInfo.Connect();
        }

        public void Dispose()
        {
            AGS.IsMapsModuleLoaded = mMapsLoaded;
            Torlafen.Maps.MInf.ModInfo.Disconnect();
            mServer.Dispose();
            TorlafenMessageBox.NoShow = false;
            AGS.CliConn = null;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
            AGS.Config = mConfig;
            try { Directory.Delete(mCacheDir, true); } catch { }
        }

        static int FreePort()
        {
            var rnd = new Random();
            while (true)
            {
                int port = rnd.Next(20000, 32768);
                var l = new TcpListener(IPAddress.Loopback, port);
                try { l.Start(); }
                catch (SocketException) { continue; }
                l.Stop();
                return port;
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

        void AddGps(int idMO, DateTime time, double lon, double lat)
        {
            Exec("INSERT INTO ValuesGPS (idMeasureObject, time, longitude, latitude) VALUES (@p0, @p1, @p2, @p3)", idMO, time, lon, lat);
        }

        [Fact]
        public void RdPoSumsTheTripsDayByDay_AndDrawsTheSelectedDaysRoutesAndStops()
        {
            var day = new DateTime(2034, 6, 5);
            int first = TripReportsTests.AddTrip(mSql.ConnectionString(), 71, day.AddHours(7), day.AddHours(8), 40.0, 80f);
            int second = TripReportsTests.AddTrip(mSql.ConnectionString(), 71, day.AddHours(9), day.AddHours(9.5), 10.0, 50f);
            TripReportsTests.AddTrip(mSql.ConnectionString(), 71, day.AddDays(1).AddHours(7), day.AddDays(1).AddHours(8), 20.0, 60f);
            TripReportsTests.AddTrip(mSql.ConnectionString(), 72, day.AddHours(12), day.AddHours(13), 25.0, 70f);
            Exec("INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, latitudeStop, longitudeStop) VALUES (@p0, 52.20, 21.00, 52.25, 21.10)", first);
            AddGps(71, day.AddHours(7), 21.00, 52.20);
            AddGps(71, day.AddHours(7.5), 21.05, 52.22);
            AddGps(71, day.AddHours(8), 21.10, 52.25);
            AddGps(71, day.AddHours(9), 21.10, 52.25);
            AddGps(71, day.AddHours(9.5), 21.20, 52.30);

            var form = TripReportsTests.Open("RD_PO");
            try
            {
                var par = new RdPoParamsObj { MOID = 71, VehicleName = "WX 71", DateStart = day, DateStop = day.AddDays(2) };
                form.ActRepData.DataSet.Parameters = par;
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(2, rows.Length);
                Assert.Equal(day.AddHours(7), (DateTime)rows[0]["RouteStart"]);
                Assert.Equal(day.AddHours(9.5), (DateTime)rows[0]["RouteStop"]);
                Assert.Equal(50.0, (double)rows[0]["Distance"], 3);
                Assert.Equal(5400, (int)rows[0]["RouteTime"]);
                // The breaks until the next trip, the overnight one included.
                Assert.Equal(3600 + 77400, (int)rows[0]["StopTime"]);
                Assert.Equal(80.0, (double)rows[0]["MaxSpeed"], 3);
                Assert.Equal(50.0 * 3600 / 5400, (double)rows[0]["AvgSpeed"], 3);
                Assert.Equal(20.0, (double)rows[1]["Distance"], 3);
                Assert.Equal(0, (int)rows[1]["StopTime"]);
                Assert.False(string.IsNullOrEmpty(rows[0]["RouteStartPoz"] as string));
                // A day driven with no place known.
                Assert.Equal("Brak GPS", (string)rows[1]["RouteStartPoz"]);

                // The window shows it (FBaseDockReport.SetDataToView) and draws the day selected.
                var table = (RdPoTable)form.ActRepData.TableView;
                table.SetContent(par);
                // The table builds its rows on its worker and adds them as it reports progress;
                // the summed columns' row comes last.
                for (int i = 0; i < 200 && table.BrwsTable.RowCount < 3; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                Assert.Equal(3, table.BrwsTable.RowCount);
                table.BrwsTable.TableModel.Selections.SelectCell(0, 0);
                Layer routes = table.MapCtrl.LayersLst.FindLayer("Routs");
                Assert.Equal(new[] { 3, 2 }, routes.OfType<Route>().Select(r => r.PointsLst.Count).ToArray());
                Assert.Equal(new[] { first, second }, routes.OfType<Route>().Select(r => r.Number).ToArray());
                Points stop = Assert.Single(table.MapCtrl.LayersLst.FindLayer("Breaks").OfType<Points>());
                Assert.Equal(52.20, stop.GetLonLats().Single().Latitude, 6);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void RlokzdmPoListsTheVehiclesEventsWithThePlacesTheyBeganAt()
        {
            var t0 = new DateTime(2034, 6, 20, 8, 0, 0);
            int early = AddEvent(75, 3, t0.AddHours(-1), t0.AddHours(1));   // begun before the period
            AddEvent(75, 2, t0.AddHours(2), t0.AddHours(3));                // no place known
            AddEvent(76, 3, t0.AddHours(2), t0.AddHours(3));                // another vehicle
            // Begun at Krakow's Rynek Glowny, the place known 30 s before.
            Exec("INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, locationStartTime) VALUES (@p0, 50.0617, 19.9373, @p1)",
                early, t0.AddHours(-1).AddSeconds(-30));

            var form = TripReportsTests.Open("RLOKZDM_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RlokzdmPoParamsObj { MOID = 75, AggregationID = 0, DateStart = t0, DateStop = t0.AddHours(5) };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { 1, 2 }, rows.Select(r => (int)r["Lp"]).ToArray());
                Assert.Equal(t0, (DateTime)rows[0]["EventStartTime"]);
                Assert.Equal("Effective work", ((string)rows[0]["EventName"]).Trim());
                Assert.Equal(30, (int)rows[0]["EventStartTimeDif"]);
                Assert.Contains("Kraków", (string)rows[0]["EventStartPoz"]);
                Assert.Equal("Brak GPS", (string)rows[1]["EventStartPoz"]);
            }
            finally
            {
                form.Dispose();
            }
        }

        int AddEvent(int idMO, int idAggregateValue, DateTime start, DateTime stop)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                var cmd = new SqlCommand("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (@p0, 0); " +
                    "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop) VALUES (@p1, (SELECT MAX(idEventCondition) FROM EventConditions), @p2, @p3); " +
                    "SELECT MAX(idEvent) FROM Events", c);
                cmd.Parameters.AddWithValue("@p0", idAggregateValue);
                cmd.Parameters.AddWithValue("@p1", idMO);
                cmd.Parameters.AddWithValue("@p2", start);
                cmd.Parameters.AddWithValue("@p3", stop);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void PpwokPoCountsTheFixesOfEachVehicleNearThePlace()
        {
            int near = AddVehicle("PP 1");
            int far = AddVehicle("PP 2");
            // The vehicles' cache follows the new vehicles, as after the server's change notice.
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.CFR_MeasureObject);
            var t0 = new DateTime(2034, 6, 25, 8, 0, 0);
            AddGps(near, t0, 21.0122, 52.2297);
            AddGps(near, t0.AddMinutes(5), 21.0130, 52.2300);
            AddGps(near, t0.AddMinutes(30), 21.3000, 52.5000);            // gone away
            AddGps(near, t0.AddDays(2), 21.0122, 52.2297);                 // after the period
            AddGps(far, t0, 19.9373, 50.0617);

            var form = TripReportsTests.Open("PPWOK_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new PpwokPoParamsObj
                {
                    DateStart = t0.Date, DateStop = t0.Date.AddDays(1), VehicleIds = new List<int> { near, far },
                    Center = new LonLat(21.0122, 52.2297), Radius = 1.0
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow row = Assert.Single(form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>());
                Assert.Equal(near, (int)row["idMO"]);
                Assert.Equal("PP 1", ((string)row["MOName"]).Trim());
                Assert.Equal(2, (int)row["Count"]);
                Assert.Equal(t0, (DateTime)row["MinTime"]);
                Assert.Equal(t0.AddMinutes(5), (DateTime)row["MaxTime"]);
            }
            finally
            {
                form.Dispose();
            }
        }

        int AddVehicle(string name)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                var cmd = new SqlCommand("INSERT INTO MeasureObjects (name, type, idOwner) VALUES (@p0, 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", c);
                cmd.Parameters.AddWithValue("@p0", name);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }
    }
}
