/*
 * Receives raw TCP data from devices that speak the Stepp protocol and turns their measurement
 * records into database packets. DataReceived feeds each chunk to the SteppFrameMgr held by the
 * connection's SteppDevInfo. If parsing fails, it marks a bad-packet error, disconnects and
 * reports to diagnostics, but still handles any frames that were already parsed. Those frames go
 * through serial-number checking and then MeasureFrameReceived. That method archives every frame,
 * converts records through the device configuration, queues them to the database and updates the
 * entry's last-record and alarm state.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.SharedObj;
using Torlafen.SharedObj.Stepp;

namespace Torlafen.ASDevices
{
    /// <summary>
    /// module to process Stepp protocol frames
    /// </summary>
    public class DeviceStepp : TcpDevice
    {
        public DeviceStepp(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData)
            : base(msgManager, dbDevCfg, dbData)
        {
            TCPListenPort = new Config<int>(13000, "TCPListenPort", 1993, this);
            WorkThreadPause = new Config<int>(13001, "WorkThreadPause", 2, this);
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.DevStepp;
        }

        protected override DevInfo GetDevInfo()
        {
            return new SteppDevInfo();
        }

        /// <summary>
        /// Body of the client processing
        /// </summary>
        protected override void DataReceived(byte[] buff, int len, TcpDevInfo devInfo)
        {
            // The cast relies on this module's device entries being SteppDevInfo, the type
            // GetDevInfo creates.
            SteppDevInfo sDevInfo = (SteppDevInfo)devInfo;

            List<SteppFrame> tmpFrameLst;
            // ParseData reports through its return value whether the stream can still be parsed,
            // and returns the complete frames it found through the out list.
            bool bContinue = sDevInfo.SteppMgr.ParseData(buff, len, out tmpFrameLst);

            // There is no return here, so frames parsed before the failure are still processed by
            // the block below.
            if (!bContinue)
            {
                sDevInfo.SetError(DevErrorCause.BadPacket);
                sDevInfo.Disconnect();
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(sDevInfo));
            }

            if (tmpFrameLst.Count > 0)
            {
                // SerialChecking receives the serial number the parser read and returns a
                // device-info object. All later work uses that returned object.
                sDevInfo = (SteppDevInfo)SerialChecking(sDevInfo.SteppMgr.SerialNumber, sDevInfo);

                MeasureFrameReceived(tmpFrameLst, sDevInfo);
            }
        }

        // handling of measure frame
        private void MeasureFrameReceived(List<SteppFrame> frameList, TcpDevInfo devInfo)
        {
            DeviceCfg cfg = null;

            // A zero serial number or a configuration that is not ready ends the connection with
            // NoCfg, and none of the frames are archived or stored.
            if (devInfo.SerialNumber == 0 || !devInfo.IsConfigurationReady(out cfg))
            {
                devInfo.SetError(DevErrorCause.NoCfg);
                devInfo.Disconnect();
            }
            else
            {
                DBDataPacket pkt = new DBDataPacket(cfg, 0);
                DBDataPacket stPkt = new DBDataPacket(cfg, 0);
                stPkt.AcType = DBDataPacket.ActionType.Update;

                DateTime lastTime = DateTime.MinValue;
                long lastAlarms = 0;

                // Every frame is archived and sent to diagnostics, but only frames with Undefined
                // status are converted into data.
                foreach (SteppFrame steppFrame in frameList)
                {
                    MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, new object[] { steppFrame });
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, new object[] { steppFrame });
                    if (LogMgr.Level == LogMgr.LogLevel.Trace) LogMgr.Log(LogMgr.LogLevel.Trace, steppFrame.ToString());

                    if (steppFrame.Status == FrameStatus.Undefined)
                    {
                        ParamDataPacket dataPack = cfg.ProcessData(steppFrame.Record);

                        // Records dated more than 30 minutes ahead of or more than 200 days behind
                        // the current UTC time are dropped. For example, at 12:00 UTC a record for
                        // 12:31 is skipped and one for 12:29 is kept. Skipped records also leave
                        // lastTime and lastAlarms unchanged.
                        if (dataPack != null && dataPack.Time > DateTime.Now.ToUniversalTime() + TimeSpan.FromMinutes(30))
                        {
                            continue;
                        }
                        if (dataPack != null && dataPack.Time < DateTime.Now.ToUniversalTime() - TimeSpan.FromDays(200))
                        {
                            continue;
                        }
                        // These values are set before the null check, so a record the
                        // configuration could not convert still updates the alarm state.
                        lastTime = steppFrame.Record.RTCDate;
                        lastAlarms = (int)steppFrame.Record.Alarms;

                        // A failed conversion is still stored, as a placeholder packet flagged
                        // BadPacket and dated DateTime.MinValue.
                        if (dataPack == null)
                        {
                            dataPack = new ParamDataPacket(DateTime.MinValue);
                            dataPack.BadPacket = true;
                        }
                        pkt.PDPList.Add(dataPack);
                        stPkt.PDPList.Add(dataPack);
                    }
                }

                if (pkt.PDPList.Count > 0)
                {
                    DBData.AddDataToQueue(pkt);
                }

                // The last record time and type come from the final frame in the list, whatever
                // its status and even if the time window dropped it.
                if (frameList.Count > 0)
                {
                    devInfo.LastRecordTime = frameList[frameList.Count - 1].Record.RTCDate;
                    devInfo.LastRecordType = (int)frameList[frameList.Count - 1].FrType;
                }
                // DateTime.MinValue acts as a marker meaning no record was accepted, and in that
                // case the previous alarm state is kept.
                if (lastTime > DateTime.MinValue)
                {
                    devInfo.LastAlarmsTime = lastTime;
                    devInfo.Alarms = lastAlarms;
                }

                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
            }
        }
    }

    /// <summary>
    /// device information managed by DeviceStepp Module
    /// </summary>
    public class SteppDevInfo : TcpDevInfo
    {
        /// <summary>
        /// Stepp protocol source
        /// </summary>
        public SteppFrameMgr SteppMgr;


        /// <summary>
        /// Each new entry gets its own parser and is typed as StEasyBox.
        /// </summary>
        public SteppDevInfo()
        {
            SteppMgr = new SteppFrameMgr();
            this.DevType = DeviceType.StEasyBox;
        }

        /// <summary>
        /// Copy brings over the source entry's SteppMgr along with the base fields.
        /// </summary>
        public override void Copy(DevInfo fromObj)
        {
            base.Copy(fromObj);
            SteppMgr = ((SteppDevInfo)fromObj).SteppMgr;
        }
    }
}
