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
using Torlafen.ExternMap;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Maps;
using Torlafen.Plugins;
using Torlafen.POI;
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
            AGS.ExternMDS = null;
            AGS.PoiDS = null;
            AGS.IsMapsModuleLoaded = false;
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
            for (int i = 0; i < 2400 && !done(); i++)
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

        /// <summary>The main map opened from the module and shown at lon 20, lat 52, zoom 9.</summary>
        static FormMainMap OpenMainMapAt9(FormInfo fi, out MapCtrl ctrl)
        {
            // MainForm.LoadModules sets this once the maps module is registered.
            AGS.IsMapsModuleLoaded = true;
            bool isNew;
            var map = (FormMainMap)MInf.ModInfo.FormFactory(fi, out isNew);
            Assert.True(map.InitContent());
            var c = (MapCtrl)Field(map, "MapCtrl1");
            bool loaded = false;
            c.OnStartStopGenerate += start => loaded = !start;
            map.Size = new Size(800, 600);
            map.Show();
            WaitFor(() => loaded);
            loaded = false;
            c.MapShowMidPoint(new LonLat(20.0, 52.0), 9);
            WaitFor(() => loaded);
            ctrl = c;
            return map;
        }

        [Fact]
        public void DigitalMapLayerIsDrawnAndHiddenFromItsPanel()
        {
            // The additional digital map as MainForm loads it from /Main/Maps/DigitMapFilePath.
            string file = Path.Combine(mCacheDir, "digit.xml");
            Directory.CreateDirectory(mCacheDir);
            File.WriteAllText(file, "<DigitalMap><Layer id=\"3\" name=\"Drogi\"><Line id=\"1\" color=\"#FF0000\" width=\"5\" x1=\"19.9\" y1=\"51.95\" x2=\"20.1\" y2=\"52.05\"/></Layer></DigitalMap>");
            AGS.ExternMDS = new ExternMapDS();
            Assert.True(AGS.ExternMDS.Init(file));

            FormInfo fi = MInf.ModInfo.Forms.Find(f => f.UniqName == "FormMainMap");
            MapCtrl ctrl;
            var map = OpenMainMapAt9(fi, out ctrl);
            var panel = (DigitLayersPanel)Field(map, "mDigLayerPanel");
            try
            {
                var coords = (MapCoordTransform)Field(ctrl, "Coords");
                Point mid = coords.LL2Pixel(new LonLat(20.05, 52.025));
                Func<bool> red = () => { Color c = ctrl.MapBitmap.GetPixel(mid.X, mid.Y); return c.R > 200 && c.G < 60 && c.B < 60; };
                Assert.True(red());

                // The panel lists the layer, checked; unchecking it hides the line and is kept in the settings.
                Call(map, "BtnDigMapCfg_Click", null, EventArgs.Empty);
                WaitFor(() => (bool)Field(panel, "IsDisplayed"));
                ListViewItem item = Assert.Single(((ListView)Field(panel, "LayersLV")).Items.Cast<ListViewItem>());
                Assert.Equal("Drogi", item.SubItems[2].Text);
                Assert.True(item.Checked);
                item.Checked = false;
                Assert.False(AGS.Config.GetValue("/DigitalMap/" + map.Name + "/ID3", true));
                Assert.False(red());
                item.Checked = true;
                Assert.True(red());
            }
            finally
            {
                panel.Dispose();
                ((Form)Field(map, "mPOIPanel")).Dispose();
                map.Dispose();
                MInf.ModInfo.RemoveForm(fi);
            }
        }

        [Fact]
        public void PoiCategoryIsListedAndItsPointsShownWhenChecked()
        {
            // The POI file as MainForm opens it (AGS.PoiPointsFilePath): a category with a sub-category and one point.
            string file = Path.Combine(mCacheDir, "poi.xml");
            Directory.CreateDirectory(mCacheDir);
            File.WriteAllText(file, "<POI><Category id=\"10\" name=\"Stacje\"><Category id=\"11\" name=\"Paliwo\"><Point name=\"S1\" lat=\"52.0\" lon=\"20.0\">Stacja</Point></Category></Category></POI>");
            AGS.PoiDS = new ExternPoiDS();
            Assert.True(AGS.PoiDS.Open(file));

            FormInfo fi = MInf.ModInfo.Forms.Find(f => f.UniqName == "FormMainMap");
            MapCtrl ctrl;
            var map = OpenMainMapAt9(fi, out ctrl);
            var panel = (POIPanel)Field(map, "mPOIPanel");
            try
            {
                var coords = (MapCoordTransform)Field(ctrl, "Coords");
                Point at = coords.LL2Pixel(new LonLat(20.0, 52.0));
                // The dark frame drawn around a point's icon; a category without a saved state starts unchecked.
                Func<Color> frame = () => ctrl.MapBitmap.GetPixel(at.X - 10, at.Y);
                Assert.True(frame().R > 240, frame().ToString());

                Call(map, "BtnPoiCfg_Click", null, EventArgs.Empty);
                TreeNode main = Assert.Single(((TreeView)Field(panel, "PoiTree")).Nodes.Cast<TreeNode>());
                Assert.Equal("Stacje", main.Text);
                Assert.Equal("Paliwo", Assert.Single(main.Nodes.Cast<TreeNode>()).Text);
                Assert.False(main.Checked);

                main.Checked = true;
                Assert.True(main.Nodes[0].Checked);
                Assert.True(AGS.Config.GetValue("/POI/" + map.Name + "/ID11", false));
                Assert.True(frame().R < 160, frame().ToString());
            }
            finally
            {
                panel.Dispose();
                ((Form)Field(map, "mDigLayerPanel")).Dispose();
                map.Dispose();
                MInf.ModInfo.RemoveForm(fi);
            }
        }
    }
}
