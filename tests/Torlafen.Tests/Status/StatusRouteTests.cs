using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MapCenterStandIn;
using Torlafen.MapInterface;
using Torlafen.Kernel;
using Torlafen.Status;
using Torlafen.Tests.MapCenter;
using Torlafen.Tests.Maps;
using Xunit;

namespace Torlafen.Tests.Status
{
    /// <summary>
    /// Route ETA (SimpleRoutePlan, the route a vehicle of the status table is sent on) with the map
    /// service connected behind the licence check to the MapCenter stand-in.
    /// </summary>
    public partial class StatusTests
    {
        /// <summary>The map service on the MapCenter stand-in, as RoutePlanningMapTests sets it up.</summary>
        MapCenterServer StartMaps()
        {
            // The map settings keep the port below 32768.
            int port = 0;
            var rnd = new Random();
            while (port == 0)
            {
                var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, rnd.Next(20000, 32768));
                try { l.Start(); port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port; }
                catch (System.Net.Sockets.SocketException) { }
                finally { l.Stop(); }
            }
            AGS.Config.PutValue("/Main/Maps/MapCenterAddress", "127.0.0.1");
            AGS.Config.PutValue("/Main/Maps/MapCenterPort", port);
            AGS.Config.PutValue("/Main/Maps/AlternativeMapQueryFormat", "{0}/{1}/{2}.png");
            AGS.Config.PutValue("/Main/Maps/AlternativeMapServers/Server", "http://127.0.0.1:" + port);
            AGS.Config.PutValue("/Main/Maps/CachePath", Path.Combine(mDataDir, "maps"));
            AGS.Config.Maps.GetType().GetMethod("LoadLocalValues").Invoke(AGS.Config.Maps, null);
            var server = new MapCenterServer(port);
            server.Start();
            Torlafen.Maps.MInf.ModInfo.InitModule();
            Assert.ThrowsAny<Exception>(() => Torlafen.Maps.MInf.ModInfo.ConfigureMapService(MapCenterDataSourceTests.Licence));
            MapsModuleTests.SetVerifiedLicence(Torlafen.Maps.MInf.ModInfo);
            // What the data source does after its licence check: its default layers and its thread.
            object service = typeof(Torlafen.Maps.ModuleInfo).GetField("MapCenterDataService", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Torlafen.Maps.MInf.ModInfo);
            ((Torlafen.MapCenter.MapCenterDataSource)typeof(Torlafen.Maps.MapCenterDataService).GetField("DataSource", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(service)).Init();
            Assert.True(Torlafen.Maps.MInf.ModInfo.Connect());
            return server;
        }

        [Fact]
        public void RouteEtaIsCalculatedAndRecalculatedAsTheVehicleDrivesUntilItArrives()
        {
            MapCenterServer server = StartMaps();
            try
            {
                var plan = new SimpleRoutePlan(new StatusMapDS(Torlafen.Maps.MInf.ModInfo.GetMapDataSource()));
                var krakow = new PositionPoint(19.9373, 50.0617);
                var katowice = new PositionPoint(19.0238, 50.2649);
                Assert.True(plan.NewRoute(krakow, new List<PositionPoint> { katowice }));
                TargetPoint target = plan.DestList.Single();
                double first = target.TotalDistance;
                Assert.InRange(first, 60, 80);
                Assert.True(target.TotalTime > 0);
                Assert.NotNull(target.Description);

                // Less than 100 m driven: nothing is recalculated.
                Assert.True(plan.RefreshRoute(new PositionPoint(19.9380, 50.0618), DateTime.UtcNow));
                // Half way: the worker recalculates from the new position.
                int time = target.TotalTime;
                Assert.True(plan.RefreshRoute(new PositionPoint(19.48, 50.16), DateTime.UtcNow.AddMinutes(30)));
                WaitFor(() => plan.DestList.Single().TotalDistance < first / 2 + 5);
                Assert.True(plan.DestList.Single().TotalTime < time);

                // Within 50 m of the target: the route ends.
                Assert.True(plan.RefreshRoute(new PositionPoint(19.0239, 50.2649), DateTime.UtcNow.AddMinutes(60)));
                Assert.True(plan.RouteEnd);
            }
            finally
            {
                SimpleRoutePlan.WorkerDispose();
                Torlafen.Maps.MInf.ModInfo.Disconnect();
                server.Dispose();
            }
        }
    }
}
