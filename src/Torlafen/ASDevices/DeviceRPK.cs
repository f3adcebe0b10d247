/*
 * Imports RPK recorder files from memory cards and turns their records into database and archive
 * data. ProcessFileData is called repeatedly on one file manager and reads one frame per call. It
 * only proceeds once the previous batch has been confirmed as stored, which paces reading to the
 * database queue. Before import, Defragmentation regroups the raw records into time-continuous
 * runs and writes them to an .mmd file. DataOptimize then thins over-dense .mmd data into an .mmi
 * file. IsMyMMCFile decides which files this device handles, based on the serial number at the
 * start of the file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using Torlafen.SharedObj;
using Torlafen.SrvTools;
using Torlafen.SharedObj.RPK;

namespace Torlafen.ASDevices
{
    /// <summary>
    /// Plugs RPK-specific header, file manager and record handling into the memory-card device
    /// base, which drives the calls below.
    /// </summary>
    public class DeviceRPK : MMCDeviceBase
    {
        public DeviceRPK(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData) : base(msgManager, dbDevCfg, dbData) { }
        public override ModuleType GetModuleType() { return ModuleType.DevRPK; }
        protected override DevInfo GetDevInfo() { return new RPKDevInfo(); }
        protected override MMCFileMgr GetMMCFileMgr(FileInfo fileInfo) { return new RPKMMCFileMgr(fileInfo); }

        protected override void ProcessFileData(MMCFileMgr mmcMgr)
        {
            RPKMMCFileMgr rpkMgr = (RPKMMCFileMgr)mmcMgr;
            // The gate stays closed until ConfirmStoredData marks the last batch as stored, so at
            // most one unconfirmed batch per file is in flight.
            if (!rpkMgr.IsStoreConfirmed()) return;
            // check device coordinate
            DeviceCfg devCfg = null;
            if (!DevicesCfgByMSN.TryGetValue(rpkMgr.GetSerialNumberUINT(), out List<DeviceCfg> devList)) return;
            // Several configurations can share a serial number; only the first active one receives
            // the data.
            devCfg = devList.Find((DeviceCfg fcfg) => { return fcfg.IsActive; });
            if (devCfg == null) return;
            // Read data
            rpkMgr.GetProcessingInfo(out int totalTime, out int corruptedTime, out int filler);
            // Reads at most FrameRecordCount.Value records into one frame. A result of 0 or a null
            // frame means the file is exhausted.
            int readCount = rpkMgr.ReadRecords(FrameRecordCount.Value, out RPKFrame frame);
            if(readCount == 0 || frame == null)
            {
                rpkMgr.DisposeAndCleanup();
                // The status is 3 if the file was marked corrupted and 2 otherwise. The name is
                // reported with mmi replaced by mmc, so the database sees the card file name
                // rather than the optimized one.
                MsgManager.SendToModuleType(ModuleType.DatabaseMgr, Msg.MOD_MMC_INFO, devCfg.DatabaseInfo, rpkMgr.GetFileName().Replace("mmi", "mmc").Replace("MMI", "MMC"), devCfg.IDinDB, (long)filler, DateTime.UtcNow, totalTime, corruptedTime, (short)(rpkMgr.IsCorrupted() ? 3 : 2));
                return;
            }
            if (frame.CheckFrame())
            {
                if (frame.Parse())
                {
                    // Holding LockerWork keeps packet building and the ConfirmationList update
                    // atomic with respect to other code that uses the same lock.
                    lock (LockerWork)
                    {
                        DBDataPacket dbdPack = new DBDataPacket(devCfg, 0u);
                        for (int i = 0; i < frame.Records.Count; i++)
                        {
                            RPKRecord record = frame.Records[i];
                            // Each record is tallied as good or bad through AddRecordInfo. Bad
                            // records are skipped but still counted.
                            if (!rpkMgr.CheckRecord(frame, i)) { rpkMgr.AddRecordInfo(false); continue; }
                            rpkMgr.AddRecordInfo(true);
                            rpkMgr.SetMaxRecordTime(record.RTCDate);
                            // Process Record
                            ParamDataPacket pdPack = devCfg.ProcessData(record);
                            // ProcessData may return null for a record that yields no parameter
                            // data. Such a record is dropped without marking it bad.
                            if (pdPack == null) continue;
                            dbdPack.PDPList.Add(pdPack);
                        }
                        if (dbdPack.PDPList.Count > 0)
                        {
                            DBData.AddDataToQueue(dbdPack);
                            // A non-empty packet is queued to the database and remembered for
                            // confirmation. The store gate stays closed until that confirmation
                            // arrives.
                            ConfirmationList.Add(dbdPack);
                        } else
                        {
                            // With nothing queued, no confirmation would ever arrive, so the gate
                            // is reopened here to let the next call continue.
                            rpkMgr.ConfirmStoredData(true);
                        }
                        if (readCount != frame.Records.Count) // if we didn't read all records in frame
                        {
                            rpkMgr.ConfirmStoredData(true); // our Confirm order executed when all packets confirmed, if packet is empty, confirm order will not executed
                            rpkMgr.DisposeAndCleanup();
                        }
                    }
                }
                else
                {
                    // A frame that fails parsing marks the whole file corrupted and ends its
                    // processing.
                    rpkMgr.SetFileCorupted();
                    rpkMgr.DisposeAndCleanup();
                }
            } else {
                rpkMgr.SetFileCorupted();
                rpkMgr.DisposeAndCleanup();
            }
            // Once the manager is disposed, the final status (3 or 2) is reported. While reading
            // continues, status 1 is sent only when IsTimeToSendProcessingInfo allows it.
            if (rpkMgr.IsDisposed()) {
                MsgManager.SendToModuleType(ModuleType.DatabaseMgr, Msg.MOD_MMC_INFO, devCfg.DatabaseInfo, rpkMgr.GetFileName().Replace("mmi", "mmc").Replace("MMI", "MMC"), devCfg.IDinDB, (long)filler, DateTime.UtcNow, totalTime, corruptedTime, (short)(rpkMgr.IsCorrupted() ? 3 : 2));
            }
            else if (rpkMgr.IsTimeToSendProcessingInfo()) {
                MsgManager.SendToModuleType(ModuleType.DatabaseMgr, Msg.MOD_MMC_INFO, devCfg.DatabaseInfo, rpkMgr.GetFileName().Replace("mmi","mmc").Replace("MMI","MMC"), devCfg.IDinDB, (long)filler, DateTime.UtcNow, totalTime, corruptedTime, (short)1);
            }
            // Every frame read, including one that failed its checks, is forwarded for diagnostics
            // and archiving and logged.
            MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, frame);
            MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, frame);
            LogMgr.Log(LogMgr.LogLevel.Debug, frame.ToString());
        }

        protected override bool Defragmentation(FileInfo fileInfo)
        {
            FileStream tempFile = null;
            FileStream outFile = null;
            try
            {
                // The header is 1024 bytes. Data is read in 16 KB blocks, and each record occupies
                // 16 bytes at offset index*16 in the block.
                int readBlockSize = 1024;
                int buffSize = readBlockSize * 16;
                byte[] buff = new byte[buffSize];
                byte[] resultBuff = new byte[buffSize];
                byte[] header = new byte[readBlockSize];
                RPKMMCHeader mmHeader = new RPKMMCHeader();

                tempFile = new FileStream(fileInfo.FullName, FileMode.Open);
                if (tempFile.Read(header, 0, readBlockSize) != readBlockSize)
                {
                    tempFile.Close();
                    return false;
                }
                mmHeader.SetHeaderBuff(header);
                if (!mmHeader.Parse())
                {
                    tempFile.Close();
                    return false;
                }

                RPKFrame frame = new RPKFrame();
                DateTime lastDT = DateTime.MinValue;
                List<string> listDefFiles = new List<string>();
                // Consecutive records are split into runs. A new run starts when time moves
                // backwards or jumps by more than two hours. For example, records at 10:00, 10:01
                // and 13:00 give two runs, because the gap 13:00 - 10:01 = 2:59 exceeds 2 hours.
                // The first record always starts a run, since lastDT begins at DateTime.MinValue.
                while (true)
                {
                    // startRead and endRead are record indexes within the current block. They
                    // reset on each block, while outFile stays open, so a run can continue across
                    // blocks.
                    int startRead = 0;
                    int endRead = -1;
                    int blockReaded = tempFile.Read(buff, 0, buffSize);
                    if (blockReaded <= 0) { break; }
                    frame.SetData(buff, blockReaded, mmHeader);
                    if (frame.CheckFrame())
                    {
                        if (frame.Parse())
                        {
                            if (frame.Records.Count <= 0) { break; }
                            for (int i = 0; i < frame.Records.Count; i++)
                            {
                                DateTime curDT = frame.Records[i].RTCDate;
                                if ((curDT - lastDT) > TimeSpan.FromHours(2) || lastDT > curDT)
                                {
                                    if (outFile != null)
                                    {
                                        // Before switching files, the records of the finished run
                                        // that belong to this block are flushed.
                                        if (startRead <= endRead)
                                            outFile.Write(buff, startRead * 16, (endRead - startRead + 1) * 16);
                                        outFile.Close();
                                    }
                                    startRead = i;
                                    // Each run gets a temporary file named by its first timestamp
                                    // in yyyyMMddHHmmss form. This form sorts alphabetically in
                                    // time order.
                                    string fileName = fileInfo.DirectoryName + "\\T" + curDT.ToString("yyyyMMddHHmmss") + ".def";
                                    outFile = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                                    listDefFiles.Add(fileName);
                                    if (listDefFiles.IndexOf(fileName) < 0) listDefFiles.Add(fileName);
                                }
                                endRead = i;
                                lastDT = curDT;
                            }
                            // Writes the tail of the still-open run from this block. The file
                            // stays open for the next block.
                            if (outFile != null) 
                                if (startRead <= endRead) outFile.Write(buff, startRead * 16, (endRead - startRead + 1) * 16);
                        }
                    }
                    // A short read means end of file.
                    if (blockReaded < buffSize) { break; }
                }
                if (outFile != null) outFile.Close();
                if (tempFile != null) tempFile.Close();
                // Sorting by name puts the runs in chronological order, whatever order they had on
                // the card.
                listDefFiles.Sort();

                // The .mmd file is the original 1024-byte header followed by the runs,
                // concatenated in time order. Each temporary file is deleted after it is copied.
                outFile = new FileStream(fileInfo.FullName.Replace(".mmc", ".mmd").Replace(".MMC", ".MMD"), FileMode.Create, FileAccess.Write);
                outFile.Write(header, 0, 1024);
                for (int i = 0; i < listDefFiles.Count; i++)
                {
                    string fileName = listDefFiles[i];
                    LogMgr.Log(LogMgr.LogLevel.Information, "FileDef" + i.ToString() + ": " + fileName);
                    tempFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    while (true)
                    {
                        int blockReaded = tempFile.Read(buff, 0, buffSize);
                        if (blockReaded <= 0) { break; }
                        outFile.Write(buff, 0, blockReaded);
                        if (blockReaded < buffSize) { break; }
                    }
                    tempFile.Close();
                    File.Delete(fileName);
                }
                outFile.Close();
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                if (tempFile != null) tempFile.Close();
                if (outFile != null) outFile.Close();
                // On any failure a partial .mmd is removed so that it is not mistaken for a
                // finished one.
                File.Delete(fileInfo.FullName.Replace(".mmc", ".mmd").Replace(".MMC", ".MMD"));
                return false;
            }

            return true;
        }
        protected override bool DataOptimize(FileInfo fileInfo)
        {
            // The whole path is upper-cased and .MMD is replaced with .MMI, so the output path is
            // always upper case.
            string newMMIName = fileInfo.FullName.ToUpper().Replace(".MMD", ".MMI");
            FileStream tempFile = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read);
            byte[] header = new byte[1024];
            if (tempFile.Read(header, 0, 1024) != 1024)
            {
                tempFile.Close();
                return false;
            }
            RPKMMCHeader mmHeader = new RPKMMCHeader();
            if (!mmHeader.SetHeaderBuff(header))
            {
                tempFile.Close();
                return false;
            }
            if (!mmHeader.Parse())
            {
                tempFile.Close();
                return false;
            }
            // Intervals of 10 or more are copied unchanged. File.Copy without overwrite throws if
            // the .MMI already exists.
            if (mmHeader.MeasInterval >= 10)
            {
                tempFile.Close();
                File.Copy(fileInfo.FullName, newMMIName);
                LogMgr.Log(LogMgr.LogLevel.Warning, "RPK file {0} have {1} interval", fileInfo.FullName, mmHeader.MeasInterval);
                return true;
            }
            {
                LogMgr.Log(LogMgr.LogLevel.Warning, "RPK file {0} have {1} interval and must be optimized", fileInfo.FullName, mmHeader.MeasInterval);
                // pointDivider is 10 divided by the interval, rounded up. An interval of 3 gives
                // 10/3 = 3, remainder 1, so 4, and every 4th record is kept. An interval of 1
                // gives 10.
                int pointDivider = 10 / mmHeader.MeasInterval;
                if ((10 % mmHeader.MeasInterval) != 0) pointDivider++;
                int readBlockSize = 1024;
                int buffSize = readBlockSize * 16;
                byte[] buff = new byte[buffSize];
                FileStream mmiFile = null;
                RPKFrame frame = new RPKFrame();
                try
                {
                    mmiFile = new FileStream(newMMIName, FileMode.Create, FileAccess.Write);
                    mmiFile.Write(header, 0, 1024);
                    // curPoint counts records across all blocks, so thinning continues evenly over
                    // block boundaries.
                    int curPoint = 0;
                    while (true)
                    {
                        int blockReaded = tempFile.Read(buff, 0, buffSize);
                        if (blockReaded <= 0) { break; }
                        frame.SetData(buff, blockReaded, mmHeader);
                        if (frame.CheckFrame())
                        {
                            if (frame.Parse())
                            {
                                if (frame.Records.Count <= 0) { break; }
                                for (int i = 0; i < frame.Records.Count; i++)
                                {
                                    RPKRecord rec = frame.Records[i];
                                    if ((curPoint % pointDivider) == 0)
                                    {
                                        // Each kept record is copied as its raw 16 bytes from its
                                        // position in the block. The header is written unchanged,
                                        // so MeasInterval in the output still holds the original
                                        // value.
                                        mmiFile.Write(buff, rec.PosInFrame, 16);
                                    }
                                    curPoint++;
                                }
                            }
                        }
                        if (blockReaded < buffSize) { break; }
                    }
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.Error, ex);
                    if (mmiFile != null) mmiFile.Close();
                    if (tempFile != null) tempFile.Close();
                    // The partial .MMI is deleted so a failed run leaves no truncated output.
                    File.Delete(newMMIName);
                    return false;
                }
                if (tempFile != null) tempFile.Close();
                if (mmiFile != null) mmiFile.Close();
                return true;
            }
        }
        protected override bool IsMyMMCFile(FileInfo fileInfo)
        {
            // The first 12 characters of the file name are taken as the serial number. Substring
            // throws for names shorter than 12 characters.
            string MSN = fileInfo.Name.Substring(0, 12);
            return RPKMMCHeader.CheckSerialNumber(MSN);
        }
    }
}
