/*
 * Receives TCP data from another device family, decodes it with the per-connection frame manager,
 * and handles measurements in two stages. Ground and mid-air metric frames are first only buffered
 * per device serial key in FramesStore, while packets newer than any seen so far go into a status
 * packet. Every frame number is confirmed to the device right away. After three reads in a row
 * that each bring fewer than three frames, the buffered frames are sorted by RTC time and turned
 * into a measurement packet queued to the database. StoredConfirmation acts only on failed stores,
 * by disconnecting.
 */
using System;
using System.Collections.Generic;
using Torlafen.Log;
using Torlafen.SharedObj;
using Torlafen.SrvTools;
using Torlafen.SharedObj.SatDog;
using Torlafen.DataTypes;

namespace Torlafen.ASDevices
{
public class DeviceSatDog : TcpDevice
{
    /// <summary>
    /// Keyed by the configuration's serial key and held by the module rather than the connection,
    /// so buffered frames are kept across device-info objects for the same device.
    /// </summary>
    private readonly Dictionary<ulong, List<SatDogFrame>> FramesStore;
    public DeviceSatDog(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData) : base(msgManager, dbDevCfg, dbData)
    {
        // Defaults are 1994 for the listen port and 2 for the worker pause.
        TCPListenPort = new Config<int>(14000u, "TCPListenPort", 1994, this);
        WorkThreadPause = new Config<int>(14001u, "WorkThreadPause", 2, this);
        FramesStore = new Dictionary<ulong, List<SatDogFrame>>();
    }

    public override ModuleType GetModuleType()
    {
        return ModuleType.DevSatDog;
    }

    protected override DevInfo GetDevInfo()
    {
        return new SatDogDevInfo();
    }

    protected override void DataReceived(byte[] buff, int len, TcpDevInfo devInfo)
    {
        SatDogDevInfo inf = (SatDogDevInfo)devInfo;
        List<SatDogFrame> frameList;

        #region Parse photo data
        // A parse failure marks BadData and disconnects; no raw data or device info is sent to
        // diagnostics on this path.
        if (!inf.SatDogMgr.ParseData(buff, len, out frameList))
        {
            inf.SetError(DevErrorCause.BadData);
            inf.Disconnect();
            return;
        }
        #endregion

        #region Process package

        if (frameList.Count <= 0)
            return;

        // The object returned for the decoded serial number replaces inf before the provisioning
        // check.
        inf = (SatDogDevInfo)SerialChecking(inf.SatDogMgr.SerialNumber, inf);
        DeviceCfg devCfg;
        if (inf.SerialNumber == 0 || !inf.IsConfigurationReady(out devCfg))
        {
            inf.SetError(DevErrorCause.NotProvisioned);
            inf.Disconnect();
            return;
        }

        DBDataPacket List_MP = new DBDataPacket(devCfg, 0);                             //Лист полученных параметров
        DBDataPacket status = new DBDataPacket(devCfg, 0);                              //Статус устройства
        status.AcType = DBDataPacket.ActionType.UpdateDeviceInfo;


        // Only metric frames are buffered, but every frame, whatever its type, has its number
        // queued for confirmation, is archived and is logged.
        foreach (SatDogFrame frame in frameList)
        {
            switch (frame.FrType)
            {
                //Если пакет с метрикой наземная
                case SatDogFrame.FrameType.GroundMetric:
                case SatDogFrame.FrameType.MidAirMetric:
                    MeasureFrameReceivedStore(frame, devCfg, inf, status);
                    break;
            }

            // A frame number already pending is not added again, so duplicates are confirmed once.
            if (!inf.ConfirmFramesId.ContainsKey(frame.FrameNr))
                inf.ConfirmFramesId.Add(frame.FrameNr, frame.FrameNr);

            MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, frame);
            MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, frame);

            if (LogMgr.Level == LogMgr.LogLevel.Information)
                LogMgr.Log(LogMgr.LogLevel.Information, frame.ToString());
        }

        // A failed send disconnects the device, but processing goes on, so the status packet and
        // any buffered frames are still queued.
        try
        {
            inf.SendConfirmationList();
        }
        catch (Exception ex)
        {
            inf.SetError(DevErrorCause.BadPacketSend, ex.ToString());
            inf.Disconnect();
        }

        if (status.PDPList.Count > 0)
            DBData.AddDataToQueue(status);

        // StartDetectedCount counts consecutive reads with fewer than three frames, and a read of
        // three or more resets it. Batch sizes 5, 1, 2, 1 give counts 0, 1, 2, 3, so the fourth
        // read flushes the store. The count then stays at 3 or more, and each further small read
        // flushes again until a larger read resets it.
        if (frameList.Count < 3)
            inf.StartDetectedCount++;
        else
            inf.StartDetectedCount = 0;

