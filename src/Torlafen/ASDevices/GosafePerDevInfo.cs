/*
 * Per-connection state for Gosafe Personal devices, plus a state machine that downloads stored
 * flash records after connecting. NewFrame is called for each OK frame. In the Connected state it
 * sends an S35 request. A V4 reply supplies the flash record index and total. GetFlashData then
 * sends S36 requests for blocks of up to 16 records, walking down from that index. Each BIN1 frame
 * counts toward the current block; a full block triggers the next request or completes init.
 * Record frames are buffered in GosafePerFrames, and a record at or before MinRecordTime marks the
 * end of the stored data. A request left unanswered for 60 seconds either moves on to the next
 * block or sets InitError.
 */
using System;
using System.Collections.Generic;
using Torlafen.SharedObj.GosafePersonal;
using Torlafen.SrvTools;

namespace Torlafen.ASDevices
{
    public class GosafePerDevInfo : TcpDevInfo
    {
        /// <summary>
        /// Largest number of records asked for in one S36 request.
        /// </summary>
        private const int FlashRecordsPacket = 16;

        public GosafePerFrameMgr GosafePerMgr;
        /// <summary>
        /// Record frames collected during init; the device handler processes and clears them once
        /// InitComplete is set.
        /// </summary>
        public readonly List<GosafePerFrame> GosafePerFrames;

        public bool InitComplete;
        public bool InitError;
        public DateTime MinRecordTime;
       
        private InitProgress Progress;
        private DateTime ProgressStart;
        private readonly TimeSpan ProgressTimeout = TimeSpan.FromSeconds(60);
        private V4_S35 FlashInfo;
        private int LastMinIndexRequested;
        private int LastRecCountRequested;
        private int Bin2ReceivedCount;

        public GosafePerDevInfo()
        {
            GosafePerMgr = new GosafePerFrameMgr();
            GosafePerFrames = new List<GosafePerFrame>();
            DevType = Torlafen.DataTypes.DeviceType.GosafePersonal;

            InitComplete = false;
            InitError = false;

            Progress = InitProgress.Connected;
            ProgressStart = DateTime.MinValue;
        }

        public void NewFrame(GosafePerFrame frame)
        {
            // The timeout applies only after a request has been sent. While waiting on S36, it
            // requests the next block (repeat is false, so the range moves down); in any other
            // state it ends init with an error. The frame itself is not processed.
            if (!InitComplete && ProgressStart > DateTime.MinValue && DateTime.Now - ProgressStart > ProgressTimeout)
            {
                if (Progress == InitProgress.S36Sended)
                    GetFlashData(false);
                else
                    InitError = true;
                return;
            }

            if (frame.FrType == GosafePerFrame.FrameType.BIN1 ||
                frame.FrType == GosafePerFrame.FrameType.BIN4 ||
                frame.FrType == GosafePerFrame.FrameType.BIN6)
            {
                // A record dated at or before MinRecordTime, or with no date, means already-stored
                // data has been reached; it is not buffered, and the current block then ends init.
                if(frame.Record != null && (frame.Record.RTCDate <= MinRecordTime || frame.Record.RTCDate == DateTime.MinValue))
                    Progress = InitProgress.AllStoredDataReceived;
                else
                    GosafePerFrames.Add(frame);
            }

            if (InitComplete || InitError)          // after init or error, don't do needing packet requests
                return;
            
            if (Progress == InitProgress.Connected)    // send request for get info
            {
                byte[] request = GosafePerFrame.MakeFrameS35((byte)0, (ushort)5);
                TCPClient.GetStream().Write(request, 0, request.Length);

                Progress = InitProgress.S35Sended;
                ProgressStart = DateTime.Now;
            }
            // The V4 reply carries the flash info; walking down starts from its current record
            // index.
            if (Progress == InitProgress.S35Sended && frame.FrType == GosafePerFrame.FrameType.V4)
            {
                FlashInfo = (V4_S35)frame.V4Data;
                LastMinIndexRequested = FlashInfo.RecordIndex;
                GetFlashData(false);  // send request for first packet
            }
            // Only BIN1 frames count toward completing a block, although BIN4 and BIN6 records are
            // also buffered. The equality test fires once per block.
            if(frame.FrType == GosafePerFrame.FrameType.BIN1)
            {
                Bin2ReceivedCount++;
                if (Bin2ReceivedCount == LastRecCountRequested)
                {
                    if (Progress != InitProgress.AllStoredDataReceived)
                        GetFlashData(false);   // send requiest for another packet
                    else
                    {
                        GosafePerFrames.Sort(CompareFrames);
                        InitComplete = true;   // stored data received
                    } 
                }
            }
        }

        /// <summary>
        /// Wysyła żądanie uzyskania stałej listy bieżących i starych rekordów 
        /// </summary>
        /// <param name="repeat">powtórzenie wysłania poprzedniego żądania</param>
        private void GetFlashData(bool repeat)
        {
            // Example with RecordIndex 100 and TotalRecords 1000. Requests go 84..100, 68..84,
            // down to 0..4. LastMinIndexRequested then wraps to 1000, and requests go 984..1000
            // and further down, until the lower bound is less than 256 above 100, such as 344.
            int currentMinIndex;
            if (!repeat)
            {
                if (LastMinIndexRequested == 0)
                    LastMinIndexRequested = FlashInfo.TotalRecords;

                // Init is done when the index is invalid, or when the wrapped walk has come within
                // 256 records above the starting index.
                if (FlashInfo.RecordIndex >= FlashInfo.TotalRecords || 
                    (LastMinIndexRequested > FlashInfo.RecordIndex && LastMinIndexRequested - FlashInfo.RecordIndex <256))	                        
                {
                    Progress = InitProgress.AllStoredDataReceived;
                    InitComplete = true;
                    GosafePerFrames.Sort(CompareFrames);
                    return;
                }
                currentMinIndex = LastMinIndexRequested;
                if (currentMinIndex - FlashRecordsPacket < 0)
                    LastMinIndexRequested = 0;
                else
                    LastMinIndexRequested = currentMinIndex - FlashRecordsPacket;
                LastRecCountRequested = currentMinIndex - LastMinIndexRequested;
            }
            
            // The BIN1 count is reset so that it matches this request. With repeat true, the
            // previous range is sent again unchanged.
            Bin2ReceivedCount = 0;
            byte[] request = GosafePerFrame.MakeFrameS36((byte)1, (uint)LastMinIndexRequested, (uint)(LastMinIndexRequested + LastRecCountRequested));
            if (TCPClient != null)
                TCPClient.GetStream().Write(request, 0, request.Length);

            Progress = InitProgress.S36Sended;
            ProgressStart = DateTime.Now;
        }
        /// <summary>
        /// Frames that are null or have no record sort first; the others sort by ascending RTCDate.
        /// </summary>
        private static int CompareFrames(GosafePerFrame x, GosafePerFrame y)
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
        /// <summary>
        /// The frame manager is taken over, but the buffer and init state are reset, so the
        /// connection restarts init from Connected.
        /// </summary>
        public override void Copy(DevInfo fromObj)
        {
            base.Copy(fromObj);
            GosafePerMgr = ((GosafePerDevInfo)fromObj).GosafePerMgr;
            GosafePerFrames.Clear();
            InitComplete = false;
            InitError = false;
            Progress = InitProgress.Connected;
            ProgressStart = DateTime.MinValue;
        }

        public enum InitProgress
        {
            Connected = 0,
            S35Sended = 1,
            S36Sended,
            AllStoredDataReceived
        }
    }
}
