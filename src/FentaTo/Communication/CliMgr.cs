/*
 * Keeps one outgoing connection to a server alive. A worker thread calls Loop every few
 * milliseconds. When no live CommClient exists and the retry timeout has elapsed, Loop opens a
 * TcpClient to Host:Port, wraps it in a client-side CommClient, copies the stored callbacks into
 * it and starts it. Callers set Host, Port and UsingSSL before Start and register callbacks
 * through the setters. SendMsg, IsConnected and the server version and time properties read
 * whichever CommClient is current and return defaults while there is none. Stop disposes the
 * worker thread, then stops and drops the client.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using FentaTo.Threads;
using FentaTo.Log;

namespace FentaTo.Communication
{
  public class CliMgr
  {
    public int Port = 1715;
    public string Host = "127.0.0.1";
    public bool UsingSSL = false;
    ThreadBase WorkerThread;
    /// <summary>
    /// Paces reconnection: CheckConnection makes a new attempt only when IsTimeout reports true.
    /// </summary>
    Timeout ConnectTryTimeout = new Timeout(60.4, Timeout.ETimeUnit.SEC, true);
    /// <summary>
    /// Replaced by CheckConnection whenever the previous client has disposed itself, so callers
    /// must not keep a reference across reconnects.
    /// </summary>
    CommClient CClient = null;

    CommClient.DExtendedAuthorization ExtendedAuthorizationFN = null;
    CommClient.DNewClientConnected NewClientConnectedFN = null;
    CommClient.DProcessMsg ProcessMsgFN = null;

    public CliMgr(string objName)
    {
      WorkerThread = new ThreadBase();
      WorkerThread.AddLoopFunction(Loop);
      WorkerThread.Name = objName;
    }
    public virtual void Start()
    {
      WorkerThread.Init();
    }

    public virtual void Stop()
    {
      WorkerThread.Dispose();
      if (CClient != null)
      {
        CClient.Stop();
      }
      CClient = null;
    }

    public void SetExtendedAuthorizationFN(CommClient.DExtendedAuthorization extendedAuthorizationFN)
    {
      ExtendedAuthorizationFN = extendedAuthorizationFN;
      // Also forwarded to a running client, because CheckConnection copies callbacks only when it
      // creates a client.
      if (CClient != null)
        CClient.SetExtendedAuthorizationFN(ExtendedAuthorizationFN);
    }

    public void SetNewClientConnectedFN(CommClient.DNewClientConnected newClientConnectedFN)
    {
      NewClientConnectedFN = newClientConnectedFN;
      if (CClient != null)
        CClient.SetNewClientConnectedFN(NewClientConnectedFN);
    }

    /// <summary>
    /// Only stored here; it reaches a CommClient when CheckConnection creates the next one.
    /// </summary>
    public void SetProcessMsgFN(CommClient.DProcessMsg processMsgFN) { this.ProcessMsgFN = processMsgFN; }

    public bool SendMsg(MsgBase msg)
    {
      // Nothing is held for a later connection: false means the message was dropped, and true
      // means it was queued, not that it was delivered.
      if (CClient == null || CClient.IsConnected == false) return false;
      CClient.AddToSendingQueue(msg);
      return true;
    }

    public int ServerVerssion
    {
      get
      {
        if (CClient == null) return 0;
        return CClient.ServerVersion;
      }
    }

    public DateTime ServerTimeUtc
    {
      get
      {
        if (CClient == null) return DateTime.MinValue;
        return CClient.EndpointTimeUtc;
      }
    }

    public bool IsConnected
    {
      get
      {
        if (CClient == null) return false;
        return CClient.IsConnected;
      }
    }

    private void Loop()
    {
      CheckConnection();
      Thread.Sleep(5);
      
    }

    private void CheckConnection()
    {
      // A client that exists and is not disposed, even one still in its handshake, blocks a new
      // attempt; a disposed one is replaced on the next timed-out check.
      if (CClient != null && CClient.IsDisposed == false) return;
      if (ConnectTryTimeout.IsTimeout() == false) return;

      try
      {
        var tcpClient = new TcpClient();
        tcpClient.Connect(Host, Port);
        if (tcpClient.Connected)
        {
          // Client side, with a 30-second limit on time without traffic before the CommClient
          // disposes itself.
          var commClient = new CommClient(tcpClient, false, 30);
          // A non-empty CertServerName switches the CommClient to SSL, and the server certificate
          // is checked against this name.
          if (this.UsingSSL == true) commClient.CertServerName = this.Host;
          commClient.SetNewClientConnectedFN(NewClientConnectedFN);
          commClient.SetExtendedAuthorizationFN(ExtendedAuthorizationFN);
          commClient.SetProcessMsgFN(ProcessMsgFN);
          CClient = commClient;
          CClient.Start();
        }
        Logs.Log(Logs.LogLevel.Trace, "Connected to server [before authorization]: {0}:{1}", Host, Port);
        return;
      }
      catch (Exception ex)
      {
        // A failed attempt is only logged, and the next attempt waits for ConnectTryTimeout.
        Logs.Log(Logs.LogLevel.Trace, ex, string.Format("Connection to server problem: {0}:{1}", Host, Port));
      }
    }
  }
}
