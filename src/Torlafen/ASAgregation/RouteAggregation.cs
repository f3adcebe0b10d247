/*
 * Loads parameters of the area-detector type from a given database's Parameters table and wraps
 * each row as a route aggregation object keyed by database name, measure object id and parameter
 * id. Refresh steps do nothing, so objects keep their values after loading. SetAreaAggProgress
 * forwards an area aggregation time to the matching objects.
 */
using System;
using System.Data.SqlClient;

using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAgregation
{
	class RouteAggregation :
		AgregBlock
	{
		public RouteAggregation(IMsgManager msgManager, string connStr) :
			base(msgManager, connStr)
		{
		}

		/// <summary>
		/// Column order matters: both readers below take column 0 as IdMO and column 1 as
		/// IdParameter.
		/// </summary>
		protected override string GetSelectObjCmd(string dbName)
		{
			// The D format writes the enum as its integer value.
			return string.Format("SELECT p.idMeasureObject, p.idParameter " +
				"FROM [{0}].[dbo].Parameters p " +
				"WHERE p.idParamType = {1:D}",
				dbName, ParamTypes.ptAreaDetector);
		}

		protected override AgregObjIndex GetAgregObjIndex(string dbName, SqlDataReader dr)
		{
			RouteObjIndex oIndex = new RouteObjIndex(dbName);
			oIndex.IdMO = dr.GetInt32(0);
			oIndex.IdParameter = dr.GetInt32(1);
			return oIndex;
		}

		protected override AgregMeasObj GetAgregObject(string dbName, SqlDataReader dr)
		{
			RouteAggregObj newObj = new RouteAggregObj(dbName);
			RouteObjIndex oIndex = (RouteObjIndex)newObj.Index;
			oIndex.IdMO = dr.GetInt32(0);
			oIndex.IdParameter = dr.GetInt32(1);
			newObj.MsgManager = mMsgManager;
			return newObj;
		}

		protected override void RefreshAgregObj(AgregMeasObj obj, SqlDataReader dr)
		{
			// Обновления нет
		}

		protected override void RefreshStatistics(AgregMeasObj obj)
		{
			// Обновления нет
		}

		public void SetAreaAggProgress(AreaAggTime progress)
		{
			// The list is walked under Locker; objects with no match stay unchanged.
			lock (Locker)
			{
				foreach (AgregMeasObj o in mAgregObj)
				{
					RouteAggregObj rObj = (RouteAggregObj)o;
					// The parameter id alone is not enough, since objects from several databases
					// share the list.
					if (rObj.BaseName != progress.DBName)
						continue;

					RouteObjIndex idx = (RouteObjIndex)rObj.Index;
					if (idx.IdParameter != progress.IdParameter)
						continue;

					rObj.SetAreaAggProgress(progress.Time);
				}
			}
		}
	}
}
