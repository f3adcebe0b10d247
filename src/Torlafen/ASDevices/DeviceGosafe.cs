/*
 * Serves one kind of TCP device: every received buffer is parsed by the connection's GosafeMgr
 * into GosafeFrame objects. The frames are checked for repeated parse and GPS errors, which can
 * send an R1 frame over TCP or an SMS through a UDP gateway. The frames then go down one of two
 * start-up paths chosen by serial number. Both paths hold back or filter frames until start-up is
 * done, then pass them to FramesReceived, which converts records with the device configuration and
 * queues them for the database. Per-connection state lives in GosafeDevInfo, while the four log
 * files opened in Start and closed in Stop are shared by all connections.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Torlafen.SrvTools;
using Torlafen.DataTypes;
using Torlafen.SharedObj;
using Torlafen.SharedObj.Gosafe;
using Torlafen.SMS;
using Torlafen.Utils;

namespace Torlafen.ASDevices
{
    /// <summary>
    /// Module for this device type; DataReceived is the entry point for every received buffer and
    /// casts the TcpDevInfo it gets to the GosafeDevInfo made by GetDevInfo.
    /// </summary>
    public class DeviceGosafe : TcpDevice
    {
        /// <summary>
        /// Append-mode text logs, one line per R1 or SMS action, shared by every connection handled
        /// by this module; they stay null until Start opens them.
        /// </summary>
        private FileStream R1_ParseError_ByGPRS_File = null;
        private FileStream R1_ParseError_BySMS_File = null;
        private FileStream R1_NoGPSEngineOn_ByGPRS_File = null;
        internal FileStream R1_Disconnected_BySMS_File = null;

        /// <summary>
        /// Switches for the three recovery actions; the Value is read at the moment each action
        /// would fire.
        /// </summary>
        private Config<bool> R1_ParseError_ByGPRS_ON;
        private Config<bool> R1_ParseError_BySMS_ON;
        private Config<bool> R1_NoGPSEngineOn_ByGPRS_ON;

        public DeviceGosafe(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData) : base(msgManager, dbDevCfg, dbData)
        {
            // Each Config takes an id, a name, a default value and this module; the port defaults
            // to 0x7c7 (1991), and all three switches default to true, so every recovery action
            // runs unless configured off.
            TCPListenPort = new Config<int>(0x2AF8, "TCPListenPort", 0x7c7, this);
            WorkThreadPause = new Config<int>(0x2AF9, "WorkThreadPause", 2, this);
            R1_ParseError_ByGPRS_ON = new Config<bool>(0x2AFB, "R1_ParseError_ByGPRS_ON", true, this);
            R1_ParseError_BySMS_ON = new Config<bool>(0x2AFA, "R1_ParseError_BySMS_ON", true, this);
            R1_NoGPSEngineOn_ByGPRS_ON = new Config<bool>(0x2AFC, "R1_NoGPSEngineOn_ByGPRS_ON", true, this);
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.DevGosafe;
        }

        public override void Start()
        {
            try
            {
                // Log path is built with a backslash separator under the application base
                // directory; CreateDirectory does nothing if the folder already exists.
                string logdir = AppDomain.CurrentDomain.BaseDirectory + @"\Log";
                Directory.CreateDirectory(logdir);

                // FileMode.Append creates a missing file and positions writes at its end, so
                // earlier runs' lines are kept; the first file allows other readers only, the rest
                // allow readers and writers.
                R1_ParseError_ByGPRS_File = new FileStream(logdir + @"\R1_ParseError_ByGPRS.txt", FileMode.Append, FileAccess.Write, FileShare.Read);
                R1_ParseError_BySMS_File = new FileStream(logdir + @"\R1_ParseError_BySMS.txt", FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                R1_Disconnected_BySMS_File = new FileStream(logdir + @"\R1_Disconnected_BySMS.txt", FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                R1_NoGPSEngineOn_ByGPRS_File = new FileStream(logdir + @"\R1_NoGPSEngineOn_ByGPRS.txt", FileMode.Append, FileAccess.Write, FileShare.ReadWrite);

                var now = DateTime.Now;
                // One timestamped ServerRestart line is written to every log and flushed at once,
                // marking where this run's entries begin.
                byte[] aa = Encoding.ASCII.GetBytes(string.Format("{0}\tServerRestart\r\n", now.ToString("yyyy-MM-dd HH:mm:ss")));
                R1_ParseError_ByGPRS_File.Write(aa, 0, aa.Length);
                R1_ParseError_BySMS_File.Write(aa, 0, aa.Length);
                R1_Disconnected_BySMS_File.Write(aa, 0, aa.Length);
                R1_NoGPSEngineOn_ByGPRS_File.Write(aa, 0, aa.Length);

                R1_ParseError_ByGPRS_File.Flush();
                R1_ParseError_BySMS_File.Flush();
                R1_Disconnected_BySMS_File.Flush();
                R1_NoGPSEngineOn_ByGPRS_File.Flush();
            }
            catch
            {
            }

            // Any failure while opening or writing the logs is swallowed above, so base.Start runs
            // even when logging could not be set up.
            base.Start();
        }

        public override void Stop()
        {
            // The base module is stopped before the files are closed; all four Close calls share
            // one try, so an exception in one skips the ones after it.
            base.Stop();

            try
            {
                R1_ParseError_ByGPRS_File.Close();
                R1_ParseError_BySMS_File.Close();
                R1_Disconnected_BySMS_File.Close();
                R1_NoGPSEngineOn_ByGPRS_File.Close();
            }
            catch
            { }
        }

        /// <summary>
        /// Per-connection state object; DataReceived casts to GosafeDevInfo, so it relies on this
        /// override.
        /// </summary>
        protected override DevInfo GetDevInfo()
        {
            return new GosafeDevInfo(MsgManager);
        }

        protected override void ClearStore()
        {
            // Deletes the Store\Gosafe folder with all its contents; a missing folder is left
            // alone.
            string storeDir = AppDomain.CurrentDomain.BaseDirectory + @"\Store\Gosafe";
            if (Directory.Exists(storeDir)) {
                var di = new DirectoryInfo(storeDir);
                di.Delete(true);
            }
        }

        protected override void DataReceived(byte[] buff, int len, TcpDevInfo devInfo)
        {
            var di = (GosafeDevInfo) devInfo;

            // Resets the two SMS counters once the day of year changes, so the cap of 6 SMS below
            // applies per device per day; the GPRS counters are not reset here.
            if (di.LastR1CountReset.DayOfYear != DateTime.Now.DayOfYear) {
                di.R1_ParseError_BySMS_Count = 0;
                di.R1_Disconnected_BySMS_Count = 0;
                di.LastR1CountReset = DateTime.Now;
            }

            List<GosafeFrame> gosafeFrameList;
            // A zero-length call skips parsing and uses an empty list, which still lets the old
            // start-up path call DecisionFnc(null) below.
            if (len > 0)
            {
                int frameCnt = di.GosafeMgr.ParseData(buff, len, out gosafeFrameList);
                // More than 4 frames in one buffer is reported as a SendToServer error to
                // diagnostics; the frames are still processed.
                if (frameCnt > 4)
                {
                    di.SetError(DevErrorCause.SendToServer, "");
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(di));
                }
                foreach (GosafeFrame fr in gosafeFrameList)
                {
                    // Only Bin01V1 frames with a parse error add to the count, while LastBin01Time
                    // is refreshed for every frame of any type.
                    if (fr.Status == FrameStatus.ParseError && fr.FrType == GosafeFrame.FrameType.Bin01V1)
                        di.ParseErrorCount++;

                    di.LastBin01Time = DateTime.Now;
                }
                // Three accumulated parse errors trigger a reset request. Serials above 9700000000
                // with a configured phone number get an SMS; all others get an R1 frame on their
                // TCP stream. Example: serial 9750000000 with a phone number and count 5 sends SMS
                // number 6; with count 6 nothing is sent.
                if (di.ParseErrorCount >= 3)
                {
                    di.ParseErrorCount = 0;
                    if (di.SerialNumber > 9700000000 && di.DevCfg != null && di.DevCfg.PhoneNr.Trim() != "")
                    {
                        if (R1_ParseError_BySMS_ON.Value && di.R1_ParseError_BySMS_Count < 6)
                        {
                            // The SMS is packed by SMSData and sent as one UDP datagram to the
                            // configured gateway address and port; the counter and log line
                            // advance only after Send returns.
                            SMSData smsData = new SMSData(di.DevCfg.PhoneNr, "*HQ,0000000000,R1,130101#", di.DevCfg.DatabaseInfo.Name, (long)di.SerialNumber);
                            byte[] smsBuff = smsData.GetMessageBuff();
                            System.Net.Sockets.UdpClient u = new System.Net.Sockets.UdpClient();
                            try
                            {
                                u.Send(smsBuff, smsBuff.Length, SmsGateAddr.Value, SmsGatePort.Value);
                                di.R1_ParseError_BySMS_Count++;

                                // Log line format, tab separated: local time, action name, serial
                                // number, running count.
                                byte[] aa = Encoding.ASCII.GetBytes(string.Format("{0}\tR1_ParseError_BySMS\t{1}\t{2}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), di.SerialNumber, di.R1_ParseError_BySMS_Count));
                                R1_ParseError_BySMS_File.Write(aa, 0, aa.Length);
                                R1_ParseError_BySMS_File.Flush();
                            }
                            catch (Exception ex)
                            {
                                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                            }
                        }
                    }
                    else
                    {
                        di.ParseErrorCount = 0;
                        if (R1_ParseError_ByGPRS_ON.Value)
                        {
                            // The R1 frame is written directly to the device's TCP stream, then
                            // the counter is incremented and the action logged.
                            byte[] send_buff = GosafeFrame.MakeFrameR1();
                            di.TCPClient.GetStream().Write(send_buff, 0, send_buff.Length);
                            try
                            {
                                di.R1_ParseError_ByGPRS_Count++;
                                byte[] aa = Encoding.ASCII.GetBytes(string.Format("{0}\tR1_ParseError_ByGPRS\t{1}\t{2}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), di.SerialNumber, di.R1_ParseError_ByGPRS_Count));
                                R1_ParseError_ByGPRS_File.Write(aa, 0, aa.Length);
                                R1_ParseError_ByGPRS_File.Flush();
                            }
                            catch { }
                        }
                    }
                }
                // GosafeMgr counts GPS errors; at 7 the count is reset even when the switch is
                // off, and processing of this buffer then continues normally.
                if (di.GosafeMgr.GPSErrorCount >= 7)
                {
                    di.GosafeMgr.GPSErrorCount = 0;
                    if (R1_NoGPSEngineOn_ByGPRS_ON.Value)
                    {
                        // When enabled, the error is reported, a copy of the R1 frame tagged with
                        // the serial is archived, the frame is sent, and the method returns, so
                        // this buffer's frames reach neither start-up path.
                        devInfo.SetError(DevErrorCause.GPSProblem, "GPS problem - device reset");
                        LogMgr.Log(LogMgr.LogLevel.Warning, "Sending Gosafe reset - SN: {0}", di.SerialNumber);

                        byte[] send_buff = GosafeFrame.MakeFrameR1();
                        GosafeFrame gf = new GosafeFrame();
                        gf.SerialNr = devInfo.SerialNumber;
                        gf.SetData(send_buff);
                        MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, gf);

                        di.TCPClient.GetStream().Write(send_buff, 0, send_buff.Length);
                        try
                        {
                            di.R1_NoGPSEngineOn_ByGPRS_Count++;
                            byte[] aa = Encoding.ASCII.GetBytes(string.Format("{0}\tR1_NoGPSEngineOn_ByGPRS\t{1}\t{2}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), di.SerialNumber, di.R1_NoGPSEngineOn_ByGPRS_Count));
                            R1_NoGPSEngineOn_ByGPRS_File.Write(aa, 0, aa.Length);
                            R1_NoGPSEngineOn_ByGPRS_File.Flush();
                        }
                        catch { }
                        return;
                    }
                }
            }
            else
                gosafeFrameList = new List<GosafeFrame>();

            // New Gosafe devices
            if ((di.GosafeMgr.SerialNumber > 9631111137 && di.GosafeMgr.SerialNumber <= 9631111243) ||
                (di.GosafeMgr.SerialNumber >= 9661111162 && di.GosafeMgr.SerialNumber <= 9661111169) ||
                di.GosafeMgr.SerialNumber > 9711000000 || di.GosafeMgr.SerialNumber == 9661114337 ||
                di.GosafeMgr.SerialNumber < 9500000000)
            {
                // Serials in the listed ranges, above 9711000000, equal to 9661114337 or below
                // 9500000000 use the path tracked by NDInitComplete. Example: 9631111200 goes
                // there, while 9631111137 fails the strict > and stays on the path below.
                NewDevDataReceived(gosafeFrameList, di);
                return;
            }

            // With no frames, the old path only nudges start-up: DecisionFnc(null) runs when the
            // serial is known, start-up is not finished and the configuration is ready.
            if (gosafeFrameList.Count <= 0)
            {
                if (di.GosafeMgr.SerialNumber <= 0 || di.InitComplete ||
                    !di.IsConfigurationReady())
                    return;

                // No data frame received
                di.DecisionFnc(null);
                return;
            }

            // Device serial number
            di = (GosafeDevInfo)SerialChecking(di.GosafeMgr.SerialNumber, di);
            // SerialChecking may hand back a different info object; a zero serial means the device
            // was not accepted and the frames are dropped.
            if (di.SerialNumber == 0) {
                return;
            }

            DeviceCfg cfg=null;
            // Without a configuration the frames are dropped and a NoConfiguration error is sent
            // to diagnostics.
            if (!di.IsConfigurationReady(out cfg))
            {
                di.SetError(DevErrorCause.NoConfiguration, "");
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(di));
                return;
            }

            // The configuration's stored last record time is given to SetMinRecordTime before any
            // frame is handled.
            di.SetMinRecordTime(cfg.LastRecordTime);

            // Frames go straight through only when start-up is done and the three hold-back lists
            // are empty; otherwise InitFramesReceived handles them and empties the lists once
            // start-up completes.
            if (di.InitComplete && di.GosafeBin2Frames.Count == 0 && di.GosafeBin1Frames.Count == 0 && di.GosafeAnalogFrames.Count == 0)
            {
                // Init complete
                FramesReceived(gosafeFrameList, di, cfg, false);
            }
            else
            {
                // Init phase
                InitFramesReceived(gosafeFrameList, di, cfg);
            }
        }

        /// <summary>
        /// Same serial and configuration checks as the old path, but an empty list returns at once
        /// and start-up state is NDInitComplete rather than InitComplete.
        /// </summary>
        private void NewDevDataReceived(List<GosafeFrame> frameList, GosafeDevInfo di)
        {
            if (frameList.Count <= 0) {
                return;
            }

            // Device serial number
            di = (GosafeDevInfo)SerialChecking(di.GosafeMgr.SerialNumber, di);
            if (di.SerialNumber == 0) {
                return;
            }

            DeviceCfg cfg=null;
            if (!di.IsConfigurationReady(out cfg))
            {
                di.SetError(DevErrorCause.NoConfiguration, "");
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(di));
                return;
            }

            di.SetMinRecordTime(cfg.LastRecordTime);

            if (di.NDInitComplete)
            {
                // new Gosafe. Init complete
                FramesReceived(frameList, di, cfg, false);
            }
            else
            {
                // new Gosafe. Init phase
                NDInitFramesReceived(frameList, di, cfg);
            }
        }

        /// <summary>
        /// Converts frames to ParamDataPackets and queues them in one DBDataPacket; noDiagNoArch is
        /// true when replaying frames already sent to archiving and diagnostics during start-up, so
        /// they are not sent twice.
        /// </summary>
        private void FramesReceived(List<GosafeFrame> frameList, GosafeDevInfo devInfo, DeviceCfg cfg, bool noDiagNoArch)
        {
            DBDataPacket pck = new DBDataPacket(cfg, 0);
            DBDataPacket pckLastReceived = new DBDataPacket(cfg, 0);
            pckLastReceived.AcType = DBDataPacket.ActionType.Update;
            // These end up holding the alarms of the last accepted frame that carries alarms, in
            // list order, which is why the start-up paths sort before calling here.
            DateTime maxAlarmsTime = DateTime.MinValue;
            long maxAlarms = 0;
            foreach (GosafeFrame fr in frameList)
            {
                if (!noDiagNoArch)
                {
                    // Diagnostic
                    MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, fr);
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, fr);

                    if (LogMgr.Level == LogMgr.LogLevel.Information)
                        LogMgr.Log(LogMgr.LogLevel.Information, fr.ToString());
                }

                if (fr.Status == FrameStatus.Complete && fr.Record != null)
                {
                    // A position or analog frame whose RTC equals the previous stored one is moved
                    // 1 second later unless it has the privileged-user flag, keeping timestamps
                    // distinct. Example: previous 12:00:00, this 12:00:00 becomes 12:00:01.
                    if (devInfo.LastBin01V1Frame != null && (fr.FrType == GosafeFrame.FrameType.Bin01V1 || fr.FrType == GosafeFrame.FrameType.Bin01V2 || fr.FrType == GosafeFrame.FrameType.AnalogData))
                    {
                        bool sameRTC = devInfo.LastBin01V1Frame.Record.RTCDate == fr.Record.RTCDate;
                        if (sameRTC && (fr.Record.Alarms & GosafeRecord.FlagType.FlagPrivilegedUser) == 0)
                            fr.Record.SetRTCDate(fr.Record.RTCDate.AddSeconds(1));
                    }

                    // OBD frames are dropped only if strictly older than LastRecordTime. Other
                    // frames are dropped when at or before LastRecordTime minus 5 s. Example:
                    // LastRecordTime 12:00:10 drops 12:00:05 and keeps 12:00:06.
                    if (fr.FrType == GosafeFrame.FrameType.OBDData)
                    {
                        // OBD data fix date
                        if (devInfo.LastRecordTime > fr.Record.RTCDate)
                            continue;
                    }
                    else
                    {
                        // Filtering already processd records
                        if (devInfo.LastRecordTime > DateTime.MinValue && (devInfo.LastRecordTime - TimeSpan.FromSeconds(5)) >= fr.Record.RTCDate)
                            continue;
                    }

                    // ProcessData returning null means the configuration cannot handle this
                    // record, so it is skipped.
                    ParamDataPacket ppack = cfg.ProcessData(fr.Record);

                    if (ppack == null) // Wrong configuration
                        continue;

                    // The converted time is compared against UTC now: accepted records lie between
                    // 200 days back and 30 minutes ahead.
                    if (ppack.Time > DateTime.Now.ToUniversalTime() + TimeSpan.FromMinutes(30)) // Date was not adjusted yet
                        continue;

                    if (ppack.Time < DateTime.Now.ToUniversalTime() - TimeSpan.FromDays(200)) // Too old data
                        continue;

                    // Only position and analog frames move LastRecordTime, the last frame and
                    // ignition state; OBD frames never advance the filter.
                    if (fr.FrType == GosafeFrame.FrameType.Bin01V1 || fr.FrType == GosafeFrame.FrameType.Bin01V2 || fr.FrType == GosafeFrame.FrameType.AnalogData)
                    {
                        devInfo.LastRecordTime = fr.Record.RTCDate;
                        devInfo.LastRecordType = (int)fr.FrType;
                        devInfo.LastBin01V1Frame = fr;
                        devInfo.LastIgnitionOn = ((fr.Record.Alarms & GosafeRecord.FlagType.FlagIGN) != 0);
                    }

                    // Alarms is nullable; the value is cast through uint before being stored as a
                    // long.
                    if (fr.Record.Alarms != null)
                    {
                        maxAlarmsTime = fr.Record.RTCDate;
                        maxAlarms = (uint)fr.Record.Alarms.Value;
                    }

                    pck.PDPList.Add(ppack);
                    pckLastReceived.PDPList.Add(ppack);
                }
            }
            // An empty packet is not queued, but device info goes to diagnostics on every call,
            // even when no record was accepted.
            if (pck.PDPList.Count > 0)
            {
                DBData.AddDataToQueue(pck);
            }
            if (maxAlarmsTime > DateTime.MinValue)
            {
                devInfo.LastAlarmsTime = maxAlarmsTime;
                devInfo.Alarms = maxAlarms;
            }
            MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
        }

        /// <summary>
        /// Handles the old start-up path. If start-up was already done on entry, this batch is
        /// filtered into completeFrames; otherwise every frame is fed to DecisionFnc. If start-up
        /// is done at the end, held-back frames are merged, sorted and replayed.
        /// </summary>
        private void InitFramesReceived(List<GosafeFrame> frameList, GosafeDevInfo devInfo, DeviceCfg cfg)
        {
            List<GosafeFrame> completeFrames = new List<GosafeFrame>();
            if (devInfo.InitComplete)
            {
                foreach (GosafeFrame fr in frameList)
                {
                    // Diagnostic
                    MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, fr);
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, fr);

                    bool frameGood = false;
                           
                    // Bin01V2 frames are kept if newer than the stored last record time minus 10
                    // minutes. Bin01V1 and analog frames use 30 minutes. With no stored time both
                    // keep the frame. Example: stored 12:00, a Bin01V2 at 11:45 is dropped but a
                    // Bin01V1 at 11:45 is kept.
                    if (fr.FrType == GosafeFrame.FrameType.Bin01V2 && fr.Record != null)
                    {
                        if (devInfo.DevCfg.LastRecordTime != null && devInfo.DevCfg.LastRecordTime.Value != DateTime.MinValue)
                        {
                            var frTime = fr.Record.RTCDate;
                            var devTime = devInfo.DevCfg.LastRecordTime - TimeSpan.FromMinutes(10);
                            frameGood = frTime > devTime;
                        }
                        else
                            frameGood = true;
                    }
                    if (frameGood)
                        completeFrames.Add(fr);

                    // Reset so the second check does not inherit the first one's result.
                    frameGood = false;
                           
                    if (fr.FrType == GosafeFrame.FrameType.Bin01V1 || fr.FrType == GosafeFrame.FrameType.AnalogData)
                    {
                        if (fr.Record != null)
                        {
                            if (devInfo.DevCfg.LastRecordTime != null && devInfo.DevCfg.LastRecordTime.Value != DateTime.MinValue)
                            {
                                var frTime = fr.Record.RTCDate;
                                var devTime = devInfo.DevCfg.LastRecordTime - TimeSpan.FromMinutes(30);
                                frameGood = frTime > devTime;
                            }
                            else
                                frameGood = true;
                        }
                    }
                    if (frameGood)
                        completeFrames.Add(fr);

                    // OBD frames are always kept, with no record or time check.
                    if (fr.FrType == GosafeFrame.FrameType.OBDData)
                        completeFrames.Add(fr);
                }
            }
            else 
            {
                foreach (GosafeFrame fr in frameList)
                {
                    // Diagnostic
                    MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, fr);
                    MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, fr);

                    if (LogMgr.Level == LogMgr.LogLevel.Information)
                        LogMgr.Log(LogMgr.LogLevel.Information, fr.ToString());

                    // Only Complete, IncompleteData and Connected frames drive DecisionFnc;
                    // parse-error frames are archived but ignored for start-up, and any non-empty
                    // start-up log is reported as an Init error.
                    if (fr.Status == FrameStatus.Complete || fr.Status == FrameStatus.IncompleteData || fr.Status == FrameStatus.Connected)
                    {
                        devInfo.DecisionFnc(fr);

                        string logStr = devInfo.GetInitLog();
                        if (logStr != "") {
                            devInfo.SetError(DevErrorCause.Init, logStr);
                            MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
                        }
                    }
                }
            }
            // Also true when DecisionFnc completed start-up in this very call, so the held-back
            // frames are replayed without waiting for the next buffer.
            if (devInfo.InitComplete)
            {
                foreach (GosafeFrame fr in devInfo.GosafeBin2Frames)
                {
                    // Held-back Bin01V2 frames use the same 10-minute window, Bin01V1 frames the
                    // 30-minute window, and analog frames are taken without checks.
                    bool frameGood = false;
                           
                    if (fr.Record != null)
                    {
                        if (devInfo.DevCfg.LastRecordTime != null && devInfo.DevCfg.LastRecordTime.Value != DateTime.MinValue)
                        {
                            var frTime = fr.Record.RTCDate;
                            var devTime = devInfo.DevCfg.LastRecordTime - TimeSpan.FromMinutes(10);
                            frameGood = frTime > devTime;
                        }
                        else
                            frameGood = true;
                    }

                    if (frameGood)
                        completeFrames.Add(fr);
                }
                foreach (GosafeFrame fr in devInfo.GosafeBin1Frames)
                {
                    bool frameGood = false;
                           
                    if (fr.Record != null)
                    {
                        if (devInfo.DevCfg.LastRecordTime != null && devInfo.DevCfg.LastRecordTime.Value != DateTime.MinValue)
                        {
                            var frTime = fr.Record.RTCDate;
                            var devTime = devInfo.DevCfg.LastRecordTime - TimeSpan.FromMinutes(30);
                            frameGood = frTime > devTime;
                        }
                        else
                            frameGood = true;
                    }

                    if (frameGood)
                        completeFrames.Add(fr);
                }
                foreach (GosafeFrame fr in devInfo.GosafeAnalogFrames)
                {
                    completeFrames.Add(fr);
                }

                // Sorted with CompareFrames so FramesReceived sees them in that order for its RTC
                // and last-record checks; all were already archived, hence noDiagNoArch true.
                completeFrames.Sort(GosafeDevInfo.CompareFrames);
                
                FramesReceived(completeFrames, devInfo, cfg, true);
                
                // Emptying the lists lets the next buffer take the direct FramesReceived path in
                // DataReceived.
                devInfo.GosafeBin2Frames.Clear();
                devInfo.GosafeBin1Frames.Clear();
                devInfo.GosafeAnalogFrames.Clear();

                devInfo.SetError(DevErrorCause.Init, "Init complete ...");
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
            }
        }

        /// <summary>
        /// Holds back every frame with a record in NDFrames and refreshes Bin02ReceivedTime on each
        /// Bin01V2. The check only runs when a batch arrives, so replay happens on the first batch
        /// more than 120 s after the last Bin01V2. Example: Bin01V2 at 10:00:00, a batch at
        /// 10:01:30 is held, a batch at 10:02:05 triggers replay including itself.
        /// </summary>
        private void NDInitFramesReceived(List<GosafeFrame> frameList, GosafeDevInfo devInfo, DeviceCfg cfg)
        {
            foreach (GosafeFrame fr in frameList)
            {
                // Diagnostic
                MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, fr);
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, fr);

                if (fr.Record != null)
                    devInfo.NDFrames.Add(fr);

                if (fr.FrType == GosafeFrame.FrameType.Bin01V2)
                    devInfo.Bin02ReceivedTime = DateTime.Now;
            }
            if (DateTime.Now - devInfo.Bin02ReceivedTime > TimeSpan.FromSeconds(120))
            {
                devInfo.NDFrames.Sort(GosafeDevInfo.CompareFrames);
                FramesReceived(devInfo.NDFrames, devInfo, cfg, true);
                devInfo.NDFrames.Clear();
                // From here NewDevDataReceived passes frames straight to FramesReceived.
                devInfo.NDInitComplete = true;

                devInfo.SetError(DevErrorCause.Init, "Init complete ...");
                MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
            }
        }
    }
}
