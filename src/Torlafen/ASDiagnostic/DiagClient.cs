/*
 * Serves one diagnostic client connection. Each call to Process reads one packet, ProcessPacket
 * sends it by type to a handler, and any non-null reply goes back before encryption is switched
 * on. Handlers check mStatus, which becomes cWork only after a successful HelloNew and becomes
 * cStopConnection on a failed check or on any exception caught in ProcessFromThread. Most requests
 * are not answered with data directly: they are forwarded through IMsgManager to other modules,
 * usually with this client as an argument. The view flags and filters set by client requests are
 * read by outside code through the properties, and one static queue under one lock is shared by
 * all instances.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Torlafen.SrvTools;
using Torlafen.CliSrvComm; 
using Torlafen.DataTypes;

namespace Torlafen.ASDiagnostic
{
  /// <summary>
  /// Pairs the sending client with the frame id from a SendDeviceDataRequest, so the module
  /// receiving cSendDevData gets both the originating connection and the id in one argument.
  /// </summary>
  class SendDevDataObj
  {
    public int          IdFrame;
    public DiagClient Sender;
    
    public SendDevDataObj(DiagClient sender, int id)
    {
      IdFrame = id;
      Sender = sender;
    }
  }
  /// <summary>
  /// Per-connection handler on NetPacketMngrThread; each instance holds one client's authorization
  /// result and view settings.
  /// </summary>
  class DiagClient : NetPacketMngrThread
  {
    /// <summary>
    /// Shared by every DiagClient instance; enqueue and dequeue both lock ExtQueueLocker.
    /// </summary>
    private static readonly Queue<ExternalPacket> ExternalPacketQueue = new Queue<ExternalPacket>();
    private static object ExtQueueLocker = new object();
   
    #region Variables
    /// <summary>
    /// mClientID and mLicenseID are assigned as out arguments of TestLicenceKeyDiag during
    /// HelloNew; until then they are empty strings.
    /// </summary>
    string mClientID;
    string mLicenseID;
    IMsgManager mMsgManager;
    ILicenceMngr mLicenceMngr;
    string mLogin;
    string mBaseName;
    /// <summary>
    /// These view settings change only through client requests (EnableView, GetDeviceInfoLst) and
    /// are exposed read-only through the properties.
    /// </summary>
    bool mEnableViewDevInfo;
    bool mEnableViewAggregStatus;
    Torlafen.Log.LogLevel mViewLogFilter;
    bool mEnableDataView;
    /// <summary>
    /// Set only when an EnableView for cDataViewer carries at least one parameter; otherwise it
    /// keeps its previous value, zero at first.
    /// </summary>
    ulong mDataViewSN;
    /// <summary>
    /// Device info database filter, replaced by ProcessDevInfoDBFilter with any non-empty name; it
    /// starts as "#", the same value ProcessGetAggregStatus sends.
    /// </summary>
    string mDevInfoDB = "#";
    #endregion
    #region Constructor and Dispose
    public DiagClient(IMsgManager msgManager, ILicenceMngr licenceMngr)
    {
      mMsgManager = msgManager;
      mLicenceMngr = licenceMngr;
      mClientID = "";
      mLicenseID = "";
      mBaseName = "";
      mLogin = "";
      mEnableViewDevInfo = false;
      mEnableViewAggregStatus = false;
      mViewLogFilter = Torlafen.Log.LogLevel.Trace;
      mEnableDataView = false;

      // The object from LogBridge is cast to ILogBase, so a logger of any other type makes
      // construction throw InvalidCastException.
      this.Log = (Torlafen.Log.ILogBase)LogBridge.GetLogObject();
    }
    
    public override void Dispose()
    {
      base.Dispose();
    }
    #endregion    

    #region Static members
    /// <summary>
    /// Packets are added under the shared lock, and GetPacketFromExternalQueue returns them in the
    /// order they were added.
    /// </summary>
    protected static void AddToExternalQueue(ExternalPacket packet)
    {
      lock (DiagClient.ExtQueueLocker)
      {
        DiagClient.ExternalPacketQueue.Enqueue(packet);
      }
    }

    //return null if queue is empty
    public static ExternalPacket GetPacketFromExternalQueue()
    {
      // Returns null when the queue holds no items; otherwise removes the oldest packet under the
      // shared lock.
      if (DiagClient.ExternalPacketQueue.Count <= 0) return null;

      ExternalPacket pkt;
      lock (DiagClient.ExtQueueLocker)
      {
        pkt = DiagClient.ExternalPacketQueue.Dequeue();
      }
      return pkt;
    }
    #endregion

    #region Overrided Process Thread
    /// <summary>
    /// Runs one receive and reply step. Any exception ends the connection by setting mStatus to
    /// cStopConnection instead of propagating. A ConnCloseException is logged as a warning with
    /// only its message. Anything else, including unsupported or out-of-order packets, is logged as
    /// an error with the full exception.
    /// </summary>
    protected override void ProcessFromThread()
    {
      try
      {
        Process();
      }
      catch (ConnCloseException ecc)
      {
        mStatus = Status.cStopConnection;
        LogMgr.Log(Torlafen.SrvTools.LogMgr.LogLevel.Warning, ecc.Message);
      }
      catch (Exception e)
      {
        mStatus = Status.cStopConnection;
        LogMgr.Log(LogMgr.LogLevel.Error, e);
      }
    }
    #endregion

    #region Receiving algorithm

    /// <summary>
    /// Returns the received packet, or null when ReceivePacket yields none, in which case nothing
    /// is processed or sent. A failed send throws SendReplyException. Encryption starts only after
    /// a reply has gone out, so the first reply travels unencrypted. When the first packet is the
    /// RSA public key, that reply carries the symmetric key the client needs before it can read
    /// encrypted traffic.
    /// </summary>
    public NetPacket Process()
    {
      NetPacket incommingPacket = ReceivePacket();
      if (incommingPacket != null)
      {
        NetPacket replyPacket = ProcessPacket(incommingPacket);
        if (replyPacket != null)
        {
          if(!SendPacket(replyPacket)) throw new SendReplyException();
          if (!IsDataEncrypted) StartEncrypt();
        }
      }
      return incommingPacket;
    }

    /// <summary>
    /// Maps a packet type to its handler; a null result means no reply is sent.
    /// </summary>
    private NetPacket ProcessPacket(NetPacket packet)
    {
      NetPacket reply = null;
      switch (packet.Type)
      {
        #region client RSAPublicKey
        case PacketType.cRSAPublicKey:  
          reply = this.ProcessRSAPublicKey(packet);
          break; 
        #endregion
        #region client HelloNew
        case PacketType.cHelloNew:                  
          reply = this.ProcessHelloNew(packet);
          break;
        #endregion
        #region client EnableView
        case PacketType.cEnableView:
          reply = this.ProcessEnableView(packet);
          break;
        #endregion
        #region Aggregation request/recalculation
        case PacketType.cGetAggregStatus:
          reply = this.ProcessGetAggregStatus(packet);
          break; 
        
        case PacketType.cRecalcAggreg:
          reply = this.ProcessRecalcAggreg(packet);
          break;
        #endregion
        #region Data frame request/send
        case PacketType.cGetDevData:
          reply = this.ProcessGetDevData(packet);
          break;
        
        case PacketType.cSendDeviceData:
          reply = this.ProcessSendDeviceData(packet);
          break;
        #endregion
        #region DevInfo database filter
        case PacketType.cGetDeviceInfoLst:
          reply = this.ProcessGetDeviceInfoLst(packet);
          break;

        case PacketType.cDeviceInfoDBFilter:
          reply = this.ProcessDevInfoDBFilter(packet);
          break;
        #endregion
        #region not supported packets
        case PacketType.cUnknown:
          // UnknownDataReceived makes this log entry appear only once per client. The packet is
          // otherwise ignored and gets no reply, and the connection stays open.
          if (!UnknownDataReceived)
          {
            Torlafen.SrvTools.LogMgr.LogLevel msgtype = Torlafen.SrvTools.LogMgr.LogLevel.Information;
            string format = "Unknown data packed received from {0}. [This log will be off for this client]";
            object[] param = new object[1] { this.RemoteAddr };
            Torlafen.SrvTools.LogMgr.Log(msgtype, format, param);
            UnknownDataReceived = true;
          }
          break;

        default:
          // Any type without a case ends the connection, because ProcessFromThread catches this
          // exception and sets cStopConnection.
          throw new UknowPacketException(
              string.Format("Receive not suported data packet: {0}!", packet.Type));
        #endregion
      }
      return reply;
    }

    /// <summary>
    /// Accepted in any status. Creates a fresh symmetric key and IV, encrypts both with the
    /// client's RSA public key and returns them, so only the holder of the matching private key can
    /// recover them.
    /// </summary>
    private NetPacket ProcessRSAPublicKey(NetPacket packet)
    {
      RSAPublicKeyPacket p = packet as RSAPublicKeyPacket;
      this.CreateSimmetricKeys();
      byte[] encKey, encIv;
      this.EncryptKeys(p.RSAPublicKey, out encKey, out encIv);
      SymmetricKeyPacket reply = new SymmetricKeyPacket();
      reply.IV = encIv;
      reply.Key = encKey;

      return reply;
    }

    private NetPacket ProcessHelloNew(NetPacket packet)
    {
      // A second HelloNew after successful authorization counts as a protocol error and ends the
      // connection.
      if (this.mStatus == Status.cWork)
        throw new UnexceptedPacketException(
          string.Format("This client {0} was authorized early.", this.RemoteAddr));

      HelloPacketNew p = packet as HelloPacketNew;
      HelloReplyNew reply = new HelloReplyNew();
      reply.Version = ModuleBase.ServerVersion;

      int offset = 0;
      int offsetCheck = p.AppVersion.LastIndexOf('.');
      string right = p.AppVersion.Substring(offsetCheck + 1);

      if ((offsetCheck == -1) || !Int32.TryParse(right, out offset) || (offset < 160))
      {
        Torlafen.SrvTools.LogMgr.Log(Torlafen.SrvTools.LogMgr.LogLevel.Information,
          "Diagnostic: Client version {0}:{1}:{2} fail", p.DBName, p.Login, p.AppVersion);
        // On version failure the licence is never tested; the reply carries cVersionOfDLLFail and
        // the connection is marked to stop after it is sent.
        reply.Status = AuthorizationStatus.cVersionOfDLLFail;
        mStatus = Status.cStopConnection;
        return reply;
      }

      // Besides returning the status, the call assigns mClientID and mLicenseID through out
      // parameters on every normal return, including a failed authorization.
      AuthorizationStatus st = mLicenceMngr.TestLicenceKeyDiag(p.LicenceKey, ModuleType.ASDiagnostic,
                                                         p.DBName, out mClientID, out mLicenseID);
      if (st != AuthorizationStatus.cOK)
      {
        Torlafen.SrvTools.LogMgr.Log(Torlafen.SrvTools.LogMgr.LogLevel.Information, "Diagnostic: Authorization client {0}:{1}:{2} fail: {3}",
          p.DBName, p.Login, p.AppVersion, st);
  
        reply.Status = st;
        mStatus = Status.cStopConnection;
      }
      else
      {
        Torlafen.SrvTools.LogMgr.Log(Torlafen.SrvTools.LogMgr.LogLevel.Information, "Diagnostic: Authorization client {0}, License: {1}-{2}, Ver: {3} OK",
          p.Login, mClientID, mLicenseID, p.AppVersion);

        reply.Status = st;
        // cWork unlocks every other handler. mBaseName from the hello packet becomes the database
        // name sent with later device info and aggregation view requests.
        mStatus = Status.cWork;
        mBaseName = p.DBName;
        // Queue statistics are enabled only for one exact pair of ClientID and LicenseID values.
        QueueStatsActive = ((mClientID == "AllBases") && (mLicenseID == "Karel"));
      }

      return reply;
    }

    private NetPacket ProcessEnableView(NetPacket packet)
    {
      if (this.mStatus != Status.cWork)
        throw new UnexceptedPacketException(
          string.Format("This client {0} was not authorized.", this.RemoteAddr));

      EnableViewReq p = packet as EnableViewReq;
      EnableViewRep reply = new EnableViewRep();

      Torlafen.SrvTools.LogMgr.Log(Torlafen.SrvTools.LogMgr.LogLevel.Debug, "Client {0} change view status {1} to {2}",
        this.RemoteAddr, p.EnablingViewType, p.Enable);

      // Only cDeviceInfo, cAggregationStatus and cDataViewer change state. cLog is accepted with
      // no effect, and any other type sets Accepted to false.
      switch (p.EnablingViewType)
      {
        case ViewType.cDeviceInfo:
          mEnableViewDevInfo = p.Enable;
          break;
        case ViewType.cAggregationStatus:
          mEnableViewAggregStatus = p.Enable;
          // Asks the aggregation manager to populate the list for this client's database on every
          // request, whether the view is being enabled or disabled.
          mMsgManager.SendToModuleType(
            ModuleType.AggregMng, Msg.cPopulateAggregLst, ModuleType.ASDiagnostic, this, mBaseName);
          break;

        case ViewType.cDataViewer:
          mEnableDataView = p.Enable;
          // The first parameter is cast to ulong and kept as the serial number to view.
          if ((p.Params != null) && (p.Params.Length > 0)) mDataViewSN = (ulong)p.Params[0];
          break;
       
        case ViewType.cLog:
          break;

        default:
          reply.Accepted = false;
          break;
      }

      return reply;
    }

    private NetPacket ProcessGetDevData(NetPacket packet)
    {
      if(this.mStatus != Status.cWork)
        throw new UnexceptedPacketException(
          string.Format("This client {0} was not authorized.", this.RemoteAddr));

      GetDevDataPacket p = packet as GetDevDataPacket;
      GetDevDataReply reply = new GetDevDataReply();
      
      // The filter's BeginTime is overwritten with the current time before forwarding, and its
      // Ticks are logged so the request can be matched with later log entries.
      p.Filter.BeginTime = DateTime.Now;
      Torlafen.SrvTools.LogMgr.Log(Torlafen.SrvTools.LogMgr.LogLevel.Information, "Diagnostic: SourceData request {0} from {1} ", p.Filter.BeginTime.Ticks, 
        this.RemoteAddr);
      // The reply only acknowledges the request; the filter goes to the SourceDataRep module with
      // this client as an argument.
      mMsgManager.SendToModuleType(ModuleType.SourceDataRep,
          Msg.cGetDevData, ModuleType.ASDiagnostic, this, p.Filter);
    
      return reply;      
    }

    private NetPacket ProcessGetDeviceInfoLst(NetPacket packet)
    {
      if (this.mStatus != Status.cWork)
          throw new UnexceptedPacketException(
            string.Format("This client {0} was not authorized.", this.RemoteAddr));

    // Sends the same cGetDBFilter request with the authorized database name to each of ten
    // diagnostic submodules. This uses mBaseName, not mDevInfoDB.
    mMsgManager.SendToModuleType(ModuleType.DiagSubMobile,
        Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mBaseName);
    mMsgManager.SendToModuleType(ModuleType.DiagSubRelay,
        Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mBaseName);
    mMsgManager.SendToModuleType(ModuleType.DiagSubChem,
        Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mBaseName);
    mMsgManager.SendToModuleType(ModuleType.DiagSubDistPt,
        Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mBaseName);
    mMsgManager.SendToModuleType(ModuleType.DiagSubMedical,
        Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mBaseName);
    mMsgManager.SendToModuleType(ModuleType.DiagSubClima,
        Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mBaseName);
    mMsgManager.SendToModuleType(ModuleType.DiagSubWeight,
        Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mBaseName);
    mMsgManager.SendToModuleType(ModuleType.DiagSubDistVl,
        Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mBaseName);
    mMsgManager.SendToModuleType(ModuleType.DiagSubPwB,
        Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mBaseName);
    mMsgManager.SendToModuleType(ModuleType.DiagSubFA,
        Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mBaseName);
     
      // Device info view is switched on as a side effect of the list request.
      this.mEnableViewDevInfo = true;
      DeviceInfoLstRep reply = new DeviceInfoLstRep();

      return reply;
    }

    private NetPacket ProcessGetAggregStatus(NetPacket packet)
    {
      if(this.mStatus != Status.cWork)
        throw new UnexceptedPacketException(
          string.Format("This client {0} was not authorized.", this.RemoteAddr));

      // Unlike the cAggregationStatus view, this request sends "#" instead of mBaseName.
      mMsgManager.SendToModuleType(ModuleType.AggregMng,
        Msg.cPopulateAggregLst, ModuleType.ASDiagnostic, this, "#");

      GetAggregStatusReply reply = new GetAggregStatusReply();
      return reply;
    }

    private NetPacket ProcessRecalcAggreg(NetPacket packet)
    {
      if (this.mStatus != Status.cWork)
        throw new UnexceptedPacketException(
          string.Format("This client {0} was not authorized.", this.RemoteAddr));

      RecalcAggregPacket p = packet as RecalcAggregPacket;
      RecalcAggregReply reply = new RecalcAggregReply();

      // Rejects a zero aggregation id, a zero user id or the cModuleAll type without forwarding
      // anything.
      if ((p.AggregID == 0) || (p.IdDBUser == 0) || (p.AggregType == AggregationModules.cModuleAll))
      {
        reply.Accepted = false;
        return reply;
      }

      // Forwards the aggregation type, base name, id, date and user id from the packet; this
      // client is not among the arguments.
      mMsgManager.SendToModuleType(ModuleType.AggregMng,
        Msg.cRecalcAggreg, p.AggregType, p.BaseName, p.AggregID, p.RecalcDate, p.IdDBUser);

      return reply;
    }

    private NetPacket ProcessSendDeviceData(NetPacket packet)
    {      
      if (this.mStatus != Status.cWork)
        throw new UnexceptedPacketException(
          string.Format("This client {0} was not authorized.", this.RemoteAddr));

      SendDeviceDataRequest p = packet as SendDeviceDataRequest;
      SendDeviceDataReply reply = new SendDeviceDataReply();

      // A zero serial number, NO_DEVICE or a null payload returns Status false without routing.
      if ((p.SerialNo == 0) || (p.DevType == DeviceType.NO_DEVICE) || (p.DataBin == null))
      {
        reply.Status = false;
        return reply;
      }

      ModuleType mod = ModuleType.NO_MODULE;
      string frameName = "unknown";

      // Selects the target submodule from the device type; any type not listed returns Status
      // false.
      switch (p.DevType)
      {
        case DeviceType.ARCUS2:
          mod = ModuleType.DiagSubMobile;
          break;
        case DeviceType.PWLAB:
          mod = ModuleType.DiagSubChem;
          try
          {
            // For this type and for PWB the payload is decoded as ASCII only to name the frame in
            // the debug log; the bytes forwarded are the original array.
            frameName = Encoding.ASCII.GetString(p.DataBin);
          }
          catch { }
          break;
        case DeviceType.PWB:
          mod = ModuleType.DiagSubWeight;
          try
          {
            frameName = Encoding.ASCII.GetString(p.DataBin);
          }
          catch { }
          break;
        case DeviceType.CW16:
          mod = ModuleType.DiagSubClima;
          break;
        case DeviceType.DISTABOX:
          mod = ModuleType.DiagSubDistPt;
          break;
        case DeviceType.ES16:
          mod = ModuleType.DiagSubRelay;
          break;
        default:
          reply.Status = false;
          return reply;
      }

      Torlafen.SrvTools.LogMgr.Log(Torlafen.SrvTools.LogMgr.LogLevel.Debug,
         "Send frame {0} to {1} by {2}.", frameName, p.SerialNo, RemoteAddr);
      // Wrapping this client and DataId in SendDevDataObj lets the target module tie its result to
      // the requesting client and frame.
      mMsgManager.SendToModuleType(mod, 
        Msg.cSendDevData, ModuleType.ASDiagnostic, new SendDevDataObj(this, p.DataId), p.SerialNo, p.DataBin);
      
      return reply;
    }
    
    private NetPacket ProcessDevInfoDBFilter(NetPacket packet)
    {
      if (this.mStatus != Status.cWork)
        throw new UnexceptedPacketException(
          string.Format("This client {0} was not authorized.", this.RemoteAddr));

      DeviceInfoDBFilterReq p = packet as DeviceInfoDBFilterReq;
      DeviceInfoDBFilterReply reply = new DeviceInfoDBFilterReply();

      // A null or empty name is refused, and the current filter is kept.
      if (string.IsNullOrEmpty(p.DBName))
      {
        reply.Status = false;
        return reply;
      }

      // The new name is stored before the requests go out, so DevInfoDBFilter reflects it at once.
      // The same ten submodules as in ProcessGetDeviceInfoLst are then asked for the filter.
      mDevInfoDB = p.DBName;
      mMsgManager.SendToModuleType(ModuleType.DiagSubMobile,
          Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mDevInfoDB);
      mMsgManager.SendToModuleType(ModuleType.DiagSubRelay,
          Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mDevInfoDB);
      mMsgManager.SendToModuleType(ModuleType.DiagSubChem,
          Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mDevInfoDB);
      mMsgManager.SendToModuleType(ModuleType.DiagSubDistPt,
          Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mDevInfoDB);
      mMsgManager.SendToModuleType(ModuleType.DiagSubMedical,
          Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mDevInfoDB);
      mMsgManager.SendToModuleType(ModuleType.DiagSubClima,
          Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mDevInfoDB);
      mMsgManager.SendToModuleType(ModuleType.DiagSubWeight,
          Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mDevInfoDB);
      mMsgManager.SendToModuleType(ModuleType.DiagSubDistVl,
          Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mDevInfoDB);
      mMsgManager.SendToModuleType(ModuleType.DiagSubPwB,
          Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mDevInfoDB);
      mMsgManager.SendToModuleType(ModuleType.DiagSubFA,
          Msg.cGetDBFilter, ModuleType.ASDiagnostic, this, mDevInfoDB);
      
      reply.Status = true;
      return reply;      
    }
    #endregion

    #region Properties
    /// <summary>
    /// Získá ClientID ze serialu
    /// </summary>
    public string ClientID { get { return mClientID; } }
    /// <summary>
    /// Získá LicenseID ze serialu
    /// </summary>
    public string LicenseID { get { return mLicenseID; } }
    /// <summary>
    /// Read-only views of the per-client state set by the handlers above.
    /// </summary>
    public string BaseName { get { return mBaseName; } }
    public bool EnableDataView { get { return mEnableDataView; } }
    public ulong DataViewSN { get { return mDataViewSN; } }
    public string DevInfoDBFilter { get { return mDevInfoDB; } }
    public bool EnableViewDevInfo { get { return mEnableViewDevInfo; } }
    public bool EnableViewAggregStatus { get { return mEnableViewAggregStatus; } }
    /// <summary>
    /// Only the constructor assigns mViewLogFilter, so this always returns Trace.
    /// </summary>
    public Torlafen.Log.LogLevel ViewLogFilter { get { return mViewLogFilter; } }
    #endregion
  }
}
