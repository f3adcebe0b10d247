using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FentaTo.Communication;
using Shared.Communication3;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.CardFiles
{
    /// <summary>
    /// The application server's end of the client link on a free loopback port: it authorizes the
    /// client and answers each card-file notice the card files post after a save.
    /// </summary>
    sealed class CardFileServer : IDisposable
    {
        readonly SrvMgr mSrv;
        readonly ClientConn2 mConn;
        readonly ClientConn2 mBefore = AGS.CliConn;
        readonly List<MSG_CardFileMsgPacket> mPosted = new List<MSG_CardFileMsgPacket>();
        readonly AutoResetEvent mArrived = new AutoResetEvent(false);

        public CardFileServer()
        {
            MsgBase.Initialize(typeof(ClientConn2).Assembly);
            int port = Torlafen.Tests.FentaToTests.CommunicationTests.FreePort();
            mSrv = new SrvMgr("CardFilesAppSrv", "127.0.0.1:" + port);
            mSrv.SetNewClientConnectedFN(cc =>
            {
                cc.SetExtendedAuthorizationFN((msg, client) =>
                {
                    if (msg == null)
                        return CommClient.EState.Initialization;
                    client.AddToSendingQueue(new MSG_AuthorizationRep { S_Status = (int)AuthorizationStatus.Authorized });
                    return CommClient.EState.Connected;
                });
                cc.SetProcessMsgFN((msg, client) =>
                {
                    var p = msg as MSG_CardFileMsgPacket;
                    if (p == null)
                        return;
                    lock (mPosted)
                        mPosted.Add(p);
                    mArrived.Set();
                    client.AddToSendingQueue(new MSG_CardFileMsgReply { S_Status = true });
                });
            });
            mSrv.Start();
            mConn = new ClientConn2 { AppVersion = "1.0.0.200", Login = SqlServerFixture.Login, DBName = SqlServerFixture.Database, Host = "127.0.0.1", Port = port };
            mConn.Start();
            DateTime until = DateTime.UtcNow.AddSeconds(20);
            while (!(mConn.AuthorizationState == AuthorizationStatus.Authorized && mConn.IsConnected) && DateTime.UtcNow < until)
                Thread.Sleep(50);
            Assert.True(mConn.IsConnected);
            AGS.CliConn = mConn;
        }

        /// <summary>The notices received so far, once the expected number has arrived.</summary>
        public List<MSG_CardFileMsgPacket> Posted(int count)
        {
            DateTime until = DateTime.UtcNow.AddSeconds(5);
            while (true)
            {
                lock (mPosted)
                    if (mPosted.Count >= count || DateTime.UtcNow > until)
                        return mPosted.ToList();
                mArrived.WaitOne(100);
            }
        }

        public void Dispose()
        {
            // The windows' trees unsubscribe from the connection they were opened with.
            AGS.CliConn = mBefore;
            mConn.Stop();
            mSrv.Stop();
        }
    }
}
