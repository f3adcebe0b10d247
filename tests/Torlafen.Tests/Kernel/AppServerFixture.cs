using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using AppServerStandIn;
using Torlafen.ClientConn;
using Torlafen.Tests.FentaToTests;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Kernel
{
    /// <summary>
    /// Starts the application server's stand-in of the client's protocol (stubs/AppServer) on three
    /// free loopback ports (client, diagnostics, memory card; Galtavan.cfg's Port, DiagPort, MMCPort)
    /// with a fresh folder for uploaded memory cards, and stops it.
    /// </summary>
    public sealed class AppServerFixture : IDisposable
    {
        public readonly int ClientPort, DiagPort, MmcPort;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "appsrv-" + Guid.NewGuid().ToString("N"));
        public readonly AppServer Server;

        public AppServerFixture()
        {
            var ports = new HashSet<int>();
            while (ports.Count < 3)
                ports.Add(CommunicationTests.FreePort());
            var p = new List<int>(ports);
            ClientPort = p[0];
            DiagPort = p[1];
            MmcPort = p[2];
            Directory.CreateDirectory(Folder);
            Server = new AppServer(ClientPort, DiagPort, MmcPort, Folder);
            Server.Start();
        }

        /// <summary>
        /// What the stand-in holds once a client's licence has passed its check, for every client of
        /// the database (as ServerClientsTests.AuthorizeBehindLicence does for the server's links). No
        /// licence passes the placeholder key.
        /// </summary>
        public void AuthorizeBehindLicence(string database = SqlServerFixture.Database)
        {
            var bases = (HashSet<string>)typeof(AppServer).GetField("mBehindLicence", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Server);
            lock (bases)
                bases.Add(database);
        }

        /// <summary>A ClientConn2 started as FormConnect.Connect starts it, once it is authorized.</summary>
        public ClientConn2 Connect(string database = SqlServerFixture.Database)
        {
            var conn = new ClientConn2 { AppVersion = "1.0.0.200", Login = SqlServerFixture.Login, DBName = database, Host = "127.0.0.1", Port = ClientPort };
            conn.Start();
            DateTime until = DateTime.UtcNow.AddSeconds(120);
            while (!(conn.AuthorizationState == Shared.Communication3.AuthorizationStatus.Authorized && conn.IsConnected) && DateTime.UtcNow < until)
                Thread.Sleep(20);
            Assert.True(conn.IsConnected, "authorization: " + conn.AuthorizationState);
            return conn;
        }

        public void Dispose()
        {
            Server.Stop();
            try { Directory.Delete(Folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
