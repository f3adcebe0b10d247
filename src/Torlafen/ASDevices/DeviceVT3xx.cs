/*
 * Handles TCP devices that speak the VT300 protocol, following the same pattern as the Stepp
 * module but dispatching frames by command. DataReceived parses each chunk with the connection's
 * VT300FrameMngr and reports a parse failure as a bad packet. It then returns early when there are
 * no frames, or, after serial checking, when no configuration is ready. Each frame with Undefined
 * status is then handled by command: Power frames are confirmed, Measure2 and Alert frames are
 * converted, and MeasureAsk frames are converted and then confirmed. Converted data collect in one
 * packet that is queued once after the loop, and every frame is archived and sent to diagnostics.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.SharedObj.VT300;
using Torlafen.SharedObj;

namespace Torlafen.ASDevices
{
    public class DeviceVT3xx : TcpDevice
    {
        // constructor
        public DeviceVT3xx(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData)
            : base(msgManager, dbDevCfg, dbData)
        {
            TCPListenPort = new Config<int>(12000, "TCPListenPort", 1992, this);
            WorkThreadPause = new Config<int>(12001, "WorkThreadPause", 2, this);
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.DevVT3xx;
        }

        protected override DevInfo GetDevInfo()
        {
            return new VT3xxDevInfo();
        }

        protected override void DataReceived(byte[] buff, int len, TcpDevInfo devInfo)
        {
            VT3xxDevInfo vt3Info = (VT3xxDevInfo)devInfo;

            // The caller creates the list and ParseData fills it. The return value says whether
            // parsing can continue.
            List<VT300Frame> tmpFrameLst = new List<VT300Frame>();
            bool bContinue = vt3Info.VT300Mgr.ParseData(tmpFrameLst, buff, len);

            if (!bContinue)
            {
                vt3Info.SetError(DevErrorCause.BadPacket);
                vt3Info.Disconnect();
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(vt3Info));
            }

            // Without frames, the method stops here: no serial check, no configuration lookup and
            // no further diagnostic report.
            if (tmpFrameLst.Count <= 0) return;

            vt3Info = (VT3xxDevInfo)SerialChecking(vt3Info.VT300Mgr.SerialNumber, vt3Info);

            // get configuration
            DeviceCfg cfg = null;
            // A missing serial number or configuration disconnects the device and reports it
            // before any frame is archived.
            if (vt3Info.SerialNumber == 0 || !vt3Info.IsConfigurationReady(out cfg))
            {
                vt3Info.SetError(DevErrorCause.NoCfg);
                vt3Info.Disconnect();
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(vt3Info));
                return;
            }

            DBDataPacket pkt = new DBDataPacket(cfg, 0);
            DBDataPacket stPkt = new DBDataPacket(cfg, 0);
            stPkt.AcType = DBDataPacket.ActionType.Update;

            foreach (VT300Frame frame in tmpFrameLst)
            {
                if (frame.Status == FrameStatus.Undefined)
                {
                    // Commands not listed in the switch do nothing here, but their frames are
                    // still archived below.
                    switch ((VT300Frame.FrameCmd)frame.FrameCommand)
                    {
                        case VT300Frame.FrameCmd.Power:
                            ConfirmFrame(frame, devInfo);
                            break;
                        case VT300Frame.FrameCmd.Measure2:
                        case VT300Frame.FrameCmd.Alert:
                            MeasureFrameReceived(frame, cfg, pkt, stPkt, vt3Info);
                            break;
                        case VT300Frame.FrameCmd.MeasureAsk:
                            MeasureFrameReceived(frame, cfg, pkt, stPkt, vt3Info);
                            // For MeasureAsk, the data are stored before the confirmation is
                            // written back.
                            ConfirmFrame(frame, devInfo);
                            break;
                    }
                }

                // Archiving and trace logging run for every frame, after the command handling and
                // whatever its status.
                MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, new object[] { frame });
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, new object[] { frame });
                if (LogMgr.Level == LogMgr.LogLevel.Trace) LogMgr.Log(LogMgr.LogLevel.Trace, frame.ToString());
            }
            if (pkt.PDPList.Count > 0)
            {
                DBData.AddDataToQueue(pkt);
            }

            MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(vt3Info));
        }

        // handling of measure frame
        private void MeasureFrameReceived(VT300Frame frame, DeviceCfg cfg, DBDataPacket dataPacket,
            DBDataPacket statusPacket, VT3xxDevInfo devInfo)
        {
            // Frames without a payload contribute nothing.
            if (frame.Data == null) return;

            VT300Location location = null;
            // The payload type depends on the command: Measure1 and MeasureAsk carry a
            // VT300Logger, Measure2 a VT300Report and Alert a VT300Alert, and each of these
            // supplies a Location. Any other command leaves location null.
            if ((VT300Frame.FrameCmd)frame.FrameCommand == VT300Frame.FrameCmd.Measure1 ||
                    (VT300Frame.FrameCmd)frame.FrameCommand == VT300Frame.FrameCmd.MeasureAsk)
                location = ((VT300Logger)frame.Data).Location;
            if ((VT300Frame.FrameCmd)frame.FrameCommand == VT300Frame.FrameCmd.Measure2)
                location = ((VT300Report)frame.Data).Location;
            if ((VT300Frame.FrameCmd)frame.FrameCommand == VT300Frame.FrameCmd.Alert)
                location = ((VT300Alert)frame.Data).Location;

            if (location == null) return;

            ParamDataPacket dataPack = cfg.ProcessData(location);

            // The same window applies as for Stepp devices: records more than 30 minutes ahead of
            // or 200 days behind UTC now are discarded.
            if (dataPack != null && dataPack.Time > DateTime.Now.ToUniversalTime() + TimeSpan.FromMinutes(30))
            {
                return;
            }
            if (dataPack != null && dataPack.Time < DateTime.Now.ToUniversalTime() - TimeSpan.FromDays(200))
            {
                return;
            }

            // A record older than the last stored one is also dropped, so LastRecordTime never
            // moves backwards. For example, if the last record was at 10:00, one dated 09:59 is
            // ignored.
            if (dataPack != null && dataPack.Time < devInfo.LastRecordTime)
            {
                // just ignore it ...
                return;
            }

            // A failed conversion becomes a BadPacket placeholder dated DateTime.MinValue, so it
            // is still queued.
            if (dataPack == null)
            {
                dataPack = new ParamDataPacket(DateTime.MinValue);
                dataPack.BadPacket = true;
            }
            dataPacket.PDPList.Add(dataPack);
            statusPacket.PDPList.Add(dataPack);
            // LastRecordTime is taken from the location's RTCDate, not from the converted packet's
            // time.
            devInfo.LastRecordTime = location.RTCDate;
            devInfo.LastRecordType = (int)frame.FrameCommand;
            // Alarms change only when the location carries input data, which is cast to uint.
            if (location.Input != null)
            {
                devInfo.Alarms = (uint)(location.Input);
                devInfo.LastAlarmsTime = location.RTCDate;
            }
        }

        // Confirm the vt3xx packet
        private void ConfirmFrame(VT300Frame frame, TcpDevInfo devInfo)
        {
            byte[] reply;
            // A reply is written only when the frame produces a confirmation, and it goes straight
            // to the client's network stream.
            if (frame.GetConfirmationFrame(out reply))
            {
                devInfo.TCPClient.GetStream().Write(reply, 0, reply.Length);
            }
        }
    }
    /// <summary>
    /// Information about device of module of VT3xx devices
    /// </summary>
    public class VT3xxDevInfo : TcpDevInfo
    {
        /// <summary>
        /// Protocol source
        /// </summary>
        public VT300FrameMngr VT300Mgr;

        /// <summary>
        /// Each entry gets its own parser, built with an any-address endpoint and port 0, and is
        /// typed as VT3xx.
        /// </summary>
        public VT3xxDevInfo()
        {
            VT300Mgr = new VT300FrameMngr(new IPEndPoint(IPAddress.Any, 0));
            this.DevType = DeviceType.VT3xx;
        }

        /// <summary>
        /// Copy brings over the source entry's VT300Mgr along with the base fields.
        /// </summary>
        public override void Copy(DevInfo fromObj)
        {
            base.Copy(fromObj);
            VT300Mgr = ((VT3xxDevInfo)fromObj).VT300Mgr;
        }
    }
}
