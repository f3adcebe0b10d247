/*
 * Runs a TCP listener that accepts connections, wraps each one in a DiagClient, and routes replies
 * and status updates from the module message queue to those clients. Start opens the listener on
 * the configured port before starting the base module, and Stop stops the base module before
 * closing the listener and disposing every client. Each WorkLoop pass, holding LockerWork,
 * broadcasts a periodic time packet, accepts pending connections, takes one packet from the
 * DiagClient external queue and removes stopped clients, then sleeps. DoNextMsg takes the same
 * lock, so message dispatch and the work loop never use the client list at the same time.
 */
namespace Torlafen.ASDiagnostic
{
	using System;
	using System.Collections.Generic;
	using System.Net;
	using System.Net.Sockets;
	using System.IO;
	using System.Threading;

	using Torlafen.DataTypes;
	using Torlafen.CliSrvComm;
	using Torlafen.SrvTools;

	/// <summary>
	/// Klase koja predstavlja listener za ASRVSensgin module.
	/// </summary>
	public class DiagSrv : ModuleBase
	{
		#region fields
		private TcpListener mTcpSrv; 
		private List<DiagClient> mClients;
		private IMsgManager mMsgManager;
		private ILicenceMngr mLicenceMngr;

		/// <summary>
		/// Time of the last server time broadcast; SendServerTime compares against it so the
		/// broadcast goes out at most once per 30 seconds.
		/// </summary>
		private DateTime mLastSrvTimeMsg;
		//parametri
		private Config<int> mListenPort;
		private Config<int> mPause;
		/// <summary>
		/// Highest message queue size seen since the last reset, used only for trace logging in
		/// DoNextMsg.
		/// </summary>
		private int mQueueMaxSize = 0;
		/// <summary>
		/// The first reset is due 60 hours after construction; after that DoNextMsg schedules each
		/// reset one hour ahead.
		/// </summary>
		private DateTime mNextClearTime = DateTime.Now.AddHours(60);
		#endregion

		#region Constructors
		public DiagSrv(IMsgManager msgManager, ILicenceMngr licenceMngr)
			: base()
		{
			mTcpSrv = null;
			mMsgManager = msgManager;
			mLicenceMngr = licenceMngr;
			mLastSrvTimeMsg = DateTime.Now;

			mClients = new List<DiagClient>();
			// Listening port, default 3690; it is read only in Start, so a changed value applies
			// on the next Start.
			mListenPort = new Config<int>(0xbb8, "TCPListenPort", 3690, this);
			// Milliseconds each WorkLoop pass sleeps, default 10.
			mPause = new Config<int>(0xbb9, "WorkThreadPause", 10, this);
		}
		#endregion

		#region Public method.
		/// <seealso cref="ModuleBase.GetModuleType" />
		public override ModuleType GetModuleType()
		{
			return ModuleType.Diagnostic;
		}

		/// <seealso cref="ModuleBase.Start" />
		public override void Start()
		{
			mTcpSrv = new TcpListener(IPAddress.Any, mListenPort.Value);
			// ReuseAddress is set before Start binds the socket, so the port can be bound again
			// after a restart while old connections on it are still closing.
			mTcpSrv.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
			mTcpSrv.Start();
			base.Start();
		}

		/// <seealso cref="ModuleBase.Stop" />
		public override void Stop()
		{
			base.Stop();
			if (mTcpSrv != null)
			{
				mTcpSrv.Stop();
				// With the listener null, AcceptNewClients returns at once.
				mTcpSrv = null;
			}
			ClearConnections();
		}

		/// <seealso cref="ModuleBase.WorkLoop" />
		protected override void WorkLoop()
		{
			lock (LockerWork)
			{
				SendServerTime();
				AcceptNewClients();
				ProcessExternalQueue();
				CheckDiscardedClients();
			}

			// The sleep runs outside the lock, so DoNextMsg can dispatch messages during the
			// pause.
			Thread.Sleep(mPause.Value);
		}

