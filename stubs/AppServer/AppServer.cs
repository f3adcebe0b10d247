using System;
using System.Collections.Generic;
using System.IO;
using FentaTo.Communication;
using FentaTo.Log;
using Shared.Communication3;
using Torlafen.DataTypes;
using Torlafen.SrvTools;
using TorlafenServer;
using Cli = Torlafen.CliSrvComm;

namespace AppServerStandIn
{
    /// <summary>
    /// Stands in for the application server's client, diagnostics and memory-card links of the
    /// client's protocol (FentaTo's SrvMgr, Shared.Communication3), which ClientConn2 (AGS.CliConn),
    /// DiagConn2 (AGS.DiagConn) and MMCSender2 connect to. The server in this checkout (006, 010, 011)
    /// speaks the older CliSrvComm protocol. Each link answers MSG_AuthorizationReq as the server's
    /// links answer HelloNew: the licence key is checked by the server's own LicenceMngr (placeholder
    /// PublicKey: every licence is refused). Behind that check each request the client's code waits
    /// on gets its reply; card-file notices are handed on to the authorized clients of the same
    /// database (the sender too, as the server's ClientMsgSrv does), device changes to the others;
    /// users are made and changed by the server's own database manager
    /// (createDBUser, modDBUser) over the SQL settings given; an uploaded memory card is written into
    /// the folder. What only real devices give (live parameters, frames, the SMS gateway's
    /// confirmations) goes out only when a caller hands it to PushToClients or PushToDiagnostics.
    /// </summary>
    public class AppServer
    {
        enum Channel { Client, Diagnostics, MemoryCard }

        /// <summary>One connection and what the server holds for it after its authorization.</summary>
        class Link
        {
            public CommClient Client;
            public Channel Channel;
            public bool Authorized;
            public string BaseName = "";
            public FileStream MmcFile;
            public long MmcSize;
        }

        readonly SrvMgr mCli, mDiag, mMmc;
        readonly string mFolder;
        readonly ILicenceMngr mLicences = new LicenceMngr();
        readonly UserProcedures mUsers = new UserProcedures();
        readonly List<Link> mLinks = new List<Link>();
        /// <summary>
        /// Databases whose clients are past the licence check. Nothing here fills it: no licence passes
        /// the placeholder key; a test or try that begins behind the check puts its database here.
        /// </summary>
        readonly HashSet<string> mBehindLicence = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public AppServer(int clientPort, int diagPort, int mmcPort, string folder)
        {
            MsgBase.Initialize(typeof(MSG_AuthorizationReq).Assembly);
            mFolder = folder;
            mCli = Listen("AppServer.Client", clientPort, Channel.Client);
            mDiag = Listen("AppServer.Diag", diagPort, Channel.Diagnostics);
            mMmc = Listen("AppServer.MMC", mmcPort, Channel.MemoryCard);
        }

        public void Start()
        {
            mCli.Start();
            mDiag.Start();
            mMmc.Start();
        }

        public void Stop()
        {
            mCli.Stop();
            mDiag.Stop();
            mMmc.Stop();
            lock (mLinks)
                foreach (Link link in mLinks)
                    if (link.MmcFile != null)
                        link.MmcFile.Close();
        }

        /// <summary>
        /// The SQL settings the users' procedures run over, as the server's DatabaseMgr takes them
        /// (SrvAddr, ConnLogin, ConnPass; the password base64, as PsswdSupport.Decrypt reads it).
        /// </summary>
        public void SetSql(string address, string login, string password)
        {
            mUsers.SetConfig(4000, address);
            mUsers.SetConfig(4001, login);
            mUsers.SetConfig(4002, password);
        }

        /// <summary>Reads them as the server does: DatabaseMgr's settings in GaltavanColectorCfg.xml beside the program.</summary>
        public void ReadSqlSettings()
        {
            mUsers.Reconfigure();
        }

