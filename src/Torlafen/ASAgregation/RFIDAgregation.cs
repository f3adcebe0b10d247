/*
 * Creates one RFIDAgregObj for each database that has at least one RFID parameter, and sums the
 * rows each object updates and the workers it knows. The selection returns at most one row per
 * database because it asks for the distinct parameter type, already limited to RFID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Torlafen.DataTypes;

namespace Torlafen.ASAgregation
{
	internal class RFIDAgregation : AgregBlock
	{
		private int mRecordsUpdate = 0;
		private int mKnownWorkers = 0;

		public RFIDAgregation(Torlafen.SrvTools.IMsgManager msgManager, string connStr)
			: base(msgManager, connStr) { }

		protected override string GetSelectObjCmd(string dbName)
		{
			string sqlCmd;
			// The D format writes the enum's integer value into the SQL text.
			sqlCmd = string.Format("SELECT DISTINCT p.idParamType " +
					"FROM [{0}].[dbo].Parameters p " +
					"WHERE p.idParamType = {1:D}", dbName,  ParamTypes.RFID);
			return sqlCmd;
		}

		protected override AgregObjIndex GetAgregObjIndex(string dbName, SqlDataReader dr)
		{
			RFIDObjIndex obj = new RFIDObjIndex(dbName);
			obj.Index = dr.GetInt32(0);
			return obj;
		}

		protected override AgregMeasObj GetAgregObject(string dbName, SqlDataReader dr)
		{
			RFIDAgregObj obj = new RFIDAgregObj(dbName);
			((RFIDObjIndex)obj.Index).Index = dr.GetInt32(0);
			return obj;
		}
		/// <summary>
		/// Resets the worker total to zero; RefreshStatistics then adds each object's worker count
		/// on top of it.
		/// </summary>
		protected override void RefreshAgregObj(AgregMeasObj obj, SqlDataReader dr)
		{
			mKnownWorkers = 0;
		}
		protected override void RefreshStatistics(AgregMeasObj obj)
		{
			RFIDAgregObj o = (RFIDAgregObj)obj;
			mRecordsUpdate += o.RecordsUpdate;
			mKnownWorkers += o.KnownWorkers;
		}

		#region Properties
		public int RecordsUpdate
		{
			get { return mRecordsUpdate; }
		}
		public int KnownWorkers
		{
			get { return mKnownWorkers; }
		}
		#endregion

	}
}
