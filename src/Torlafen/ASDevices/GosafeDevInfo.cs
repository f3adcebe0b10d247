/*
 * Tracks one Gosafe device connected over TCP and runs a start-up exchange that fetches stored
 * records from the device's circular flash memory. DecisionFnc is called for each incoming frame,
 * or with null, and moves a state machine through these steps: wait 20 s while caching live
 * BIN_01/BIN_1A frames, send an S35 request, read the BIN_1C reply that gives the flash position,
 * then request 32-record S36 batches until the device's current index is reached. Each stage has a
 * 30 s timeout. Incoming frames are also sorted into per-type lists. Copy resets the exchange when
 * a new instance takes over an existing device, and StoreData/LoadData save and load NDFrames in a
 * file per serial number.
 */
using System;
using System.Collections.Generic;
using Torlafen.SharedObj.Gosafe;
using System.Net.Sockets;
using Torlafen.SrvTools;
using System.IO;
using Torlafen.SharedObj;

namespace Torlafen.ASDevices
{
    public class GosafeDevInfo : TcpDevInfo
    {
        public enum InitProgress
        {
            Connected = 0,
            WaitingForCache = 1,
            S35Sended = 2,
            StartRecFlashData = 3,
            InitComplete = 4,
        }

        public GosafeFrameMgr GosafeMgr;
        public List<GosafeFrame> GosafeBin2Frames;
        public List<GosafeFrame> GosafeBin1Frames;
        public List<GosafeFrame> GosafeAnalogFrames;
        public List<GosafeFrame> NDFrames;
        private IMsgManager MsgManager;
        private DateTime MinRecordTime;
        private bool MRTIsSet;
        private DateTime MinBin1CacheTime;
        private bool MinBin1CacheIgnOn;

        /// <summary>
        /// Current stage of the start-up exchange; it only moves forward, except when a timeout in
        /// S35Sended sends it back to WaitingForCache.
        /// </summary>
        private InitProgress Progress;
        private DateTime ProgressStart;
        /// <summary>
        /// Measured against ProgressStart; ProgressStart is reset at each stage change and at each
        /// new batch.
        /// </summary>
        private readonly TimeSpan ProgressTimeout = TimeSpan.FromSeconds(30);
        /// <summary>
        /// Largest number of flash records asked for in one S36 request.
        /// </summary>
        private const int FlashRecordsPacket = 32;

        private DateTime WaitStart;
        private TimeSpan WaitPeriod;

        /// <summary>
        /// Device flash state from the BIN_1C reply: RecordIndex is the write position,
        /// TotalRecords is the buffer size and StoreIntervalSek is the record spacing.
        /// </summary>
        private V4_S35 FlashInfo;
        /// <summary>
        /// Flash index where the batch being requested now starts, always wrapped into the range 0
        /// to TotalRecords-1.
        /// </summary>
        private int StartIndex;
        /// <summary>
        /// Bin2Requested and Bin2Received count the records in the current batch; when the received
        /// count reaches the requested count, the next batch is sent.
        /// </summary>
        private int Bin2Requested;
        private int Bin2Received;
        /// <summary>
        /// Flash index of the last received BIN_02 record; GetNewFlash presets it to one below the
        /// batch start so that each frame can increment it.
        /// </summary>
        private int LastBin2Index;
        private DateTime LastBin2Time;
        /// <summary>
        /// Set when a batch reaches the device's current RecordIndex, so completing that batch ends
        /// the exchange.
        /// </summary>
        private bool LastRequestMark;
        /// <summary>
        /// Set when S35 is sent, so the first BIN_02 that follows is checked against LastBin2Time
        /// instead of advancing LastBin2Index.
        /// </summary>
        private bool FirstRequestMark;

        private DateTime LastInitLogTime;

        public GosafeFrame LastBin01V1Frame;
        public DateTime Bin02ReceivedTime;
        public DateTime LastBin01Time;

        public bool NDInitComplete;

        // Parse error events
        public int ParseErrorCount;

        public int R1_ParseError_ByGPRS_Count;
        public int R1_ParseError_BySMS_Count;
        public int R1_Disconnected_BySMS_Count;
        public int R1_NoGPSEngineOn_ByGPRS_Count;
        public DateTime LastR1CountReset;

