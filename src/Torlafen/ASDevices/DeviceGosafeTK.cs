/*
 * Handles GosafeTK trackers over TCP. Each received buffer is parsed into frames by the
 * connection's frame manager, mirrored raw to Diagnostic, and dispatched by the first frame's
 * type. Initialization frames get a header acceptance once the configuration is ready. Measure
 * frames become parameter packets queued to the database, and their acceptance is written back
 * either at once or from StoredConfirmation. Failures set an error, disconnect and publish the
 * DevInfo to Diagnostic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.SrvTools;
using Torlafen.SharedObj;
using Torlafen.DataTypes;
using Torlafen.SharedObj.GosafeTK;

namespace Torlafen.ASDevices
{
	public class DeviceGosafeTK : TcpDevice
	{
		public DeviceGosafeTK(IMsgManager msgManager, IDBDevConfig dbDevCfg, IDBData dbData)
		: base(msgManager, dbDevCfg, dbData)
		{
			TCPListenPort = new Config<int>(19000, "TCPListenPort", 1988, this);
			WorkThreadPause = new Config<int>(19001, "WorkThreadPause", 2, this);
		}

		public override ModuleType GetModuleType()
		{
			return ModuleType.DevGosafeTK;
		}

		protected override DevInfo GetDevInfo()
		{
			return new GosafeTKDevInfo();
		}

		protected override void DataReceived(byte[] buff, int len, TcpDevInfo devInfo)
		{
			GosafeTKDevInfo gosafeTKDevInfo = (GosafeTKDevInfo)devInfo;
			List<GosafeTKFrame> gosafeTKFrameList = new List<GosafeTKFrame>();
			// A fresh array of exactly len bytes goes to Diagnostic, so any unused tail of buff
			// beyond len is left out.
			byte[] buffToSend = new byte[len];

			// A positive ParseData result is treated as a bad stream: raw data is reported, then a
			// NoData error is set and the connection dropped.
			if (gosafeTKDevInfo.GosafeTKMgr.ParseData(buff, len, out gosafeTKFrameList) > 0)
			{
				Array.Copy(buff, buffToSend, len);
				MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceData, GetDeviceType(), gosafeTKDevInfo.SerialNumber, buffToSend);
				gosafeTKDevInfo.SetError(DevErrorCause.NoData, "");
				gosafeTKDevInfo.Disconnect();
				MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(gosafeTKDevInfo));
				return;
			}
			// No frames came out of this buffer, so only the raw bytes are reported and the
			// connection stays open.
			if (gosafeTKFrameList.Count <= 0)
			{
				Array.Copy(buff, buffToSend, len);
				MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceData, GetDeviceType(), gosafeTKDevInfo.SerialNumber, buffToSend);
				return;
			}

			// From here on the method works on the DevInfo returned for the frame manager's serial
			// number, which may differ from the one passed in.
			gosafeTKDevInfo = (GosafeTKDevInfo)SerialChecking(gosafeTKDevInfo.GosafeTKMgr.SerialNumber, gosafeTKDevInfo);

			Array.Copy(buff, buffToSend, len);
			MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DeviceData, GetDeviceType(), gosafeTKDevInfo.SerialNumber, buffToSend);

			// Only the first frame's type picks the handler; other types are reported and ignored.
			switch (gosafeTKFrameList[0].FrType)
			{
				case GosafeTKFrame.FrameType.Initialization:
					InitializationFrameReceived(gosafeTKFrameList, gosafeTKDevInfo);
					break;
				case GosafeTKFrame.FrameType.Measure:
					MeasureFrameReceived(gosafeTKFrameList, gosafeTKDevInfo);
					break;
			}
		}

		private void InitializationFrameReceived(List<GosafeTKFrame> frameList, GosafeTKDevInfo devInfo)
		{
			MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, frameList[0]);
			MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, frameList[0]);

			// The frame is archived before this check, so it is kept even when the device is
			// rejected.
			if (!devInfo.IsConfigurationReady())
			{
				devInfo.SetError(DevErrorCause.NoDevice, "");
				devInfo.Disconnect();
				MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
				return;
			}

			if (LogMgr.Level == LogMgr.LogLevel.Debug)
				LogMgr.Log(LogMgr.LogLevel.Debug, frameList[0].ToString());

			byte[] buff = devInfo.GosafeTKMgr.MFAcceptHeader();
			devInfo.TCPClient.GetStream().Write(buff, 0, buff.Length);

			devInfo.LastRecordTime = DateTime.MinValue;
			devInfo.LastRecordType = (int)frameList[0].FrType;
			MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
		}

		private void MeasureFrameReceived(List<GosafeTKFrame> frameList, TcpDevInfo devInfo)
		{
			DeviceCfg cfg = null;

			// A zero serial or a configuration that is missing, sensorless or inactive rejects the
			// batch, yet its frames are still archived.
			if (devInfo.SerialNumber == 0 || !devInfo.IsConfigurationReady(out cfg))
			{
				devInfo.SetError(DevErrorCause.NoDevice, "");
				devInfo.Disconnect();
				MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
				foreach (GosafeTKFrame fr in frameList)
				{
					GosafeTKFrame f = fr;
					MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, f);
					MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, f);
				}
				return;
			}

			// The packet is built from the last frame's number; its FromFrameNR is what the device
			// is later told to accept.
			DBDataPacket dbDataPacket = new DBDataPacket(cfg, frameList[frameList.Count - 1].FrameNr);
			DateTime lastAlarmsTime = DateTime.MinValue;
			long alarms = 0;
			foreach (GosafeTKFrame fr in frameList)
			{
				GosafeTKFrame f = fr;
				MsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.ArchiveData, f);
				MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.ArchiveData, f);
				if (f.FrType == GosafeTKFrame.FrameType.Measure && f.Status == FrameStatus.Valid)
				{
					// Packets dated over 30 minutes past UTC now or over 300 days old are marked
					// bad and, like null results, still queued but leave record time and alarms
					// untouched.
					ParamDataPacket pdp = cfg.ProcessData(f.Record);
					if (pdp == null)
					{
						pdp = new ParamDataPacket(DateTime.MinValue);
						pdp.BadPacket = true;
					}
					else if (pdp.Time > DateTime.Now.ToUniversalTime() + TimeSpan.FromMinutes(30))
						pdp.BadPacket = true;
					else if (pdp.Time < DateTime.Now.ToUniversalTime() - TimeSpan.FromDays(300))
						pdp.BadPacket = true;
					else
					{
						devInfo.LastRecordTime = f.Record.RTCDate;
						devInfo.LastRecordType = (int)f.FrType;
						lastAlarmsTime = f.Record.RTCDate;
						// Input i sets alarm bit i and status flags start at bit 48, accumulating
						// over the batch; inputs 0 and 2 on with flags 1 give 5 | 1<<48.
						for (int i = 0; i < f.Record.Ins.Length; i++)
							alarms |= f.Record.Ins[i] != null && f.Record.Ins[i].Value ? (long)(1 << i) : 0;
						if (f.Record.StatusFlags != null)
							alarms |= ((long)(int)f.Record.StatusFlags.Value) << 48;
					}

					dbDataPacket.PDPList.Add(pdp);
				}
				LogMgr.Log(LogMgr.LogLevel.Debug, f.ToString());
			}

			// Queued packets are acknowledged later by StoredConfirmation; with nothing queued the
			// device is acknowledged at once.
			if (dbDataPacket.PDPList.Count > 0)
			{
				DBData.AddDataToQueue(dbDataPacket);
				ConfirmationList.Add(dbDataPacket);
			}
			else
			{
				byte[] buff = ((GosafeTKDevInfo)devInfo).GosafeTKMgr.MFAcceptData(dbDataPacket.FromFrameNR);
				devInfo.TCPClient.GetStream().Write(buff, 0, buff.Length);
			}

			// Alarm state changes only when at least one frame passed the time checks.
			if (lastAlarmsTime > DateTime.MinValue)
			{
				devInfo.LastAlarmsTime = lastAlarmsTime;
				devInfo.Alarms = alarms;
			}
			MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
		}

		protected override void StoredConfirmation(UInt64 sn, DBDataPacket dbDataPacket)
		{
			GosafeTKDevInfo devInfo = null;

			// The confirmation goes to the first DevInfo under this serial with an active
			// configuration; without one it is dropped.
			if (DevInfoList.ContainsKey(sn))
			{
				List<DevInfo> deviceInfoList = DevInfoList[sn];
				DevInfo di = deviceInfoList.Find(
					 delegate(DevInfo fdi)
					 {
						 return fdi.DevCfg != null && fdi.DevCfg.IsActive;
					 });
				if (di != null)
					devInfo = (GosafeTKDevInfo)di;
			}

			if (devInfo != null)
			{
				// Only Confirmed sends the acceptance to the device; any other result sets a
				// StoreData error and disconnects.
				switch (dbDataPacket.StoredDataConfirmation)
				{
					case DBDataPacket.ConfirmationType.Confirmed:
						{
							try
							{
								byte[] buff = devInfo.GosafeTKMgr.MFAcceptData(dbDataPacket.FromFrameNR);
								devInfo.TCPClient.GetStream().Write(buff, 0, buff.Length);
							}
							catch (Exception ex)
							{
								devInfo.SetError(DevErrorCause.StoreData, ex.Message);
								devInfo.Disconnect();
								MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
							}
						}
						break;
					default:
						{
							devInfo.SetError(DevErrorCause.StoreData, "");
							MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.DevInfo, GetDeviceInfo(devInfo));
							devInfo.Disconnect();
						}
						break;
				}
			}
		}
	}
}
