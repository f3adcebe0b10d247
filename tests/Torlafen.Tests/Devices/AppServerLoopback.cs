using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FentaTo.Communication;
using Shared.Communication3;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.Tests.FentaToTests;
using Xunit;

namespace Torlafen.Tests.Devices
{
    /// <summary>
    /// A server of the client's protocol (FentaTo's SrvMgr on a free loopback port) that authorizes
    /// every client as the application server does, keeps what it receives and answers each
    /// message with what Answer gives (nothing for null). The application server in this checkout
    /// speaks the older CliSrvComm protocol. Connect puts a connected ClientConn2 in AGS.CliConn.
    /// </summary>
    sealed class AppServerLoopback : IDisposable
    {
        readonly SrvMgr mSrv;
        readonly ClientConn2 mBefore = AGS.CliConn;
        ClientConn2 mConn;
        public readonly int Port = CommunicationTests.FreePort();
        public readonly List<MsgBase> Received = new List<MsgBase>();

        public AppServerLoopback(Func<MsgBase, MsgBase> answer)
        {
            MsgBase.Initialize(typeof(MSG_CardFileMsgPacket).Assembly);
            mSrv = new SrvMgr("DevicesAppSrv", "127.0.0.1:" + Port);
            mSrv.SetNewClientConnectedFN(cc =>
            {
                cc.SetExtendedAuthorizationFN((msg, client) =>
                {
                    if (msg == null)
                        return CommClient.EState.Initialization;
                    lock (Received)
                        Received.Add(msg);
                    client.AddToSendingQueue(new MSG_AuthorizationRep { S_Status = (int)AuthorizationStatus.Authorized });
                    return CommClient.EState.Connected;
                });
                cc.SetProcessMsgFN((msg, client) =>
                {
                    lock (Received)
                        Received.Add(msg);
                    MsgBase reply = answer(msg);
                    if (reply != null)
                        client.AddToSendingQueue(reply);
                });
            });
            mSrv.Start();
        }

        /// <summary>Answers the device and card-file notices of the Devices module.</summary>
        public static MsgBase NoticeReply(MsgBase msg)
        {
            if (msg is MSG_DeviceChangePacket)
                return new MSG_DeviceChangeReply { S_Status = true };
            if (msg is MSG_CardFileMsgPacket)
                return new MSG_CardFileMsgReply { S_Status = true };
            return null;
        }

        public void Connect()
        {
            mConn = new ClientConn2 { Host = "127.0.0.1", Port = Port };
            mConn.Start();
            DateTime until = DateTime.UtcNow.AddSeconds(8);
            while (!mConn.IsConnected && DateTime.UtcNow < until)
                Thread.Sleep(20);
            Assert.True(mConn.IsConnected);
            AGS.CliConn = mConn;
        }

        public List<T> Of<T>() where T : MsgBase
        {
            lock (Received)
                return Received.OfType<T>().ToList();
        }

        public void Dispose()
        {
            AGS.CliConn = mBefore;
            if (mConn != null)
                mConn.Stop();
            mSrv.Stop();
        }
    }
}
