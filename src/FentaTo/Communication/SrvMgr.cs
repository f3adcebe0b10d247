/*
 * Accepts incoming connections and gives each a server-side CommClient. Start loads the
 * certificate named by CertThumbprint, if one is set, then starts the listener and the worker
 * thread. On every loop pass the thread accepts all pending sockets, wraps each one with the
 * certificate, server version and new-client callback, starts it and adds it to ClientList, then
 * removes clients that have disposed themselves. Settings apply only to clients accepted after
 * they change. Stop stops listening, stops every tracked client and disposes the thread.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Net;
using FentaTo.Threads;
using FentaTo.Log;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;

namespace FentaTo.Communication
{
  public class SrvMgr
  {
    TcpListener TCPListener;
    CommClient.DNewClientConnected NewClientConnectedFN;

    ThreadBase WorkerThread;
    List<CommClient> ClientList = new List<CommClient>();
    public string CertThumbprint = "";
    X509Certificate2 Cert;
    public UInt32 ServerVersion { get; set; }
    uint ServerVersion_ = 16842753;
    public int LowPrioritySendingDelayMS { get; set; }

    public SrvMgr(string objName, int listeningTcpPort)
      : this(objName, listeningTcpPort.ToString())
    {
    }

    public SrvMgr(string objName, string listeningTcpPortWithIP)
    {
      string[] tab = listeningTcpPortWithIP.Split(':');
      IPEndPoint iPEndPoint;
      if (tab.Length == 1)
        iPEndPoint = new IPEndPoint(IPAddress.Any, int.Parse(tab[0]));
      else
        iPEndPoint = new IPEndPoint(IPAddress.Parse(tab[0]), int.Parse(tab[1]));

      TCPListener = new TcpListener(iPEndPoint);
      LowPrioritySendingDelayMS = 50;
      WorkerThread = new ThreadBase();
      WorkerThread.AddLoopFunction(Loop);
      WorkerThread.Name = objName;
    }

    public void Start()
    {
      // Searches the LocalMachine personal store; a certificate matches when its thumbprint
      // appears anywhere in CertThumbprint, ignoring case, and the last match wins. If none
      // matches it throws before the listener starts.
      if (CertThumbprint != "")
      {
        X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
        store.Open(OpenFlags.OpenExistingOnly);

        string ThumbprintsInStore = "";
        foreach (var item in store.Certificates)
        {
          ThumbprintsInStore += item.Thumbprint + ", ";
          if (CertThumbprint.ToUpper().IndexOf(item.Thumbprint.ToUpper()) >= 0)
            Cert = item;
        }
        store.Close();
        if (Cert == null)
          throw new Exception("Certificate for SSL not found in store. SearchingCertThumbprint=" + CertThumbprint + " ThumbprintsInStore=" + ThumbprintsInStore);
      }
      TCPListener.Start();
      WorkerThread.Init();
    }

    public void Stop()
    {
      TCPListener.Stop();
      foreach (CommClient item in ClientList)
      {
        item.Stop();
      }
      WorkerThread.Dispose();
    }

    public void SetNewClientConnectedFN(CommClient.DNewClientConnected newClientConnectedFN) { this.NewClientConnectedFN = newClientConnectedFN; }

    private void Loop()
    {
      CheckPending();
      RemoveGhoustClients();
      EncoderDecoder.MakeRSAKeys();
      Thread.Sleep(5);
    }

    private void CheckPending()
    {
      while (TCPListener.Pending())
      {
        TcpClient tcpClient = TCPListener.AcceptTcpClient();
        if (tcpClient == null) continue;

        // Server side, with a 31-second limit on time without traffic.
        CommClient cc = new CommClient(tcpClient, true, 31, LowPrioritySendingDelayMS);
        cc.Cert = Cert;
        // ServerVersion is 0 unless set, and that 0 still replaces the CommClient default.
        cc.ServerVersion = (int)ServerVersion;
        if (NewClientConnectedFN != null)
          cc.SetNewClientConnectedFN(NewClientConnectedFN);
        Logs.Log(Logs.LogLevel.Information, "SrvMgr.CheckPending; New TCP accepted. OBJ_ID={0}; FROM={1}", cc.ID, cc.GetRemoteEndPoint().ToString());
        cc.Start();
        ClientList.Add(cc);
      }
    }

    /// <summary>
    /// After RemoveAt, stepping the index back ensures the element shifted into position i is also
    /// checked.
    /// </summary>
    private void RemoveGhoustClients()
    {
      for (int i = 0; i < ClientList.Count; i++)
      {
        if (ClientList[i].IsDisposed == true)
        {
          ClientList.RemoveAt(i);
          i--;
        }
      }
    }

  }
}
