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
using Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj;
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
    /// 040's report tests with the maps module loaded and connected (behind its licence check) to
    /// the MapCenter stand-in, as MainForm.LoadModules leaves it: the reports that draw or
    /// degeocode places.
    /// </summary>
    public abstract class MapReportsTestBase : UserReportsTestBase
    {
        readonly bool mMapsLoaded = AGS.IsMapsModuleLoaded;
        readonly MapCenterServer mServer;
        readonly string mCacheDir = Path.Combine(Path.GetTempPath(), "maps_" + Guid.NewGuid().ToString("N"));

        protected MapReportsTestBase(SqlServerFixture sql) : base(sql)
        {
            // The address format is read from the settings once; the view settings page (018) sets it too.
            AGS.TXTFormat = "";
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

        public override void Dispose()
        {
            AGS.IsMapsModuleLoaded = mMapsLoaded;
            Torlafen.Maps.MInf.ModInfo.Disconnect();
            mServer.Dispose();
            base.Dispose();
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
    }
}