        if (inf.StartDetectedCount >= 3)
        {
            List<SatDogFrame> storedFrames;
            // Buffered frames are processed oldest first by RTC time, then the list is cleared
            // while the same list object stays in the dictionary.
            if (FramesStore.TryGetValue(devCfg.GetSNKey(), out storedFrames))
            {
                storedFrames.Sort(SatDogDevInfo.CompareFrames);
                foreach (SatDogFrame frame in storedFrames)
                {
                    switch (frame.FrType)
                    {
                        //Если пакет с метрикой наземная
                        case SatDogFrame.FrameType.GroundMetric:
                        case SatDogFrame.FrameType.MidAirMetric:
                            MeasureFrameReceived(frame, devCfg, inf, List_MP);
                            break;
                    }
                }
                storedFrames.Clear();
            }
        }

        if (List_MP.PDPList.Count > 0)
            DBData.AddDataToQueue(List_MP);

        //здесь информацию об устройстве, приславшем данные, требуется отправить в Display на уровне сервиса сбора данных, чтобы обработать ее и разместить информацию на карте
        if (frameList.Count > 0 && frameList[frameList.Count - 1].Record != null)
        {
            // Alarms are updated only when the last record's In field has a value, and they take
            // that record's time.
            inf.LastRecordTime = frameList[frameList.Count - 1].Record.RTCDate;
            inf.LastRecordType = (int)frameList[frameList.Count - 1].FrType;

            if (frameList[frameList.Count - 1].Record.In != null)
            {
                inf.LastAlarmsTime = inf.LastRecordTime;
                inf.Alarms = frameList[frameList.Count - 1].Record.In.Value;
            }
        }

        MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceInfo, GetDeviceInfo(inf));

        #endregion
    }

    /// <summary>
    /// Adds a packet only when ProcessData returns one whose time lies between 200 days behind and
    /// 30 minutes ahead of UTC now. Otherwise the frame is dropped, with a warning logged only for
    /// a null result.
    /// </summary>
    private void MeasureFrameReceived(SatDogFrame frame, DeviceCfg cfg, TcpDevInfo devInfo, DBDataPacket dataPacket)
    {
        ParamDataPacket Pack_MP = cfg.ProcessData(frame.Record);

        if (Pack_MP == null)
        {
            LogMgr.Log(LogMgr.LogLevel.Warning, string.Format("SDP=Null; REC={0}", frame.Record != null));
            return;
        }

        Pack_MP.FrameNr = frame.FrameNr;
        if (Pack_MP.Time > DateTime.UtcNow + TimeSpan.FromMinutes(30.0) || Pack_MP.Time < DateTime.UtcNow - TimeSpan.FromDays(200))
            return;

        dataPacket.PDPList.Add(Pack_MP);
    }

    /// <summary>
    /// Applies the same checks, then buffers the frame rather than the packet, so ProcessData runs
    /// on it again at flush. Status gets the packet only when its time passes FrameMaxTime; times
    /// 10:00, 09:50, 10:05 add the first and third.
    /// </summary>
    private void MeasureFrameReceivedStore(SatDogFrame frame, DeviceCfg cfg, SatDogDevInfo devInfo, DBDataPacket statusPacket)
    {
        ParamDataPacket Pack_MP = cfg.ProcessData(frame.Record);

        if (Pack_MP == null)
        {
            LogMgr.Log(LogMgr.LogLevel.Warning, string.Format("SDP=Null; REC={0}", frame.Record != null));
            return;
        }

        Pack_MP.FrameNr = frame.FrameNr;
        if (Pack_MP.Time > DateTime.UtcNow + TimeSpan.FromMinutes(30.0) || Pack_MP.Time < DateTime.UtcNow - TimeSpan.FromDays(200))
            return;

        List<SatDogFrame> frameList;

        // The list for a serial key is created on the first frame stored for it.
        if (!FramesStore.TryGetValue(cfg.GetSNKey(), out frameList))
        {
            frameList = new List<SatDogFrame>();
            FramesStore.Add(cfg.GetSNKey(), frameList);
        }

        frameList.Add(frame);

        if (Pack_MP.Time > devInfo.FrameMaxTime)
        {
            devInfo.FrameMaxTime = Pack_MP.Time;
            statusPacket.PDPList.Add(Pack_MP);
        }
    }

    /// <summary>
    /// Success needs no action here, since frames were already confirmed when they were received.
    /// </summary>
    protected override void StoredConfirmation(ulong sn, DBDataPacket dbDataPacket)
    {
        SatDogDevInfo devInfo = null;
        DevInfo di = null;
        List<DevInfo> outDiList = null;

        if (DevInfoList.TryGetValue(sn, out outDiList))
        {
            di = outDiList.Find(fdi => fdi.DevCfg != null && fdi.DevCfg.IsActive);
            if (di != null)
                devInfo = (SatDogDevInfo)di;
        }

        if (devInfo != null)
        {
            //Если данные не сохранены корректно, посылаем телеметрию заново
            if (dbDataPacket.StoredDataConfirmation != DBDataPacket.ConfirmationType.Success)
            {
                devInfo.SetError(DevErrorCause.BadPacketDBSave);
                devInfo.Disconnect();
            }
        }
    }
}
}
