/*
 * Holds per-device connection, record, alarm and error state, plus readiness checks on the
 * attached configuration; subclasses override Copy, StoreData and LoadData.
 */
using System;
using Torlafen.DataTypes;
using Torlafen.SrvTools;

public class DevInfo
{
	public DeviceType DevType = DeviceType.Undefined;
	public UInt64 SerialNumber = 0;
	public DeviceCfg DevCfg = null;
	public DateTime ConnectedTime = DateTime.MinValue;
	public DateTime DisconnectedTime = DateTime.MinValue;
	public DateTime LastErrorTime = DateTime.MinValue;
	public DevErrorCause LastErrorCause = DevErrorCause.None;
	public String ErrorMsg = "";
	public DateTime LastReceivingTime = DateTime.MinValue;
	public DateTime LastRecordTime = DateTime.MinValue;
	public int LastRecordType = 0;
	public DateTime LastAlarmsTime = DateTime.MinValue;
	public Int64 Alarms = 0;

	public Int64 RemoteAddr = 0;
	public Int32 RemotePort = 0;

	//при наследовании перегружается, чтобы не перезаписать важную информацию соединения
	public virtual void Copy(DevInfo fromObj)
	{
		((DevInfo)fromObj).SerialNumber = 0;

		// The source's serial number is cleared above, then its connection and last-receiving
		// times are taken over.
		ConnectedTime = fromObj.ConnectedTime;
		LastReceivingTime = fromObj.LastReceivingTime;
	}

	public bool IsConfigurationReady(out DeviceCfg cfg)
	{
		// cfg is handed back even when the check below fails, so callers still see a null or
		// inactive configuration.
		cfg = DevCfg;

		return DevCfg != null && DevCfg.GetConnectedSensorsCount() > 0 && DevCfg.IsActive;
	}

	public bool IsConfigurationReady()
	{
		return DevCfg != null && DevCfg.GetConnectedSensorsCount() > 0 && DevCfg.IsActive;
	}

	public void SetError(DevErrorCause cause, String errorMsg = "")
	{
		// Stamps the local time of the error; an omitted message clears any earlier one.
		LastErrorTime = DateTime.Now;
		LastErrorCause = cause;
		ErrorMsg = errorMsg;
	}

	public virtual void StoreData()
	{
		//in child classes
	}

	public virtual void LoadData()
	{
		//in child classes
	}
}
