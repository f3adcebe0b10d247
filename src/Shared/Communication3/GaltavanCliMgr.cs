using System;
using System.Security.Cryptography;
using System.Threading;
using FentaTo.Communication;
using FentaTo.Log;

namespace Shared.Communication3
{
    /// <summary>
    /// First message of a client after the connection handshake: who connects, to which database,
    /// with which licence (the licence file's text).
    /// </summary>
    public class MSG_AuthorizationReq : MsgBase
    {
        public string S_AppVersion;
        public string S_LicenceKey;
        public string S_Login;
        public string S_DBName;
        public static uint ClassID = 9001;
    }

    /// <summary>The server's answer to MSG_AuthorizationReq: an AuthorizationStatus value.</summary>
    public class MSG_AuthorizationRep : MsgBase
    {
        public int S_Status;
        public static uint ClassID = 9002;
    }

    /// <summary>The secure channel to the server could not be set up.</summary>
    public class InitializationException : Exception
    {
        public InitializationException(string message) : base(message) { }
        public InitializationException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>The server closed the connection.</summary>
    public class ConnCloseException : Exception
    {
        public ConnCloseException(string message) : base(message) { }
    }

    /// <summary>
    /// The system allows FIPS-validated algorithms only, and the connection's encryption is not
    /// one of them.
    /// </summary>
    public class FIPSSecurityException : Exception
    {
        public FIPSSecurityException(string message) : base(message) { }
    }

    /// <summary>
    /// Client of the application server (client channel, diagnostic channel, memory-card upload).
    /// After FentaTo's handshake it sends MSG_AuthorizationReq and waits for MSG_AuthorizationRep;
    /// only an authorized connection passes messages to ProcessMessage. AuthorizationState is
    /// Pending from Start until the server answers. After every accepted (re)connection
    /// NewConnectionAccepted runs, off the connection's thread.
    /// </summary>
    public class GaltavanCliMgr : CliMgr
    {
        public string AppVersion = "";
        public string LicenceKey = "";
        public string Login = "";
        public string DBName = "";

        private volatile AuthorizationStatus mAuthorizationState = AuthorizationStatus.Pending;

        public GaltavanCliMgr(string objName) : base(objName)
        {
            SetNewClientConnectedFN(OnNewClientConnected);
            SetExtendedAuthorizationFN(OnExtendedAuthorization);
            SetProcessMsgFN(ProcessMessage);
        }

        public AuthorizationStatus AuthorizationState
        {
            get { return mAuthorizationState; }
        }

        public override void Start()
        {
            if (CryptoConfig.AllowOnlyFipsAlgorithms)
                throw new FIPSSecurityException("The system allows FIPS-validated algorithms only.");
            mAuthorizationState = AuthorizationStatus.Pending;
            base.Start();
        }

        /// <summary>Messages of the authorized connection.</summary>
        protected virtual void ProcessMessage(MsgBase msg, CommClient cc)
        {
        }

        /// <summary>Runs after each accepted connection, e.g. to renew subscriptions.</summary>
        protected virtual void NewConnectionAccepted()
        {
        }

        private void OnNewClientConnected(CommClient cc)
        {
            mAuthorizationState = AuthorizationStatus.Pending;
            MSG_AuthorizationReq req = new MSG_AuthorizationReq();
            req.S_AppVersion = AppVersion;
            req.S_LicenceKey = LicenceKey;
            req.S_Login = Login;
            req.S_DBName = DBName;
            cc.AddToSendingQueue(req);
        }

        private CommClient.EState OnExtendedAuthorization(MsgBase msg, CommClient cc)
        {
            if (msg == null)
                return CommClient.EState.Initialization;

            MSG_AuthorizationRep rep = msg as MSG_AuthorizationRep;
            if (rep == null)
            {
                Logs.Log(Logs.LogLevel.Warning, "{0}: unexpected message before authorization: {1}", this, msg);
                return CommClient.EState.Initialization;
            }

            AuthorizationStatus status = (AuthorizationStatus)rep.S_Status;
            if (status != AuthorizationStatus.Authorized)
            {
                Logs.Log(Logs.LogLevel.Error, "{0}: authorization refused: {1}", this, status);
                mAuthorizationState = status;
                return CommClient.EState.Disposed;
            }

            mAuthorizationState = AuthorizationStatus.Authorized;
            // The connection counts as connected only after this returns.
            ThreadPool.QueueUserWorkItem(delegate { RunNewConnectionAccepted(); });
            return CommClient.EState.Connected;
        }

        private void RunNewConnectionAccepted()
        {
            try
            {
                DateTime start = DateTime.UtcNow;
                while (!IsConnected && DateTime.UtcNow - start < TimeSpan.FromSeconds(5))
                    Thread.Sleep(10);
                if (IsConnected)
                    NewConnectionAccepted();
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
            }
        }
    }
}