        /// <summary>Sends a message of the devices' side to every authorized client link.</summary>
        public void PushToClients(MsgBase msg)
        {
            foreach (Link link in Authorized(Channel.Client))
                link.Client.AddToSendingQueue(msg);
        }

        /// <summary>Sends a message of the devices' side to every authorized diagnostics link.</summary>
        public void PushToDiagnostics(MsgBase msg)
        {
            foreach (Link link in Authorized(Channel.Diagnostics))
                link.Client.AddToSendingQueue(msg);
        }

        SrvMgr Listen(string name, int port, Channel channel)
        {
            SrvMgr srv = new SrvMgr(name, "127.0.0.1:" + port);
            srv.SetNewClientConnectedFN(cc =>
            {
                Link link = new Link { Client = cc, Channel = channel };
                lock (mLinks)
                {
                    mLinks.RemoveAll(l => l.Client.IsDisposed);
                    mLinks.Add(link);
                }
                cc.SetExtendedAuthorizationFN((msg, c) => Authorize(link, msg));
                cc.SetProcessMsgFN((msg, c) => Process(link, msg));
            });
            return srv;
        }

        List<Link> Authorized(Channel channel)
        {
            lock (mLinks)
                return mLinks.FindAll(l => l.Channel == channel && l.Authorized && l.Client.IsConnected);
        }

        CommClient.EState Authorize(Link link, MsgBase msg)
        {
            if (msg == null)
                return CommClient.EState.Initialization;
            MSG_AuthorizationReq req = msg as MSG_AuthorizationReq;
            if (req == null)
                return CommClient.EState.Disposed;

            AuthorizationStatus status = Check(req, link.Channel);
            link.Client.AddToSendingQueue(new MSG_AuthorizationRep { S_Status = (int)status });
            if (status != AuthorizationStatus.Authorized)
            {
                Logs.Log(Logs.LogLevel.Information, "AppServer: authorization of {0}:{1}:{2} failed: {3}", req.S_DBName, req.S_Login, req.S_AppVersion, status);
                // The reply goes out before the link closes.
                return CommClient.EState.BeforeDispose;
            }
            link.BaseName = req.S_DBName ?? "";
            link.Authorized = true;
            return CommClient.EState.Connected;
        }

        AuthorizationStatus Check(MSG_AuthorizationReq req, Channel channel)
        {
            // The older protocol's links also refuse a build below 160; the client here carries no
            // version (TorlafenClient has no version attributes: Application.ProductVersion is 0.0.0.0),
            // so only the licence is checked.
            lock (mBehindLicence)
                if (mBehindLicence.Contains(req.S_DBName ?? ""))
                    return AuthorizationStatus.Authorized;

            ModuleType module = channel == Channel.Client ? ModuleType.ClientMsgProc
                : channel == Channel.Diagnostics ? ModuleType.ASDiagnostic : ModuleType.MMCCollector;
            string clientId, licenceId;
            switch (mLicences.TestLicenceKeyDiag(req.S_LicenceKey, module, req.S_DBName, out clientId, out licenceId))
            {
                case Cli.AuthorizationStatus.OK: return AuthorizationStatus.Authorized;
                case Cli.AuthorizationStatus.ErrorVersionTo: return AuthorizationStatus.AuthAppVersionFail;
                case Cli.AuthorizationStatus.LicenseExpiration: return AuthorizationStatus.AuthLicenseExpiration;
                case Cli.AuthorizationStatus.UnknownClientID: return AuthorizationStatus.AuthUnknownClientID;
                case Cli.AuthorizationStatus.UnknownDatabase: return AuthorizationStatus.AuthUnknownDatabase;
                case Cli.AuthorizationStatus.UnknownUser: return AuthorizationStatus.AuthUnknownUser;
                case Cli.AuthorizationStatus.TooManyCopies: return AuthorizationStatus.AuthTooManyCopies;
                case Cli.AuthorizationStatus.ModuleAccessFail: return AuthorizationStatus.AuthModuleAccessFail;
                default: return AuthorizationStatus.AuthLicenceFail;
            }
        }

