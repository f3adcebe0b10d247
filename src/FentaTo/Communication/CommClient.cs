/*
 * Runs one framed, encrypted message connection over a TcpClient, for either end. A worker thread
 * calls Loop repeatedly; each pass advances a handshake state machine, reads and parses incoming
 * frames into a receive queue, flushes the send queues and checks for a silent peer. The server
 * sends an RSA public key, receives the client's encrypted symmetric key, then sends a hello with
 * its version and clock. The client mirrors each step, and both ends then run an optional
 * extended-authorization callback before State becomes Connected. Other threads act only through
 * the locked queues, Stop and the state properties. Every failure sets State to Disposed, and the
 * next Loop pass closes the streams and the thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using FentaTo.Threads;
using FentaTo.Log;

namespace FentaTo.Communication
{
  public class CommClient
  {
    #region Classes
    /// <summary>
    /// Loop turns BeforeDispose into Disposed on its next pass; nothing in this class leaves
    /// Disposed.
    /// </summary>
    public enum EState { Initialization = 0, Connected, Disposed, BeforeDispose };
    /// <summary>
    /// Called once per Loop pass in the last handshake step with the next received message, or null
    /// if none is waiting; its return value becomes State, so Initialization keeps waiting,
    /// Connected finishes and Disposed closes.
    /// </summary>
    public delegate EState DExtendedAuthorization(MsgBase msg, CommClient commClient);
    public delegate void DNewClientConnected(CommClient commClient);
    /// <summary>
    /// Invoked on the worker thread for every received message except MSG_Time, and only after
    /// State is Connected.
    /// </summary>
    public delegate void DProcessMsg(MsgBase msg, CommClient commClient);

    // CC - client initialiazation progress
    enum EConnectionProgressCS
    {
      Begin = 0,
      WaitForRSAKey,
      SendSimetricKey,
      WaitForHello,
      ExtendedAuthorization
    };

    // SS - server initialiazation progress
    enum EConnectionProgressSS
    {
      Begin = 0,
      SendRSAKey,
      WaitForSimetricKey,
      SendHello,
      ExtendedAuthorization
    };
    #endregion
    #region Variables_public
    /// <summary>
    /// Both setters write UsingSSL, so whichever was set last decides; the server side passes this
    /// certificate to AuthenticateAsServer.
    /// </summary>
    public X509Certificate2 Cert { get { return _Cert; } set { _Cert = value; UsingSSL = _Cert != null; } }
    public string CertServerName { get { return _CertServerName; } set { _CertServerName = value; UsingSSL = _CertServerName != ""; } }
    public bool UsingSSL = false;
    #endregion
    #region Variables_global
    private readonly TcpClient TCPClient;
    private X509Certificate2 _Cert = null;
    private string _CertServerName = "";
    private readonly bool ServerSide;
    private SslStream SSLStream = null;
    /// <summary>
    /// Set when a message enters the high-priority queue, so Loop's 50 ms wait ends early; the
    /// low-priority queue does not signal it.
    /// </summary>
    private AutoResetEvent AREvent = new AutoResetEvent(false);
    private EncoderDecoder Encryptor = new EncoderDecoder();

    /// <summary>
    /// Filled by ParseData and drained by the handshake steps, GetMsg and ProcessReceivedMsg, all
    /// competing for the same messages under ReceivingQueueLocker.
    /// </summary>
    private Queue<MsgBase> ReceivingQueue = new Queue<MsgBase>();
    private object ReceivingQueueLocker = new object();
    private Queue<MsgBase> SendingQueue = new Queue<MsgBase>();
    private object SendingQueueLocker = new object();
    private Queue<MsgBase> SendingLowPriorityQueue = new Queue<MsgBase>();
    private object SendingLowPriorityQueueLocker = new object();
    /// <summary>
    /// Holds ReceivedCount decoded bytes that ParseData has not yet consumed; grown through
    /// CheckAndResize before each read.
    /// </summary>
    private byte[] ReceivingBuff = new byte[128 * 1024];
    /// <summary>
    /// Every queued message is framed into this one buffer during a single SendMesages pass.
    /// </summary>
    private byte[] SendingBuff = new byte[256 * 1024];

    /// <summary>
    /// Interval between MSG_Time sends while connected; changed through SendingServerTimeInterval.
    /// </summary>
    private Timeout TOSendingTime = new Timeout(8.4, Timeout.ETimeUnit.SEC, false);

    private ThreadBase WorkerThread;
    private EState State = EState.Initialization;
    private EConnectionProgressCS ConnProgressClient = EConnectionProgressCS.Begin;
    private EConnectionProgressSS ConnProgressServer = EConnectionProgressSS.Begin;
    private DExtendedAuthorization ExtendedAuthorizationFN = null;
    private DNewClientConnected NewClientConnectedFN = null;
    private DProcessMsg ProcessMsgFN = null;
    /// <summary>
    /// Number of valid bytes at the start of ReceivingBuff; new reads append after them.
    /// </summary>
    private int ReceivedCount = 0;

    /// <summary>
    /// Shared by all instances: class IDs already logged as unknown, cleared when the UTC hour
    /// changes, so each unknown ID is logged once until then.
    /// </summary>
    private static Dictionary<UInt32, byte> UnknownMessages = new Dictionary<uint, byte>();
    private static DateTime LastResetUnknownMsg = DateTime.UtcNow;
    /// <summary>
    /// Refreshed on every successful read or write; CheckIfGhoust disposes the connection once
    /// GhoustTime passes without either.
    /// </summary>
    private DateTime LastSndRecData;
    private TimeSpan GhoustTime;
    private static int NextID = 1;
    private int ID_;
    /// <summary>
    /// When empty, every type may be queued; when not empty, only the listed types are queued and
    /// the others are dropped silently.
    /// </summary>
    private Dictionary<Type, bool> MsgFilter = new Dictionary<Type, bool>();
    private int ServerVersion_ = 16842753;
    /// <summary>
    /// Remote clock minus local clock, set from MSG_Hello and every MSG_Time.
    /// </summary>
    private TimeSpan EndpointTimeOffset = TimeSpan.Zero;
    private Timeout TOLowPrioritySending = new Timeout(8.4, Timeout.ETimeUnit.SEC, false);
    #endregion
    #region Properties
    public int ID { get { return ID_; } }
    public int ServerVersion
    {
      set { ServerVersion_ = value; }
      get { return ServerVersion_; }
    }
    /// <summary>
    /// Example: if the peer reported 12:00:05 when the local clock read 12:00:00, the offset is +5
    /// s and this returns local UTC now plus 5 s.
    /// </summary>
    public DateTime EndpointTimeUtc
    {
      get { 
        return DateTime.UtcNow + EndpointTimeOffset; 
      }
    }

    public TimeSpan SendingServerTimeInterval
    {
      set { TOSendingTime.ChangeTimeToOut(value); }
    }
    public bool IsDisposed { get { return State == EState.Disposed; } }
    public bool IsConnected { get { return State == EState.Connected; } }
    #endregion
    #region Constructors
    public CommClient(TcpClient tcpClient, bool serverSide, int ghoustTimeSeconds) : this(tcpClient, serverSide, ghoustTimeSeconds, 50)
    {
    }
    public CommClient(TcpClient tcpClient, bool serverSide, int ghoustTimeSeconds, int lowPrioritySendingDelayMS)
    {
      TCPClient = tcpClient;
      TCPClient.SendTimeout = 60000;
      TCPClient.ReceiveTimeout = 60000;
      TCPClient.SendBufferSize = 32 * 1024;
      TCPClient.ReceiveBufferSize = 16 * 1024;
      ServerSide = serverSide;
      // Replaces the field initialiser, so the delay passed here governs the send pacing in
      // SendMesages.
      TOLowPrioritySending = new Timeout(lowPrioritySendingDelayMS, Timeout.ETimeUnit.MLSEC, false);

      WorkerThread = new ThreadBase();
      WorkerThread.AddLoopFunction(Loop);
      WorkerThread.Name = "CommClient: " + GetRemoteEndPoint().ToString();

      GhoustTime = TimeSpan.FromSeconds(ghoustTimeSeconds);
      LastSndRecData = DateTime.UtcNow;
      ID_ = NextID++;
    }
    #endregion
    #region Destructors
    /// <summary>
    /// Called from Loop once State is Disposed; closes the SSL stream before the underlying
    /// TcpClient, then the worker thread.
    /// </summary>
    private void Dispose()
    {
      if (SSLStream != null)
        SSLStream.Close();
      TCPClient.Close();
      WorkerThread.Dispose();
    }
    #endregion
    #region Public methods
    public void SetExtendedAuthorizationFN(DExtendedAuthorization extendedAuthorizationFN) { this.ExtendedAuthorizationFN = extendedAuthorizationFN; }
    public void SetNewClientConnectedFN(DNewClientConnected newClientConnectedFN) { this.NewClientConnectedFN = newClientConnectedFN; }
    public void SetProcessMsgFN(DProcessMsg processMsgFN) { this.ProcessMsgFN = processMsgFN; }
    public void Start() { WorkerThread.Init(); }
    /// <summary>
    /// Only marks the state; the streams close on the worker thread's next Loop pass.
    /// </summary>
    public void Stop() { State = EState.Disposed; }

    /// <summary>
    /// Returns null both before the handshake completes and when nothing is queued.
    /// </summary>
    public MsgBase GetMsg()
    {
      if (State != EState.Connected)
      {
        return null;
      }
      return GetNextMsg();
    }

    public void AddToSendingQueue(MsgBase msg)
    {
      // Messages are dropped without notice once disposed or when MsgFilter excludes their type.
      if (State == EState.Disposed) return;
      lock (SendingQueueLocker)
      {
        if (MsgFilter.Count > 0 && !MsgFilter.ContainsKey(msg.GetType()))
        {
          return;
        }
        SendingQueue.Enqueue(msg);
      }
      AREvent.Set();
    }

    public void AddToLowPrioritySendingQueue(MsgBase msg)
    {
      if (State == EState.Disposed) return;
      lock (SendingLowPriorityQueueLocker)
      {
        if (MsgFilter.Count > 0 && !MsgFilter.ContainsKey(msg.GetType()))
        {
          return;
        }
        SendingLowPriorityQueue.Enqueue(msg);
      }
    }

    public System.Net.IPEndPoint GetRemoteEndPoint()
    {
      if (TCPClient == null || TCPClient.Connected == false || TCPClient.Client == null)
        return new System.Net.IPEndPoint(0, 0);
      if (TCPClient.Client.Connected == false)
        return new System.Net.IPEndPoint(0, 0);
      if (TCPClient.Client.RemoteEndPoint == null)
        return new System.Net.IPEndPoint(0, 0);
      return (System.Net.IPEndPoint)TCPClient.Client.RemoteEndPoint;
    }

    /// <summary>
    /// Holds SendingQueueLocker, the same lock AddToSendingQueue uses to read the filter.
    /// </summary>
    public void SetMsgFilter(params Type[] msgClassesType)
    {
      lock (SendingQueueLocker)
      {
        MsgFilter.Clear();
        // Called with no types, this leaves the filter empty, so every type may be sent again.
        if (msgClassesType.Length == 0) return;

        // The handshake and time types are always allowed so that connecting and clock sync keep
        // working; passing one of them, or any type twice, makes Dictionary.Add throw.
        MsgFilter.Add(typeof(MSG_RsaPublicKey), true);
        MsgFilter.Add(typeof(MSG_EncryptedSymetricKey), true);
        MsgFilter.Add(typeof(MSG_Hello), true);
        MsgFilter.Add(typeof(MSG_Time), true);
        foreach (var item in msgClassesType)
        {
          MsgFilter.Add(item, true);
        }
      }
    }
    #endregion
    #region Private methods
    private MsgBase GetNextMsg()
    {
      lock (ReceivingQueueLocker)
      {
        if (ReceivingQueue.Count > 0)
          return ReceivingQueue.Dequeue();
      }
      return null;
    }

    private void CheckIfGhoust()
    {
      // Inactivity check: once GhoustTime passes with no successful read or write, the connection
      // marks itself Disposed.
      if (DateTime.UtcNow - LastSndRecData < GhoustTime) return;
      State = EState.Disposed;
      Logs.Log(Logs.LogLevel.Trace, "Ghoust time exceeded. {0}", GetRemoteEndPoint());
    }

    /// <summary>
    /// When the high-priority queue has content, SetNow is called on TOLowPrioritySending; sending
    /// then proceeds only when IsTimeout reports true, and a pass drains both queues, high-priority
    /// messages first.
    /// </summary>
    private void SendMesages()
    {
      lock (SendingQueueLocker)
        if (SendingQueue.Count > 0) TOLowPrioritySending.SetNow();

      if (TOLowPrioritySending.IsTimeout() == false) return;

      int DataToSendLen = 0;
      while (true)
      {
        MsgBase msg = null;
        lock (SendingQueueLocker)
        {
          if (SendingQueue.Count > 0)
            msg = SendingQueue.Dequeue();
        }
        if (msg == null)
        {
          lock (SendingLowPriorityQueueLocker)
          {
            if (SendingLowPriorityQueue.Count > 0)
              msg = SendingLowPriorityQueue.Dequeue();
          }
        }
        if (msg == null) break;

        // Frame layout: two marker bytes, a 4-byte body length in BitConverter byte order, then
        // the body written by Serialize. Example: a 20-byte body fills bytes 0 to 25, and the next
        // frame starts at 26.
        SendingBuff[DataToSendLen] = 0xa5;
        SendingBuff[DataToSendLen + 1] = 0x5a;
        int MsgSize = msg.Serialize(ref SendingBuff, DataToSendLen + 6);
        Array.Copy(BitConverter.GetBytes(MsgSize), 0, SendingBuff, DataToSendLen + 2, 4);
        DataToSendLen += (MsgSize + 6);
      }
      if (DataToSendLen == 0) return;

      try
      {
        // The whole batch is encoded in place in one call and then written once, through SslStream
        // when SSL is on.
        Encryptor.Encode(SendingBuff, 0, DataToSendLen);
        if (UsingSSL == true)
          SSLStream.Write(SendingBuff, 0, DataToSendLen);
        else
          TCPClient.GetStream().Write(SendingBuff, 0, DataToSendLen);
        LastSndRecData = DateTime.UtcNow;
      }
      catch (Exception ex)
      {
        // Any write failure ends the connection.
        State = EState.Disposed;
        Logs.Log(Logs.LogLevel.Trace, ex, string.Format("Sending data problem. {0}", GetRemoteEndPoint()));
      }
    }

    private void ReceiveData()
    {
      if (TCPClient.Connected == false) return;
      int ToReadCount = 0;
      // Without SSL, Available counts exactly the bytes a read can return; with SSL, it counts
      // encrypted bytes, so a fixed 20000-byte request is used and Read returns whatever it
      // yields.
      if (UsingSSL == false)
      {
        ToReadCount = TCPClient.Available;
        if (ToReadCount <= 0) return;
      }
      else
      {
        if (TCPClient.Available <= 0) return;
        ToReadCount = 20000;
      }

      try
      {
        // The read below writes at offset ReceivedCount, so the buffer must hold ReceivedCount
        // plus ToReadCount bytes; any exception here disposes the connection.
        MsgBase.CheckAndResize(ref ReceivingBuff, ReceivedCount, ToReadCount);
      }
      catch (Exception ex)
      {
        State = EState.Disposed;
        Logs.Log(Logs.LogLevel.Information, ex, string.Format("CheckAndResize problem. BuffLen={0}; RecCount={1}; Cnt={2}", ReceivingBuff.Length, ReceivedCount, ToReadCount));
        return;
      }

      try
      {
        int readCnt = 0;
        if (UsingSSL == false)
        {
          readCnt = TCPClient.GetStream().Read(ReceivingBuff, ReceivedCount, ToReadCount);
        }
        else
        {
          readCnt = SSLStream.Read(ReceivingBuff, ReceivedCount, ToReadCount);
        }
        LastSndRecData = DateTime.UtcNow;
        // Only the new bytes are decoded, because leftover bytes from earlier reads were decoded
        // when they arrived.
        Encryptor.Decode(ReceivingBuff, ReceivedCount, readCnt);
        ReceivedCount += readCnt;
      }
      catch (Exception ex)
      {
        State = EState.Disposed;
        Logs.Log(Logs.LogLevel.Trace, ex, string.Format("Receive data problem. {0}", GetRemoteEndPoint()));
        return;
      }

      ParseData();
    }

    /// <summary>
    /// Scans ReceivingBuff from the start and skips one byte at a time until it finds the marker
    /// and a plausible length. It enqueues each complete frame and stops at the first incomplete
    /// one. On stopping it passes startIndex, the count of bytes already scanned, to MsgBase.Remove
    /// along with ReceivedCount.
    /// </summary>
    private void ParseData()
    {
      int startIndex = 0;
      while (true)
      {
        if ((startIndex + 2) > ReceivedCount)
        {
          MsgBase.Remove(ReceivingBuff, ref ReceivedCount, startIndex);
          return;
        }

        if (ReceivingBuff[startIndex] != 0xa5 || ReceivingBuff[startIndex + 1] != 0x5a)
        {
          startIndex++;
          continue;
        }

        Int32 bodyLen = BitConverter.ToInt32(ReceivingBuff, startIndex + 2);
        // A body is at least 4 bytes, so a shorter length means these bytes are not a real frame
        // start.
        if (bodyLen < 4)
        {
          startIndex++;
          continue;
        }

        // Example: with 40 bytes received and a frame at 26 declaring a 20-byte body, only 8 body
        // bytes are present, so parsing waits for more data.
        if (bodyLen > ReceivedCount - startIndex - 6)
        {
          MsgBase.Remove(ReceivingBuff, ref ReceivedCount, startIndex);
          return;
        }

        int deserializedLen = 0;
        MsgBase msg = null;
        try
        {
          // Only UnknownClassIDException is handled here; such a frame is skipped by its declared
          // length, so parsing stays aligned.
          msg = (MsgBase)MsgBase.Deserialize(ReceivingBuff, startIndex + 6, out deserializedLen);
        }
        catch (UnknownClassIDException ex)
        {
          if (LastResetUnknownMsg.Hour != DateTime.UtcNow.Hour)
          {
            UnknownMessages.Clear();
            LastResetUnknownMsg = DateTime.UtcNow;
          }
          if (UnknownMessages.ContainsKey(ex.ClassID) == false)
          {
            UnknownMessages.Add(ex.ClassID, 0);
            Logs.Log(Logs.LogLevel.Information, ex.Message);
          }
          msg = null;
        }

        lock (ReceivingQueueLocker)
        {
          if (msg != null)
            ReceivingQueue.Enqueue(msg);
        }
        // Advances by the declared length, not by deserializedLen, so the header alone decides
        // where the next frame begins.
        startIndex += (6 + bodyLen);
        continue;
      }
    }

    /// <summary>
    /// MSG_Time is consumed here to update the clock offset; other messages go to ProcessMsgFN, and
    /// are discarded if it is null.
    /// </summary>
    private void ProcessReceivedMsg()
    {
      while (true)
      {
        MsgBase msg = null;
        lock (ReceivingQueueLocker)
        {
          if (ReceivingQueue.Count > 0)
            msg = ReceivingQueue.Dequeue();
        }
        if (msg == null) break;

        if (msg is MSG_Time)
          ProcessTimeMsg((MSG_Time)msg);
        else if (ProcessMsgFN != null)
          ProcessMsgFN(msg, this);
      }
    }

    /// <summary>
    /// Order per pass: state transitions, then one handshake step or a time send, then receive,
    /// send, inactivity check and dispatch. Each later step is skipped once an earlier one has set
    /// Disposed, and dispatch runs only when Connected.
    /// </summary>
    private void Loop()
    {
      if (State == EState.BeforeDispose)
        State = EState.Disposed;
      if (State == EState.Disposed)
      {
        Dispose();
        return;
      }
      // During the handshake, received messages are read by the handshake steps through
      // GetNextMsg, since ProcessReceivedMsg does not run until Connected.
      if (State == EState.Initialization && ServerSide == true)
        InitializeServerConnection();
      else if (State == EState.Initialization && ServerSide == false)
        InitializeClientConnection();
      else if (State == EState.Connected)
        SendTime();

      if (State != EState.Disposed)
        ReceiveData();
      if (State != EState.Disposed)
        SendMesages();
      if (State != EState.Disposed)
        CheckIfGhoust();
      if (State == EState.Connected)
        ProcessReceivedMsg();

      // Blocks for up to 50 ms, returning at once when a high-priority message is queued.
      AREvent.WaitOne(50);
    }

    private void InitializeServerConnection()
    {
      switch (ConnProgressServer)
      {
        case EConnectionProgressSS.Begin:
          ISC_Begin();
          break;
        case EConnectionProgressSS.SendRSAKey:
          ISC_SendRSAKey();
          break;
        case EConnectionProgressSS.WaitForSimetricKey:
          ISC_WaitForSimetricKey();
          break;
        case EConnectionProgressSS.SendHello:
          ISC_SendHello();
          break;
        case EConnectionProgressSS.ExtendedAuthorization:
          ISC_ExtendedAuthorization();
          break;
      }
    }

    private void ISC_Begin()
    {
      if (UsingSSL == true)
      {
        try
        {
          // Server authentication with _Cert and no client certificate, over TLS 1.0 to 1.2, with
          // revocation checking on; on failure it marks Disposed and rethrows.
          SSLStream = new SslStream(TCPClient.GetStream(), false);
          SSLStream.AuthenticateAsServer(_Cert, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, true);
        }
        catch
        {
          State = EState.Disposed;
          throw;
        }
      }
      ConnProgressServer = EConnectionProgressSS.SendRSAKey;
    }

    private void ISC_SendRSAKey()
    {
      MSG_RsaPublicKey msg = new MSG_RsaPublicKey();
      Encryptor.CreateRSAKeys();
      msg.S_RsaPublicKey = Encryptor.RsaPublicKey;
      AddToSendingQueue(msg);
      ConnProgressServer = EConnectionProgressSS.WaitForSimetricKey;
    }

    private void ISC_WaitForSimetricKey()
    {
      MsgBase msg = GetNextMsg();
      if (msg == null) return;

      if ((msg is MSG_EncryptedSymetricKey) == false)
      {
        State = EState.Disposed;
        return;
      }

      MSG_EncryptedSymetricKey msgcast = (MSG_EncryptedSymetricKey)msg;
      // Enable is called only after this key message has been decoded, so the message itself
      // passes through Encryptor before encryption is on.
      Encryptor.DecryptKey(msgcast.S_EncryptedKey);
      Encryptor.Enable();
      ConnProgressServer = EConnectionProgressSS.SendHello;
    }

    private void ISC_SendHello()
    {
      MSG_Hello msg = new MSG_Hello();
      msg.S_SrvVerssion = this.ServerVersion_;
      msg.S_SrvTime = DateTime.UtcNow;
      AddToSendingQueue(msg);

      // Runs before extended authorization, so State is still Initialization during this callback.
      if (NewClientConnectedFN != null)
        NewClientConnectedFN(this);

      ConnProgressServer = EConnectionProgressSS.ExtendedAuthorization;
    }

    private void ISC_ExtendedAuthorization()
    {
      // Without an authorization callback the connection counts as Connected as soon as the hello
      // is queued.
      if (ExtendedAuthorizationFN == null)
      {
        State = EState.Connected;
        return;
      }

      MsgBase msg = GetNextMsg();
      State = ExtendedAuthorizationFN(msg, this);
      // Only the server restarts its time-send interval here after authorization.
      if (State == EState.Connected) TOSendingTime.Reset();
    }

    private void InitializeClientConnection()
    {
      switch (ConnProgressClient)
      {
        case EConnectionProgressCS.Begin:
          ICC_Begin();
          break;
        case EConnectionProgressCS.WaitForRSAKey:
          ICC_WaitForRSAKey();
          break;
        case EConnectionProgressCS.SendSimetricKey:
          ICC_SendSimetricKey();
          break;
        case EConnectionProgressCS.WaitForHello:
          ICC_WaitForHello();
          break;
        case EConnectionProgressCS.ExtendedAuthorization:
          ICC_ExtendedAuthorization();
          break;
      }
    }

    private void ICC_Begin()
    {
      if (UsingSSL == true)
      {
        try
        {
          // Validates the server through ValidateServerCertificate against _CertServerName, with
          // no client certificates and no revocation check.
          SSLStream = new SslStream(TCPClient.GetStream(), false, new RemoteCertificateValidationCallback(ValidateServerCertificate), null);
          SSLStream.AuthenticateAsClient(_CertServerName, null, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
        }
        catch
        {
          State = EState.Disposed;
          throw;
        }
      }
      ConnProgressClient = EConnectionProgressCS.WaitForRSAKey;
    }

    private void ICC_WaitForRSAKey()
    {
      MsgBase msg = GetNextMsg();
      if (msg == null) return;

      if ((msg is MSG_RsaPublicKey) == false)
      {
        State = EState.Disposed;
        return;
      }

      MSG_RsaPublicKey msgcast = (MSG_RsaPublicKey)msg;
      // The client keeps the server's public key to encrypt the symmetric key in the next step.
      Encryptor.RsaPublicKey = msgcast.S_RsaPublicKey;
      ConnProgressClient = EConnectionProgressCS.SendSimetricKey;
    }

    private void ICC_SendSimetricKey()
    {
      Encryptor.CreateSimmetricKey();
      MSG_EncryptedSymetricKey msg = new MSG_EncryptedSymetricKey();
      msg.S_EncryptedKey = Encryptor.EncryptedKey();
      AddToSendingQueue(msg);
      // The key message is only queued at this point; SendMesages writes it later in the same Loop
      // pass.
      Encryptor.EnableOnDecode();
      ConnProgressClient = EConnectionProgressCS.WaitForHello;
    }

    private void ICC_WaitForHello()
    {
      MsgBase msg = GetNextMsg();
      if (msg == null) return;

      if ((msg is MSG_Hello) == false)
      {
        State = EState.Disposed;
        return;
      }

      MSG_Hello msgcast = (MSG_Hello)msg;
      ServerVersion = msgcast.S_SrvVerssion;
      // The offset includes the time the hello spent in transit and in the queues.
      EndpointTimeOffset = msgcast.S_SrvTime - DateTime.UtcNow;

      if (NewClientConnectedFN != null)
        NewClientConnectedFN(this);

      ConnProgressClient = EConnectionProgressCS.ExtendedAuthorization;
    }

    private void ICC_ExtendedAuthorization()
    {
      if (ExtendedAuthorizationFN == null)
      {
        State = EState.Connected;
        return;
      }
      MsgBase msg = GetNextMsg();
      State = ExtendedAuthorizationFN(msg, this);
    }

    public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
      // Accepts a certificate only when there are no policy errors; any other result is printed to
      // the console and rejected.
      if (sslPolicyErrors == SslPolicyErrors.None) return true;
      Console.WriteLine("Server certificate error: {0}", sslPolicyErrors);
      return false;
    }

    private void SendTime()
    {
      // Runs only while Connected, on both ends; the receiving side updates its offset in
      // ProcessTimeMsg.
      if (TOSendingTime.IsTimeout() == false) return;

      MSG_Time msg = new MSG_Time();
      msg.S_Time = DateTime.UtcNow;
      AddToSendingQueue(msg);
    }

    private void ProcessTimeMsg(MSG_Time tMsg)
    {
      EndpointTimeOffset = tMsg.S_Time - DateTime.UtcNow;
    }
    #endregion
  }
}
