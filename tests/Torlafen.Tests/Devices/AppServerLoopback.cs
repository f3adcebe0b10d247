using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FentaTo.Communication;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.Tests.Kernel;

namespace Torlafen.Tests.Devices
{
    /// <summary>
    /// The application server's stand-in of the client's protocol (AppServerFixture) behind the
    /// licence check for the test's database. Connect puts a connected ClientConn2 in AGS.CliConn;
    /// a second client of the database keeps the device and card-file notices the server hands on.
    /// </summary>
    sealed class AppServerLoopback : IDisposable
    {
        public readonly AppServerFixture App = new AppServerFixture();
        readonly ClientConn2 mBefore = AGS.CliConn;
        ClientConn2 mConn, mOther;
        readonly List<MsgBase> mReceived = new List<MsgBase>();
        DateTime mLast = DateTime.MinValue;
        readonly Dictionary<Type, int> mTaken = new Dictionary<Type, int>();

        public AppServerLoopback()
        {
            App.AuthorizeBehindLicence();
        }

        public void Connect()
        {
            mOther = App.Connect();
            mOther.SrvMessageEvent += msg =>
            {
                lock (mReceived)
                {
                    mReceived.Add(msg);
                    mLast = DateTime.UtcNow;
                }
            };
            mConn = App.Connect();
            AGS.CliConn = mConn;
        }

        /// <summary>
        /// The notices of the type handed on so far, once one of the type has come since the last
        /// call for it (2 s at most) and no notice has followed for 300 ms.
        /// </summary>
        public List<T> Of<T>() where T : MsgBase
        {
            DateTime first = DateTime.UtcNow.AddSeconds(2), until = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                lock (mReceived)
                    if ((mReceived.OfType<T>().Count() > Taken(typeof(T)) || DateTime.UtcNow > first) && DateTime.UtcNow - mLast > TimeSpan.FromMilliseconds(300) || DateTime.UtcNow > until)
                    {
                        mTaken[typeof(T)] = mReceived.OfType<T>().Count();
                        return mReceived.OfType<T>().ToList();
                    }
                Thread.Sleep(20);
            }
        }

        int Taken(Type type)
        {
            int n;
            return mTaken.TryGetValue(type, out n) ? n : 0;
        }

        public void Dispose()
        {
            AGS.CliConn = mBefore;
            if (mConn != null)
                mConn.Stop();
            if (mOther != null)
                mOther.Stop();
            App.Dispose();
        }
    }
}
