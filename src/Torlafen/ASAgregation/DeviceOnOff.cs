/*
 * Tracks, for each database and device, the current connection session and the time of its last
 * received frame, and writes them as connection rows through stored procedures. InitModule must
 * run first; it lists the matching databases and loads each active device's latest disconnect
 * time. After that, SetNewConnection and SetNewFrame update the in-memory entry and decide when
 * SaveConnection inserts a new row or updates the open one. SendDeviceConnInfo sends every known
 * device's last frame time to the Alerts modules. All database errors are logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Torlafen.SrvTools;

namespace Torlafen.ASAgregation
{
	class DeviceOnOff
	{
		/// <summary>
		/// Keyed by upper-cased database name, then device id; SetNewConnection and SetNewFrame
		/// upper-case the name so it matches the keys loaded by GetAllBases.
		/// </summary>
		Dictionary<string, Dictionary<int, DevConnInfo>> mDevInfo = new Dictionary<string, Dictionary<int, DevConnInfo>>();
		ConnectionMngr mConn = null;
		bool mInitialized = false;
		IMsgManager mMsgManager = null;

		public DeviceOnOff(IMsgManager msgMngr, string connString)
		{
			mMsgManager = msgMngr;
			mConn = new ConnectionMngr(connString, "DeviceOnOff");
		}

		/// <summary>
		/// Stops at the first database whose load fails and leaves Initialized false; entries
		/// already loaded for earlier databases remain.
		/// </summary>
		public bool InitModule()
		{
			List<string> databases = GetAllBases();
			if (databases == null) return false;
			foreach (string dbName in databases)
			{
				if (!GetLastConnection(dbName)) return false;
			}
			mInitialized = true;
			LogMgr.Log(LogMgr.LogLevel.Information, "Device OnOff module loaded.");
			return true;
		}

		/// <summary>
		/// Returns null on any error, and null is what InitModule treats as failure; an empty list
		/// still counts as success.
		/// </summary>
		List<string> GetAllBases()
		{
			SqlDataReader dr = null;
			List<string> result = new List<string>();
			try
			{
				SqlCommand cmd = mConn.CreateCommand();
				cmd.CommandText = "use master; select RTRIM(name) from sys.databases where name like 'Torlafen%'";
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					string database = dr.GetString(0);
					result.Add(database.ToUpper());
				}
				dr.Close();
				dr = null;
			}
			catch (Exception ex)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
				result = null;
			}
			finally
			{
				if (dr != null) dr.Close();
			}
			return result;
		}

		/// <summary>
		/// Loaded entries get IdConnection -1, which SaveConnection neither inserts nor updates, so
		/// no row is written for them until a new connection resets the id to 0. Add throws if a
		/// device id is already present, for example when this runs again without Clear; the catch
		/// then returns false.
		/// </summary>
		bool GetLastConnection(string dbName)
		{
			bool result = true;
			Dictionary<int, DevConnInfo> devInfoList;
			if (!mDevInfo.TryGetValue(dbName, out devInfoList))
			{
				devInfoList = new Dictionary<int, DevConnInfo>();
				mDevInfo.Add(dbName, devInfoList);
			}
			SqlDataReader dr = null;
			try
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("SELECT dc.idDevice, MAX(dc.disconnect) ");
				sb.AppendFormat("  FROM  [{0}].[dbo].[DeviceGPRSConnections] dc ", dbName);
				sb.AppendFormat("  JOIN  [{0}].[dbo].[Device] d ON (d.idDevice = dc.idDevice AND d.isActive = 1) ", dbName);
				sb.Append(" GROUP BY dc.idDevice ");
				SqlCommand cmd = mConn.CreateCommand();
				cmd.CommandText = sb.ToString();
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					int idDev = dr.GetInt32(0);
					DevConnInfo inf = new DevConnInfo();
					inf.IdConnection = -1;
					// Values are stored in UTC (SaveConnection converts with ToUniversalTime) and
					// turned back into local time here.
					inf.LastFrame = dr.GetDateTime(1).ToLocalTime();
					devInfoList.Add(idDev, inf);
				}
				dr.Close();
				dr = null;
			}
			catch (Exception ex)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
				result = false;
			}
			finally
			{
				if (dr != null) dr.Close();
			}
			return result;
		}

		/// <summary>
		/// For a known device the old session is saved once more to record its final frame time.
		/// IdConnection is then set to 0, so the next save inserts a new row, and the id returned
		/// by the procedure is kept for later updates.
		/// </summary>
		public void SetNewConnection(string dbName, int idDev, DateTime time)
		{
			if (idDev <= 0) return;
			dbName = dbName.ToUpper();
			Dictionary<int, DevConnInfo> devInfoList;
			if (!mDevInfo.TryGetValue(dbName, out devInfoList))
			{
				devInfoList = new Dictionary<int, DevConnInfo>();
				mDevInfo.Add(dbName, devInfoList);
			}
			DevConnInfo inf;
			if (!devInfoList.TryGetValue(idDev, out inf))
			{
				inf = new DevConnInfo();
				inf.Connection = time;
				inf.LastFrame = time;
				devInfoList.Add(idDev, inf);
				SaveConnection(dbName, idDev, inf);
			}
			else
			{
				SaveConnection(dbName, idDev, inf);
				inf.IdConnection = 0;
				inf.Connection = time;
				inf.LastFrame = time;
				SaveConnection(dbName, idDev, inf);
			}
		}

		/// <summary>
		/// A connection time that differs from the stored one means a new session has begun, and it
		/// is recorded with the connection time as its last frame. Otherwise only LastFrame moves,
		/// and the row is written only when more than 10 minutes have passed since the last write,
		/// which limits database traffic.
		/// </summary>
		public void SetNewFrame(string dbName, int idDev, DateTime conn, DateTime time)
		{
			if (idDev <= 0) return;
			dbName = dbName.ToUpper();
			Dictionary<int, DevConnInfo> devInfoList;
			if (!mDevInfo.TryGetValue(dbName, out devInfoList))
			{
				devInfoList = new Dictionary<int, DevConnInfo>();
				mDevInfo.Add(dbName, devInfoList);
			}
			DevConnInfo inf;
			if (!devInfoList.TryGetValue(idDev, out inf))
			{
				inf = new DevConnInfo();
				inf.Connection = conn;
				inf.LastFrame = time;
				devInfoList.Add(idDev, inf);
				SaveConnection(dbName, idDev, inf);
			}
			else
			{
				if (inf.Connection != conn)
				{
					SetNewConnection(dbName, idDev, conn);
				}
				else
				{
					inf.LastFrame = time;
					if ((time - inf.LastChange).TotalMinutes > 10) SaveConnection(dbName, idDev, inf);
				}
			}
		}

		/// <summary>
		/// The id selects the action: above 0 updates the disconnect time of the existing row, 0
		/// inserts a row and keeps the procedure's return value as the new id, and any other value
		/// writes nothing.
		/// </summary>
		void SaveConnection(string dbName, int idDev, DevConnInfo info)
		{
			try
			{
				if (info.IdConnection > 0)
				{ // update
					if (!info.Changed) return;
					SqlCommand cmd = mConn.CreateCommand();
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "[" + dbName + "].[dbo].modDeviceGPRSConnection";
					cmd.Parameters.Add("@idConnection", SqlDbType.Int).Value = info.IdConnection;
					cmd.Parameters.Add("@disconnect", SqlDbType.DateTime).Value = info.LastFrame.ToUniversalTime();
					cmd.ExecuteNonQuery();
					info.LastChange = info.LastFrame;
				}
				else if (info.IdConnection == 0)
				{ //insert
					SqlCommand cmd = mConn.CreateCommand();
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "[" + dbName + "].[dbo].addDeviceGPRSConnection";
					cmd.Parameters.Add("@idConnection", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
					cmd.Parameters.Add("@idDevice", SqlDbType.Int).Value = idDev;
					cmd.Parameters.Add("@connect", SqlDbType.DateTime).Value = info.Connection.ToUniversalTime();
					cmd.Parameters.Add("@disconnect", SqlDbType.DateTime).Value = info.LastFrame.ToUniversalTime();
					cmd.ExecuteNonQuery();
					info.IdConnection = (int)cmd.Parameters[0].Value;
					info.LastChange = info.LastFrame;
				}
			}
			catch (Exception ex)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
			}
		}

		/// <summary>
		/// Reports every device in memory, including those loaded at start-up that have sent
		/// nothing since; nothing is sent when the list is empty.
		/// </summary>
		public void SendDeviceConnInfo()
		{
			if (mMsgManager == null)
				return;
			List<LastDevConnection> conInfo = new List<LastDevConnection>();
			foreach (KeyValuePair<string, Dictionary<int, DevConnInfo>> dbs in mDevInfo)
			{
				foreach (KeyValuePair<int, DevConnInfo> dev in dbs.Value)
				{
					conInfo.Add(new LastDevConnection(dbs.Key, dev.Key, dev.Value.LastFrame.ToUniversalTime()));
				}
			}
			if (conInfo.Count > 0)
				mMsgManager.SendToModuleType(ModuleType.Alerts, Msg.OffDevices, conInfo);
		}

		public void Clear()
		{
			mDevInfo.Clear();
		}

		public bool Initialized
		{
			get { return mInitialized; }
		}
	}
}
