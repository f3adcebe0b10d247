using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using MapCenterStandIn;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.MapCenter;
using Torlafen.Tests.Maps;
using Torlafen.Tests.SqlServer;
using Xunit;
using static Torlafen.Tests.RoutePlanning.RoutePlanningWindowsTests;

namespace Torlafen.Tests.RoutePlanning
{
    /// <summary>
    /// The planner map (FormRoutePlannerMap from the route planning module's FormFactory) drawing
    /// the plan of a route that the RRT_PO report sends it, with the routes in the SQL stand-in and
    /// the map service connected behind the licence check to the MapCenter stand-in (as
    /// ReportsMapTests sets it up).
    /// </summary>
    [Collection("MapCenter")]
    public class RoutePlanningMapTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        readonly SqlServerFixture mSql;
        readonly Configuration mConfig = AGS.Config;
        readonly MapCenterServer mServer;
        readonly string mCacheDir = Path.Combine(Path.GetTempPath(), "rpmap_" + Guid.NewGuid().ToString("N"));

        public RoutePlanningMapTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            AGS.Config = new Configuration();
            int port = FreePort();
            AGS.Config.PutValue("/Main/Maps/MapCenterAddress", "127.0.0.1");
            AGS.Config.PutValue("/Main/Maps/MapCenterPort", port);
            AGS.Config.PutValue("/Main/Maps/AlternativeMapQueryFormat", "{0}/{1}/{2}.png");
            AGS.Config.PutValue("/Main/Maps/AlternativeMapServers/Server", "http://127.0.0.1:" + port);
            AGS.Config.PutValue("/Main/Maps/CachePath", mCacheDir);
            AGS.Config.Maps.GetType().GetMethod("LoadLocalValues").Invoke(AGS.Config.Maps, null);
            mServer = new MapCenterServer(port);
            mServer.Start();
            Torlafen.Maps.MInf.ModInfo.InitModule();
            Assert.ThrowsAny<Exception>(() => Torlafen.Maps.MInf.ModInfo.ConfigureMapService(MapCenterDataSourceTests.Licence));
            MapsModuleTests.SetVerifiedLicence(Torlafen.Maps.MInf.ModInfo);
            Torlafen.Maps.MInf.ModInfo.Connect();
        }

        public void Dispose()
        {
            Torlafen.Maps.MInf.ModInfo.Disconnect();
            mServer.Dispose();
            AGS.Config = mConfig;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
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

        [Fact]
        public void PlannerMapDrawsTheNumberedPointsOfAReportedRoute()
        {
            string cs = mSql.ConnectionString();
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            int mo = Scalar(cs, "INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 5502', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int a1 = AddArea(cs, "Sklep A", 19.90, 50.00);
            int a2 = AddArea(cs, "Sklep B", 19.95, 50.05);
            DateTime start = new DateTime(2033, 5, 10, 7, 0, 0);
            int schedule;
            int idRoute = AddRoute(cs, mo, start, out schedule);
            // Stored out of order: the map numbers the points by their order.
            Scalar(cs, "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 1, @p1); " +
                   "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 0, @p2); SELECT 0", idRoute, a2, a1);

            Form form = Open(module, "FormRoutePlannerMap");
            try
            {
                // What RRT_PO's table sends for a route of its rows (the plan's points).
                var sel = new Torlafen.Maps.RrtPoMapData
                {
                    MOID = mo, IDRoute = idRoute, IdRoutePlannerSchedule = schedule, BreakTime = 900,
                    Start = start.AddHours(-2), Stop = start.AddHours(10), Type = Torlafen.Maps.RrtPoMapData.ShowType.PlanPoints
                };
                using (var sender = new Form { Name = "RRT_PO" })
                    ((IFormCommunication)form).FormMessageInt(sender, new FormMessageArgs(0, EFormMessageType.ContextMessage, 8504,
                        FormMessageArgs.GetId(8500, 8502), sel));

                var map = (MapCtrl)Member(form, "MapCtrl1");
                Layer plan = map.LayersLst.Single(l => l.LayerName.Contains(" PLAN "));
                Assert.Equal(new[] { "01: Sklep A", "02: Sklep B" }, plan.Select(o => o.CarRefNr).ToArray());
            }
            finally
            {
                Close(module, form);
            }
        }
    }
}