		/// <seealso cref="ModuleBase.DoNextMsg" />
		protected override void DoNextMsg(ModuleBase.MsgBox msgBox)
		{
			lock (LockerWork)
			{
				// Each message carries its arguments in ParamList in a fixed order and type; a
				// mismatch throws an InvalidCastException here.
				switch(msgBox.Msg)
				{    
					case Msg.SrvDiagnSourceDataReply:                   SendToClient((FrameCollection)msgBox.ParamList[0], (DevDataFilter)msgBox.ParamList[1], msgBox.ParamList[2]);    break;
					case Msg.SrvDiagnDevInfoReply:                      SendToClient(((DeviceInfo)msgBox.ParamList[0]));                                                                    break;
					case Msg.SrvDiagnDevInfoListReply:                  SendToClient((DeviceType)msgBox.ParamList[0], (List<DeviceInfo>)msgBox.ParamList[1], msgBox.ParamList[2]);    break;
					case Msg.SrvDiagnOldSourceDataReply:                SendToClient((DeviceType)msgBox.ParamList[0], (ulong)msgBox.ParamList[1], (byte[])msgBox.ParamList[2]);    break;
					case Msg.AggregStatusList:                          SendToClient((List<AggregObjSatus>)msgBox.ParamList[0], msgBox.ParamList[1]);                                          break;
					case Msg.AggregStatusPacket:                        SendAggregStatus((AggregObjSatus)msgBox.ParamList[0]);                                                                              break;
					case Msg.SrvDiagnDevDataInfo:                       SendStatusSendDataDev(msgBox.ParamList[0], (int)msgBox.ParamList[1], (ulong)msgBox.ParamList[2], (DeviceType)msgBox.ParamList[3]);  break;
				}

				// Tracks the queue's high-water mark: with sizes 5 then 8, each new maximum is
				// logged; a later size of 3 logs nothing, and once mNextClearTime has passed the
				// mark drops to 0, so the next non-empty queue logs again.
				var queueSize = QueueSize;
				if (queueSize > mQueueMaxSize)
				{
					mQueueMaxSize = queueSize;
					LogMgr.Log(LogMgr.LogLevel.Trace, "Diagnostic - Queue max size reached: {0}", mQueueMaxSize);
				}
				else
					if (mNextClearTime < DateTime.Now)
					{
						mQueueMaxSize = 0;
						mNextClearTime = DateTime.Now.AddHours(1);
					}
			}
		}
		#endregion

		#region Private method
		//Prihvata nove konekcije
		private void AcceptNewClients()
		{
			TcpClient newClient;
			if (mTcpSrv == null) return;
			// Pending does not block, so the loop accepts only connections already waiting and the
			// work loop keeps running.
			while (mTcpSrv.Pending())
			{
				newClient = null;
				DiagClient diagClient = null;
				newClient = mTcpSrv.AcceptTcpClient();
				if (newClient == null)
					continue;
				try
				{
					diagClient = new DiagClient(mMsgManager, mLicenceMngr);
					diagClient.SetConnection(newClient);
					diagClient.Start();
					// The client is added only after SetConnection and Start succeed; if either
					// throws, the catch logs the error and the connection is not tracked.
					mClients.Add(diagClient);
					LogMgr.Log(LogMgr.LogLevel.Debug, "Diagnostic: Client conected from IP: {0}", newClient.Client.RemoteEndPoint.ToString());
				}
				catch (Exception ex)
				{
					LogMgr.Log(LogMgr.LogLevel.Error, ex);
				}
			}
		}

		//prekida sve konekcije
		private void ClearConnections()
		{
			// Each Dispose has its own try block, so one failing client does not stop the others
			// from being disposed.
			foreach (DiagClient client in mClients)
				try
				{
					client.Dispose();
				}
				catch (Exception ex)
				{
					LogMgr.Log(LogMgr.LogLevel.Warning, ex);
				}

			mClients.Clear();
		}

		//gasi konekcije koje su ukinute
		private void CheckDiscardedClients()
		{
			// After RemoveAt, i is decremented so the element that moved into slot i is checked
			// next: with [A, B, C] and B stopped, i goes 1 to 0, then the loop moves it to 1,
			// which is now C.
			for (int i = 0; i < mClients.Count; i++)
			{
				DiagClient client = mClients[i];
				if (client.ClientStatus == NetPacketMngrBase.Status.Stopped)
				{
					LogMgr.Log(LogMgr.LogLevel.Information, "Diagnostic: Close client connection from {0}.", client.RemoteAddr);
					mClients.RemoveAt(i);
					i--;
					// The licence key is released under the same "ClientID-LicenseID" form before
					// the client is disposed.
					mLicenceMngr.DeactiveLicenceKey(client.ClientID + "-" + client.LicenseID, ModuleType.Diagnostic);
					client.Dispose();
				}
			}
		}

		//salje datum i vreme
		private void SendServerTime()
		{
			ServerTimeMsgPacket packet;
			if ((DateTime.Now - mLastSrvTimeMsg).TotalSeconds < 30) return;
			// One packet instance is queued to every started client.
			packet = new ServerTimeMsgPacket();
			foreach (DiagClient client in mClients)
			{
				if (client.ClientStatus == NetPacketMngrBase.Status.Started)
				{
					client.AddToSendingQueue(packet);
				}
			}
			// The timestamp is updated even when no client is connected, so the next check waits
			// another 30 seconds.
			mLastSrvTimeMsg = DateTime.Now;
		}

		//salje dijagnostiku statusa ASBase
		private void SendStatusSendDataDev(object sender, int result, ulong devNo, DeviceType type)
		{
			// Here the sender is a SendDevDataObj; its Sender is the client that requested the
			// send, and IdFrame identifies that request in the reply.
			var client = (SendDevDataObj)sender;
			if (client.Sender.ClientStatus == NetPacketMngrBase.Status.Started)
			{
				var packet = new SendDeviceDataInfo();
				packet.DataId = client.IdFrame;
				// A result of 0 is reported as sent; any other value as not sent.
				packet.Sended = (result == 0);
				packet.SerialNo = devNo;
				packet.DevType = type;
				client.Sender.AddToSendingQueue(packet);
			}
		}
		#endregion

