using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FentaTo.Communication;
using Shared.Communication3;
using Xunit;

namespace Torlafen.Tests.Kernel
{
    /// <summary>
    /// The client's authorization at the application server, as FormConnect waits for it, against
    /// a server on a free loopback port that answers with the given status.
    /// </summary>
    public class GaltavanCliMgrTests
    {
        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static AuthorizationStatus Authorize(AuthorizationStatus answer, out MSG_AuthorizationReq request, out bool connected)
        {
            MsgBase.Initialize(typeof(GaltavanCliMgr).Assembly);
            int port = FreePort();
            MSG_AuthorizationReq received = null;
            SrvMgr srv = new SrvMgr("TestAppSrv", "127.0.0.1:" + port);
            srv.SetNewClientConnectedFN(cc => cc.SetExtendedAuthorizationFN((msg, client) =>
            {
                if (msg == null)
                    return CommClient.EState.Initialization;
                received = (MSG_AuthorizationReq)msg;
                client.AddToSendingQueue(new MSG_AuthorizationRep { S_Status = (int)answer });
                return CommClient.EState.Connected;
            }));
            srv.Start();

            GaltavanCliMgr conn = new GaltavanCliMgr("TestClient");
            conn.AppVersion = "1.0.0.200";
            conn.LicenceKey = "<License />";
            conn.Login = "user";
            conn.DBName = "Torlafen_Test";
            conn.Host = "127.0.0.1";
            conn.Port = port;
            try
            {
                conn.Start();
                DateTime until = DateTime.UtcNow.AddSeconds(30);
                // An authorized client takes its connected state a moment after the answer.
                while ((conn.AuthorizationState == AuthorizationStatus.Pending || conn.AuthorizationState == AuthorizationStatus.Authorized && !conn.IsConnected) && DateTime.UtcNow < until)
                    Thread.Sleep(50);
                request = received;
                connected = conn.IsConnected;
                return conn.AuthorizationState;
            }
            finally
            {
                conn.Stop();
                srv.Stop();
            }
        }

        [Fact]
        public void ClientSendsItsLicenceAndIsAuthorized()
        {
            MSG_AuthorizationReq request;
            bool connected;
            Assert.Equal(AuthorizationStatus.Authorized, Authorize(AuthorizationStatus.Authorized, out request, out connected));
            Assert.True(connected);
            Assert.Equal("<License />", request.S_LicenceKey);
            Assert.Equal("Torlafen_Test", request.S_DBName);
        }

        [Fact]
        public void RefusalKeepsTheServersReasonAndNoConnection()
        {
            MSG_AuthorizationReq request;
            bool connected;
            Assert.Equal(AuthorizationStatus.AuthLicenceFail, Authorize(AuthorizationStatus.AuthLicenceFail, out request, out connected));
            Assert.False(connected);
        }
    }
}
