using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using Torlafen.DataTypes;
using Torlafen.SharedObj;
using Torlafen.SrvTools;

namespace Torlafen.ASDevices
{
	/// <summary>
	/// Picks up memory card files per device serial, processes them while the database queue has
	/// room, and archives or sets aside old files.
	/// </summary>
	public abstract class MMCDeviceBase : DeviceBase
	{
		readonly Dictionary<UInt64, MMCFileMgr> _mmcList;
		DateTime _lastFLCheckingTime;
		TimeSpan _oneLoopTime;
		//States
		State<Int32> _mmcListCount;
		//Configs
		protected Config<Int32> FrameRecordCount;
		Config<String> _mmcFileDir;
		Config<Int32> _maxDBQueueLength;
		Config<Int32> _workThreadPause;
		Config<Int32> _refreshFileListIntervalS;

		public MMCDeviceBase(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData)
			: base(msgManager, dbDevCfg, dbData)
		{
			_mmcList = new Dictionary<UInt64, MMCFileMgr>();

			_lastFLCheckingTime = DateTime.MinValue;

			//States
			_mmcListCount = new State<Int32>(8000, "MMC processing count", 0, this);
			_oneLoopTime = TimeSpan.FromTicks(0);
			//Configs
			_mmcFileDir = new Config<String>(6001, "RepositoryDir", "", this);
			FrameRecordCount = new Config<Int32>(8000, "FrameRecordCount", 64, this);
			_maxDBQueueLength = new Config<Int32>(8001, "MaxDBQueueLength", 20, this);
			_workThreadPause = new Config<Int32>(8002, "WorkThreadPause", 3, this);
			_refreshFileListIntervalS = new Config<Int32>(8003, "RefreshFileListIntervalS", 10, this);
		}

		/// <summary>
		/// Managers are disposed but stay in the dictionary until WorkLoop sees IsDisposed. The
		/// reset time makes the first loop after a restart rescan at once.
		/// </summary>
		public override void Stop()
		{
			base.Stop();
			foreach (MMCFileMgr fm in _mmcList.Values)
				fm.Dispose();
			_lastFLCheckingTime = DateTime.MinValue;
		}

		protected override void RecalculateStates()
		{
			_mmcListCount.Value = _mmcList.Count;
		}

		protected override void WorkLoop()
		{
			DateTime loopTimeStartTime = DateTime.Now;

			CheckConfirmationList();

			// Rescan every RefreshFileListIntervalS seconds, 10 by default. MinValue makes the
			// first pass immediate.
			if (System.DateTime.Now - _lastFLCheckingTime > TimeSpan.FromSeconds(_refreshFileListIntervalS.Value))
			{
				GetMMCFileList();
				_lastFLCheckingTime = System.DateTime.Now;
			}

			// Back-pressure: files are read only while the database queue holds at most
			// MaxDBQueueLength packets, 20 by default.
			if (DBData.GetDataQueueCount() <= _maxDBQueueLength.Value)
			{
				// Removal is deferred because changing the dictionary inside the foreach would
				// throw.
				List<uint> ssnList = new List<uint>(); //серийники для удаления из списка _mmcList
				//Бежим по списку загруженных файлов 
				foreach (MMCFileMgr mmcMgr in _mmcList.Values)
				{
					ProcessFileData(mmcMgr);
					if (mmcMgr.IsDisposed())
					{
						// The key is rebuilt the same way as on insert, so Remove finds the entry.
						uint ssn = BaseMMCHeader.GetSerialNumber(mmcMgr.GetSerialNumber());
						ssnList.Add(ssn);
					}
					Thread.Sleep(1);
				}
				foreach (uint ssn in ssnList)
				{
					uint tssn = ssn;
					_mmcList.Remove(tssn);
				}
			}

			Thread.Sleep(_workThreadPause.Value);
			_oneLoopTime = DateTime.Now - loopTimeStartTime;
		}

		protected abstract MMCFileMgr GetMMCFileMgr(FileInfo fileInfo);

		protected abstract void ProcessFileData(MMCFileMgr mmcMgr);

		protected abstract bool Defragmentation(FileInfo fileInfo);

		protected abstract bool DataOptimize(FileInfo fileInfo);

		protected abstract bool IsMyMMCFile(FileInfo fileInfo);

