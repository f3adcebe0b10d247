/*
 * Prepares and imports offline device data files through three stages, going by the extension
 * swaps in the code: .mmc to .mmd to .mmi. IsMyMMCFile accepts a file whose first 12 name
 * characters pass the header's serial check. Defragmentation regroups 32-byte records into runs of
 * continuous time and writes them in time order. DataOptimize thins records recorded faster than
 * 10 units apart. ProcessFileData is then called repeatedly on the resulting file and reads one
 * frame per call. It validates records, queues converted parameter data for the database and
 * reports progress to the database module. Each call returns early until the previous batch has
 * been confirmed through ConfirmStoredData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

using Torlafen.SrvTools;
using Torlafen.SharedObj;
using Torlafen.SharedObj.EyeTekOffline;

namespace Torlafen.ASDevices
{
	public class DeviceEOffline : MMCDeviceBase
	{
		public DeviceEOffline(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData) : base(msgManager, dbDevCfg, dbData){}
		public override ModuleType GetModuleType()
		{
			return ModuleType.DevEyetekOff;
		}
		protected override DevInfo GetDevInfo()
		{
			return new EOffDevInfo();
		}
		protected override MMCFileMgr GetMMCFileMgr(FileInfo fileInfo)
		{
			return new EofMMCFileMgr(fileInfo);
		}

		/// <summary>
		/// Handles one batch per call, and only after the previous batch has been confirmed,
		/// because Read clears the confirmation flag and only ConfirmStoredData sets it again.
		/// </summary>
		protected override void ProcessFileData(MMCFileMgr mmcMgr)
		{
			EofMMCFileMgr eofMgr= (EofMMCFileMgr) mmcMgr;
			if(!eofMgr.IsStoreConfirmed()) return;

			DeviceCfg mmcDevCfg = null;
			List<DeviceCfg> cfgs;
			// The device configuration is looked up by the numeric serial parsed in Init. The
			// first active entry is used. With no entry, or no active one, the file is left
			// untouched.
			if(!DevicesCfgByMSN.TryGetValue(eofMgr.GetSerialNumberUINT(), out cfgs)) return;
			mmcDevCfg = cfgs.Find(delegate(DeviceCfg fcfg) { return fcfg.IsActive; });
			if(mmcDevCfg == null) return;

			int omittedRecords, badRecords, totalProcessedRecords;
			// These are the confirmed counters, so any message sent below reports the state before
			// this batch.
			eofMgr.GetProcessingInfo(out omittedRecords, out badRecords, out totalProcessedRecords);

			EyeTekOfflineFrame frame;
			// Requests FrameRecordCount.Value records of 32 bytes each. Zero means no more data:
			// the file is at its end or already disposed.
			int readedRecordCount= eofMgr.ReadRecords(FrameRecordCount.Value, out frame);

			// With nothing left to read, the file is archived and a final info message is sent,
			// with status 3 if the manager is marked corrupted and 2 otherwise.
			if(readedRecordCount == 0 || frame == null)
			{
				eofMgr.DisposeAndCleanup();
				MsgManager.SendToModuleType(ModuleType.DatabaseMgr, Msg.MOD_MMC_INFO, mmcDevCfg.DatabaseInfo, eofMgr.GetFileName().Replace("mmi", "mmc").Replace("MMI", "MMC"), mmcDevCfg.IDinDB, (long)totalProcessedRecords, DateTime.UtcNow, omittedRecords, badRecords, eofMgr.IsCorrupted() ? (short)3 : (short)2);
			}
			else
			{
				DBDataPacket dbPacket;
				if(frame.CheckFrame())
				{
					if(frame.Parse())
					{
						// LockerWork serializes building the packet and adding it to
						// ConfirmationList.
						lock(LockerWork)
						{
							dbPacket = new DBDataPacket(mmcDevCfg, 0);
							for(int i=0; i<frame.Records.Count; i++)
							{
								EyeTekOfflineRecord record= frame.Records[i];
								// Every record is counted by AddRecordInfo, rejected ones as
								// omitted or bad. Only accepted records raise MaxRecordTime, so
								// later records must be newer than the last accepted one.
								if(!eofMgr.CheckRecord(frame, i))
								{
									eofMgr.AddRecordInfo(false);
									continue;
								}
								else
								{
									eofMgr.AddRecordInfo(true);
								}
								eofMgr.SetMaxRecordTime(record.RTCDate);
								ParamDataPacket paramData = mmcDevCfg.ProcessData(record);
								if(paramData != null)
									dbPacket.PDPList.Add(paramData);
							}

							// A non-empty packet waits in ConfirmationList for a later
							// confirmation. An empty packet has nothing to store, so the batch is
							// confirmed at once and the next call can read on.
							if(dbPacket.PDPList.Count>0)
							{
								// povikvame metoda za zapisuvane
								DBData.AddDataToQueue(dbPacket);
								ConfirmationList.Add(dbPacket);
							}
							else
							{
								eofMgr.ConfirmStoredData(true);
							}

							// When the parsed record count differs from the number of 32-byte
							// records read, the file is confirmed and archived.
							if(readedRecordCount!=frame.Records.Count)
							{
								eofMgr.ConfirmStoredData(true);
								eofMgr.DisposeAndCleanup();
							}
						}
					}
					else
					{
						// A frame that fails checking or parsing marks the file corrupted, so
						// DisposeAndCleanup moves it to the Corrupted folder.
						eofMgr.SetFileCorupted();
						eofMgr.DisposeAndCleanup();
					}
				}
				else
				{
					eofMgr.SetFileCorupted();
					eofMgr.DisposeAndCleanup();
				}
				// A disposed file gets a final message with status 3 or 2. Otherwise status 1 is
				// sent only when IsTimeToSendProcessingInfo reports enough confirmed records since
				// the last report.
				if(eofMgr.IsDisposed())
				{
					MsgManager.SendToModuleType(ModuleType.DatabaseMgr, Msg.MOD_MMC_INFO, mmcDevCfg.DatabaseInfo, eofMgr.GetFileName().Replace("mmi", "mmc").Replace("MMI", "MMC"), mmcDevCfg.IDinDB, (long)totalProcessedRecords, DateTime.UtcNow, omittedRecords, badRecords, eofMgr.IsCorrupted() ? (short)3 : (short)2);
				}
				else if(eofMgr.IsTimeToSendProcessingInfo())
				{
					MsgManager.SendToModuleType(ModuleType.DatabaseMgr, Msg.MOD_MMC_INFO, mmcDevCfg.DatabaseInfo, eofMgr.GetFileName().Replace("mmi", "mmc").Replace("MMI", "MMC"), mmcDevCfg.IDinDB, (long)totalProcessedRecords, DateTime.UtcNow, omittedRecords, badRecords, (short)1);
				}
				// The frame goes to the diagnostic and archiving modules whatever its outcome
				// above, including frames that failed checks.
				MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, frame);
				MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, frame);
				LogMgr.Log(LogMgr.LogLevel.Trace, frame.ToString());
			}
		}

		/// <summary>
		/// Rewrites the file as header plus records, regrouped into time-ordered runs, into a
		/// sibling .mmd file. It returns false if the header is short or fails to parse, or on any
		/// exception.
		/// </summary>
		protected override bool Defragmentation(FileInfo fileInfo)
		{
			FileStream inStream= null;
			FileStream outStream= null;
			try
			{
				int part_BlockSize= 1024;
				// One 32 KiB block holds 1024 records of 32 bytes. The writes below assume record
				// i sits at byte i*32 of the block.
				int block_BlockSize= part_BlockSize*32;
				byte[] buff= new byte[block_BlockSize];
				byte[] outBuff= new byte[block_BlockSize];

				byte[] headerBuff= new byte[1024];
				EyeTekMMCHeader header= new EyeTekMMCHeader();

				inStream= new FileStream(fileInfo.FullName, FileMode.Open);
				if(inStream.Read(headerBuff, 0, 1024) != 1024)
				{
					inStream.Close();
					return false;
				}
				header.SetHeaderBuff(headerBuff);
				if(!header.Parse())
				{
					inStream.Close();
					return false;
				}

				EyeTekOfflineFrame frame= new EyeTekOfflineFrame();
				DateTime prevRecTime= DateTime.MinValue;

				List<string> outFiles= new List<string>();
				while(true)
				{
					// Run indices restart for each block. A run still open at the end of a block
					// keeps its output file and continues in the next block.
					int outStartIndex= 0;
					int outEndIndex= -1;
					int readed= inStream.Read(buff, 0, block_BlockSize);
					if(readed <= 0)
					{
						break;
					}
					frame.SetData(buff, readed, header);
					if(frame.CheckFrame())
					{
						if(frame.Parse())
						{
							if(frame.Records.Count <= 0)
							{
								break;
							}
							for(int i=0; i<frame.Records.Count; i++)
							{
								DateTime recTime= frame.Records[i].RTCDate;
								// A new run starts when a record is more than 2 hours after the
								// previous one or earlier than it. For example, records at 10:00,
								// 10:01 and 14:00 give two runs, with the split at 14:00. The
								// first record always starts a run, because prevRecTime begins at
								// DateTime.MinValue.
								if(recTime-prevRecTime>TimeSpan.FromHours(2) || prevRecTime > recTime)
								{
									if(outStream != null)
									{
										if(outStartIndex <= outEndIndex)
											outStream.Write(buff, outStartIndex*32, (outEndIndex-outStartIndex+1)*32);
										outStream.Close();
									}
									outStartIndex= i;
									// Each run file is named from its first record time as
									// yyyyMMddHHmmss, so sorting the names orders the runs in
									// time. The list keeps each name once.
									string outFileName= fileInfo.DirectoryName+"\\T"+recTime.ToString("yyyyMMddHHmmss")+".def";
									outStream= new FileStream(outFileName, FileMode.Create, FileAccess.Write);
									if(outFiles.IndexOf(outFileName) < 0)
										outFiles.Add(outFileName);
								}
								outEndIndex= i;
								prevRecTime= recTime;
							}
							// Flushes the records of the current run that belong to this block.
							if(outStream != null && outStartIndex <= outEndIndex)
								outStream.Write(buff, outStartIndex*32, (outEndIndex-outStartIndex+1)*32);
						}
					}
					
					// A short read means the end of the file was reached.
					if(readed < block_BlockSize)
					{
						break;
					}
				}
				if(outStream != null)
					outStream.Close();
				if(inStream != null)
					inStream.Close();
				outFiles.Sort();
				// The .mmd file gets the original 1024-byte header followed by the run files in
				// sorted order, and each run file is deleted after copying.
				outStream= new FileStream(fileInfo.FullName.Replace(".mmc", ".mmd").Replace(".MMC", ".MMD"), FileMode.Create, FileAccess.Write);
				outStream.Write(headerBuff, 0, 1024);
				for(int k=0; k<outFiles.Count; k++)
				{
					string outFileName= outFiles[k];
					LogMgr.Log(LogMgr.LogLevel.Debug, "FileDef"+k+": "+outFileName);
					inStream= new FileStream(outFileName, FileMode.Open, FileAccess.Read);
					while(true)
					{
						int readed= inStream.Read(buff, 0, block_BlockSize);
						if(readed <= 0)
						{
							break;
						}
						outStream.Write(buff, 0, readed);
						if(readed < block_BlockSize)
						{
							break;
						}
					}
					inStream.Close();
					File.Delete(outFileName);
				}
				
				outStream.Close();
			}
			catch(Exception ex)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
				if(inStream != null)
					inStream.Close();
				if(outStream != null)
					outStream.Close();
				// Removes the partial .mmd file so a failed pass leaves no output.
				File.Delete(fileInfo.FullName.Replace(".mmc", ".mmd").Replace(".MMC", ".MMD"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Produces the .mmi file from the .mmd file. If the header interval is 10 or more, the
		/// file is copied unchanged. Otherwise only every n-th record is kept, so that kept records
		/// are spaced at least 10 interval units apart.
		/// </summary>
		protected override bool DataOptimize(FileInfo fileInfo)
		{
			string outFileName= fileInfo.FullName.ToUpper().Replace(".MMD", ".MMI");
			FileStream inStream= new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read);
			byte[] headerBuff= new byte[1024];
			if(inStream.Read(headerBuff, 0, 1024) != 1024)
			{
				inStream.Close();
				return false;
			}
			EyeTekMMCHeader header= new EyeTekMMCHeader();
			if(!header.SetHeaderBuff(headerBuff))
			{
				inStream.Close();
				return false;
			}
			if(!header.Parse())
			{
				inStream.Close();
				return false;
			}
			if(header.MeasIntervalF >= 10)
			{
				inStream.Close();
				File.Copy(fileInfo.FullName, outFileName);
				LogMgr.Log(LogMgr.LogLevel.Information, "EOF file {0} have {1} interval", fileInfo.FullName, header.MeasIntervalF);
				return true;
			}
			else
			{
				LogMgr.Log(LogMgr.LogLevel.Information, "EOF file {0} have {1} interval and must be optimized", fileInfo.FullName, header.MeasIntervalF);
			}
			// n is the rounded-up quotient of 10 divided by the interval. For an interval of 3:
			// 10/3 = 3, the remainder is 1, so n = 4 and records 0, 4, 8 and so on are kept.
			int interval= 10/(int)header.MeasIntervalF;
			if((10%(int)header.MeasIntervalF) != 0)
				interval++;

			int part_BlockSize= 1024;
			int block_BlockSize= part_BlockSize*32;
			byte[] buff= new byte[block_BlockSize];
			FileStream outStream= null;
			EyeTekOfflineFrame frame= new EyeTekOfflineFrame();
			try
			{
				outStream= new FileStream(outFileName, FileMode.Create, FileAccess.Write);
				outStream.Write(headerBuff, 0, 1024);
				int recIndex= 0;
				while(true)
				{
					int readed= inStream.Read(buff, 0, block_BlockSize);
					if(readed <= 0)
					{
						break;
					}
					frame.SetData(buff, readed, header);
					if(frame.CheckFrame())
					{
						if(frame.Parse())
						{
							if(frame.Records.Count <= 0)
							{
								break;
							}
							for(int i=0; i<frame.Records.Count; i++)
							{
								EyeTekOfflineRecord record= frame.Records[i];
								// recIndex counts across blocks, so the thinning pattern continues
								// over block boundaries.
								if(recIndex%interval == 0)
								{
									outStream.Write(buff, record.PosInFrame, 32);
								}
								recIndex++;
							}
						}
					}
					if(readed < block_BlockSize)
					{
						break;
					}
				}
			}
			catch(Exception ex)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
				if(outStream != null)
					outStream.Close();
				if(inStream != null)
					inStream.Close();
				File.Delete(outFileName);
				return false;
			}
			if(inStream != null)
				inStream.Close();
			if(outStream != null)
				outStream.Close();
			return true;
		}

		protected override bool IsMyMMCFile(FileInfo fileInfo)
		{
			// The first 12 characters of the file name carry the serial number.
			return EyeTekMMCHeader.CheckSerialNumber(fileInfo.Name.Substring(0,12));
		}
	}
}
