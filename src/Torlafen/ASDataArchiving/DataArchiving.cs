/*
 * Archives device frames and answers device-list and device-data requests that arrive as messages,
 * with replies sent back through the message manager to the requesting module type along with the
 * original sender object. SAVE_FRAME writes a frame to a per-device stream. REQ_DEVLIST gathers
 * every device found under the repository directory and adds timestamps from streams that are
 * already open. REQ_DEVDATA reads frames either by date, through static per-type readers, or by
 * range, through a cached stream. Streams are cached in a two-level map keyed by device type and
 * then by a string device key; GetStream creates them lazily, and Stop disposes them all.
 */
using Torlafen.SrvTools;
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.CliSrvComm;
using Torlafen.SharedObj;

namespace Torlafen.ASDataArchiving
{
    public class DataArchiving : ModuleBase
    {
        /// <summary>
        /// Cache of open streams: device type maps to a collection keyed by serial or device name.
        /// Entries are added only by GetStream and removed only by FreeStreams.
        /// </summary>
        Dictionary<DeviceType, DeviceDataStreamCollection> mStreams;
        IMsgManager mMsgManager;
        /// <summary>
        /// Number of streams created since the last StreamsLoaded call; GetStream increments it and
        /// StreamsLoaded resets it.
        /// </summary>
        int mStreamLoaded = 0;
        /// <summary>
        /// Incremented after each SaveFrame call that does not throw, including frames for which no
        /// stream could be obtained.
        /// </summary>
        long mSaveFramesCnt;

        /// <summary>
        /// Root directory passed to every stream constructor and to every static per-type reader.
        /// </summary>
        Config<string> RepositoryDir;

        public DataArchiving(IMsgManager msgManager)
            : 
            base()
        {
            mMsgManager = msgManager;
            mSaveFramesCnt = 0;
            mStreams = new Dictionary<DeviceType, DeviceDataStreamCollection>();
            RepositoryDir = new Config<string>(5000u, "RepositoryDir", "", this);
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.DataArchiving;
        }

        public override void Stop()
        {
            base.Stop();
            FreeStreams();
        }

        /// <summary>
        /// Reports and resets the stream counter: if three streams were created since the previous
        /// call, it logs 3 and the counter returns to 0. When the counter is zero it only resets.
        /// </summary>
        public void StreamsLoaded()
        {
            if (mStreamLoaded > 0)
            {
                LogMgr.Log(LogMgr.LogLevel.Information, "DataArchiving streams loaded: {0}", mStreamLoaded);
            }
            mStreamLoaded = 0;
        }

        /// <summary>
        /// Parameter layout by message: for SAVE_FRAME, slot 0 holds the IFrame; for REQ_DEVLIST,
        /// slot 0 is the requesting module type and slot 1 the sender; for REQ_DEVDATA, slot 2 also
        /// holds the DevDataFilter. The casts throw if a slot holds another type.
        /// </summary>
        protected override void DoNextMsg(MsgBox msgBox)
        {
            switch(msgBox.Msg)
            {
                case Msg.SAVE_FRAME:
                    SaveFrame((IFrame)msgBox.ParamList[0]);
                    break;
                case Msg.REQ_DEVLIST:
                    GetDeviceList(((ModuleType)msgBox.ParamList[0]), msgBox.ParamList[1]);
                    break;
                case Msg.REQ_DEVDATA:
                    DevDataFilter filter = ((DevDataFilter)msgBox.ParamList[2]);
                    LogMgr.Log(LogMgr.LogLevel.Debug, "DataArch: SourceData request {0} read started ", filter.BeginTime.Ticks);
                    // BY_DATE reads straight from the repository without the stream cache; every
                    // other filter type goes through a cached stream and the RangeFrom/RangeTo
                    // bounds.
                    if (filter.FilterType == DevDataFilter.FilterBy.BY_DATE)
                        GetDeviceData(((ModuleType)msgBox.ParamList[0]), filter, msgBox.ParamList[1]);
                    else
                        FindDeviceData(((ModuleType)msgBox.ParamList[0]), filter, msgBox.ParamList[1]);
                    break;
                default:
                    LogMgr.Log(LogMgr.LogLevel.Warning, "DataArch: Unsuported msg ({0})", msgBox.Msg.ToString());
                    break;
            }

        }