		#region Obrada eksternog reda poruka

		/// <summary>
		/// Prosledjuje keširane podatke klijentu koji ih je zahtevao.
		/// </summary>
		private void SendToClient(FrameCollection frameCollection, DevDataFilter filter, object sender)
		{
			// With no clients connected, the frames are not serialized at all.
			if (mClients.Count == 0) return;
			
			var stream = new MemoryStream(4096);
			foreach (var frame in frameCollection)
				frame.ToStream(stream);

			var client = (DiagClient)sender;
			// The requesting client may have disconnected and been removed while the request was
			// pending, so the reply is dropped unless it is still listed and started.
			if (mClients.Contains(client) && client.ClientStatus == NetPacketMngrBase.Status.Started)
			{
				var packet = new DeviceFramesPacket();
				packet.Data = stream.ToArray();
				packet.Filter = filter;
				client.AddToSendingQueue(packet);
				// The trace shows how many seconds passed between the filter's BeginTime and the
				// reply being queued.
				LogMgr.Log(LogMgr.LogLevel.Trace, "Diagnostic: SourceData reply {0} on user queue with time: {1:F3}", filter.BeginTime.Ticks, (DateTime.Now - filter.BeginTime).TotalSeconds);
			}
		}

		/// <summary>
		/// Prosledjuje listu uredjaja odredjenom ili svim subscribovanim klijentima.
		/// </summary>
		private void SendToClient(DeviceType devType, List<DeviceInfo> list, object sender)
		{
			// A null sender means a broadcast to every client that has device info viewing
			// enabled; otherwise only the requesting client gets the list.
			if (sender == null)
			{
				foreach (DiagClient client in mClients)
				{
					if (!client.EnableViewDevInfo) continue;
					if (client.ClientStatus == NetPacketMngrBase.Status.Started)
					{
						var packet = new DeviceInfoLstPacket();
						// Each packet gets its own copy of the list.
						packet.DevList = new List<DeviceInfo>();
						packet.DevList.AddRange(list);
						client.AddToSendingQueue(packet);
					}
				}
			}
			else
			{
				var client = (DiagClient)sender;
				if (mClients.Contains(client) && client.ClientStatus == NetPacketMngrBase.Status.Started)
				{
					var packet = new DeviceInfoLstPacket();
					packet.DevList = new List<DeviceInfo>();
					packet.DevList.AddRange(list);
					client.AddToSendingQueue(packet);
				}
			}
		}

		/// <summary>
		/// Prosledjuje informaciju o uredjaju svim subscribovanim klijentima.
		/// </summary>
		private void SendToClient(DeviceInfo di)
		{
			var packet = new DeviceInfoLstPacket();
			packet.DevList = new List<DeviceInfo>();
			packet.DevList.Add(di);
			foreach (DiagClient client in mClients)
				if (client.EnableViewDevInfo && client.ClientStatus == NetPacketMngrBase.Status.Started)
					if (client.DevInfoDBFilter == "#" || (di.DBName != null && client.DevInfoDBFilter == di.DBName))
						client.AddToSendingQueue(packet);
		}

		/// <summary>
		/// Prosledjuje blobove podatke subscribovanim klijentima.
		/// </summary>
		private void SendToClient(DeviceType devType, ulong sn, byte[] buff)
		{
			// Null or empty buffers are dropped without sending anything.
			if (buff == null || buff.Length == 0) return;

			var packet = new DeviceDataPacket
				{ DeviceData = buff, DevType = devType, SerialNr = sn };
			
			foreach (DiagClient client in mClients)
				if (client.EnableDataView && client.DataViewSN == sn && client.ClientStatus == NetPacketMngrBase.Status.Started)
					client.AddToSendingQueue(packet);
		}

		/// <summary>
		/// Prosledjuje listu objekata agregacije saljeucu klijentu.
		/// </summary>
		private void SendToClient(List<AggregObjSatus> list, object sender)
		{
			var client = (DiagClient)sender;
			if (mClients.Contains(client) && client.ClientStatus == NetPacketMngrBase.Status.Started)
			{
				var packet = new AggregStatusLstPacket();
				// The list is assigned by reference, not copied into the packet.
				packet.AggList = list;
				client.AddToSendingQueue(packet);
			}
		}

		/// <summary>
		/// Prosledjuje promenu statusa objekta agregacije subscribovanim klijentima.
		/// </summary>
		private void SendAggregStatus(AggregObjSatus status)
		{
			var packet = new AggregStatusMsgPacket();
			packet.AggregStatus = status;
			foreach (DiagClient client in mClients)
				if (client.EnableViewAggregStatus && client.ClientStatus == NetPacketMngrBase.Status.Started && client.BaseName.Equals(status.BaseName, StringComparison.CurrentCultureIgnoreCase))
					client.AddToSendingQueue(packet);
		}

		private void ProcessExternalQueue()
		{
			var pckt = DiagClient.GetPacketFromExternalQueue();
			// At most one packet is taken per work loop pass; an empty queue returns at once.
			if (pckt == null) return;
			PacketType t = pckt.Packet.Type;
		}
		#endregion
	}
}
