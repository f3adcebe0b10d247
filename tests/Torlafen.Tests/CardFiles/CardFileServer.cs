using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Communication3;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.Tests.Kernel;

namespace Torlafen.Tests.CardFiles
{
    /// <summary>
    /// The application server's stand-in (AppServerFixture) with the client's link in AGS.CliConn
    /// behind the licence check, and a second client of the database that receives the card-file
    /// notices the card files post after a save.
    /// </summary>
    sealed class CardFileServer : IDisposable
    {
        readonly AppServerFixture mApp = new AppServerFixture();
        readonly ClientConn2 mConn, mOther;
        readonly ClientConn2 mBefore = AGS.CliConn;
        readonly List<MSG_CardFileMsgPacket> mPosted = new List<MSG_CardFileMsgPacket>();
        readonly AutoResetEvent mArrived = new AutoResetEvent(false);

        public CardFileServer()
        {
            mApp.AuthorizeBehindLicence();
            mOther = mApp.Connect();
            mOther.CardFilesChangeEvent += p =>
            {
                lock (mPosted)
                    mPosted.Add(p);
                mArrived.Set();
            };
            mConn = mApp.Connect();
            AGS.CliConn = mConn;
        }

        /// <summary>The notices received so far, once the expected number has arrived.</summary>
        public List<MSG_CardFileMsgPacket> Posted(int count)
        {
            DateTime until = DateTime.UtcNow.AddSeconds(60);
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
            mOther.Stop();
            mApp.Dispose();
        }
    }
}