        void Process(Link link, MsgBase msg)
        {
            if (link.Channel == Channel.Client)
                ProcessClient(link, msg);
            else if (link.Channel == Channel.Diagnostics)
                ProcessDiagnostics(link, msg);
            else
                ProcessMemoryCard(link, msg);
        }

        void ProcessClient(Link link, MsgBase msg)
        {
            if (msg is MSG_CardFileMsgPacket)
            {
                link.Client.AddToSendingQueue(new MSG_CardFileMsgReply { S_Status = true });
                HandOn(link, msg);
            }
            else if (msg is MSG_DeviceChangePacket)
            {
                MSG_DeviceChangePacket change = (MSG_DeviceChangePacket)msg;
                bool known = change.S_IdDevice != 0 && change.S_DevType != 0;
                link.Client.AddToSendingQueue(new MSG_DeviceChangeReply { S_Status = known });
                if (known)
                    HandOn(link, msg);
            }
            // Users are made and changed by the server's database manager, in the client's database;
            // its status and the procedure's return code go back as the server's ClientMsgSrv sends them.
            else if (msg is MSG_AddUserPacket)
            {
                var add = (MSG_AddUserPacket)msg;
                UserDbData user = mUsers.Run(Msg.ADD_USER, new UserDbData { Login = add.S_Login, UserName = add.S_UserName, Password = add.S_Password,
                    UserRights = (EUserRightLevel)add.S_UserRights, IdUser = add.S_IdUser == 0 ? (int?)null : add.S_IdUser, Grants = add.S_Grants, BaseName = link.BaseName });
                link.Client.AddToSendingQueue(new MSG_AddUserReply { S_Status = user.Status, S_DBErrorCode = user.DBErrorCode, S_ErrorString = user.ErrorString, S_IdDbUser = user.IdDbUser });
            }
            else if (msg is MSG_ModUserPacket)
            {
                var mod = (MSG_ModUserPacket)msg;
                UserDbData user = mUsers.Run(Msg.MOD_USER, new UserDbData { Login = mod.S_Login, UserName = mod.S_UserName, Password = mod.S_Password,
                    UserRights = (EUserRightLevel)mod.S_UserRights, IdDbUser = mod.S_IdDbUser, Grants = mod.S_Grants, BaseName = link.BaseName });
                link.Client.AddToSendingQueue(new MSG_ModUserReply { S_Status = user.Status, S_DBErrorCode = user.DBErrorCode, S_ErrorString = user.ErrorString });
            }
            // Notices and SMS are taken for the server's notice processor; the gateway's confirmation
            // comes later, from the device side.
            else if (msg is MSG_NewNotice2Req)
                link.Client.AddToSendingQueue(new MSG_NewNoticeReply { S_Status = true });
            else if (msg is MSG_DelNoticeReq)
                link.Client.AddToSendingQueue(new MSG_DelNoticeReply { S_Status = true });
            else if (msg is MSG_UserSMSReq)
                link.Client.AddToSendingQueue(new MSG_UserSMSReply { S_Status = true });
            // MSG_EnableParamsViewPacket, MSG_RefreshTachoInfo and MSG_ClientStatusObjectInitializedPacket
            // wait for no reply; what they ask for comes from the devices.
        }

        /// <summary>Hands a client's notice on to the authorized clients of its database (a device change not to its sender).</summary>
        void HandOn(Link from, MsgBase msg)
        {
            foreach (Link link in Authorized(Channel.Client))
                if ((link != from || msg is MSG_CardFileMsgPacket) && string.Equals(link.BaseName, from.BaseName, StringComparison.OrdinalIgnoreCase))
                    link.Client.AddToSendingQueue(msg);
        }

