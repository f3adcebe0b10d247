/*
 * Attributes RFID readings in one database to known workers and trailers. Each Agregate call
 * reloads the workers and trailers that have a positive RFID, then in one transaction fills the
 * owner columns of ValuesRFID rows whose value matches an RFID and whose object is still empty.
 * RecordsUpdate holds the number of rows changed by the last run. The base-class hooks for
 * parameters, ids, freeing data and status have no RFID meaning here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Torlafen.CliSrvComm;
using Torlafen.SrvTools;
using Torlafen.DataTypes;
using System.Data.SqlTypes;


namespace Torlafen.ASAgregation
{
	internal class RFIDAgregObj : AgregMeasObj
	{
		private int mRecordsUpdate;
		List<RFIDObject> mWorkers;
		List<RFIDObject> mTrailers;
		private string mWorkerQuery = "";
		private string mTrailerQuery = "";
		private string mAgregRFIDQuery = "";

		public RFIDAgregObj(string dbName)
			: base(dbName, new RFIDObjIndex(dbName))
		{
			mWorkers = new List<RFIDObject>();
			mTrailers = new List<RFIDObject>();
		}

		/// <summary>
		/// Each step returns false on a caught SqlException; any other exception reaches the catch
		/// here and is logged.
		/// </summary>
		public override bool Agregate()
		{
			try
			{
				mRecordsUpdate = 0;
				if (!GetWorkers()) return false;
				if (!GetTrailers()) return false;
				if (!AgregateRFID()) return false;
			}
			catch (Exception ex)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
				return false;
			}
			return true;
		}

		public override bool UsingParameter(int idParameter)
		{
			return false;
		}

		public override bool HaveID(int aggID)
		{
			return false;
		}

		public override void FreeData(DateTime from, int idDBUser)
		{
		}

		public override AggregObjSatus GetStatus()
		{
			throw new Exception("Status is not available");
		}

		#region Private Methods
		/// <summary>
		/// The list is cleared before loading, so after a failed read it may hold only part of the
		/// workers.
		/// </summary>
		private bool GetWorkers()
		{
			bool result = true;
			mWorkers.Clear();
			SqlDataReader dr = null;
			try
			{
				SqlCommand cmd = mConnection.CreateCommand();
				cmd.CommandText = GetWorkerQuery();
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					RFIDObject obj = new RFIDObject();
					obj.ObjectID = dr.GetInt32(0);
					obj.RFID = dr.GetInt64(1);
					mWorkers.Add(obj);
				}
			}
			catch (SqlException ex)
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

		private bool GetTrailers()
		{
			bool result = true;
			mTrailers.Clear();
			SqlDataReader dr = null;
			try
			{
				SqlCommand cmd = mConnection.CreateCommand();
				cmd.CommandText = GetTrailersQuery();
				dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					RFIDObject obj = new RFIDObject();
					obj.ObjectID = dr.GetInt32(0);
					obj.RFID = dr.GetInt64(1);
					mTrailers.Add(obj);
				}
			}
			catch (SqlException ex)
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
		/// All updates share one transaction. tr is set to null after Commit, so the rollback in
		/// finally runs only when a statement failed. Workers are processed before trailers, so a
		/// row whose value matches both keeps the worker, because the trailer update requires
		/// idObject to be null.
		/// </summary>
		private bool AgregateRFID()
		{
			bool result = true;
			SqlTransaction tr = null;
			try
			{
				tr = mConnection.BeginTrans();
				SqlCommand cmd = mConnection.CreateCommand(tr);
				cmd.CommandText = GetAgregRFIDQuery();
				cmd.Parameters.Add("@idUser", SqlDbType.Int);
				cmd.Parameters.Add("@idObject", SqlDbType.Int);
				cmd.Parameters.Add("@idTable", SqlDbType.SmallInt);
				cmd.Parameters.Add("@rfid", SqlDbType.BigInt);
				foreach (RFIDObject wrk in mWorkers)
				{
					cmd.Parameters[0].Value = wrk.ObjectID;
					cmd.Parameters[1].Value = wrk.ObjectID;
					// The idTable codes 6 for workers and 69 for trailers mark which table
					// idObject refers to.
					cmd.Parameters[2].Value = 6;
					cmd.Parameters[3].Value = wrk.RFID;
					mRecordsUpdate += cmd.ExecuteNonQuery();
				}
				foreach (RFIDObject trl in mTrailers)
				{
					cmd.Parameters[0].Value = SqlInt32.Null;
					cmd.Parameters[1].Value = trl.ObjectID;
					cmd.Parameters[2].Value = 69;
					cmd.Parameters[3].Value = trl.RFID;
					mRecordsUpdate += cmd.ExecuteNonQuery();
				}
				tr.Commit();
				tr = null;
			}
			catch (SqlException ex)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
				result = false;
			}
			finally
			{
				if (tr != null) tr.Rollback();
			}
			return result;
		}

		/// <summary>
		/// Query strings are built once per instance, as the database name does not change after
		/// construction.
		/// </summary>
		private string GetWorkerQuery()
		{
			if (mWorkerQuery == "")
			{
				mWorkerQuery = string.Format("SELECT idUser, rfid FROM [{0}].[dbo].Workers WHERE rfid IS NOT NULL AND rfid > 0", mBaseName);
			}
			return mWorkerQuery;
		}

		private string GetTrailersQuery()
		{
			if (mTrailerQuery == "")
			{
				mTrailerQuery = string.Format("SELECT idTrailer, rfid FROM [{0}].[dbo].Trailers WHERE rfid IS NOT NULL AND rfid > 0", mBaseName);
			}
			return mTrailerQuery;
		}

		private string GetAgregRFIDQuery()
		{
			if (mAgregRFIDQuery == "")
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat("UPDATE [{0}].[dbo].ValuesRFID ", mBaseName);
				sb.Append("   SET idUser = @idUser, ");
				sb.Append("       idObject = @idObject, ");
				sb.Append("       idTable = @idTable ");
				sb.Append(" WHERE value = @rfid AND idObject IS NULL ");
				mAgregRFIDQuery = sb.ToString();
			}
			return mAgregRFIDQuery;
		}

		#endregion
		#region Properties
		public int RecordsUpdate
		{
			get { return mRecordsUpdate; }
		}

		public int KnownWorkers
		{
			get { return mWorkers.Count; }
		}
		#endregion
	}

	/// <summary>
	/// Identity of an RFID aggregation object: database name plus the integer loaded by
	/// RFIDAgregation.
	/// </summary>
	internal class RFIDObjIndex : AgregObjIndex
	{
		public int Index;

		public RFIDObjIndex(string baseName)
			: base(baseName)
		{
			Index = 0;
		}

		public override bool Equals(object obj)
		{
			// Objects of another type, or null, compare unequal.
			RFIDObjIndex o = obj as RFIDObjIndex;
			return (o != null && this.BaseName == o.BaseName && this.Index == o.Index);
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
