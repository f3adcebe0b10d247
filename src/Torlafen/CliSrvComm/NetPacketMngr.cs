using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using FentaTo.Communication;

namespace Torlafen.CliSrvComm
{
    /// <summary>A packet whose class the receiver does not know (its Type is Uknow).</summary>
    public class UnknownPacket : NetPacket
    {
        public static uint ClassID = 0x000400FF;
        public uint ReceivedClassID;
        public override PacketType Type { get { return PacketType.Uknow; } }
    }

    /// <summary>
    /// One client connection of a server channel. Each packet travels as a 4-byte little-endian
    /// length and the packet's MsgBase bytes. The client opens with its RSA public key; the server
    /// answers with an AES key and IV encrypted with it (CreateSimmetricKeys, EncryptKeys) and from
    /// then on (StartEncrypt) every packet's bytes are AES-CBC encrypted both ways.
    /// </summary>
    public abstract class NetPacketMngrBase : IDisposable
    {
        /// <summary>
        /// State of the connection. Started/Normal: open; the session states a channel keeps in
        /// mStatus (Authorized/cWork, WaitingForEnd/cStopConnection, FailDisconected) are not seen
        /// through ClientStatus, which says only whether the connection still runs.
        /// </summary>
        public enum Status
        {
            Started = 0,
            Normal = Started,
            Authorized = 1,
            cWork = Authorized,
            WaitingForEnd = 2,
            cStopConnection = WaitingForEnd,
            FailDisconected = 3,
            Stopped = 4,
            Error = Stopped,
            Terminated = Stopped,
        }

        const int MaxPacketSize = 16 * 1024 * 1024;
        const int ReadTimeoutMs = 15000;

        protected Status mStatus = Status.Started;
        protected volatile bool mConnected;
        protected TcpClient mClient;
        protected NetworkStream mStream;
        readonly Queue<NetPacket> mSendQueue = new Queue<NetPacket>();
        readonly object mSendLock = new object();
        Aes mAes;
        bool mEncrypted;

        /// <summary>Set once an unknown packet was logged, so it is logged once a client.</summary>
        public bool UnknownDataReceived;
        /// <summary>The channel's log object (LogBridge.GetLogObject()).</summary>
        public object Log;
        public bool QueueStatsActive;

        public string RemoteAddr { get; private set; }

        public Status ClientStatus
        {
            get { return mConnected ? Status.Normal : Status.Stopped; }
        }

        public bool IsDataEncrypted { get { return mEncrypted; } }

        public int QueueSize
        {
            get { lock (mSendLock) return mSendQueue.Count; }
        }

        public void SetConnection(TcpClient client)
        {
            mClient = client;
            mStream = client.GetStream();
            mStream.ReadTimeout = ReadTimeoutMs;
            RemoteAddr = client.Client.RemoteEndPoint == null ? "" : client.Client.RemoteEndPoint.ToString();
            mConnected = true;
        }

        public void AddToSendingQueue(NetPacket packet)
        {
            lock (mSendLock)
                mSendQueue.Enqueue(packet);
        }

        /// <summary>Sends what waits in the queue; false when the connection failed.</summary>
        protected bool SendQueued()
        {
            while (true)
            {
                NetPacket p;
                lock (mSendLock)
                {
                    if (mSendQueue.Count == 0) return true;
                    p = mSendQueue.Dequeue();
                }
                if (!SendPacket(p)) return false;
            }
        }

        protected void CreateSimmetricKeys()
        {
            mAes = Aes.Create();
            mAes.Mode = CipherMode.CBC;
            mAes.Padding = PaddingMode.PKCS7;
            mAes.GenerateKey();
            mAes.GenerateIV();
        }