        /// <summary>
        /// The stream is keyed by the frame's DevType and DevName, so the first frame from a device
        /// creates and indexes its stream. Exceptions are logged here and do not reach DoNextMsg.
        /// </summary>
        private void SaveFrame(IFrame frame)
        {
            try
            {
                DeviceDataStreamBase stream = GetStream(frame.DevType, frame.DevName);
                // A null stream means an unsupported device type; GetStream has already logged a
                // warning and the frame is dropped.
                if (stream != null)
                    stream.WriteFrame(frame);
                ++mSaveFramesCnt;
            }
            catch (Exception e)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
            }
        }

        /// <summary>
        /// Each stream type appends the devices it finds under the repository directory to the same
        /// list through the ref parameter, so the reply contains all types in the order of these
        /// calls.
        /// </summary>
        private void GetDeviceList(ModuleType moduleType, object sender)
        {
            List<DeviceInfo> lst = new List<DeviceInfo>();

            InventiaDataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            EyeTekOnlineDataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            EyeTekOfflineDataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            RPKDataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            GosafeDataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            VT3xxDataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            SteppDataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            SatDogDataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            GosafePerDataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            TeltonikaDataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            G626DataStream.AppendDevToList(ref lst, RepositoryDir.Value);
            GosafeTKDataStream.AppendDevToList(ref lst, RepositoryDir.Value);

            // Only devices whose stream is already in the cache get their last-receiving and
            // last-record times overwritten here.
            UpdateDevInfo(lst);
            mMsgManager.SendToModuleType(moduleType, Msg.REP_DEVLIST, lst, sender);
        }

        /// <summary>
        /// Uses static readers, so no stream is created or cached for date queries. An unknown
        /// DevType leaves frames null, and the request ends with a warning.
        /// </summary>
        private void GetDeviceData(ModuleType fromModule, DevDataFilter filter, object sender)
        {
            FrameCollection frames = null;
            try
            {
                switch (filter.DevType)
                {
                    case DeviceType.DT_INVENTIA:
                        frames = InventiaDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_EYETEK_ONLINE:
                        frames = EyeTekOnlineDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_EYETEK_OFFLINE:
                        frames = EyeTekOfflineDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_RPK:
                        frames = RPKDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_GOSAFE:
                        frames = GosafeDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_VT3xx:
                        frames = VT3xxDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_STEPP:
                        frames = SteppDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_SATDOG:
                        frames = SatDogDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_GOSAFE_PER:
                        frames = GosafePerDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_TELTONIKA:
                        frames = TeltonikaDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_G626:
                        frames = G626DataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                    case DeviceType.DT_GOSAFE_TK:
                        frames = GosafeTKDataStream.GetDevData(RepositoryDir.Value, filter);
                        break;
                }
            }
            catch (Exception e)
            {
                // After an exception no reply is sent, so the requester receives no REP_DEVDATA
                // for this request.
                LogMgr.Log(LogMgr.LogLevel.FatalError, e);
                return;
            }
            if (frames != null)
                mMsgManager.SendToModuleType(fromModule, Msg.REP_DEVDATA, frames, filter, sender);
            else
                LogMgr.Log(LogMgr.LogLevel.Warning, "DataArch: Request device data was corrupted.");
        }

