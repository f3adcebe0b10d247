/*
 * Aggregation block for event conditions. It selects every enabled condition on non-archived
 * measure objects and builds one EventAgregObj per row; on later refreshes only the stop time and
 * point count are updated. After each object runs, its counters and database time are added to
 * totals here. Once a quarter the loop asks the objects to cut their aggregation at the start of
 * the new quarter.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Torlafen.DataTypes;
using Torlafen.CliSrvComm;

namespace Torlafen.ASAgregation
{
	internal class EventAgreg : AgregBlock
	{
		private int mEventSaved = 0;
		private int mEventDiscard = 0;
		private int mEventMerged = 0;
		private int mPointsCnt = 500;
		private TimeSpan mDBExecuteTime = TimeSpan.Zero;
		private DateTime mNextCut = DateTime.MinValue;
		private TimeSpan mLastDBTEcho = TimeSpan.Zero;

		public EventAgreg(Torlafen.SrvTools.IMsgManager msgManager, string connStr) 
			: base(msgManager, connStr) { }

		protected override string GetSelectObjCmd(string dbName)
		{
			// Column order is relied on by GetAgregObject and RefreshAgregObj: 0 condition id, 1
			// parameter, 2 measure object, 3 parameter type, 4 sign, 5 value, 6 start, 7 optional
			// stop, 8 aggregation type.
			return string.Format("SELECT e.idEventCondition, e.idParameter, p.idMeasureObject, p.idParamType, e.idSign, e.value, e.start, e.stop, e.idAggregateValue, NULL FROM [{0}].[dbo].EventConditions e, [{0}].[dbo].Parameters p, [{0}].[dbo].MeasureObjects mo WHERE p.idParameter = e.idParameter AND mo.idMeasureObject = p.idMeasureObject AND e.offFlag = 0 AND (mo.archived = 0 OR mo.archived IS NULL)", dbName);
		}
		protected override AgregObjIndex GetAgregObjIndex(string dbName, SqlDataReader dr)
		{
			var obj = new EventObjIndex(dbName);
			obj.Index = dr.GetInt32(0);
			return obj;
		}
		protected override AgregMeasObj GetAgregObject(string dbName, SqlDataReader dr)
		{
			var obj = new EventAgregObj(dbName);
			((EventObjIndex)obj.Index).Index = dr.GetInt32(0);
			obj.ParameterID = dr.GetInt32(1);
			obj.MeasObjIndex = dr.GetInt32(2);
			obj.ParamType = (ParamTypes)dr.GetInt32(3);
			obj.Condition.ConditionID = dr.GetInt32(0);
			obj.Condition.Sign = (BoolSign)dr.GetByte(4);
			obj.Condition.Value = dr.GetDecimal(5);
			obj.Start = dr.GetDateTime(6);
			if (dr.IsDBNull(7)) obj.Stop = null; else obj.Stop = dr.GetDateTime(7);
			obj.AggregationType = (SystemAgregation)dr.GetInt32(8);
			obj.SetPointsCnt(mPointsCnt);
			obj.MsgManager = mMsgManager;
			return obj;
		}
		protected override void RefreshAgregObj(AgregMeasObj obj, SqlDataReader dr)
		{
			EventAgregObj o = (EventAgregObj)obj;
			if (dr.IsDBNull(7)) o.Stop = null; else o.Stop = dr.GetDateTime(7);
			o.SetPointsCnt(mPointsCnt);
		}
		protected override void RefreshStatistics(AgregMeasObj obj)
		{
			mEventSaved += ((EventAgregObj)obj).EventSaved;
			mEventDiscard += ((EventAgregObj)obj).EventsDiscard;
			mEventMerged += ((EventAgregObj)obj).EventMerged;
			mDBExecuteTime += ((EventAgregObj)obj).DBExecuteTime;
			// Warns when the running database time first becomes non-zero and then each time it
			// more than doubles. Example: after a warning at 10 s, 19 s is silent and 25 s warns
			// and becomes the new mark.
			if (mDBExecuteTime > mLastDBTEcho && (mLastDBTEcho == TimeSpan.Zero || mDBExecuteTime.TotalSeconds / mLastDBTEcho.TotalSeconds > 2.0))
			{
				Torlafen.SrvTools.LogMgr.Log(Torlafen.SrvTools.LogMgr.LogLevel.Warning, "EventAgg: DB using time {0}", mDBExecuteTime);
				mLastDBTEcho = mDBExecuteTime;
			}
		}
		protected override void LoopOperations()
		{
			base.LoopOperations();

			// Shifting now forward by a day makes the check true during the day before the 1st of
			// January, April, July or October, the months where (Month - 1) % 3 is 0.
			DateTime nowUTC = DateTime.UtcNow.AddDays(1);
			if (nowUTC > mNextCut && mAgregObj.Count > 0 && nowUTC.Day == 1 && (nowUTC.Month - 1) % 3 == 0)
			{
				CutAggregation(new DateTime(nowUTC.Year, nowUTC.Month, 1, 0, 0, 0, DateTimeKind.Local));
				// Pushing the next allowed cut 80 days ahead stops repeated cuts on that day and
				// still allows the next quarter.
				mNextCut = DateTime.UtcNow.AddDays(80);
			}
		}

		/// <summary>
		/// Calls CutAggregation on only the first object of each run of entries with the same
		/// BaseName, so each database is cut once if its objects are adjacent in mAgregObj.
		/// </summary>
		private void CutAggregation(DateTime dt)
		{
			Torlafen.SrvTools.LogMgr.Log(Torlafen.SrvTools.LogMgr.LogLevel.Information, "Cut aggregation on {0}", dt);
			string baseName = "";
			foreach (AgregMeasObj agg in mAgregObj)
			{
				if (agg.BaseName == baseName) continue;
				EventAgregObj ea = agg as EventAgregObj;
				ea.CutAggregation(dt);
				baseName = agg.BaseName;
			}
		}

		#region Properties
		public int EventSaved { get { return mEventSaved; } }
		public int EventDiscard { get { return mEventDiscard; } }
		public int EventMerged { get { return mEventMerged; } }
		public int PointsCnt
		{
			get { return mPointsCnt; }
			set { mPointsCnt = value; }
		}
		public TimeSpan DBExecuteTime { get { return mDBExecuteTime; } }
		#endregion
	}
}