        /// <summary>The session key and IV encrypted with the client's RSA public key (XML).</summary>
        protected void EncryptKeys(string rsaPublicKeyXml, out byte[] key, out byte[] iv)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(rsaPublicKeyXml);
                key = rsa.Encrypt(mAes.Key, false);
                iv = rsa.Encrypt(mAes.IV, false);
            }
        }

        protected void StartEncrypt()
        {
            if (mAes == null)
                throw new InvalidOperationException("No session key.");
            mEncrypted = true;
        }

        /// <summary>Sends one packet now; false when the connection failed.</summary>
        protected bool SendPacket(NetPacket packet)
        {
            try
            {
                byte[] buff = new byte[256];
                int len = packet.Serialize(ref buff, 0);
                byte[] payload = new byte[len];
                Array.Copy(buff, payload, len);
                if (mEncrypted)
                    using (var enc = mAes.CreateEncryptor())
                        payload = enc.TransformFinalBlock(payload, 0, payload.Length);

                byte[] frame = new byte[4 + payload.Length];
                BitConverterEx.GetBytes(payload.Length, frame, 0);
                Array.Copy(payload, 0, frame, 4, payload.Length);
                lock (mStream)
                    mStream.Write(frame, 0, frame.Length);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }

        /// <summary>
        /// The next packet, or null when none came within a short wait.
        /// Throws ConnCloseException when the peer closed the connection.
        /// </summary>
        protected NetPacket ReceivePacket()
        {
            if (mClient == null || !mConnected)
                throw new ConnCloseException("Connection is closed.");
            if (mClient.Available == 0)
            {
                if (!mClient.Client.Poll(50000, SelectMode.SelectRead))
                    return null;
                if (mClient.Available == 0)
                    throw new ConnCloseException(string.Format("Client {0} closed the connection.", RemoteAddr));
            }

            byte[] lenBuff = ReadExactly(4);
            int len = BitConverter.ToInt32(lenBuff, 0);
            if (len <= 0 || len > MaxPacketSize)
                throw new InvalidDataException("Packet length out of range: " + len);
            byte[] payload = ReadExactly(len);
            if (mEncrypted)
                using (var dec = mAes.CreateDecryptor())
                    payload = dec.TransformFinalBlock(payload, 0, payload.Length);

            try
            {
                int size;
                NetPacket p = MsgBase.Deserialize(payload, 0, out size) as NetPacket;
                return p ?? new UnknownPacket { ReceivedClassID = BitConverter.ToUInt32(payload, 0) };
            }
            catch (UnknownClassIDException e)
            {
                return new UnknownPacket { ReceivedClassID = e.ClassID };
            }
        }

        byte[] ReadExactly(int count)
        {
            byte[] b = new byte[count];
            int got = 0;
            while (got < count)
            {
                int n = mStream.Read(b, got, count - got);
                if (n <= 0)
                    throw new ConnCloseException(string.Format("Client {0} closed the connection.", RemoteAddr));
                got += n;
            }
            return b;
        }

        protected void CloseConnection()
        {
            mConnected = false;
            try
            {
                if (mClient != null) mClient.Close();
            }
            catch (Exception) { }
        }

        public virtual void Dispose()
        {
            CloseConnection();
            if (mAes != null)
            {
                mAes.Dispose();
                mAes = null;
            }
        }
    }

    /// <summary>
    /// A connection served by its own thread: it calls ProcessFromThread (which reads and answers
    /// one packet) and sends the queued packets, until the channel sets mStatus to WaitingForEnd
    /// (the queue is sent first) or FailDisconected, or Dispose is called.
    /// </summary>
    public abstract class NetPacketMngrThread : NetPacketMngrBase
    {
        Thread mThread;
        volatile bool mStop;

        protected abstract void ProcessFromThread();

        public void Start()
        {
            if (mClient == null)
                throw new InvalidOperationException("SetConnection first.");
            mStop = false;
            mThread = new Thread(Run);
            mThread.IsBackground = true;
            mThread.Name = GetType().Name + " " + RemoteAddr;
            mThread.Start();
        }

        void Run()
        {
            try
            {
                while (!mStop && mConnected)
                {
                    ProcessFromThread();
                    if (mStatus == Status.FailDisconected)
                        break;
                    if (!SendQueued())
                        break;
                    if (mStatus == Status.WaitingForEnd)
                        break;
                }
            }
            finally
            {
                CloseConnection();
            }
        }

        public override void Dispose()
        {
            mStop = true;
            base.Dispose();
            if (mThread != null && mThread != Thread.CurrentThread)
                mThread.Join(2000);
        }
    }
}
