/*
 * Receives TCP data from one device family, decodes it into frames with the per-connection frame
 * manager, and reports the raw bytes and the frames to the diagnostic and archiving modules.
 * DataReceived parses the buffer, resolves the device by the serial number the manager decoded,
 * then dispatches on the type of the first frame. An initialization frame is answered at once with
 * an encoded confirmation. Measurement frames become parameter packets queued for the database.
 * Their confirmation is written to the device in StoredConfirmation, and only when the stored
 * packet comes back with a Success confirmation; a failed store or an unprovisioned device
 * disconnects the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.SharedObj;
using Torlafen.SrvTools;
using Torlafen.SharedObj.EyeTekOnline;
using Torlafen.DataTypes;

namespace Torlafen.ASDevices
{
    public class DeviceEOnline : TcpDevice
    {
        public DeviceEOnline(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData) : base(msgManager, dbDevCfg, dbData)
        {
            // Both settings are registered on this module, with defaults of 1981 for the listen
            // port and 2 for the worker pause.
            TCPListenPort = new Config<int>(9000u, "TCPListenPort", 1981, this);
            WorkThreadPause = new Config<int>(9001u, "WorkThreadPause", 2, this);
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.DevEyetekOn;
        }


        protected override DevInfo GetDevInfo()
        {
            return new EyetekDevInfo();
        }

        /// <summary>
        /// Only the first len bytes of buff are data. Each of the three paths below first copies
        /// exactly those bytes to the diagnostic module, so raw traffic is reported even when
        /// parsing fails.
        /// </summary>
        protected override void DataReceived(byte[] buff, int len, TcpDevInfo devInfo)
        {
            EyetekDevInfo inf = (EyetekDevInfo)devInfo;
            List<EyeTekOnlineFrame> frameList = new List<EyeTekOnlineFrame>();
            // decodeBuff holds exactly len bytes, whereas buff can be longer than the received
            // data.
            byte[] decodeBuff = new byte[len];

            #region Parse photo data

            // A parse failure marks the device with BadData and drops the connection; diagnostics
            // receive both the raw bytes and the updated device state.
            if (!inf.EyetekMgr.ParseData(frameList, buff, len))
            {
                Array.Copy(buff, decodeBuff, len);
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceData, GetDeviceType(), inf.SerialNumber, decodeBuff);

                inf.SetError(DevErrorCause.BadData);
                inf.Disconnect();
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceInfo, GetDeviceInfo(inf));
                return;
            }
            // Zero frames is not treated as an error: the raw bytes are still reported, but the
            // connection stays open and nothing is processed.
            if (frameList.Count <= 0)
            {
                Array.Copy(buff, decodeBuff, len);
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceData, GetDeviceType(), inf.SerialNumber, decodeBuff);
                return;
            }

            // The object returned for the decoded serial number replaces inf, so every later step,
            // including the SerialNumber sent with the raw data, uses it.
            inf = (EyetekDevInfo)SerialChecking(inf.EyetekMgr.SerialNumber, inf);
                Array.Copy(buff, decodeBuff, len);
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceData, GetDeviceType(), inf.SerialNumber, decodeBuff);

            #endregion

            #region Process package
            // Only the first frame's type picks the handler for the whole list; for any other type
            // the data has been reported but is not processed further.
            switch (frameList[0].FrameType)
            {
                case FrameDataType.Initialization:

                    InitializationFrameReceived(frameList, inf);
                    break;

                case FrameDataType.MeasureFrame:
                    MeasureFrameReceived(frameList, inf);
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Only the first frame is archived here. The device is answered only when its
        /// configuration is ready; otherwise it is marked NotProvisioned and disconnected.
        /// </summary>
        private void InitializationFrameReceived(List<EyeTekOnlineFrame> frameList, EyetekDevInfo devInfo)
        {
            MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, frameList[0]);
            MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, frameList[0]);

            if (!devInfo.IsConfigurationReady())
            {
                devInfo.SetError(DevErrorCause.NotProvisioned);
                devInfo.Disconnect();
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceInfo, GetDeviceInfo(devInfo));
            }
            else
            {
                byte[] confirmFrame;
                frameList[0].GetConfirmationFrame(out confirmFrame);

                // CodeBuff is given the buffer and its length with no output buffer, so the
                // encoded confirmFrame bytes are what gets written to the stream.
                devInfo.EyetekMgr.CodeBuff(confirmFrame, confirmFrame.Length);

                if (LogMgr.Level == LogMgr.LogLevel.Information)
                    LogMgr.Log(LogMgr.LogLevel.Information, frameList[0].ToString());
                devInfo.TCPClient.GetStream().Write(confirmFrame, 0, confirmFrame.Length);

                // RTCDate is nullable; without a value the previous last-record time and type are
                // kept.
                if (frameList.Count > 0 && frameList[0].Record.RTCDate != null)
                {
                    devInfo.LastRecordTime = frameList[0].Record.RTCDate.Value;
                    devInfo.LastRecordType = (int)frameList[0].FrameType;
                }

                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceInfo, GetDeviceInfo(devInfo));
            }
        }

        /// <summary>
        /// A serial number of 0 or a configuration that is not ready disconnects the device, yet
        /// every frame is still sent to archiving and diagnostics.
        /// </summary>
        private void MeasureFrameReceived(List<EyeTekOnlineFrame> frameList, TcpDevInfo devInfo)
        {
            DeviceCfg dCfg;
            if (devInfo.SerialNumber == 0 || !devInfo.IsConfigurationReady(out dCfg))
            {
                devInfo.SetError(DevErrorCause.NotProvisioned);
                devInfo.Disconnect();
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceInfo, GetDeviceInfo(devInfo));

                foreach (EyeTekOnlineFrame frame in frameList)
                {
                    MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, frame);
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, frame);
                }
            }
            else
            {
                // List_MP collects every measurement packet, bad ones included, and is the packet
                // queued to the database below.
                DBDataPacket List_MP = new DBDataPacket(dCfg, 0);                             //Лист полученных параметров
                DBDataPacket status = new DBDataPacket(dCfg, 0);                              //Статус устройства
                status.AcType = DBDataPacket.ActionType.UpdateDeviceInfo;
                DateTime signalTime = DateTime.MinValue;
                uint photloAlarms = 0;

                foreach (EyeTekOnlineFrame frame in frameList)
                {
                    MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, frame);
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, frame);

                    if (frame.FrameType == FrameDataType.MeasureFrame)
                    {
                        // Packets are flagged bad rather than dropped. A null result becomes an
                        // empty bad packet, and so does a time more than 30 minutes ahead of UTC
                        // now or more than 200 days behind it. With now at 12:00, a packet stamped
                        // 12:40 is bad and one stamped 12:20 is kept.
                        ParamDataPacket Pack_MP = dCfg.ProcessData(frame.Record);

                        if (Pack_MP == null)
                        {
                            Pack_MP = new ParamDataPacket(DateTime.MinValue) { BadPacket = true };
                        }
                        else if (Pack_MP.Time > DateTime.UtcNow + TimeSpan.FromMinutes(30.0))
                        {
                            Pack_MP.BadPacket = true;
                        }
                        else if (Pack_MP.Time < DateTime.UtcNow - TimeSpan.FromDays(200))
                        {
                            Pack_MP.BadPacket = true;
                        }
                        else
                        {
                            // Only accepted packets update signalTime and the alarm inputs, so the
                            // last accepted frame in the list sets them.
                            signalTime = frame.Record.RTCDate.Value;
                            photloAlarms = (uint)frame.Record.Inputs;
                        }
                        List_MP.PDPList.Add(Pack_MP);
                        status.PDPList.Add(Pack_MP);
                    }

                    if (LogMgr.Level == LogMgr.LogLevel.Information)
                        LogMgr.Log(LogMgr.LogLevel.Information, frame.ToString());
                }

                // StoredConfirmation later confirms PDPList.Count packets, so packets flagged bad
                // are counted in that confirmation too.
                if (List_MP.PDPList.Count > 0)
                {
                    DBData.AddDataToQueue(List_MP);
                    ConfirmationList.Add(List_MP);
                }

                // The last record time and type come from the final frame, even when its packet
                // was flagged bad.
                if (frameList.Count > 0 && frameList[frameList.Count - 1].Record.RTCDate != null)
                {
                    devInfo.LastRecordTime = frameList[frameList.Count - 1].Record.RTCDate.Value;
                    devInfo.LastRecordType = (int)frameList[frameList.Count - 1].FrameType;
                }

                // signalTime still at MinValue means no packet was accepted, and the previous
                // alarm state is kept.
                if (signalTime > DateTime.MinValue)
                {
                    devInfo.LastAlarmsTime = signalTime;
                    devInfo.Alarms = photloAlarms;
                }
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceInfo, GetDeviceInfo(devInfo));
            }
        }

        /// <summary>
        /// Uses the first entry for the serial whose configuration is active. When there is none,
        /// nothing is sent and no error is set.
        /// </summary>
        protected override void StoredConfirmation(ulong sn, DBDataPacket dbDataPacket)
        {
            EyetekDevInfo devInfo = null;
            DevInfo di = null;
            List<DevInfo> outDiList = null;

            if (DevInfoList.TryGetValue(sn, out outDiList))
            {
                di = outDiList.Find(fdi => fdi.DevCfg != null && fdi.DevCfg.IsActive);
                if (di != null)
                    devInfo = (EyetekDevInfo)di;
            }

            if (devInfo != null)
            {
                //Если данные не сохранены корректно, посылаем телеметрию заново
                if (dbDataPacket.StoredDataConfirmation != DBDataPacket.ConfirmationType.Success)
                {
                    devInfo.SetError(DevErrorCause.BadPacketDBSave);
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceInfo, GetDeviceInfo(devInfo));
                    devInfo.Disconnect();
                    return;
                }
                try
                {
                    byte[] measBuff;
                    // The confirmation carries the stored packet count cast to ushort; a count of
                    // 65536 would be sent as 0.
                    devInfo.EyetekMgr.GetConfirmMeas(out measBuff, (ushort)dbDataPacket.PDPList.Count);
                    devInfo.EyetekMgr.CodeBuff(measBuff, measBuff.Length);
                    devInfo.TCPClient.GetStream().Write(measBuff, 0, measBuff.Length);
                }
                catch (Exception ex)
                {
                    devInfo.SetError(DevErrorCause.BadPacketDBSave, ex.Message);
                    devInfo.Disconnect();
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceInfo, GetDeviceInfo(devInfo));
                }
            }
        }
    }

    /// <summary>
    /// Per-connection state; each new instance gets its own frame manager, whose decoded serial
    /// number drives SerialChecking.
    /// </summary>
    public class EyetekDevInfo : TcpDevInfo
    {
        public EyeOnFrameMngr EyetekMgr;

        public EyetekDevInfo()
        {
            EyetekMgr = new EyeOnFrameMngr();
            DevType = DataTypes.DeviceType.Inventia;
        }

        /// <summary>
        /// Takes over the source's frame manager, so decoding continues with the same manager after
        /// the copy.
        /// </summary>
        public override void Copy(DevInfo fromObj)
        {
            base.Copy(fromObj);

            EyetekMgr = ((EyetekDevInfo)fromObj).EyetekMgr;
        }
    }
}
