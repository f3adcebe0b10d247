using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MapCenterStandIn;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Maps;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.MapCenter;
using Xunit;

namespace Torlafen.Tests.Maps
{
    /// <summary>
    /// The main map (FormMainMap from the maps module's FormFactory) and its map control (021)
    /// against the MapCenter stand-in, with the map service connected behind the licence check:
    /// tiles, zoom, pan and back, a route and a vehicle drawn, a distance measured.
    /// </summary>
    [Collection("MapCenter")]
    public class MainMapTests : IDisposable
    {
        readonly Configuration mConfig = AGS.Config;
        readonly MapCenterServer mServer;
        readonly string mCacheDir = Path.Combine(Path.GetTempPath(), "maps_" + Guid.NewGuid().ToString("N"));

        public MainMapTests()
        {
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
            ConnectMaps();
        }

        /// <summary>
        /// The maps module connected as FormConnect leaves it, behind the licence check. Kept out of
        /// the constructor: Mono runs MInf's static initializer (which reads the localizer) when it
        /// compiles the method that names MInf, so that method must start after the localizer is set.
        /// </summary>
        static void ConnectMaps()
        {
            MInf.ModInfo.InitModule();
            Assert.ThrowsAny<Exception>(() => MInf.ModInfo.ConfigureMapService(MapCenterDataSourceTests.Licence));
            MapsModuleTests.SetVerifiedLicence(MInf.ModInfo);
            Assert.True(MInf.ModInfo.Connect());
        }

        public void Dispose()
        {
            MInf.ModInfo.Disconnect();
            mServer.Dispose();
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

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done());
        }

        /// <summary>A click (or a drag from one pixel to another) on the map picture.</summary>
        static void Mouse(MapCtrl ctrl, Point down, Point up)
        {
            Call(ctrl, "MapaPBox_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, down.X, down.Y, 0));
            Call(ctrl, "MapaPBox_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, up.X, up.Y, 0));
        }

        [Fact]
        public void MainMapShowsTilesZoomsPansDrawsAndMeasures()
        {
            FormInfo fi = MInf.ModInfo.Forms.Find(f => f.UniqName == "FormMainMap");
            bool isNew;
            var map = (FormMainMap)MInf.ModInfo.FormFactory(fi, out isNew);
            try
            {
                Assert.True(map.InitContent());
                var ctrl = (MapCtrl)Field(map, "MapCtrl1");
                bool loaded = false;
                ctrl.OnStartStopGenerate += start => loaded = !start;
                map.Size = new Size(800, 600);
                map.Show();
                // Shown centres the map on lon 20, lat 52 at zoom 6; the stand-in's tiles are white (light once cached).
                WaitFor(() => loaded);
                Assert.Equal(6, ctrl.MapZoomValue);
                Color tile = ctrl.MapBitmap.GetPixel(5, 5);
                Assert.True(tile.A == 255 && tile.R > 240 && tile.G > 240 && tile.B > 240, tile.ToString());

                // Zoom in with the zoom tool: the clicked point becomes the middle at zoom 7.
                var coords = (MapCoordTransform)Field(ctrl, "Coords");
                Call(map, "BtnsToolBar_Click", Field(map, "BtnZoomPlus"), EventArgs.Empty);
                loaded = false;
                Mouse(ctrl, new Point(100, 100), new Point(100, 100));
                WaitFor(() => loaded);
                Assert.Equal(7, ctrl.MapZoomValue);
                Assert.True(coords.MidPointLL.Longitude < 20 && coords.MidPointLL.Latitude > 52);

                // Pan with the hand: dragging to the right moves the middle west; Back returns.
                LonLat before = new LonLat(coords.MidPointLL);
                Call(map, "BtnsToolBar_Click", Field(map, "BtnHand"), EventArgs.Empty);
                loaded = false;
                Mouse(ctrl, new Point(200, 200), new Point(300, 200));
                WaitFor(() => loaded);
                Assert.True(coords.MidPointLL.Longitude < before.Longitude - 0.1);
                Assert.Equal(before.Latitude, coords.MidPointLL.Latitude, 2);
                Call(map, "BtnPrew_Click", null, EventArgs.Empty);
                Assert.Equal(before.Longitude, coords.MidPointLL.Longitude, 3);

                // A route and a vehicle position drawn over the tiles.
                ctrl.MapShowMidPoint(new LonLat(20.0, 52.0), 9);
                loaded = false;
                WaitFor(() => loaded);
                var route = new Route { Name = "trip", Color = Color.Red, Width = 3 };
                route.AddPointsRange(new[] { new LonLat(19.9, 52.0), new LonLat(20.1, 52.0) });
                var vehicle = new Points { Name = "WX 1234", Color = Color.Blue };
                vehicle.AddPoint(new LonLat(20.0, 52.05));
                ctrl.LayersLst.Add(new Layer { route, vehicle });
                ctrl.MapRefresh();
                Bitmap drawn = ctrl.MapBitmap;
                Point onRoute = coords.LL2Pixel(new LonLat(19.95, 52.0));
                Point onVehicle = coords.LL2Pixel(new LonLat(20.0, 52.05));
                Assert.NotEqual(tile.ToArgb(), drawn.GetPixel(onRoute.X, onRoute.Y).ToArgb());
                Assert.NotEqual(tile.ToArgb(), drawn.GetPixel(onVehicle.X, onVehicle.Y).ToArgb());

                // Measuring: two clicks give two points and the length between them.
                Call(map, "BtnsToolBar_Click", Field(map, "BtnMeasure"), EventArgs.Empty);
                Assert.IsType<PolyLineMeasure>(ctrl.EditorObj);
                Point a = coords.LL2Pixel(new LonLat(19.9, 52.0));
                Point b = coords.LL2Pixel(new LonLat(20.1, 52.1));
                Mouse(ctrl, a, a);
                Mouse(ctrl, b, b);
                var pts = ctrl.EditorObj.GetPoints();
                Assert.Equal(2, pts.Count);
                double km = PolyLineMeasure.GetLen(pts[0], pts[1]);
                double expected = MapCenterServer.Distance(19.9, 52.0, 20.1, 52.1) / 1000;
                Assert.InRange(km, expected * 0.97, expected * 1.03);
            }
            finally
            {
                map.Dispose();
                MInf.ModInfo.RemoveForm(fi);
            }
        }
    }
}
