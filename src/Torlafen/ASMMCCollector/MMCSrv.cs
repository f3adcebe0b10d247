/*
 * Runs a TCP collection server as a module. Start opens a listener on all interfaces at the
 * configured port. The recurring WorkLoop then accepts pending connections, takes one external
 * packet, drops Terminated clients and pauses. Each accepted connection is wrapped in an MMCClient
 * that is given the repository directory and message manager, and is kept in a list whose size
 * RecalculateStates reports. Stop calls base.Stop, then closes the listener and disposes the
 * remaining clients, adding their file and byte totals to the module states.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Linq;
using System.Threading;
using System.Security.Policy;
using System.Collections.Generic;
using Torlafen.SrvTools;

namespace Torlafen.ASMMCCollector
{
    public class MMCSrv : ModuleBase
    {
        private TcpListener mTcpSrv;
        /// <summary>
        /// Holds only clients that have been started and not yet seen as Terminated, so its Count
        /// is the connected-clients figure.
        /// </summary>
        private List<MMCClient> mClients;

        private IMsgManager mMsgModules;
        private ILicenceMngr mLicenceMngr;

        private State<int> ConnectedClients;
        private State<int> FilesReceived;
        private State<long> BytesReceived;

        private Config<int> TCPListenPort;
        private Config<string> RepositoryDir;
        private Config<int> ConnectionTimeout;
        private Config<int> WorkThreadPause;


        public MMCSrv(IMsgManager msgManager,  ILicenceMngr licenceMngr)
        {
            mMsgModules = msgManager;
            mLicenceMngr = licenceMngr;

            mClients = new List<MMCClient>();

            mTcpSrv = null;

            // ST - Staates
            ConnectedClients = new State<int>(6000u, "Connected clients count", 0, this);
            FilesReceived = new State<int>(6001u, "Received files count", 0, this);
            BytesReceived = new State<long>(6002u, "Received bytess count", 0L, this);

            // CF - Configs
            TCPListenPort = new Config<int>(6000u, "TCPListenPort", 4567, this);
            RepositoryDir = new Config<string>(6001u, "RepositoryDir", "", this);
            ConnectionTimeout = new Config<int>(6002u, "ConnectionTimeout", 60, this);
            WorkThreadPause = new Config<int>(6003u, "WorkThreadPause", 10, this);
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.MMCCollector;
        }

        public override void Start()
        {
            // Create and start the TCP server
            mTcpSrv = new TcpListener(System.Net.IPAddress.Any, TCPListenPort.Value);
            // The option is set before Start binds the socket, so the port can be bound again
            // shortly after a Stop.
            mTcpSrv.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
            mTcpSrv.Start();

            base.Start();
        }

        public override void Stop()
        {
            base.Stop();

            // The null check lets Stop run safely when Start was never called, or when Stop is
            // called twice.
            if (mTcpSrv != null)
            {
                mTcpSrv.Stop();
                mTcpSrv = null;
            }

            ClearConnections();
        }

        protected override void RecalculateStates()
        {
            ConnectedClients.Value = mClients.Count;
        }

        protected override void WorkLoop()
        {
            AcceptNewClients();

            ProcessExternalQueue();

            CheckDiscardedClients();

            // Thread.Sleep takes milliseconds, so the default of 10 pauses each pass for 10 ms.
            Thread.Sleep(WorkThreadPause.Value);
        }

        private void AcceptNewClients()
        {
            // Check new clietn connections
            while (mTcpSrv != null && mTcpSrv.Pending())
            {
                TcpClient cli = null;
                MMCClient srv_cli = null;

                cli = mTcpSrv.AcceptTcpClient();

                if (cli == null)
                    continue;

                // If client setup throws, the exception is logged and the client is not added to
                // the list.
                try
                {
                    srv_cli = new MMCClient(mLicenceMngr);
                    srv_cli.StoredPath = RepositoryDir.Value;
                    srv_cli.MsgModules = mMsgModules;
                    srv_cli.SetConnection(cli);
                    srv_cli.Start();
                    // The client is added only after Start returns, so the list holds started
                    // clients only.
                    mClients.Add(srv_cli);

                    LogMgr.Log(LogMgr.LogLevel.Debug, "MMCSrv: Client conected from IP: {0}", cli.Client.RemoteEndPoint.ToString());
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.Error, ex);
                }
            }
        }

        private void ClearConnections()
        {
            foreach (var cli in mClients)
            {
                try
                {
                    // The per-client counters are folded into the module totals only here, when
                    // the remaining clients are disposed.
                    FilesReceived.Value += cli.FilesReceived;
                    BytesReceived.Value += cli.BytesReceived;
                    cli.Dispose();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.Warning, ex);
                }
            }

            mClients.Clear();
        }

        private void CheckDiscardedClients()
        {
            // Check client connections
            for (int i = 0; i < mClients.Count; i++)
            {
                var cli = mClients[i];

                if (cli.ClientStatus == CliSrvComm.NetPacketMngrBase.Status.Terminated)
                {
                    LogMgr.Log(LogMgr.LogLevel.Information, "MMC Collector: Close client connection from {0}.", cli.RemoteAddr);
                    // Decrementing i makes the element that shifts into this slot get checked
                    // next. For example, removing index 2 of 4 items means index 2 is checked
                    // again.
                    mClients.RemoveAt(i--);

                    // The licence key is built as ClientID, a dash, then LicenseID. For example,
                    // ClientID "A" and LicenseID "7" give "A-7".
                    mLicenceMngr.DeactiveLicenceKey(cli.ClientID + "-" + cli.LicenseID, ModuleType.MMCCollector);
                    cli.Dispose();
                }
            }
        }

        private void ProcessExternalQueue()
        {
            // process events from antoher threads
            CliSrvComm.ExternalPacket ep = MMCClient.GetPacketFromExternalQueue();

            if (ep == null)
                return;

            switch (ep.Packet.Type)
            {
            }
        }
    }
}
