/*
 * Runs a device module whose devices connect over TCP. Start opens a listener on the configured
 * port before the base start. Each WorkLoop pass drains confirmations, accepts new connections
 * into a list of unidentified ones, and drops entries that gained a serial or stayed silent too
 * long. It then reads every socket into one shared buffer and hands the bytes to DataReceived,
 * then may send SMS commands to quiet devices, then sleeps. Other modules ask by message for
 * device status lists or for bytes to be written to a device's socket. Listing, sending,
 * accepting, pruning and reading hold LockerWork.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.SrvTools;
using Torlafen.DataTypes;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using Torlafen.CliSrvComm;
using Torlafen.SMS;


namespace Torlafen.ASDevices
{
    public abstract class TcpDevice : DeviceBase
    {
        private TcpListener TCPPacketListener;
        /// <summary>
        /// Accepted connections that have not yet reported a serial; CheckGhoustClients prunes it
        /// on every pass.
        /// </summary>
        readonly List<TcpDevInfo> UnknownTcpDevInfoList = new List<TcpDevInfo>();
        /// <summary>
        /// One 8192-byte buffer shared by all sockets. The next read overwrites it, so DataReceived
        /// must finish with the bytes before returning.
        /// </summary>
        private Byte[] BuffForData = new byte[8192];
        /// <summary>
        /// Start reads TCPListenPort.Value and WorkLoop reads WorkThreadPause.Value, but this class
        /// never assigns either, so subclasses must set them before Start.
        /// </summary>
        protected Config<int> TCPListenPort;
        protected Config<int> WorkThreadPause;
        protected Config<string> SmsGateAddr;
        protected Config<int> SmsGatePort;
        protected Config<bool> R1_Disconnected_BySMS_ON;

        public TcpDevice(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData) : base(msgManager, dbDevCfg, dbData)
        {
            SmsGateAddr = new Config<string>(16004u, "SMSAddr", "", this);
            SmsGatePort = new Config<int>(16005u, "SMSPort", 0, this);
            // Defaults to true, which enables the SMS step in CheckDisconnectedDevices.
            R1_Disconnected_BySMS_ON = new Config<bool>(11005u, "R1_Disconnected_BySMS_ON", true, this);
        }

        public override void Start()
        {
            // The listener takes connections on every local address. ReuseAddress is set before
            // the listener starts, and the listener starts before base.Start, so CheckNewClients
            // has a live listener.
            TCPPacketListener = new TcpListener(IPAddress.Any, TCPListenPort.Value);
            TCPPacketListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
            TCPPacketListener.Start();
            base.Start();
        }

        public override void Stop()
        {
            // The base module stops first, then records are stored, and the listener is closed
            // last.
            base.Stop();
            StoreDIData();
            if (TCPPacketListener != null)
                TCPPacketListener.Stop();
        }

        protected override void DoNextMsg(ModuleBase.MsgBox msgBox)
        {
            switch (msgBox.Msg)
            {
                case Msg.MSG_Devices_Request:
                    SendDevicesInfo((ModuleType)msgBox.ParamList[0], msgBox.ParamList[1], (string)msgBox.ParamList[2]); break;
                case Msg.MSG_SendDataToDevice:
                    SendToDevice((ModuleType)msgBox.ParamList[0], msgBox.ParamList[1], (UInt64)msgBox.ParamList[2],
                        (byte[])msgBox.ParamList[3]); break;
            }
            // Every message also goes to DeviceBase. For MSG_DeviceHasBeenChanged the
            // configuration is refreshed first, then the new list for all databases ("#") goes to
            // ClientMsgProcessor.
            base.DoNextMsg(msgBox);

            if (msgBox.Msg == Msg.MSG_DeviceHasBeenChanged)
                SendDevicesInfo(ModuleType.ClientMsgProcessor, null, "#");
        }

        /// <summary>
        /// Unidentified connections are always included. "#" adds every record; any other name adds
        /// records whose database name matches, ignoring case under the current culture. The reply
        /// carries this module's device type and the original sender.
        /// </summary>
        private void SendDevicesInfo(ModuleType mt, object sender, string dbName)
        {
            List<DeviceInfo> dil;
            lock (LockerWork)
            {
                dil = new List<DeviceInfo>();
                foreach (TcpDevInfo tdi in UnknownTcpDevInfoList)
                {
                    dil.Add(GetDeviceInfo(tdi));
                }
                foreach (List<DevInfo> ilist in DevInfoList.Values)
                {
                    foreach (DevInfo di in ilist)
                    {
                        if (dbName == "#")
                            dil.Add(GetDeviceInfo(di));
                        else if (di.DevCfg != null && di.DevCfg.DatabaseInfo != null && di.DevCfg.DatabaseInfo.Name.Equals(dbName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            dil.Add(GetDeviceInfo(di));
                        }
                    }
                }

                MsgManager.SendToModuleType(mt, Msg.MSG_Devices_Info, GetDeviceType(), dil, sender);
            }
        }

        /// <summary>
        /// The result starts as DeviceNotFount and becomes OK at the first successful write. A
        /// write that throws is swallowed and the next TcpDevInfo is tried. The reported type comes
        /// from the last TcpDevInfo examined, and the confirmation is always sent, outside the
        /// lock.
        /// </summary>
        private void SendToDevice(ModuleType mt, object sender, ulong sn, byte[] data)
        {
            int serr = (int)DeviceSendingError.DeviceNotFount;
            DeviceType dt = DeviceType.None;

            List<DevInfo> dil;
            lock (LockerWork)
            {
                if (DevInfoList.TryGetValue(sn, out dil))
                {
                    foreach (DevInfo di in dil)
                    {
                        if (di is TcpDevInfo)
                        {
                            dt = di.DevType;
                            if (((TcpDevInfo)di).TCPClient != null)
                            {
                                try
                                {
                                    ((TcpDevInfo)di).TCPClient.GetStream().Write(data, 0, data.Length);
                                    serr = (int)DeviceSendingError.OK;
                                    break;
                                }
                                catch { }
                            }
                        }
                    }
                }
            }

            MsgManager.SendToModuleType(mt, Msg.MSG_SendDataToDevice_Confirm, sender, serr, sn, dt);
        }


        protected override void WorkLoop()
        {
            CheckConfirmationList();
            CheckNewClients();
            CheckGhoustClients();
            ReceiveData();
            CheckDisconnectedDevices();
            Thread.Sleep(WorkThreadPause.Value);
        }

        private void CheckNewClients()
        {
            // Accepts every pending connection in one pass. Each gets a new record from
            // GetDevInfo, so subclasses must return a TcpDevInfo there. The record stores the
            // connection time and remote endpoint, and ClientMsgProcessor is told of the new
            // connection.
            while (TCPPacketListener.Pending())
            {
                TcpClient tc = TCPPacketListener.AcceptTcpClient();
                lock (LockerWork)
                {
                    if (tc != null)
                    {
                        TcpDevInfo tdi = (TcpDevInfo)GetDevInfo();
                        tdi.TCPClient = tc;
                        tdi.ConnectedTime = DateTime.Now;
                        IPEndPoint ipep = (IPEndPoint)tc.Client.RemoteEndPoint;
                        tdi.RemoteAddr = ipep.Address.Address;
                        tdi.RemotePort = ipep.Port;
                        UnknownTcpDevInfoList.Add(tdi);
                        MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, Msg.MSG_Device_Connectivity_Change, GetDeviceInfo(tdi));
                    }
                }
            }
        }
        private void CheckGhoustClients()
        {
            lock (LockerWork)
            {
                for (int i = 0; i < UnknownTcpDevInfoList.Count; i++)
                {
                    TcpDevInfo tdi = UnknownTcpDevInfoList[i];
                    // Entries that gained a serial or lost their client are removed without
                    // notice.
                    if (tdi.SerialNumber > 0 || tdi.TCPClient == null)
                    {
                        UnknownTcpDevInfoList.RemoveAt(i);
                        i--;
                        continue;
                    }
                    // Still no serial 181 seconds after connecting exceeds 180, so the entry is
                    // disconnected, reported and removed; i-- keeps the next entry from being
                    // skipped.
                    if (tdi.SerialNumber == 0 && DateTime.Now - tdi.ConnectedTime > TimeSpan.FromSeconds(180))
                    {
                        tdi.Disconnect();
                        MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, Msg.MSG_Device_Connectivity_Change, GetDeviceInfo(tdi));
                        UnknownTcpDevInfoList.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
        
        private void CheckDisconnectedDevices()
        {
            foreach (List<DevInfo> dil in DevInfoList.Values)
            {
                foreach (DevInfo di in dil)
                {
                    // Only TCP records with an active configuration and an active phone go on, and
                    // only while the switch is on. Every other TCP record has ResetSMSCount
                    // cleared.
                    if (di is TcpDevInfo == false || di.DevCfg == null || !di.DevCfg.IsActive || !di.DevCfg.IsPhoneActive || !R1_Disconnected_BySMS_ON.Value)
                    {
                        if (di is TcpDevInfo)
                            ((TcpDevInfo)di).ResetSMSCount = 0;
                        continue;
                    }

                    // Only the Goo device type is handled. That branch casts the record to
                    // GosafeDevInfo and this module to DeviceGosafe.
                    if (((TcpDevInfo)di).DevType == DeviceType.Goo)
                    {
                        // Caps SMS commands at six per record; this counter is never lowered here.
                        if (((GosafeDevInfo)di).R1_Disconnected_BySMS_Count >= 6)
                            continue;

                        // A device counts as quiet after 1800 s without data, or after 300 s if
                        // ignition was last seen on.
                        TimeSpan ts = TimeSpan.FromSeconds(1800);

                        if(((TcpDevInfo)di).LastIgnitionOn)
                            ts = TimeSpan.FromSeconds(300);

                        // Recent data means no SMS. If one was already sent and a Bin01 arrived
                        // within the window, ResetSMSCount clears so another SMS is allowed later.
                        if (((TcpDevInfo)di).LastReceivingTime > DateTime.MinValue)
                        {
                            if (DateTime.Now - ((TcpDevInfo)di).LastReceivingTime < ts)
                            {
                                if (((TcpDevInfo)di).ResetSMSCount >= 1 && DateTime.Now - ((GosafeDevInfo)di).LastBin01Time < ts)
                                    ((TcpDevInfo)di).ResetSMSCount = 0;
                                continue;
                            }
                        }

                        // With one SMS outstanding, no further SMS goes out until recent data
                        // clears the count.
                        if (((TcpDevInfo)di).ResetSMSCount >= 1)
                        {
                            continue;
                        }

                        // Also waits a full window after the previous SMS. Example: ignition on
                        // and data 6 minutes old gives 360 s, more than 300. A count of 0 and a
                        // last SMS 20 minutes ago sends now, and the count becomes 1.
                        if (((TcpDevInfo)di).ResetSMSCount >= 0 && DateTime.Now - ((TcpDevInfo)di).LastSMSTime < ts)
                        {
                            continue;
                        }

                        ((TcpDevInfo)di).LastSMSTime = DateTime.Now;
                        ((TcpDevInfo)di).ResetSMSCount += 1;

                        // The time and count are updated before sending, so a failed send still
                        // waits a window. The message is sent over UDP to the gateway. The six-SMS
                        // counter rises and a log line is written only if Send does not throw; all
                        // errors are swallowed.
                        SMSData smsd = new SMSData(((TcpDevInfo)di).DevCfg.PhoneNr, "*HQ,0000000000,R1,130101#", ((TcpDevInfo)di).DevCfg.DatabaseInfo.Name, (long)((TcpDevInfo)di).SerialNumber);
                        byte[] spck = smsd.GetMessageBuff();

                        UdpClient udpClient = new UdpClient();
                        try
                        {
                            udpClient.Send(spck, spck.Length, SmsGateAddr.Value, SmsGatePort.Value);
                            ((GosafeDevInfo)di).R1_Disconnected_BySMS_Count += 1;
                            byte[] bm = System.Text.Encoding.ASCII.GetBytes((string.Format("{0}\tR1_Disconnected_BySMS\t{1}\t{2}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), (((TcpDevInfo)di).SerialNumber), ((GosafeDevInfo)di).R1_Disconnected_BySMS_Count)));
                            ((DeviceGosafe)this).R1_Disconnected_BySMS_File.Write(bm, 0, bm.Length);
                            ((DeviceGosafe)this).R1_Disconnected_BySMS_File.Flush();
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Two passes: unidentified connections, then identified records. A socket is read only
        /// when Available &gt; 0, up to 8192 bytes. Goo modules call DataReceived on every pass,
        /// even with rc 0; other types only after a read. A read error records the cause and
        /// disconnects the record.
        /// </summary>
        private void ReceiveData()
        {
            lock (LockerWork)
            {
                for (int i = 0; i < UnknownTcpDevInfoList.Count; i++)
                {
                    TcpDevInfo tdi = UnknownTcpDevInfoList[i];
                    try
                    {
                        int rc = 0;
                        if (tdi.TCPClient != null && tdi.TCPClient.Available > 0)
                        {
                            rc = tdi.TCPClient.GetStream().Read(BuffForData, 0, BuffForData.Length);
                            tdi.LastReceivingTime = DateTime.Now;
                            // A copy of the received bytes goes to ClientMsgProcessor for test
                            // use, except for the three module types listed. Unidentified
                            // connections are sent with serial 0.
                            if (rc > 0 && GetModuleType() != ModuleType.ParkingSensor_POSC && GetModuleType() != ModuleType.Device_Coban && GetModuleType() != ModuleType.Device_Atrack)
                            {
                                byte[] bbff = new byte[rc];
                                Array.Copy(BuffForData, bbff, rc);
                                MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, Msg.MSG_DataForTestUse, GetDeviceType(), 0UL, bbff);
                            }
                            if (GetDeviceType() != DeviceType.Goo)
                                DataReceived(BuffForData, rc, tdi);
                        }
                        if (GetDeviceType() == DeviceType.Goo)
                            DataReceived(BuffForData, rc, tdi);
                    }
                    catch (Exception exc)
                    {
                        tdi.SetError(DevErrorCause.ReceivingError, "Receiving error: " + exc.ToString());
                        tdi.Disconnect();
                        
                    }
                }
                foreach (List<DevInfo> dil in DevInfoList.Values)
                {
                    foreach (DevInfo di in dil)
                    {
                        TcpDevInfo tdi = di as TcpDevInfo;

                        // Records that are not TcpDevInfo have no socket to read.
                        if (tdi == null)
                        {
                            continue;
                        }

                        try
                        {
                            int rc = 0;
                            if (tdi.TCPClient != null && tdi.TCPClient.Available > 0)
                            {
                                rc = tdi.TCPClient.GetStream().Read(BuffForData, 0, BuffForData.Length);
                                tdi.LastReceivingTime = DateTime.Now;
                                if (rc > 0)
                                {
                                    if (GetModuleType() != ModuleType.ParkingSensor_POSC && GetModuleType() != ModuleType.Device_Coban && GetModuleType() != ModuleType.Device_Atrack)
                                    {
                                        byte[] bbff = new byte[rc];
                                        Array.Copy(BuffForData, bbff, rc);
                                        MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, Msg.MSG_DataForTestUse, GetDeviceType(), tdi.SerialNumber, bbff);
                                    }
                                    // Records with a configuration also send Agregation a work
                                    // report with database name, database id, connection time and
                                    // now.
                                    if ((tdi.DevCfg != null))
                                    {
                                        MsgManager.SendToModuleType(ModuleType.Agregation, Msg.MSG_WorkReportr, tdi.DevCfg.DatabaseInfo.Name, tdi.DevCfg.IDinDB,
                                            tdi.ConnectedTime, DateTime.Now);                                        
                                    }
                                }
                                if (GetDeviceType() != DeviceType.Goo)
                                    DataReceived(BuffForData, rc, tdi);
                            }
                            if (GetDeviceType() == DeviceType.Goo)
                                DataReceived(BuffForData, rc, tdi);
                        }
                        catch (Exception exc)
                        {
                            tdi.SetError(DevErrorCause.ReceivingError, "Receiving error: " + exc.ToString());
                            tdi.Disconnect();

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hook for parsing received data; len can be 0 for Goo modules, which are called even when
        /// nothing was read.
        /// </summary>
        protected virtual void DataReceived(byte[] buff, int len, TcpDevInfo devInfo) {}

        protected override void CopyDevCfgToDevInfo()
        {
            base.CopyDevCfgToDevInfo();
        }

        /// <summary>
        /// Builds a snapshot for status lists. The state is Off when both the last data and the
        /// connection are over 20 minutes old, and Active when a configuration exists and is
        /// active. Example: connected 2 hours ago, last data 25 minutes ago, active configuration
        /// gives ActiveOff; an unidentified connection 5 minutes old gives InactiveOn.
        /// </summary>
        protected DeviceInfo GetDeviceInfo(DevInfo di)
        {
            DeviceInfo devInfo = new DeviceInfo();
            devInfo.ConnectedTime = di.ConnectedTime;
            if (di.DevCfg != null)
                devInfo.DBName = di.DevCfg.DatabaseInfo.Name;
            if (DateTime.Now - di.LastReceivingTime > TimeSpan.FromMinutes(20) && DateTime.Now - di.ConnectedTime > TimeSpan.FromMinutes(20))
            {
                if (di.DevCfg == null || !di.DevCfg.IsActive)
                    devInfo.Status = DeviceInfo.DevState.InactiveOff;
                else
                    devInfo.Status = DeviceInfo.DevState.ActiveOff;
            }
            else
            {
                if (di.DevCfg == null || !di.DevCfg.IsActive)
                    devInfo.Status = DeviceInfo.DevState.InactiveOn;
                else
                    devInfo.Status = DeviceInfo.DevState.ActiveOn;
            }
            devInfo.DevType = di.DevType;
            devInfo.DisconnectedTime = di.DisconnectedTime;
            devInfo.ErrorMsg = di.ErrorMsg;
            devInfo.LastErrorCause = di.LastErrorCause;
            devInfo.LastErrorTime = di.LastErrorTime;
            devInfo.LastReceivingTime = di.LastReceivingTime;
            devInfo.LastRecordTime = di.LastRecordTime;
            devInfo.SerialNumber = di.SerialNumber;
            devInfo.LastRecordType = di.LastRecordType;
            devInfo.LastAlarmsTime = di.LastAlarmsTime;
            devInfo.Alarms = di.Alarms;
            devInfo.RemoteAddr = di.RemoteAddr;
            devInfo.RemotePort = di.RemotePort;
            return devInfo;
        }
    }
}
