/*
 * Handles one client connection of the message processor. ProcessFromThread runs Process, which
 * receives a packet, lets ProcessPacket pick a handler by packet type, sends any reply and then
 * switches on encryption. The handshake comes first: an RSA public key is answered with encrypted
 * symmetric keys. HelloNew then checks the client version and licence and stores the database name
 * that tags every later request. All other requests throw unless the connection is authorized.
 * Most are forwarded to other modules through IMsgManager, while card file messages go to a static
 * queue shared by all connections.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Collections;

using Torlafen.Log;
using Torlafen.CliSrvComm;
using Torlafen.SrvTools;
using Torlafen.DataTypes;
using System.Security.Cryptography;

namespace Torlafen.ASClientMsgProcessor
{
    internal class ClientMsg : NetPacketMngrThread
    {
        /// <summary>
        /// Shared by every connection. ProcessCardFileMsg fills it and GetPacketFromExternalQueue
        /// drains it, with ExtQueueLocker guarding the enqueue and dequeue.
        /// </summary>
        private static Queue<ExternalPacket> ExternalPacketQueue = new Queue<ExternalPacket>();

        private ILicenceMngr mLicenceMngr;

        private IMsgManager mMsgManager;

        private string mClientID;
		
		private string mLicenseID;

        private string mBaseName;

        /// <summary>
        /// Set by EnableParamsViewReq packets and read through MOStatusListen; false until the
        /// client turns it on.
        /// </summary>
        private bool mMOStatusListen;

        private static object ExtQueueLocker = new object();

        /// <summary>
        /// Shared with the caller. The outer key is an upper-case database name; the inner key maps
        /// to queued time and parameter records that SendLocationCache sends after authorization.
        /// </summary>
        private Dictionary<string, Dictionary<int, Queue<MOTimeParamChangeListMsgPacket.TimeParamData>>> mLocationCache;

        /// <summary>
        /// Client id, licence id and base name start empty and are filled only by a successful
        /// HelloNew.
        /// </summary>
        public ClientMsg(IMsgManager msgManager, ILicenceMngr licenceMngr, Dictionary<string, Dictionary<int, Queue<MOTimeParamChangeListMsgPacket.TimeParamData>>> locationCache)
        {
            mClientID = "";
			mLicenseID = "";
            mBaseName = "";
            
            mLicenceMngr = licenceMngr;
            mMsgManager = msgManager;

            mMOStatusListen = false;
			
			Log = LogBridge.GetLogObject();

            mLocationCache = locationCache;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected static void AddToExternalQueue(ExternalPacket packet)
        {
            lock (ExtQueueLocker)
            {
                ExternalPacketQueue.Enqueue(packet);
            }
        }

        /// <summary>
        /// Returns null when the queue is empty, so callers poll it. Each packet carries the
        /// connection that received it.
        /// </summary>
        public static ExternalPacket GetPacketFromExternalQueue()
        {
            if (ExternalPacketQueue.Count > 0)
            {
                lock (ExtQueueLocker)
                {
                    return ExternalPacketQueue.Dequeue();
                }
            }

            return null;
        }

        /// <summary>
        /// Any exception from one receive-and-reply cycle marks the connection WaitingForEnd,
        /// including the protocol exceptions thrown by the handlers. A closed connection is logged
        /// as a warning and anything else as an error.
        /// </summary>
        protected override void ProcessFromThread()
        {
            try
            {
                Process();
            }
            catch(ConnCloseException e)
            {
                
                mStatus = Status.WaitingForEnd;
                LogMgr.Log(LogMgr.LogLevel.Warning, e.Message);
            }
            catch (Exception e)
            {
                
                mStatus = Status.WaitingForEnd;
                LogMgr.Log(LogMgr.LogLevel.Error, e);
            }
        }

        /// <summary>
        /// Returns the received packet, or null when nothing arrived. A handler that returns null
        /// sends no reply now; a failed send throws SendReplyException, which ends the connection.
        /// </summary>
        public NetPacket Process()
        {
            NetPacket packR = ReceivePacket();
            if (packR != null)
            {
            	NetPacket packS = ProcessPacket(packR);

		        if(packS != null)
                {
			        //Send packerts to client
			        if(!SendPacket(packS))
				        throw new SendReplyException();
			        // Encryption starts only after a reply has been sent, so the symmetric key
			        // reply leaves before StartEncrypt is called. Any reply sent while encryption
			        // is off triggers it, whatever its type.
			        if(!IsDataEncrypted)
                        StartEncrypt();
                }
            }

            return packR;
        }

        private NetPacket ProcessPacket(NetPacket packet)
        {
            NetPacket packS = null;
            switch (packet.Type)
            {
                case PacketType.RSAPublicKey:
                    packS = ProcessRSAPublicKey(packet);
                    break;

                case PacketType.HelloNew:
                    packS = ProcessHelloNew(packet);
                    break;

                case PacketType.CardFileMsg:
                    packS = ProcessCardFileMsg(packet);
                    break;

                // Unknown data is logged once per client, using UnknownDataReceived as the flag,
                // and gets no reply.
                case PacketType.Uknow:
                    if (!UnknownDataReceived)
                    {
						LogMgr.Log(LogMgr.LogLevel.Information, "Unknown data packed received from {0}. [This log will be off for this client]", RemoteAddr);
						UnknownDataReceived = true;
					}
					break;

                case PacketType.AddUser:
                    packS = ProcessAddUser(packet);
                    break;

                case PacketType.ModUser:
                    packS = ProcessModUser(packet);
                    break;
                case PacketType.DelUser:
                    packS = ProcessDelUser(packet);
                    break;

                case PacketType.DeviceType:
                    packS = ProcessDeviceChange(packet);
                    break;

                case PacketType.GetServerTime:
                    packS = ProcessServerTime(packet);
                    break;

                case PacketType.EnableParamsViewReq:
                    packS = ProcessParamsView(packet);
                    break;


                case PacketType.RecalcParamRequest:
                    packS = ProcessRecalcParam(packet);
                    break;

                case PacketType.UserSMSReq:
                    packS = ProcessUserSMS(packet);
                    break;

                case PacketType.NewNoticeReq:
                    packS = ProcessNewNotice(packet);
                    break;

                case PacketType.DelNoticeReq:
                    packS = ProcessDelNotice(packet);
                    break;

                // Any other packet type throws, and ProcessFromThread turns that into the end of
                // the connection.
                default:
                    throw new UknowPacketException(string.Format("Receive not suported data packet: {0}!", packet.Type));
            }

            return packS;
        }

        #region Packet processing
        //=======================================================
        //Packet processing
        //=======================================================

        private NetPacket ProcessRSAPublicKey(NetPacket packet)
        {
            // Generates fresh symmetric keys, encrypts the key and IV with the client's RSA public
            // key and returns them.
            RSAPublicKeyPacket rpack = packet as RSAPublicKeyPacket;
            CreateSimmetricKeys();
            byte[] key;
            byte[] iv;
            EncryptKeys(rpack.RSAPublicKey, out key, out iv);
			
            SymmetricKeyPacket packS = new SymmetricKeyPacket();
            packS.IV = iv;
            packS.Key = key;
            
			return packS;
		}
		
        private NetPacket ProcessHelloNew(NetPacket packet)
		{
			// A second HelloNew on an already authorized connection throws and ends the
			// connection.
			if (mStatus==Status.Authorized)
				throw new UnexceptedPacketException(string.Format("This client {0} was authorized early.", RemoteAddr));

            Torlafen.CliSrvComm.HelloPacketNew packR = packet as Torlafen.CliSrvComm.HelloPacketNew;
            Torlafen.CliSrvComm.HelloReplyNew packS = new HelloReplyNew();
			packS.Version = ModuleBase.ServerVersion;
			
			//Выделение версии
	        int ind = packR.AppVersion.LastIndexOf('.');
	        string t = packR.AppVersion.Substring(ind + 1);
            // The text after the last dot must parse as a number of at least 160. For example,
            // 3.1.175 passes, while 3.1.150 and a version with no dot fail. A failed check still
            // sends the reply with ErrorVersionTo and then ends the connection.
            if (ind == -1 || !Int32.TryParse(t, out ind) || ind < 160)
            {
                LogMgr.Log(LogMgr.LogLevel.Information, "CliMsgProc: Client version {0}:{1}:{2} fail", packR.DBName, packR.Login, packR.AppVersion);
                packS.Status = AuthorizationStatus.ErrorVersionTo;
                mStatus = Status.WaitingForEnd;
                return packS;
            }

            //Авторизация
            AuthorizationStatus st = mLicenceMngr.TestLicenceKeyDiag(packR.LicenceKey, ModuleType.ClientMsgProc, packR.DBName, out mClientID, out mLicenseID);
			// TestLicenceKeyDiag fills the client and licence ids through out parameters. Any
			// status other than OK is returned to the client, and the connection is ended.
			if(st!=AuthorizationStatus.OK)
			{
                LogMgr.Log(LogMgr.LogLevel.Information, "CliMsgProc: Authorization client {0}:{1}:{2} fail: {3}", packR.DBName, packR.Login, packR.AppVersion, st);
				packS.Status = st;
							mStatus = Status.WaitingForEnd;
                return packS;
            }

			LogMgr.Log(LogMgr.LogLevel.Information, "CliMsgProc: Authorization client {0}, License: {1}-{2}, Ver: {3} OK", packR.Login, mClientID, mLicenseID, packR.AppVersion);
			packS.Status = st;
			// Every other handler checks this status. The database name and the cached location
			// data are set up only on this path.
			mStatus = Status.Authorized;
            mBaseName = packR.DBName;
            SendLocationCache();
			return packS;
        }
		
		private NetPacket ProcessCardFileMsg(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            CardFileMsgPacket packR = packet as CardFileMsgPacket;
			CardFileMsgReply packS = new CardFileMsgReply();
			
			
			// A packet with an unknown card file or change type gets InvalidPacket and ends the
			// connection.
			if (packR.CardFileID == DataTypes.CardFiles.unknown || packR.ModyfiType == DataTypes.ModTypes.unknown)
			{
                mStatus = Status.WaitingForEnd;
				packS.Status = CardFileMsgStatus.InvalidPacket;
				return packS;
			}
			
			// A valid packet is queued with this connection attached and answered at once, before
			// anything takes it off the queue.
			ExternalPacket extPacket = new ExternalPacket(this, packR);
            AddToExternalQueue(extPacket);

            return packS;
        }

        private NetPacket ProcessAddUser(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            AddUserPacket packR = packet as AddUserPacket;

            // Login, password, user name and rights are all required. A failure is answered with
            // ErrorPacket, and nothing is forwarded.
            if(packR.Login == "" || packR.Password == "" || packR.UserName == ""
                || packR.UserRights == DataTypes.EUserRightLevel.unknown)
            {
                AddUserReply pack = new AddUserReply();
                pack.Status = AddUserStatus.ErrorPacket;
                return pack;
            }

            UserDbData user = new UserDbData();
            user.IdUser = packR.IdUser;
            user.Login = packR.Login;
            user.Password = packR.Password;
            user.UserName = packR.UserName;
            user.UserRights = packR.UserRights;
            user.BaseName = mBaseName;
            user.Grants = packR.Grants;

            // The DbProcessor receives this connection as an argument; returning null means no
            // reply is sent from here.
            mMsgManager.SendToModuleType(ModuleType.DbProcessor, Msg.AddUser, this, user);

            return null;
        }
        
        private NetPacket ProcessModUser(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            ModUserPacket packR = packet as ModUserPacket;

            // Unlike AddUser, the password may be empty here, but a nonzero database user id is
            // required.
            if (packR.Login == "" || packR.UserName == "" || packR.IdDbUser == 0 
                || packR.UserRights == DataTypes.EUserRightLevel.unknown)
            {
                ModUserReply pack = new ModUserReply();
                pack.Status = ModUserStatus.ErrorPacket;
                return pack;
            }

            UserDbData user = new UserDbData();
            user.IdDbUser = packR.IdDbUser;
            user.Login = packR.Login;
            user.Password = packR.Password;
            user.UserName = packR.UserName;
            user.UserRights = packR.UserRights;
            user.BaseName = mBaseName;
            user.Grants = packR.Grants;

            mMsgManager.SendToModuleType(ModuleType.DbProcessor, Msg.ModUser, this, user);

            return null;
        }
        private NetPacket ProcessDelUser(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            DelUserPacket packR = packet as DelUserPacket;

            // Deleting needs only the database user id; zero is rejected with ErrorPacket.
            if (packR.IdDbUser == 0)
            {
                DelUserReply pack = new DelUserReply();
                pack.Status = DelUserStatus.ErrorPacket;
                return pack;
            }

            UserDbData user = new UserDbData();
            user.IdDbUser = packR.IdDbUser;
            user.BaseName = mBaseName;

            mMsgManager.SendToModuleType(ModuleType.DbProcessor, Msg.DelUser, this, user);

            return null;
        }

        private NetPacket ProcessDeviceChange(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            DeviceChangePacket packR = packet as DeviceChangePacket;

            DeviceChangeReply packS = new DeviceChangeReply();

            // A zero device id or device type is refused with Status false.
            if (packR.IdDevice == 0 || packR.DevType == 0)
            {
                packS.Status = false;
                return packS;
            }

            // Each known device type maps to its protocol module, which is told to refresh that
            // device in its cache for this database. Unmapped types get Status false and nothing
            // is forwarded; mapped types return the reply without setting Status.
            switch (packR.DevType)
            {
                case DeviceType.ALS4m2:
                    mMsgManager.SendToModuleType(ModuleType.ALS4m2_Protocol, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;
                case DeviceType.ALS4m4:
                    mMsgManager.SendToModuleType(ModuleType.ALS4m4_Protocol, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;
                case DeviceType.AlarmSnd:
                    mMsgManager.SendToModuleType(ModuleType.AlarmSndProtocol, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;
                case DeviceType.Lunar:
                    mMsgManager.SendToModuleType(ModuleType.LunarProtocol, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;
                case DeviceType.Merkurij:
                    mMsgManager.SendToModuleType(ModuleType.MercuryProtocol, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;
                case DeviceType.Globit:
                    mMsgManager.SendToModuleType(ModuleType.GlobitProtocol, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;
                case DeviceType.Vzljot:
                    mMsgManager.SendToModuleType(ModuleType.VzljotProtocol, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;

                case DeviceType.USPDdremlyuga:
                    mMsgManager.SendToModuleType(ModuleType.USPD_DremlUgaProtocol, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;
				case DeviceType.uspdk3t_mercury:
                    mMsgManager.SendToModuleType(ModuleType.uspdk3t_mercury, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;
                case DeviceType.UspdGurtam16k4:
                    mMsgManager.SendToModuleType(ModuleType.USPDGurtam16k4, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;
                case DeviceType.UspdSK3TVzljot:
                    mMsgManager.SendToModuleType(ModuleType.USPD_SK3T_VzljotProtocol, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;
                case DeviceType.UspdSK3TMercury:
                    mMsgManager.SendToModuleType(ModuleType.USPD_SK3T_MercuryProtocol, Msg.UpdateDeviceCache, mBaseName, packR.IdDevice);
                    break;

                default:
                    packS.Status = false;
                    return packS;
            }

            return packS;
        }

        private NetPacket ProcessServerTime(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            return new GetServerTimeReply();
        }

        private NetPacket ProcessParamsView(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            EnableParamsViewPacket pack = packet as EnableParamsViewPacket;

            // Only stores the flag, which other code reads through MOStatusListen.
            mMOStatusListen = pack.Enable;

            return new EnableParamsViewReply();
        }

        private NetPacket ProcessRecalcParam(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            RecalcParamRequest pack = (RecalcParamRequest)packet;
            
            // The recalculation request is forwarded and the reply is sent at once, without
            // waiting for a result.
            mMsgManager.SendToModuleType(ModuleType.DbProcessor, Msg.RecalcParamRequest,
                mBaseName, pack.DevType, pack.DevSerialNo, pack.IdParam, pack.Beginning, pack.End);

            return new RecalcParamReply();
        }


        private NetPacket ProcessUserSMS(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            UserSMSReq pack = (UserSMSReq)packet;
            LogMgr.Log(LogMgr.LogLevel.Information, "New SMS {0} to {1} from {2}", pack.Message, pack.Phone, RemoteAddr);
       
            // Status true in the reply only means the SMS was handed to the NoticeProcessor, which
            // also receives this connection.
            mMsgManager.SendToModuleType(ModuleType.NoticeProcessor, Msg.NewUserSMS, mBaseName, pack.SMSID, pack.SendTime, pack.Phone, pack.Message, this);

            UserSMSReply packReply = new UserSMSReply();
            packReply.Status = true;
            return packReply;
        }
        

        private NetPacket ProcessNewNotice(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            NewNoticeReq pack = (NewNoticeReq)packet;
            LogMgr.Log(LogMgr.LogLevel.Information, "New Notice {0} from {1}", pack.NotificationID, RemoteAddr);

            NewNotice noti = new NewNotice();
            noti.CreateTime = pack.CreationTime;
            noti.DBName = mBaseName;
            noti.IdMO = pack.MeasureObjectID;
            noti.IdNotificaton = pack.NotificationID;
            noti.Period = pack.Period;
            noti.Params = pack.Params;
            noti.Recipients.AddRange(pack.Recipients);
            // State and type are converted through int, so the numeric values of the packet enums
            // must match those of NoticeState and NoticeType.
            noti.State = (NoticeState)(int)pack.State;
            noti.Type = (NoticeType)(int)pack.NotifiType;



            mMsgManager.SendToModuleType(ModuleType.NoticeProcessor, Msg.NewNotiForOperator, noti);

            NewNoticeReply packReply = new NewNoticeReply();
            packReply.Status = true;
            return packReply;
        }

        private NetPacket ProcessDelNotice(NetPacket packet)
        {
            if (mStatus != Status.Authorized)
                throw new UnexceptedPacketException(string.Format("Waiting for HelloPacket from {0}", RemoteAddr));

            DelNoticeReq pack = (DelNoticeReq)packet;
            // Only the ids and the database name are forwarded, and the reply reports Status true
            // at once.
            mMsgManager.SendToModuleType(ModuleType.NoticeProcessor, Msg.DelNotiForOperator, mBaseName, pack.MeasureObjectID, pack.NotificationID);

            DelNoticeReply packReply = new DelNoticeReply();
            packReply.Status = true;
            return packReply;
        }
        #endregion

        #region Send locaion cache
        //=======================================================
        //Local
        void SendLocationCache()
        {
            MOTimeParamChangeListMsgPacket packet = new MOTimeParamChangeListMsgPacket();
            packet.MOTimeParamData = new List<MOTimeParamChangeListMsgPacket.TimeParamData>();

            Dictionary<int, Queue<MOTimeParamChangeListMsgPacket.TimeParamData>> Cache;
            // Cache keys are upper case, so the base name is upper-cased for the lookup. A
            // database with no entry sends nothing.
            if (!mLocationCache.TryGetValue(mBaseName.ToUpper(), out Cache)) return;

            // All inner queues are flattened into one packet, and ToArray copies each queue so the
            // packet holds a snapshot. An entry with no queues still queues an empty packet.
            foreach (Queue<MOTimeParamChangeListMsgPacket.TimeParamData> Data in Cache.Values)
            {
                packet.MOTimeParamData.AddRange(Data.ToArray());
            }

            // Queued for sending instead of being returned as the reply to HelloNew.
            AddToSendingQueue(packet);

        }
        #endregion

        //=======================================================
        public string ClientID
		{
		    // Empty until a successful HelloNew; LicenseID and BaseName follow the same rule.
		    get
            {
            	return mClientID;
            }
		}
		
		public string LicenseID
		{
		    get
            {
            	return mLicenseID;
            }
		}

        public bool MOStatusListen
        {
            get
            {
                return mMOStatusListen;
            }
        }

        public string BaseName
        {
            get
            {
                return mBaseName;
            }
        }
    }
}