        public GosafeDevInfo(IMsgManager msgManager)
            : base()
        {
            MsgManager = msgManager;
            DevType = DataTypes.DeviceType.GOSAFE;
            GosafeMgr = new GosafeFrameMgr();
            GosafeBin2Frames = new List<GosafeFrame>();
            GosafeBin1Frames = new List<GosafeFrame>();
            GosafeAnalogFrames = new List<GosafeFrame>();
            NDFrames = new List<GosafeFrame>();
            Progress = InitProgress.Connected;
            ProgressStart = DateTime.MinValue;
            MRTIsSet = false;
            LastRequestMark = false;
            FirstRequestMark = false;

            LastInitLogTime = DateTime.MinValue;

            LastBin01V1Frame = null;
            Bin02ReceivedTime = DateTime.Now;

            NDInitComplete = false;

            ParseErrorCount = 0;
            R1_ParseError_ByGPRS_Count = 0;
            R1_ParseError_BySMS_Count = 0;
            R1_Disconnected_BySMS_Count = 0;
            R1_NoGPSEngineOn_ByGPRS_Count = 0;
            LastR1CountReset = DateTime.Now;

            LastBin01Time = DateTime.Now;
        }

        public bool InitComplete { get { return Progress == InitProgress.InitComplete; } }

        public void SetInitComplete()
        {
            Progress = InitProgress.InitComplete;
        }

        /// <summary>
        /// With no minimum time there is no history to fetch, so buffered BIN_02 frames are dropped
        /// and the exchange is marked complete. Otherwise only the first call sets MinRecordTime,
        /// and later calls are ignored until Copy clears MRTIsSet.
        /// </summary>
        public void SetMinRecordTime(DateTime? minCfgTime)
        {
            if (minCfgTime == null || minCfgTime == DateTime.MinValue)
            {
                GosafeBin2Frames.Clear();
                Progress = InitProgress.InitComplete;
                return;
            }

            if (MRTIsSet)
                return;
            MRTIsSet = true;
            MinRecordTime = (DateTime)minCfgTime;
        }

        //****************************** Init Protocol: Protocol of getting run time records after connection
        public void DecisionFnc(GosafeFrame frame)
        {
            if (Progress == InitProgress.InitComplete || TCPClient == null)
                return; // InitComplete

            // The timeout is checked before the frame is handled, so a timed-out batch is adjusted
            // and then advanced by the handler called in this same call.
            if (Progress != InitProgress.Connected && DateTime.Now - ProgressStart > ProgressTimeout)
                ProgressTimeoutDetect();

            if (frame != null)
            {
                if (Progress == InitProgress.StartRecFlashData)
                {
                    // When the exchange resumes with frames already buffered and the first
                    // record's time differs from LastBin2Time by more than 3 hours either way,
                    // StartIndex jumps to 100 past the device's RecordIndex. For each later
                    // BIN_02, LastBin2Index advances by one and wraps at TotalRecords.
                    if (frame.FrType == GosafeFrame.FrameType.BIN_02
                        && frame.Record != null
                        && frame.Record.RTCDate != DateTime.MinValue)
                    {
                        if (FirstRequestMark)
                        {
                            FirstRequestMark = false;
                            if (GosafeBin2Frames.Count > 0)
                            {
                                TimeSpan span = frame.Record.RTCDate - LastBin2Time;
                                if ((span < TimeSpan.FromHours(-3)) || (span > TimeSpan.FromHours(3)))
                                    StartIndex = FlashInfo.RecordIndex + 100;
                            }
                        }
                        else
                        {
                            LastBin2Index++;
                            LastBin2Time = frame.Record.RTCDate;
                            if (LastBin2Index == FlashInfo.TotalRecords)
                                LastBin2Index = 0;
                        }
                        GosafeBin2Frames.Add(frame);
                    }                    
                }

                // Live records are collected at every stage before completion, and only if they
                // carry a valid RTC date.
                if ((frame.FrType == GosafeFrame.FrameType.BIN_01 || frame.FrType == GosafeFrame.FrameType.BIN_1A)
                    && frame.Record != null
                    && frame.Record.RTCDate != DateTime.MinValue)
                    GosafeBin1Frames.Add(frame);

                if (frame.FrType == GosafeFrame.FrameType.ANALOG_01 && frame.Record != null && frame.Record.RTCDate != DateTime.MinValue)
                    GosafeAnalogFrames.Add(frame);
            }

            // The frame is stored in the lists first and then passed to the handler for the
            // current stage.
            switch (Progress)
            {
                case InitProgress.Connected:
                    Connected();
                    break;

                case InitProgress.WaitingForCache:
                    WaitingForCache(frame);
                    break;

                case InitProgress.S35Sended:
                    WaitingForS35(frame);
                    break;

                case InitProgress.StartRecFlashData:
                    ReceivingFlashData(frame);
                    break;
            }
        }