		//Считывает в _mmcList информацию о файлах, отсутствующих в _mmcList, 
		//но содержащих данные устройств, учитияваемых модулем
		private void GetMMCFileList()
		{
			DirectoryInfo dir = new DirectoryInfo(_mmcFileDir.Value);
			if (!dir.Exists)
				return;

			//Раскладываем файлы по списку EOF* папок
			DirectoryInfo[] eofFolders = dir.GetDirectories("EOF*");
			//Проходимся по .MMC файлам и очищаем
			foreach (DirectoryInfo eofFolder in eofFolders)
			{
				FileInfo[] mmcFiles = eofFolder.GetFiles("EOF*.MMC"); //Import MMCData files
				foreach (FileInfo mmcFile in mmcFiles)
				{
					if (!IsMyMMCFile(mmcFile))
						continue;

					//if unit is managed and we have data of unit
					//optimize MMC files
					if (Defragmentation(mmcFile))
					{
						try
						{
							Directory.CreateDirectory(mmcFile.DirectoryName + "\\Archive");
							// MoveTo fails if the target exists, so the old copy is deleted first.
							// If the move fails the file stays and is retried on the next scan.
							File.Delete(mmcFile.DirectoryName + "\\Archive\\" + mmcFile.Name);
							mmcFile.MoveTo(mmcFile.DirectoryName + "\\Archive\\" + mmcFile.Name);
						}
						catch {}
					}
					else
					{
						try
						{
							Directory.CreateDirectory(mmcFile.DirectoryName + "\\Corrupted");
							File.Delete(mmcFile.DirectoryName + "\\Corrupted\\" + mmcFile.Name);
							mmcFile.MoveTo(mmcFile.DirectoryName + "\\Corrupted\\" + mmcFile.Name);
						}
						catch {}
					}
				}

				//Проходимся по .MMD файлам и обрабатывем
				mmcFiles = eofFolder.GetFiles("EOF*.MMD"); //Import MMCData files
				foreach (FileInfo mmcFile in mmcFiles)
				{
					if (!IsMyMMCFile(mmcFile))
						continue;

					//if unit is managed and we have data of unit
					//optimize MMC files
					if (DataOptimize(mmcFile))
					{
						try
						{
							Directory.CreateDirectory(mmcFile.DirectoryName + "\\Archive");
							File.Delete(mmcFile.DirectoryName + "\\Archive\\" + mmcFile.Name);
							mmcFile.MoveTo(mmcFile.DirectoryName + "\\Archive\\" + mmcFile.Name);
						}
						catch
						{
						}
					}
					else
					{
						try
						{
							Directory.CreateDirectory(mmcFile.DirectoryName + "\\Corrupted");
							File.Delete(mmcFile.DirectoryName + "\\Corrupted\\" + mmcFile.Name);
							mmcFile.MoveTo(mmcFile.DirectoryName + "\\Corrupted\\" + mmcFile.Name);
						}
						catch
						{
						}
					}
				}

				//Проходимся по .MMI файлам и загружаем новые файлы в очередь на обработку
				mmcFiles = eofFolder.GetFiles("EOF*.MMI"); //Import MMCData files
				foreach (FileInfo mmcFile in mmcFiles)
				{
					if (!IsMyMMCFile(mmcFile))
						continue;

					MMCFileMgr mmcMgr = GetMMCFileMgr(mmcFile);

					UInt32 ssn;
					// Files with an invalid serial are skipped.
					if (BaseMMCHeader.CheckSerialNumber(mmcMgr.GetSerialNumber()))
						ssn = BaseMMCHeader.GetSerialNumber(mmcMgr.GetSerialNumber());
					else
						continue;

					//проверяем в списке модуля устройств серийник устройства
					List<DeviceCfg> deviceCfgList;
					// Only serials configured in this module with an active configuration are
					// loaded.
					if (!DevicesCfgByMSN.TryGetValue(ssn, out deviceCfgList)) continue;
					//проверяем активна ли конфигурация устройства
					DeviceCfg deviceCfg = deviceCfgList.Find(delegate(DeviceCfg fcfg) { return fcfg.IsActive; });
					if (deviceCfg == null) continue;

					MMCFileMgr mmcfm;
					if (!_mmcList.TryGetValue(ssn, out mmcfm))
						mmcfm = null;
					if (mmcfm != null)
					{
						// A loaded manager is replaced only by a newer file. Otherwise the new
						// manager is not used.
						if (!mmcfm.IsOlder(mmcMgr))
							continue;

						//удаляем устаревший объект mmcfm, чтобы заменить его новым
						mmcfm.Dispose();
						_mmcList.Remove(ssn);
					}

					// If an older manager was replaced, it has already been disposed and removed.
					// A failed Init leaves no entry for this serial.
					if (!mmcMgr.Init())
						continue; //если не смогли проинициализировть менеджер файла (MMC file) то обрабатывать не будем

					_mmcList.Add(ssn, mmcMgr);
				}
			}
		}

		protected override void StoredConfirmation(UInt64 sn, DBDataPacket dbDataPacket)
		{
			MMCFileMgr mfm;
			if (_mmcList.TryGetValue(sn, out mfm))
			{
				if (dbDataPacket.StoredDataConfirmation == DBDataPacket.ConfirmationType.Confirmed)
					mfm.ConfirmStoredData(true);
				else
					mfm.ConfirmStoredData(false);
				// A confirmation may finish the file. The disposed manager is dropped at once so
				// it is not processed again.
				if (mfm.IsDisposed())
					_mmcList.Remove(sn);
			}
		}
	}
}
