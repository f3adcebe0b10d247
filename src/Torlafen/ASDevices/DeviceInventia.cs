/*
 * Listens on two UDP ports, one for packets and one for events, and polls both from the work loop.
 * Each datagram is wrapped in a frame, checked and parsed, then forwarded to the archiving and
 * diagnostic modules and logged whatever the outcome of the checks. Port numbers go from the
 * module's Config settings into DevInventiaConfig in Reconfigure. DoConfig then opens or reopens
 * the listeners from those values, so Reconfigure has to run before WorkLoop or Stop use the
 * listeners.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Torlafen.Log;
using Torlafen.SharedObj;
using Torlafen.SharedObj.Inventia;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASDevices
{
    public class DeviceInventia : DeviceBase
    {
        private readonly DevInventiaConfig MainCfg;
        private UdpClient UDPPacketListener;
        private UdpClient UDPEventListener;
        /// <summary>
        /// Both port settings default to 0, and with 0 UdpClient binds to a port the operating
        /// system picks.
        /// </summary>
        private readonly Config<int> UDPPacketPort;
        private readonly Config<int> UDPEventPort;

        public DeviceInventia(ILogBase log, IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData) : base(msgManager, dbDevCfg, dbData)
        {
            MainCfg = new DevInventiaConfig();
            UDPPacketPort = new Config<int>(17000U, "DevInvPacketPort", 0, this);
            UDPEventPort = new Config<int>(17001U, "DevInvEventPort", 0, this);
        }

        /// <summary>
        /// The ports are read with the other modules' settings; the listeners are opened on them
        /// (again when a port changed).
        /// </summary>
        public override void Reconfigure()
        {
            base.Reconfigure();
            // The cast keeps only the low 16 bits, so a configured 70000 becomes port 4464.
            MainCfg.UDPPacketPort.Value = (ushort)UDPPacketPort.Value;
            MainCfg.UDPEventPort.Value = (ushort)UDPEventPort.Value;
            DoConfig();
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.DevInventia;
        }

        public override void Stop()
        {
            base.Stop();

            // Both listeners are created in DoConfig, which Reconfigure runs before the start.
            UDPPacketListener.Close();
            UDPEventListener.Close();
        }

        protected override DevInfo GetDevInfo()
        {
            return new InventiaDevInfo();
        }

        /// <summary>
        /// Each pass drains both sockets without blocking, then sleeps 5 ms so an idle loop does
        /// not spin.
        /// </summary>
        protected override void WorkLoop()
        {
            ReceiveData(UDPPacketListener);
            ReceiveData(UDPEventListener);
            Thread.Sleep(5);
        }

        /// <summary>
        /// Checking Available before each Receive keeps the call from blocking; the loop ends once
        /// no datagram is queued.
        /// </summary>
        private void ReceiveData(UdpClient udpClient)
        {
            while (udpClient.Available > 0)
            {
                // Receive overwrites ipEp with the sender's address, so the port set here does not
                // decide which datagrams are read.
                IPEndPoint ipEp = new IPEndPoint(IPAddress.Any, (int)MainCfg.UDPPacketPort.Value);
                try
                {
                    byte[] buff = udpClient.Receive(ref ipEp);
                    InventiaFrame invFr = new InventiaFrame();
                    invFr.SetData(buff, ipEp);

                    if (invFr.CheckFrame())
                    {
                        if (invFr.Parse())
                        {
                        }
                    }

                    // Frames are forwarded even when CheckFrame or Parse return false.
                    MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, invFr);
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, invFr);

                    LogMgr.Log(LogMgr.LogLevel.Information, invFr.ToString());
                }
                catch (Exception ex)
                {
                    // A failure on one datagram is logged and the loop goes on with the next
                    // queued datagram.
                    LogMgr.Log(LogMgr.LogLevel.Error, ex);
                }
            }
        }

        /// <summary>
        /// Both ports are parsed before either is assigned, so a missing key or a value outside 0
        /// to 65535 is logged, returns false and leaves both ports unchanged.
        /// </summary>
        protected bool ReadMainCfg(KeyValueConfigurationCollection config)
        {
            try
            {
                ushort packPort = UInt16.Parse(config["DevInvPacketPort"].Value);
                ushort evenPort = UInt16.Parse(config["DevInvEventPort"].Value);

                MainCfg.UDPPacketPort.Value = packPort;
                MainCfg.UDPEventPort.Value = evenPort;
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A listener is created when it does not exist yet or its port reports WasChange; the old
        /// socket is closed first so the port is released before the new bind.
        /// </summary>
        protected void DoConfig()
        {
            if (UDPPacketListener == null || MainCfg.UDPPacketPort.WasChange)
            {
                if (UDPPacketListener != null)
                {
                    UDPPacketListener.Close();
                    UDPPacketListener = null;
                }

                UDPPacketListener = new UdpClient((int)MainCfg.UDPPacketPort.Value);
            }

            if (UDPEventListener == null || MainCfg.UDPEventPort.WasChange)
            {
                if (UDPEventListener != null)
                {
                    UDPEventListener.Close();
                    UDPEventListener = null;
                }

                UDPEventListener = new UdpClient((int)MainCfg.UDPEventPort.Value);
            }

        }
    }

    /// <summary>
    /// Both ports start at 0 until Reconfigure fills them in.
    /// </summary>
    class DevInventiaConfig
    {
        public ConfigValue<ushort> UDPEventPort;
        public ConfigValue<ushort> UDPPacketPort;

        public DevInventiaConfig()
        {
            UDPPacketPort = new ConfigValue<ushort>(0);
            UDPEventPort = new ConfigValue<ushort>(0);
        }
    }
}