        /// <summary>
        /// Returns the progress text at most once every 30 s and returns an empty string at other
        /// times. The timer also restarts when FlashInfo is not yet known.
        /// </summary>
        public string GetInitLog()
        {
            if (DateTime.Now - LastInitLogTime > TimeSpan.FromSeconds(30))
            {
                LastInitLogTime = DateTime.Now;
                if (FlashInfo != null)
                    return string.Format("Init: {0}/{1}", StartIndex, FlashInfo.RecordIndex);
            }
            return "";
        }

        /// <summary>
        /// On an S35 timeout, the stage goes back to WaitingForCache; WaitStart is older than 20 s
        /// by then, so the request is sent again at once. On a batch timeout with nothing received,
        /// the batch counts as fully received and is skipped. With part of it received, the request
        /// count is cut to what arrived, so the next batch starts right after those records.
        /// </summary>
        private void ProgressTimeoutDetect()
        {
            switch (Progress)
            {
                case InitProgress.S35Sended:
                    // GetCfgAnswer TimeOut => return to WaitingForCache
                    ProgressStart = DateTime.Now;
                    Progress = InitProgress.WaitingForCache;
                    break;

                case InitProgress.StartRecFlashData:
                    if (Bin2Received == 0)
                        Bin2Received = Bin2Requested;
                    else
                        Bin2Requested = Bin2Received;
                    break;
            }
        }

        /// <summary>
        /// Starts the 20 s cache window. MinBin1CacheTime starts at MaxValue so that the first
        /// cached record always replaces it.
        /// </summary>
        private void Connected()
        {
            ProgressStart = DateTime.Now;
            Progress = InitProgress.WaitingForCache;
            WaitStart = DateTime.Now;
            WaitPeriod = TimeSpan.FromSeconds(20);
            MinBin1CacheTime = DateTime.MaxValue;
        }

        private void WaitingForCache(GosafeFrame frame)
        {
            // Records the earliest cached BIN_01/BIN_1A time and whether bit 0x200000 of that
            // record's Alarms is set.
            if (frame != null
                && frame.Status == FrameStatus.Success
                && (frame.FrType == GosafeFrame.FrameType.BIN_01 || frame.FrType == GosafeFrame.FrameType.BIN_1A)
                && frame.Record != null)
            {
                 if (frame.Record.RTCDate < MinBin1CacheTime)
                 {
                     MinBin1CacheTime = frame.Record.RTCDate;
                     MinBin1CacheIgnOn = (frame.Record.Alarms != null && (((uint)frame.Record.Alarms & 0x200000) != 0));
                 }
            }

            if (DateTime.Now - WaitStart < WaitPeriod)
                return;

            // The S35 request is sent two ways: a copy goes to the ClientMsgProcessor module and
            // the raw bytes go to the device socket.
            byte[] b = GosafeFrame.MakeFrameS35(0, 5);
            GosafeFrame MsgFrame = new GosafeFrame();
            MsgFrame.SerialNr = SerialNumber;
            MsgFrame.SetData(b);
            MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, Msg.FRAME_DATA, MsgFrame);

            TCPClient.GetStream().Write(b, 0, b.Length);
            ProgressStart = DateTime.Now;
            Progress = InitProgress.S35Sended;
            FirstRequestMark = true;
        }

