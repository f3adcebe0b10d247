/*
 * Runs a TCP message server for client connections and relays server events to them. Each
 * work-loop pass, under LockerWork, sends the server time at most every 15 seconds, accepts
 * pending connections, handles one external packet and drops clients in error. DoNextMsg takes the
 * same lock and turns inter-module messages into packets queued to matching clients. Matching is
 * by database name, compared case-insensitively under the current culture. The client list and a
 * per-database location cache are shared, and the same cache dictionary is handed to every
 * ClientMsg created here.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;
using Torlafen.DataTypes;
using Torlafen.CliSrvComm;
using Torlafen.SrvTools;

namespace Torlafen.ASClientMsgProcessor
{
    /// <summary>
    /// Класс реализующий серверный процесс обработки сообщений клиента.
    /// </summary>
    public class ClientMsgSrv : ModuleBase
    {
        /// <summary>
        /// Cap on the per-parameter location queue: when a queue already holds 20 entries, the
        /// oldest is dequeued before the new one is added.
        /// </summary>
        private const int LOCATION_CACHE_SIZE = 20; //устанавливает максимальный размер кэша местоположений для объекта

        private TcpListener mTcpSrv; // TCP сервер.
        private List<ClientMsg> mClients; // Список всех клиентов обрабатывающих сообщения.
        private IMsgManager mMsgManager;
        private ILicenceMngr mLicenceMngr;
        /// <summary>
        /// Set at construction, so the first time broadcast goes out about 15 seconds after the
        /// module is created rather than at once.
        /// </summary>
        DateTime mLastSrvTimeMsg; // Время последнего сообщения с текущим временем сервера.

        //хранит для каждого объекта последнии 20 записей
        internal Dictionary<string, Dictionary<int, Queue<MOTimeParamChangeListMsgPacket.TimeParamData>>> mLocationCache;

        // Состояния.
        State<int> ConnectedClients; // Количество подключеных клиентов.
        State<int> MsgReceived; // Количество полученных сообщений.
        /// <summary>
        /// Incremented once per server-time round in SendServerTime, not once per client that
        /// received it.
        /// </summary>
        State<long> MsgSended; // Количество переданых сообщений.

        // Конфиги.
        Config<int> TCPListenPort; // Порт прослушивания.
        /// <summary>
        /// Passed to Thread.Sleep, so it is in milliseconds; the default is 10.
        /// </summary>
        Config<int> WorkThreadPause; // Пауза между итерациями процесса.

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public ClientMsgSrv(IMsgManager msgManager, ILicenceMngr licenceMngr)
        {
            mMsgManager = msgManager;
            mLicenceMngr = licenceMngr;
            mTcpSrv = null;
            mLastSrvTimeMsg = DateTime.Now;
            mClients = new List<ClientMsg>();
            mLocationCache = new Dictionary<string, Dictionary<int, Queue<MOTimeParamChangeListMsgPacket.TimeParamData>>>();

            ConnectedClients = new State<int>((int)StatesCommonID.ConnectedClientsCount, "Connected clients count", 0, this);
            MsgReceived = new State<int>((int)StatesCommonID.ReceiverMessagesCount, "Received messages count", 0, this);
            MsgSended = new State<long>((int)StatesCommonID.SendMessagesCount, "Sended messages count", 0, this);

            TCPListenPort = new Config<int>((int)ConfigsCommonID.TCPListenPortCID, "TCPListenPort", 9876, this);
            WorkThreadPause = new Config<int>((int)ConfigsCommonID.WorkThreadPauseCID, "WorkThreadPause", 10, this);
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.CliMsgProc;
        }
        
        public override void Start()
        {
            // Listens on all local interfaces. AcceptNewClients does nothing until this has run,
            // because it returns while mTcpSrv is null.
            mTcpSrv = new TcpListener(IPAddress.Any, TCPListenPort.Value);
            // ReuseAddress is set before Start because the option must be in place before the
            // socket binds.
            mTcpSrv.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
            mTcpSrv.Start();

            base.Start();
        }

        public override void Stop()
        {
            // The base is stopped first, then the listener, and only then are the connected
            // clients disposed and the list emptied.
            base.Stop();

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
            // Holding the lock DoNextMsg also takes keeps mClients from being changed while a
            // message is being sent out. The sleep stays outside the lock so DoNextMsg can run
            // during the pause.
            lock (LockerWork)
            {
                SendServerTime();
                AcceptNewClients();
                ProcessExternalQueue();
                CheckDiscardedClients();
            }
            Thread.Sleep(WorkThreadPause.Value);
        }

        protected override void DoNextMsg(MsgBox msgBox)
        {
            lock (LockerWork)
            {
                // Each message relies on ParamList holding values of the expected types at fixed
                // positions; a mismatch throws on the cast. NewParamsListUpdated and any message
                // not listed are ignored.
                switch (msgBox.Msg)
                {
                    case Msg.EndMMCFileParse:
                        SendMMCParseEnd((string)msgBox.ParamList[0], (string)msgBox.ParamList[1]);
                        break;

                    case Msg.SrvReplyAddUserMsg:
                        SendUserCreated((ClientMsg)msgBox.ParamList[0], (UserDbData)msgBox.ParamList[1]);
                        break;

                    case Msg.SrvReplyModUserMsg:
                        SendUserModified((ClientMsg)msgBox.ParamList[0], (UserDbData)msgBox.ParamList[1]);
                        break;

                    case Msg.SrvReplyDelUserMsg:
                        SendUserDeleted((ClientMsg)msgBox.ParamList[0], (UserDbData)msgBox.ParamList[1]);
                        break;

                    case Msg.NewParamsListUpdated:
                        break;

                    case Msg.NewParamsDataUpdated:
                        SendNewParamsDataUpdated((string)msgBox.ParamList[0], (List<MOParamsDataChangeMsgPacket.ParamData>)msgBox.ParamList[1], (DateTime)msgBox.ParamList[2], (bool)msgBox.ParamList[3]);
                        break;

                    case Msg.UserSMSSConfirm:
                        SendSMSConfirm((ClientMsg)msgBox.ParamList[0], (int)msgBox.ParamList[1], (byte)msgBox.ParamList[2]);
                        break;
                    case Msg.UserSMSReply:
                        SendSMSReply((string)msgBox.ParamList[0], (int)msgBox.ParamList[1], (string)msgBox.ParamList[2], (string)msgBox.ParamList[3]);
                        break;

                }
            }
        }

        /// <summary>
        /// Функция принимающая нового клиента и создающая для него поток приема сообщений.
        /// </summary>
        private void AcceptNewClients()
        {
            if (mTcpSrv == null) return;

            // Pending() does not block, so AcceptTcpClient is only called when a connection is
            // waiting. Every waiting connection is taken in one pass.
            while (mTcpSrv.Pending())
            {
                TcpClient tcpClient = null;
                ClientMsg client = null;
                tcpClient = mTcpSrv.AcceptTcpClient();
                if (tcpClient == null) continue;

                try
                {
                    // The client is added to the list only after SetConnection and Start succeed.
                    // An exception is logged and the loop goes on to the next pending connection.
                    client = new ClientMsg(mMsgManager, mLicenceMngr, this.mLocationCache);
                    client.SetConnection(tcpClient);
                    client.Start();
                    mClients.Add(client);
                    LogMgr.Log(LogMgr.LogLevel.Information, "CliMsgProc: Client conected from IP: {0}", tcpClient.Client.RemoteEndPoint.ToString());
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.Error, ex);
                }
            }
        }

        /// <summary>
        /// Функция отключающая всех клиентов.
        /// </summary>
        private void ClearConnections()
        {
            // Each Dispose is wrapped on its own, so one failing client is logged as a warning and
            // the rest are still disposed before the list is cleared.
            foreach (ClientMsg client in mClients)
            {
                try
                {
                    client.Dispose();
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
            for (int i = 0; i < mClients.Count; ++i)
            {
                ClientMsg client = mClients[i];
                if (client.ClientStatus == NetPacketMngrBase.Status.Error)
                {
                    LogMgr.Log(LogMgr.LogLevel.Debug, "CliMsgProc: Close client connection from {0}.", client.RemoteAddr);
                    // Decrementing i after RemoveAt makes the next iteration check the element
                    // that slid into this index. With [A, B, C] and B in error at i = 1, B is
                    // removed, i becomes 0, then 1 again, which is now C.
                    mClients.RemoveAt(i); --i;
                    // The licence key is built as ClientID, a dash and LicenseID; for example
                    // ClientID 5 and LicenseID 2 give "5-2".
                    mLicenceMngr.DeactiveLicenceKey((client.ClientID.ToString() + "-" + client.LicenseID.ToString()),ModuleType.CliMsgProc);
                    client.Dispose();
                }
            }
        }

        private void ProcessExternalQueue()
        {
            // At most one external packet is handled per work-loop pass. Only CardFile packets are
            // acted on; other types are not handled here.
            ExternalPacket extPacket = ClientMsg.GetPacketFromExternalQueue();
            if (extPacket == null)
                return;
            switch (extPacket.Packet.Type)
            {
                //==============================================================================
                case PacketType.CardFile:
                    ProcessExtCardFileMsg(extPacket);
                    break;
            }
        }

        //обработка внешенего запроса на модификацию карт
        void ProcessExtCardFileMsg(ExternalPacket extPacket)
        {
            CardFileMsgPacket cliMsg = (CardFileMsgPacket)extPacket.Packet;
            ClientMsg sender = (ClientMsg)extPacket.Owner;

            //обновление кэша карт
            foreach (ClientMsg client in mClients)
            {
                // The change goes to every client in Normal status on the sender's database,
                // including the sender itself if its status is Normal.
                if ((client.ClientStatus == NetPacketMngrBase.Status.Normal) && (sender.BaseName.Equals(client.BaseName, StringComparison.CurrentCultureIgnoreCase)))
                    client.AddToSendingQueue(cliMsg);
            }

            DispatchMessage(sender, cliMsg);
            // Counts one per external card-file packet handled, not per client it was forwarded
            // to.
            MsgReceived.Value++;
        }

        private void DispatchMessage(ClientMsg client, CardFileMsgPacket cliMsg)
        {
            MsgCardFileChangeObj msgObj = new MsgCardFileChangeObj();
            msgObj.BaseName = client.BaseName;
            msgObj.FromWho = client.RemoteAddr;
            msgObj.CardType = cliMsg.CardFileID;
            msgObj.CardModType = cliMsg.ModyfiType;
            msgObj.RecordID = cliMsg.RecordID;

            // Other modules receive the change with the sender's remote address as its origin.
            mMsgManager.SendToAllModules(ModuleType.CliMsgProc, Msg.CardFileModify, msgObj);
        }

        private void SendMMCParseEnd(string baseName, string mmcFile)
        {
            MMCMsgPacket mmcMsg = new MMCMsgPacket();
            // Clients receive only the bare file name, without folder or extension; see
            // ExtractOnlyName.
            mmcMsg.FileName = ExtractOnlyName(mmcFile);

            foreach (ClientMsg client in mClients)
            {
                if ((client.ClientStatus == NetPacketMngrBase.Status.Normal) && (client.BaseName.Equals(baseName, StringComparison.CurrentCultureIgnoreCase)))
                    client.AddToSendingQueue(mmcMsg);
            }
        }

        private void SendUserCreated(ClientMsg sender, UserDbData usrData)
        {
            AddUserReply reply = new AddUserReply();
            reply.IdDbUser = usrData.IdDbUser;
            reply.Status = (AddUserStatus)usrData.Status;
            reply.DBErrorCode = (AddUserDBErrorCodes)usrData.DBErrorCode;
            reply.ErrorString = usrData.ErrorString;

            // If the requesting client has since left Normal status, the reply is dropped without
            // notice. The same applies to the other reply methods below.
            if (sender.ClientStatus == NetPacketMngrBase.Status.Normal)
                sender.AddToSendingQueue(reply);
        }

        private void SendUserModified(ClientMsg sender, UserDbData usrData)
        {
            ModUserReply reply = new ModUserReply();
            reply.Status = (ModUserStatus)usrData.Status;
            reply.DBErrorCode = (ModUserDBErrorCodes)usrData.DBErrorCode;
            reply.ErrorString = usrData.ErrorString;

            if (sender.ClientStatus == NetPacketMngrBase.Status.Normal)
                sender.AddToSendingQueue(reply);
        }

        private void SendUserDeleted(ClientMsg sender, UserDbData usrData)
        {
            DelUserReply reply = new DelUserReply();
            reply.Status = (DelUserStatus)usrData.Status;
            reply.DBErrorCode = (DelUserDBErrorCodes)usrData.DBErrorCode;
            reply.ErrorString = usrData.ErrorString;

            if (sender.ClientStatus == NetPacketMngrBase.Status.Normal)
                sender.AddToSendingQueue(reply);
        }

        /// <summary>
        /// Unlike the MMC and SMS broadcasts, this one also requires the client to have
        /// MOStatusListen set.
        /// </summary>
        private void SendNewParamsUpdated(string dbName, List<int> paramsLst)
        {
            MOParamsChangeMsgPacket pack = new MOParamsChangeMsgPacket();
            pack.MOParams = paramsLst;
            foreach (ClientMsg client in mClients)
            {
                if ((client.ClientStatus == NetPacketMngrBase.Status.Normal) && (client.MOStatusListen))
                    if(client.BaseName.Equals(dbName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        client.AddToSendingQueue(pack);
                    }
            }
        }

        private void SendNewParamsDataUpdated(string dbName, List<MOParamsDataChangeMsgPacket.ParamData> paramsLst, DateTime time, bool isInsert)
        {
              //обновление кэша
            if (isInsert)
            {
                foreach (MOParamsDataChangeMsgPacket.ParamData param in paramsLst)
                {
                    if (param.GetParamType() == ParamTypes.PositionPrmtype)
                    {
                        // A position whose first or second value is above 360 is left out of the
                        // cache. For example, [370, 50] is skipped. The entry still stays in
                        // paramsLst and is sent to clients.
                        if ((((double[])param.GetParam(0))[0] > 360) || (((double[])param.GetParam(0))[1] > 360))
                            continue;//некорректная координата
                        //вставка в кэш
                        Dictionary<int, Queue<MOTimeParamChangeListMsgPacket.TimeParamData>> bd;
                        // The per-database and per-parameter containers are created on first use,
                        // so the cache grows only for databases and parameters that have reported
                        // a position.
                        if (!mLocationCache.TryGetValue(dbName, out bd))
                        {
                            bd = new Dictionary<int, Queue<MOTimeParamChangeListMsgPacket.TimeParamData>>();
                            mLocationCache.Add(dbName, bd);
                        }
                        Queue<MOTimeParamChangeListMsgPacket.TimeParamData> objQueue;
                        if (!bd.TryGetValue(param.GetParamID(), out objQueue))
                        {
                            objQueue = new Queue<MOTimeParamChangeListMsgPacket.TimeParamData>();
                            bd.Add(param.GetParamID(), objQueue);
                        }
                        // With 20 entries queued, the oldest is removed and the new one added, so
                        // the count stays at 20. With 5 entries, the new one simply makes 6.
                        if (objQueue.Count >= LOCATION_CACHE_SIZE)
                            objQueue.Dequeue();
                        objQueue.Enqueue(new MOTimeParamChangeListMsgPacket.TimeParamData(param, time));
                    }
                }
            }

            //отправка в очередь клиентов
            MOParamsDataChangeMsgPacket pack = new MOParamsDataChangeMsgPacket();
            // One packet instance, holding the caller's list, is queued to every matching client.
            pack.MOParamData = paramsLst;
            pack.Time = time;
            foreach (ClientMsg client in mClients)
            {
                if ((client.ClientStatus == NetPacketMngrBase.Status.Normal) && (client.MOStatusListen))
                    if (client.BaseName.Equals(dbName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        client.AddToSendingQueue(pack);
                    }
            }
        }

        private void SendServerTime()
        {
            TimeSpan ts = (DateTime.Now - mLastSrvTimeMsg);
            // WorkLoop runs roughly every WorkThreadPause milliseconds, so this check runs often
            // but returns early. At 14.9 seconds since the last round nothing is sent; at 15 or
            // more one round goes out.
            if (ts.TotalSeconds < 15)
                return;

            ServerTimeMsgPacket pack = new ServerTimeMsgPacket();
            foreach (ClientMsg client in mClients)
            {
                if (client.ClientStatus == NetPacketMngrBase.Status.Normal)
                {
                    client.AddToSendingQueue(pack);
                }
            }

            // The timestamp moves forward even when no client was in Normal status, so the next
            // round is again 15 seconds away.
            mLastSrvTimeMsg = DateTime.Now;
            MsgSended.Value++;
        }

        private void SendSMSConfirm(ClientMsg client, int idSMS, byte state)
        {
            UserSMSSConfirmMsg packet = new UserSMSSConfirmMsg(state, idSMS); 
            if (client.ClientStatus == NetPacketMngrBase.Status.Normal)
                client.AddToSendingQueue(packet);
        }

        private void SendSMSReply(string dbName, int userId, string number, string reply)
        {
            UserSMSReplyMsg packet = new UserSMSReplyMsg();
            packet.ForIdUser = userId;
            packet.Msg = reply;
            packet.Sender = number;

            foreach (ClientMsg client in mClients)
            {
                // Because of the break, the reply is queued only to the first Normal client of
                // that database in list order. ForIdUser is carried in the packet but plays no
                // part in choosing the client.
                if ((client.ClientStatus == NetPacketMngrBase.Status.Normal) && (client.BaseName.Equals(dbName, StringComparison.CurrentCultureIgnoreCase)))
                {
                    client.AddToSendingQueue(packet);
                    break;
                }
            }
        }


        private string ExtractOnlyName(string mmcFile)
        {
            string result;
            // Only a backslash is treated as a path separator. The extension is cut at the last
            // dot of the remaining name, so "C:\data\map.v2.mmc" gives "map.v2", and "dir\file"
            // gives "file" unchanged.
            int last = mmcFile.LastIndexOf('\\');
            if (last != -1)
                result = mmcFile.Substring(last + 1);
            else
                result = mmcFile;
            last = result.LastIndexOf('.');
            if (last != -1)
                result = result.Remove(last);
            return result;
        }
    }
}
