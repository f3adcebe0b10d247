/*
 * Handles TCP connections from G626 devices: each received chunk goes through the connection's
 * frame manager, and the raw bytes are always sent to the diagnostic module. A parse failure sets
 * an error and drops the connection. When frames are parsed, the device serial is checked first,
 * then the device configuration is loaded. Binary frames are then turned into parameter packets
 * and queued to the database. The connection's last-record time and type are kept on the
 * TcpDevInfo; frames whose record time is not newer than that value are skipped on later calls.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.SharedObj.G626;

namespace Torlafen.ASDevices
{
    public class DeviceG626 : TcpDevice
    {
        public DeviceG626(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData)
            : base(msgManager, dbDevCfg, dbData)
        {
            TCPListenPort = new Config<int>(18000U, "TCPListenPort", 1987, this);
            WorkThreadPause = new Config<int>(18001U, "WorkThreadPause", 2, this);
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.DevG626;
        }

        protected override DevInfo GetDevInfo()
        {
            return new G626DevInfo();
        }

        /// <summary>
        /// Chooses one of three outcomes from the parse result: failure (error and disconnect),
        /// success with no frames (raw dump only), or frames to check and store.
        /// </summary>
        protected override void DataReceived(byte[] buff, int len, TcpDevInfo devInfo)
        {
            G626DevInfo id = (G626DevInfo)devInfo;
            List<G626Frame> frames;
            // A copy of exactly len bytes is made so that the diagnostic message holds only the
            // bytes received, not the rest of the reusable buffer.
            byte[] tempBuff = new byte[len];
            if (id.G626Mgr.ParseData(buff, len, out frames) != G626FrameMgr.RCStatus.FrameOK)
            {
                Array.Copy(buff, tempBuff, len);
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceData, GetDeviceType(), id.SerialNumber, tempBuff);
                id.SetError(DevErrorCause.DatabaseId_NoGSMID, "");
                id.Disconnect();
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(id));
            }
            else if (frames.Count <= 0)
            {
                Array.Copy(buff, tempBuff, len);
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceData, GetDeviceType(), id.SerialNumber, tempBuff);
            }
            else
            {

                // check/add serial
                id = (G626DevInfo)SerialChecking(id.G626Mgr.SerialNumber, id);
                // id was just replaced by the object that SerialChecking returned, so the
                // diagnostic message carries the checked serial number.
                Array.Copy(buff, tempBuff, len);
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceData, GetDeviceType(), id.SerialNumber, tempBuff);

                // processing data
                MeasureFrameReceived(frames, id);
            }
        }

        /// <summary>
        /// Processing stops unless the connection has a nonzero serial and a ready configuration,
        /// because ProcessData needs cfg.
        /// </summary>
        private void MeasureFrameReceived(List<G626Frame> frameList, TcpDevInfo devInfo)
        {
            DeviceCfg cfg = null;
            if (devInfo.SerialNumber == 0 || !devInfo.IsConfigurationReady(out cfg))
            {
                devInfo.SetError(DevErrorCause.GetCfgData, "");
                devInfo.Disconnect();
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
            }
            else
            {
                // Both packets get the same ParamDataPacket objects; only archPacket is marked to
                // insert into the parameter table.
                DBDataPacket dataPacket = new DBDataPacket(cfg, 0);
                DBDataPacket archPacket = new DBDataPacket(cfg, 0);
                archPacket.AcType = DBDataPacket.ActionType.INSERT_PARAMTABLE;

                // for every data frame
                foreach (G626Frame frame in frameList)
                {
                    // Every frame is archived and sent to diagnostics before filtering, including
                    // non-binary frames and frames skipped as old.
                    MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, frame);
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, frame);

                    if (frame.FrType == G626Frame.FrameType.Binary || frame.FrType == G626Frame.FrameType.TrailerBinary)
                    {
                        // Frames resent by the device are dropped here; a record with the same
                        // RTCDate as the last stored one is also skipped.
                        if (devInfo.LastRecordTime >= frame.Record.RTCDate)
                        {
                            continue;
                        }
                        ParamDataPacket paramData = cfg.ProcessData(frame.Record);  // process data according to configuration
                        // Unusable results are still stored, but flagged as bad. A null result
                        // becomes a MinValue-dated bad packet.
                        if (paramData == null)
                        {
                            paramData = new ParamDataPacket(DateTime.MinValue);
                            paramData.BadPacket = true;
                        }
                        else if (paramData.Time > DateTime.Now.ToUniversalTime() + TimeSpan.FromMinutes(30))
                        {
                            paramData.BadPacket = true;
                        }
                        else if (paramData.Time < DateTime.Now.ToUniversalTime() - TimeSpan.FromDays(200))
                        {
                            paramData.BadPacket = true;
                        }
                        dataPacket.PDPList.Add(paramData);
                        archPacket.PDPList.Add(paramData);
                    }
                    if (LogMgr.Level == LogMgr.LogLevel.Debug)
                        LogMgr.Log(LogMgr.LogLevel.Debug, frame.ToString());
                }
                // Nothing is queued unless at least one binary frame passed the time check; the
                // archive packet is queued first.
                if (dataPacket.PDPList.Count > 0)
                {
                    DBData.AddDataToQueue(archPacket);
                    DBData.AddDataToQueue(dataPacket);
                    
                }
                // The last frame in the list sets the marker even if it was skipped or not binary;
                // it is left unchanged only when that frame has no record.
                if (frameList.Count > 0 && frameList[frameList.Count - 1].Record != null)
                {
                    devInfo.LastRecordTime = frameList[frameList.Count - 1].Record.RTCDate;
                    devInfo.LastRecordType = (int)frameList[frameList.Count - 1].FrType;
                }
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
            }
        }
    }
}