        private void WaitingForS35(GosafeFrame frame)
        {
            // Any frame other than the BIN_1C reply is ignored, and the stage stays the same until
            // that reply arrives or the timeout hits.
            if (frame == null || frame.FrType != GosafeFrame.FrameType.BIN_1C) return;
            FlashInfo = (V4_S35)frame.V4Data;

            if (FlashInfo.RecordIndex >= FlashInfo.TotalRecords)
            {
                Progress = InitProgress.InitComplete;
                return;
            }

            ProgressStart = DateTime.Now;
            Progress = InitProgress.StartRecFlashData;
            if (GosafeBin2Frames.Count == 0)
            {
                // Counts how many records back MinRecordTime lies. For example, with MinRecordTime
                // one hour ago and a 30 s interval, the offset is -3600/30 = -120. An offset of
                // zero or more means the minimum time is not in the past, so there is nothing to
                // fetch.
                int offset = GetOffsetIndex(DateTime.Now.ToUniversalTime(), MinRecordTime, FlashInfo.StoreIntervalSek);
                offset += GosafeBin2Frames.Count;
                if (offset >= 0)
                {
                    Progress = InitProgress.InitComplete;
                    return;
                }
                StartIndex = GetIndex(offset, FlashInfo.RecordIndex, FlashInfo.TotalRecords);
            }
            else
            {
                // When frames are already buffered, fetching resumes from the last received flash
                // index instead of from a time-based position.
                StartIndex = LastBin2Index;
            }
            Bin2Received = 0;
            Bin2Requested = GetNewFlash(StartIndex, FlashInfo.TotalRecords);
        }

        /// <summary>
        /// Advances one batch at a time: after a batch is complete, StartIndex moves forward by the
        /// number of records requested and wraps at TotalRecords.
        /// </summary>
        private void ReceivingFlashData(GosafeFrame frame)
        {
            if (frame != null && frame.FrType == GosafeFrame.FrameType.BIN_02)
                Bin2Received++;

            if (Bin2Received < Bin2Requested) return;

            if (LastRequestMark)
            {
                Progress = InitProgress.InitComplete;
                return;
            }
            StartIndex = GetIndex(Bin2Requested, StartIndex, FlashInfo.TotalRecords);

            Bin2Received = 0;
            ProgressStart = DateTime.Now;
            Bin2Requested = GetNewFlash(StartIndex, FlashInfo.TotalRecords);
        }

        /// <summary>
        /// A positive result means stopTime is after startTime. The division truncates toward zero.
        /// </summary>
        private int GetOffsetIndex(DateTime startTime, DateTime stopTime, int interval)
        {
            return (int)((stopTime - startTime).TotalSeconds / interval);
        }

        /// <summary>
        /// Adds the offset to the current index and wraps the result into 0 to maxStorage-1. An
        /// offset within 100 of the buffer size in either direction is clamped to 100 entries from
        /// acIndex. For example, with acIndex 50, offset -120 and maxStorage 1000, the result is
        /// -70, which wraps to 930; an offset of -950 gives 150.
        /// </summary>
        private int GetIndex(int offset, int acIndex, int maxStorage)
        {
            int StartIndex = acIndex + offset;
            if (offset >= maxStorage - 100)
                StartIndex = acIndex - 100;
            if (offset <= -(maxStorage - 100))
                StartIndex = acIndex + 100;

            if (StartIndex >= maxStorage)
                return StartIndex - maxStorage;
            else if (StartIndex < 0)
                return maxStorage + StartIndex;
            else
                return StartIndex;
        }