        /// <summary>
        /// Uses filter.SerialNo as the cache key, so a range query for a device that has not been
        /// seen yet creates and indexes its stream, and that stream counts toward mStreamLoaded.
        /// </summary>
        private void FindDeviceData(ModuleType fromModule, DevDataFilter filter, object sender)
        {
            FrameCollection frames = null;
            try
            {
                DeviceDataStreamBase strDev = GetStream(filter.DevType, filter.SerialNo);
                // GetStream returns null only for a device type it cannot construct.
                if (strDev == null)
                {
                    LogMgr.Log(LogMgr.LogLevel.Warning, "DataArch: Can't access to device stream: {0}", filter.SerialNo);
                    return;
                }
                frames = strDev.FindDevData(filter.RangeFrom, filter.RangeTo);
            }
            catch (Exception e)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, e);
                return;
            }
            if (frames != null)
                mMsgManager.SendToModuleType(fromModule, Msg.REP_DEVDATA, frames, filter, sender);
            else
                LogMgr.Log(LogMgr.LogLevel.Warning, "DataArch: Request device data was corrupted.");
        }


        /// <summary>
        /// Matches devices by SerialNumber.ToString() against the cache key. A device's times are
        /// filled only if that string equals the DevName or SerialNo under which its stream was
        /// opened.
        /// </summary>
        private void UpdateDevInfo(List<DeviceInfo> lst)
        {
            DeviceDataStreamCollection strCol = null;
            foreach (DeviceInfo devInf in lst)
            {
                if (mStreams.TryGetValue(devInf.DevType, out strCol))
                {
                    DeviceDataStreamBase strDev;
                    if (strCol.TryGetValue(devInf.SerialNumber.ToString(), out strDev))
                    {
                        devInf.LastReceivingTime = strDev.LastFrame.Value;
                        devInf.LastRecordTime = strDev.NewestRecord.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or creates the stream for a type and key. The per-type collection is added before
        /// the type is checked, so an unsupported type leaves an empty collection in mStreams.
        /// </summary>
        private DeviceDataStreamBase GetStream(DeviceType type, string nrSer)
        {
            DeviceDataStreamCollection strCol = null;
            if (!mStreams.TryGetValue(type, out strCol))
            {
                strCol = new DeviceDataStreamCollection();
                mStreams.Add(type, strCol);
            }

            DeviceDataStreamBase strDev;
            if (!strCol.TryGetValue(nrSer, out strDev))
            {
                switch (type)
                {
                    case DeviceType.DT_INVENTIA:
                        strDev = new InventiaDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_EYETEK_ONLINE:
                        strDev = new EyeTekOnlineDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_EYETEK_OFFLINE:
                        strDev = new EyeTekOfflineDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_RPK:
                        strDev = new RPKDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_GOSAFE:
                        strDev = new GosafeDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_VT3xx:
                        strDev = new VT3xxDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_STEPP:
                        strDev = new SteppDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_SATDOG:
                        strDev = new SatDogDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_GOSAFE_PER:
                        strDev = new GosafePerDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_TELTONIKA:
                        strDev = new TeltonikaDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_G626:
                        strDev = new G626DataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    case DeviceType.DT_GOSAFE_TK:
                        strDev = new GosafeTKDataStream(RepositoryDir.Value, nrSer, false);
                        break;
                    default:
                        LogMgr.Log(LogMgr.LogLevel.Warning, "DataArch: Unsuported device type {0}",type);
                        return null;
                }

                // The index is loaded before the stream is cached. If LoadIndex throws, the stream
                // is not added, and the next request for the same key tries again.
                strDev.LoadIndex();
                strCol.Add(nrSer, strDev);
                ++mStreamLoaded;
            }
            return strDev;
        }

        /// <summary>
        /// Disposes every cached stream, then empties each inner collection and finally the outer
        /// map, so a later GetStream starts from scratch. The cast succeeds because
        /// DeviceDataStreamCollection derives from this dictionary type.
        /// </summary>
        private void FreeStreams()
        {
            foreach(object obj in mStreams.Values)
            {
                Dictionary<string, DeviceDataStreamBase> strLst = (Dictionary<string, DeviceDataStreamBase>)obj;
                foreach(DeviceDataStreamBase str in strLst.Values)
                        str.Dispose();
                strLst.Clear();
            }
            mStreams.Clear();
        }
    }

    /// <summary>
    /// Streams of one device type, keyed by serial number or device name string.
    /// </summary>
    class DeviceDataStreamCollection : Dictionary<string, DeviceDataStreamBase>
    {
    }
}