        void ProcessDiagnostics(Link link, MsgBase msg)
        {
            if (msg is MSG_EnableViewReq)
                link.Client.AddToSendingQueue(new MSG_EnableViewRep { S_Accepted = true });
            else if (msg is MSG_DeviceInfoLstReq)
                link.Client.AddToSendingQueue(new MSG_DeviceInfoLstRep());
            else if (msg is MSG_DeviceInfoDBFilterReq)
                link.Client.AddToSendingQueue(new MSG_DeviceInfoDBFilterReply { S_Status = true });
            else if (msg is Cli.RecalcAggregPacket)
                link.Client.AddToSendingQueue(new Cli.RecalcAggregReply { S_Accepted = true });
            else if (msg is Cli.SendDeviceDataRequest)
                link.Client.AddToSendingQueue(new Cli.SendDeviceDataReply { S_Status = true });
            // MSG_DevDataFilter waits for no reply: the frames are the device's.
        }

        void ProcessMemoryCard(Link link, MsgBase msg)
        {
            if (msg is MSG_InitMMCPacket)
                link.Client.AddToSendingQueue(new MSG_InitMMCReply { Status = Init(link, (MSG_InitMMCPacket)msg) });
            else if (msg is MSG_DataMMCPacket)
                link.Client.AddToSendingQueue(new MSG_DataMMCReply { Status = Data(link, (MSG_DataMMCPacket)msg) });
            else if (msg is MSG_EndMMCPacket)
                link.Client.AddToSendingQueue(new MSG_EndMMCReply { Status = End(link, (MSG_EndMMCPacket)msg) });
        }

        /// <summary>Opens FOLDER/name.tmp and writes the 1024-byte header; a finished name.mmc is never overwritten.</summary>
        InitMMCStatus Init(Link link, MSG_InitMMCPacket init)
        {
            string name = init.S_FileName;
            if (string.IsNullOrEmpty(name) || name == "." || name == ".." || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                || init.S_Header == null || init.S_Header.Length != 1024 || init.S_FileSize <= 1024)
                return InitMMCStatus.WrongData;
            if (File.Exists(Path.Combine(mFolder, name + ".mmc")))
                return InitMMCStatus.FileExists;
            try
            {
                if (link.MmcFile != null)
                    link.MmcFile.Close();
                Directory.CreateDirectory(mFolder);
                link.MmcFile = File.Open(Path.Combine(mFolder, name + ".tmp"), FileMode.Create, FileAccess.Write);
                link.MmcFile.Write(init.S_Header, 0, init.S_Header.Length);
                link.MmcSize = init.S_FileSize;
                return InitMMCStatus.Ok;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return InitMMCStatus.FileWrite;
            }
        }

        /// <summary>Chunks come in order, within the size given at init, each unpacked to its stated length.</summary>
        DataMMCStatus Data(Link link, MSG_DataMMCPacket data)
        {
            FileStream file = link.MmcFile;
            if (file == null || data.S_Data == null || file.Position != data.S_DataPos || file.Position + data.S_DataLen > link.MmcSize)
                return DataMMCStatus.WrongData;
            try
            {
                byte[] bytes = data.S_Compressed ? new Torlafen.Compression.CompressionLZMA().Decompress(data.S_Data) : data.S_Data;
                if (bytes.Length != data.S_DataLen)
                    return DataMMCStatus.WrongData;
                file.Write(bytes, 0, bytes.Length);
                return DataMMCStatus.Ok;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return DataMMCStatus.WrongWrite;
            }
        }

        /// <summary>A complete file (size at init = size at end = bytes written) is renamed to name.mmc.</summary>
        EndMMCStatus End(Link link, MSG_EndMMCPacket end)
        {
            FileStream file = link.MmcFile;
            if (file == null || end.S_FileSize != link.MmcSize || end.S_FileSize != file.Position)
                return EndMMCStatus.WrongData;
            try
            {
                string path = file.Name;
                file.Close();
                link.MmcFile = null;
                File.Move(path, Path.ChangeExtension(path, ".mmc"));
                Logs.Log(Logs.LogLevel.Information, "AppServer: memory card {0} from {1}", Path.GetFileName(path), link.BaseName);
                return EndMMCStatus.Ok;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return EndMMCStatus.WrongRename;
            }
        }
    }
}