        /// <summary>
        /// A batch never crosses the end of the buffer: with start 992 and 1000 slots it covers 992
        /// to 1000, which is 8 records, and the next start wraps to 0. A start 1 to 79 past
        /// RecordIndex ends the exchange with nothing requested. A batch that covers RecordIndex is
        /// cut to end at RecordIndex+1 and marked as the last one; for example, start 32 with
        /// RecordIndex 50 requests 19 records.
        /// </summary>
        private int GetNewFlash(int startIndex, int maxStorage)
        {
            LastBin2Index = startIndex - 1;

            int indexPlus = startIndex + FlashRecordsPacket; 
            if (indexPlus > maxStorage)
                indexPlus = maxStorage;
            
            if (StartIndex > FlashInfo.RecordIndex && StartIndex < FlashInfo.RecordIndex + 80)
            {
                Progress = InitProgress.InitComplete;
                return 0;
            }

            if (StartIndex <= FlashInfo.RecordIndex && indexPlus > FlashInfo.RecordIndex)
            {
                indexPlus = FlashInfo.RecordIndex + 1;
                LastRequestMark = true;
            }

            if (TCPClient != null)
            {
                byte[] b = GosafeFrame.MakeFrameS36(1, (uint)startIndex, (uint)indexPlus);
                GosafeFrame MsgFrame = new GosafeFrame();
                MsgFrame.SerialNr = SerialNumber;
                MsgFrame.SetData(b);
                MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, Msg.FRAME_DATA, MsgFrame);
                TCPClient.GetStream().Write(b, 0, b.Length);
            }
            // The return value is the number of BIN_02 frames the caller should expect for this
            // batch.
            return indexPlus - startIndex;
        }

        #region

        /// <summary>
        /// Orders frames by record RTC date. A frame that is null or has no Record sorts before all
        /// others, and two such frames compare as equal.
        /// </summary>
        public static int CompareFrames(GosafeFrame x, GosafeFrame y)
        {
            if (x == null || x.Record == null)
            {
                if (y != null && y.Record != null)
                    return -1;
                return 0;
            }
            if (y == null || y.Record == null)
            {
                if (x != null && x.Record != null)
                    return 1;
                return 0;
            }

            if (x.Record.RTCDate > y.Record.RTCDate)
                return 1;
            if (x.Record.RTCDate < y.Record.RTCDate)
                return -1;
            return 0;
        }

        #endregion

        /// <summary>
        /// Takes the frame manager from the previous instance and adds its parse error total to
        /// this one, keeps its LastBin01Time, and restarts the start-up exchange from Connected.
        /// </summary>
        public override void Copy(DevInfo fromObj)
        {
            base.Copy(fromObj);
            GosafeMgr = ((GosafeDevInfo)fromObj).GosafeMgr;
            GosafeBin1Frames.Clear();
            MinBin1CacheTime = DateTime.MaxValue;
            Progress = InitProgress.Connected;
            ProgressStart = DateTime.MinValue;
            LastRequestMark = false;
            FirstRequestMark = false;
            MRTIsSet = false;
            LastInitLogTime = DateTime.MinValue;

            LastBin01V1Frame = null;
            Bin02ReceivedTime = DateTime.Now;

            NDInitComplete = false;

            ParseErrorCount += ((GosafeDevInfo)fromObj).ParseErrorCount;

            LastBin01Time = ((GosafeDevInfo)fromObj).LastBin01Time;
        }

        /// <summary>
        /// Overwrites Store\Gosafe\SN{serial}_ND.dat under the application base directory with each
        /// NDFrames entry, in list order. Nothing is written for serial 0 or an empty list.
        /// </summary>
        public override void StoreData()
        {
            if (SerialNumber == 0)
                return;
            if (NDFrames.Count <= 0)
                return;
            string dirPath = AppDomain.CurrentDomain.BaseDirectory + @"\Store\Gosafe";
            Directory.CreateDirectory(dirPath);
            string fileName = dirPath + string.Format(@"\SN{0}_ND.dat", SerialNumber);
            FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(stream);

            foreach (GosafeFrame f in NDFrames)
            {
                f.Serialize(bw);
            }
            stream.Close();
        }


        /// <summary>
        /// Adds frames to NDFrames without clearing it first. Reading continues while more than 16
        /// bytes remain, and only frames whose serial matches this device are kept. An exception
        /// stops reading and keeps the frames added up to that point.
        /// </summary>
        public override void LoadData()
        {
            if (SerialNumber == 0)
                return;
            string fileName = AppDomain.CurrentDomain.BaseDirectory + @"\Store\Gosafe" + string.Format(@"\SN{0}_ND.dat", SerialNumber);

            if (!File.Exists(fileName))
                return;
            FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryReader br = new BinaryReader(stream);
                
                while (stream.Length - stream.Position > 16)
                {
                    GosafeFrame f = new GosafeFrame();
                    f.DeSerialize(br);
                    f.Parse();
                    if (SerialNumber == (f.SerialNr))
                        NDFrames.Add(f);
                }
            }
            catch
            {
            }
            stream.Close();
        }
    }
}
