/*
 * Handles TCP connections from Gosafe Personal devices. A connection may first go through an
 * initialisation phase that downloads the device's stored flash records before normal frame
 * processing starts. DataReceived parses the chunk, checks the serial and loads the configuration.
 * If the configuration has a last record time, that time becomes the lower bound for downloaded
 * records and frames go to InitFramesReceived until GosafePerDevInfo reports that init is
 * complete. If it has none, init is skipped. Accepted records are queued to the database as a data
 * packet and a parameter-table archive packet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.SharedObj.GosafePersonal;
using Torlafen.SharedObj;
using Torlafen.DataTypes;
using Torlafen.SrvTools;

namespace Torlafen.ASDevices
{
    public class DeviceGosafePersonal : TcpDevice
    {
        public DeviceGosafePersonal(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData)
            : base(msgManager, dbDevCfg, dbData)
        {
            TCPListenPort = new Config<int>(15000U, "TCPListenPort", 1995, this);
            WorkThreadPause = new Config<int>(15001U, "WorkThreadPause", 2, this);
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.DevGosafePersonal;
        }

        protected override DevInfo GetDevInfo()
        {
            return new GosafePerDevInfo();
        }

        protected override void DataReceived(byte[] buff, int len, TcpDevInfo devInfo)
        {
            GosafePerDevInfo gpDevInfo = (GosafePerDevInfo)devInfo;
            List<GosafePerFrame> frames;

            if (!gpDevInfo.GosafePerMgr.ParseData(buff, len, out frames))
            {
                gpDevInfo.SetError(DevErrorCause.DatabaseId_NoGSMID, "");
                gpDevInfo.Disconnect();
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(gpDevInfo));
            }

            // An empty frame list ends processing here, before the serial and configuration steps.
            if (frames.Count <= 0)
                return;    // bad frame

            // check/add serial
            gpDevInfo = (GosafePerDevInfo)SerialChecking(gpDevInfo.GosafePerMgr.SerialNumber, gpDevInfo);

            // loading configuration
            DeviceCfg devConfig;
            if (gpDevInfo.SerialNumber == 0 || !gpDevInfo.IsConfigurationReady(out devConfig))
            {
                gpDevInfo.SetError(DevErrorCause.GetCfgData, "");
                gpDevInfo.Disconnect();
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(gpDevInfo));
                return;
            }

            // This runs on every chunk. With no stored last record time, init is marked complete
            // at once; otherwise records at or before that time mark the end of the stored
            // history.
            if (!devConfig.LastRecordTime.HasValue)
                gpDevInfo.InitComplete = true;
            else
                gpDevInfo.MinRecordTime = (DateTime)devConfig.LastRecordTime;

            // processing data
            if (gpDevInfo.InitComplete)
                FramesReceived(frames, gpDevInfo, devConfig, false);
            else
                InitFramesReceived(frames, gpDevInfo, devConfig);
        }

        /// <summary>
        /// noDiagNoArch is true when init frames are replayed: InitFramesReceived already sent them
        /// to archiving and diagnostics when they arrived.
        /// </summary>
        private void FramesReceived(List<GosafePerFrame> frameList, GosafePerDevInfo devInfo, DeviceCfg cfg, bool noDiagNoArch)
        {
            DBDataPacket dataPacket = new DBDataPacket(cfg, 0);
            DBDataPacket archPacket = new DBDataPacket(cfg, 0);
            archPacket.AcType = DBDataPacket.ActionType.INSERT_PARAMTABLE;
            DateTime lastAlarmTime = DateTime.MinValue;
            long alarms = 0;

            // for every frame
            foreach (GosafePerFrame frame in frameList)
            {
                if (!noDiagNoArch)
                {
                    MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, frame);
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, frame);
                }

                if (LogMgr.Level == LogMgr.LogLevel.Debug)
                    LogMgr.Log(LogMgr.LogLevel.Debug, frame.ToString());

                // only for data frames
                if (frame.Status == FrameStatus.OK && frame.Record != null)
                {
                    // process data according to configuration
                    ParamDataPacket paramData = cfg.ProcessData(frame.Record);   
                    // Unlike the G626 handler, results that are null or outside the UTC window
                    // (now minus 200 days to plus 30 minutes) are dropped, not stored as bad.
                    if (paramData == null)
                    {
                        continue;
                    }
                    else if (paramData.Time > DateTime.Now.ToUniversalTime() + TimeSpan.FromMinutes(30))
                    {
                        continue;
                    }
                    else if (paramData.Time < DateTime.Now.ToUniversalTime() - TimeSpan.FromDays(200))
                    {
                        continue;
                    }
                    // Alarm time and value come from the last accepted frame in list order.
                    lastAlarmTime = frame.Record.RTCDate;
                    alarms = frame.Record.Alarms;
                    dataPacket.PDPList.Add(paramData);
                    archPacket.PDPList.Add(paramData);
                }
            }

            if(dataPacket.PDPList.Count > 0)
            {
                DBData.AddDataToQueue(dataPacket);
                DBData.AddDataToQueue(archPacket);
            }

            // The last-record marker follows the final frame in the list, whether or not it was
            // accepted.
            if (frameList.Count > 0 && frameList[frameList.Count - 1].Record != null)
            {
                devInfo.LastRecordTime = frameList[frameList.Count - 1].Record.RTCDate;
                devInfo.LastRecordType = (int)frameList[frameList.Count - 1].FrType;
            }
            // Alarms on the device info change only if at least one frame was accepted.
            if (lastAlarmTime > DateTime.MinValue)
            {
                devInfo.LastAlarmsTime = lastAlarmTime;
                devInfo.Alarms = alarms;
            }

            MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
        }

        /// <summary>
        /// Every frame is archived and sent to diagnostics on arrival. OK frames are fed to the
        /// NewFrame state machine, which sends flash requests and buffers record frames.
        /// </summary>
        private void InitFramesReceived(List<GosafePerFrame> frameList, GosafePerDevInfo devInfo, DeviceCfg cfg)
        {
            foreach (GosafePerFrame frame in frameList)
            {
                MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, frame);
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, frame);
                if (LogMgr.Level == LogMgr.LogLevel.Debug)
                    LogMgr.Log(LogMgr.LogLevel.Debug, frame.ToString());
                if (frame.Status == FrameStatus.OK)
                {
                    devInfo.NewFrame(frame);
                }
            }
            if (devInfo.InitError)
            {
                // A failed init disconnects the device; the frames collected so far stay in the
                // buffer.
                devInfo.SetError(DevErrorCause.DatabaseId_TCPRequestError, "");
                devInfo.Disconnect();
            }
            else if (devInfo.InitComplete)
            {
                // The buffered frames, sorted by record time, are processed once, and then cleared
                // so that they are not replayed on the next call.
                FramesReceived(devInfo.GosafePerFrames, devInfo, cfg, true);
                devInfo.GosafePerFrames.Clear();
            }
        }
    }
}
