/*
 * Loads, for one owner unit and a date window, the events of fixed aggregate ids per measure
 * object and turns them into the result and chart rows of a report. ReadData runs three queries in
 * order: a per-measure-object summary into EntryTable, then, for each summary row, the clipped
 * event rows into mEvtTable and the area-entry rows into mTmpTable. Recalculate must run after
 * ReadData, since it walks EntryTable to fill ResultTable and then walks ResultTable to fill
 * ChartTable. GetEvents and CheckArea read mEvtTable and mTmpTable, so they only find rows once
 * ReadData has filled them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.DBTools;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;

namespace Torlafen.Alarms
{
	public class RaztPoDataSet : ReportDataSet
	{
		private RaztPoParamsObj mParam;
		/// <summary>
		/// Per-event rows from the second query; rows of every measure object collect here
		/// together, so readers filter by idMeasureObject.
		/// </summary>
		private DataTable mEvtTable;
		/// <summary>
		/// Area-entry rows (flag = 1) from the third query, again for all measure objects together;
		/// CheckArea searches them.
		/// </summary>
		private DataTable mTmpTable;

		public override IReportParameters Parameters
		{
			get { return mParam; }
			// Stores a new RaztPoParamsObj built from the value instead of the caller's reference;
			// a value of another type throws InvalidCastException at the cast.
			set { mParam = new RaztPoParamsObj((RaztPoParamsObj)value); }
		}

		//--------------------------------------------------------------------------------------------
		public RaztPoDataSet()
		{
			mTmpTable = new DataTable();
			mEvtTable = new DataTable();
			( ( System.ComponentModel.ISupportInitialize )( mTmpTable ) ).BeginInit( );
			( ( System.ComponentModel.ISupportInitialize )( mEvtTable ) ).BeginInit( );
			mTmpTable.TableName = "TmpTable";
			mEvtTable.TableName = "EvtTable";
			DataSet.Tables.AddRange( new System.Data.DataTable[] { mTmpTable, mEvtTable } );
			( ( System.ComponentModel.ISupportInitialize )( mEvtTable ) ).EndInit( );
			( ( System.ComponentModel.ISupportInitialize )( mTmpTable ) ).EndInit( );

			// Chart columns hold one point per vehicle; EventTime here is in hours, because
			// Recalculate divides the integer seconds of ResultTable by 3600.
			AddColumn( ChartTable, "MoName", Type.GetType( "System.String" ) );
			AddColumn( ChartTable, "Distance", Type.GetType( "System.Double" ) );
			AddColumn( ChartTable, "EventTime", Type.GetType( "System.Double" ) );
			AddColumn( ChartTable, "EventCnt", Type.GetType( "System.Int32" ) );

			// RouteLen and RouteTime come from the summary query; RouteLenEvent, EventTime and
			// EventCnt are not set in Recalculate itself, and its chart step turns DBNull in them
			// into zero.
			AddColumn( ResultTable, "IdMeasureObject", Type.GetType( "System.Int32" ) );
			AddColumn( ResultTable, "Vehicle", Type.GetType( "System.String" ) );
			AddColumn( ResultTable, "RouteLen", Type.GetType( "System.Double" ) );
			AddColumn( ResultTable, "RouteTime", Type.GetType( "System.Int32" ) );
			AddColumn( ResultTable, "RouteLenEvent", Type.GetType( "System.Double" ) );
			AddColumn( ResultTable, "EventTime", Type.GetType( "System.Int32" ) );
			AddColumn( ResultTable, "EventCnt", Type.GetType( "System.Int32" ) );
			AddColumn( ResultTable, "AreaName", Type.GetType( "System.String" ) );
			AddColumn( ResultTable, "IdArea", Type.GetType( "System.String" ) );
		}

		//--------------------------------------------------------------------------------------------
		public override bool ReadData()
		{
			string locs = "";
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt( AGS.SqlConn );

				stmt.InitQuery();
				// The CTE groups overlapping events per measure object and clips each event to the
				// window before DATEDIFF, e.g. with @start at 10:00 an event from 09:50 to 10:20
				// counts 1200 seconds, not 1800; Distance is summed without clipping.
				stmt.Append( " With Tmp AS( " );
				stmt.Append( " SELECT SUM( DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), " );
				stmt.Append( "         (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END))) AS EventTime, " );
				stmt.Append( "        COUNT(ei.idEvent) AS RouteCnt, " );
                stmt.Append("        SUM(ei.Distance) AS Distance,  ");
                stmt.Append("         me.idMeasureObject, me.name AS MoName, MIN(ei.start) AS RStart, MAX(ei.stop) AS RStop  "); 
                stmt.Append("     FROM Events ei JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition  ");
                stmt.Append("     JOIN MeasureObjects me ON ei.idMeasureObject = me.idMeasureObject ");
                stmt.Append("    WHERE me.idOwner = @idOwner  ");
				
                stmt.Append("      AND eic.idAggregateValue = @idWorkAgg  ");
				
				// Keeps every event that overlaps the window at all, including ones starting
				// before @start or ending after @stop; strict comparisons drop events that only
				// touch an edge.
				stmt.Append("      AND ei.start < @stop  ");
				stmt.Append("      AND ei.stop > @start  ");
				stmt.Append(" GROUP BY me.idMeasureObject, me.name) ");
				stmt.Append("SELECT EventTime, RouteCnt,  Distance, idMeasureObject, MoName ");
				stmt.Append("FROM Tmp t; " );

				stmt.AddParameter( "@start", SqlDbType.DateTime, mParam.DateStart );
				stmt.AddParameter( "@stop", SqlDbType.DateTime, mParam.DateStop );
                stmt.AddParameter("@idOwner", SqlDbType.Int, mParam.UnitId);
				
                stmt.AddParameter( "@idWorkAgg", SqlDbType.Int, 1 );

				stmt.PrepareQueryAndBeginTransaction();
				// EntryTable gets one row per measure object; its count seeds RowsFetched and the
				// progress tick.
				EntryTable.Load( stmt.Execute( CommandBehavior.Default ) );
                RowsFetched = EntryTable.Rows.Count;
                Tick(RowsFetched); // инкрементация прогрессбара
				
                // The first statement is closed and committed before a fresh SqlStmt is built on
                // the same connection for the next query.
                stmt.Close();
                stmt.Reset();
                stmt.Commit();
				
                // Prepared once with @idMeasureObject left unset, then re-executed with SetValue
                // for each summary row; start, stop and RouteTime use the same clipping as the
                // summary.
                stmt = new SqlStmt( AGS.SqlConn );
				stmt.InitQuery();
                stmt.Append("SELECT ei.idEvent AS IdEvent, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS RouteStart, ");
                stmt.Append("       (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS RouteStop, ei.distance AS Distance, ");
                stmt.Append("       DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), ");
				stmt.Append("               (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) AS RouteTime, ");
				stmt.Append("       eic.idAggregateValue, ei.idMeasureObject, el.latitudeStart ");
                stmt.Append("  FROM EventConditions eic, Events ei, EventsLocation el");
				stmt.AppendFormat(" WHERE eic.idAggregateValue IN (@idWorkAgg{0}) ", locs);
				stmt.Append("   AND ei.idEventCOndition = eic.idEventCondition ");
				stmt.Append("   AND ei.idMeasureObject = @idMeasureObject  ");
                stmt.Append("   AND el.idEvent = ei.idEvent ");
				stmt.Append("   AND ei.start < @stop  ");
				stmt.Append("   AND ei.stop > @start  ");
				stmt.Append("   ORDER BY ei.start ");

				stmt.AddParameter( "@start", SqlDbType.DateTime, mParam.DateStart );
				stmt.AddParameter( "@stop", SqlDbType.DateTime, mParam.DateStop );
				stmt.AddParameter( "@idWorkAgg", SqlDbType.Int, 1 );
				stmt.AddParameter( "@idMeasureObject", SqlDbType.Int );
				stmt.PrepareQueryAndBeginTransaction( );

				// Each Load adds this object's rows to mEvtTable, so Tick reports a running total
				// on top of the summary count, and RowsFetched is raised only once after the loop.
				foreach ( DataRow row in EntryTable.Rows )
				{
					stmt.SetValue( "@idMeasureObject", ( int )row["idMeasureObject"] );
					mEvtTable.Load( stmt.Execute( System.Data.CommandBehavior.Default ) );
					Tick( RowsFetched + mEvtTable.Rows.Count );
				}
				RowsFetched += mEvtTable.Rows.Count;
				stmt.Close( );
				stmt.Reset( );
				stmt.Commit( );

				stmt = new SqlStmt( AGS.SqlConn );
				stmt.InitQuery( );
                
				// Area query for aggregate id 4, keeping only flag = 1 rows; RTRIM strips trailing
				// blanks from the area name.
				stmt.Append(" SELECT ei.idEvent, ei.start, ei.stop, ea.idArea, ea.flag, RTRIM(a.name) as name, ei.idMeasureObject ");
				stmt.Append("     FROM Events ei JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition  ");
                stmt.Append("     JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
                stmt.Append("     JOIN Areas a ON ea.idArea = a.idArea ");
				stmt.Append("    WHERE ei.start < @stop ");
				stmt.Append("      AND ei.stop > @start ");
                stmt.Append("      AND eic.idAggregateValue = @idAreaAgg ");
                stmt.Append("      AND ea.flag = 1  ");
				stmt.Append("      AND ei.idMeasureObject = @idMeasureObject ");
                stmt.Append(" ORDER BY ei.start ");

				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int );
				stmt.AddParameter("@idAreaAgg", SqlDbType.Int, 4);
				stmt.PrepareQueryAndBeginTransaction();

				foreach (DataRow row in EntryTable.Rows)
				{
					stmt.SetValue("@idMeasureObject", (int)row["idMeasureObject"]);
					mTmpTable.Load( stmt.Execute( System.Data.CommandBehavior.Default ) );
					Tick(RowsFetched + mTmpTable.Rows.Count);
				}
                RowsFetched += mTmpTable.Rows.Count;
				stmt.Close( );
                stmt.Commit();
			}
			catch(SqlException ex)
			{
				// Only SqlException is handled: the statement is closed and rolled back; if the
				// rollback throws, that error is logged and shown instead of the original,
				// otherwise the original is shown with the DbReadError prefix, and both paths
				// return false. Other exceptions propagate, with finally still closing the
				// statement.
				if (stmt != null)
					stmt.Close();
				try { if (stmt != null) stmt.Rollback(); } 
				catch(Exception e1) 
				{
					Logs.Log(Logs.LogLevel.Error, e1);
					TorlafenMessageBox.Show(e1.Message, LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, 
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				// Runs on every path, so Close may be called a second time after the explicit
				// closes above.
				if (stmt != null)
					stmt.Close();
			}

			// On success the final result is left to the base class.
			return base.ReadData();
		}

		//--------------------------------------------------------------------------------------------
		public override bool Recalculate()
		{
			// One result row per EntryTable row, then one chart row per result row, so chart order
			// follows the summary query's row order.
			UseResultTable = true;
			foreach ( DataRow row in EntryTable.Rows )
			{
				DataRow dr = ResultTable.NewRow( );
				dr["IdMeasureObject"] = row["IdMeasureObject"];
				dr["Vehicle"] = row["MoName"];
				dr["RouteLen"] = row["Distance" ];
				dr["RouteTime"] = row["EventTime"];
				GetEventsData( dr, ( int )row["IdMeasureObject"] );
				ResultTable.Rows.Add( dr );
			}
			foreach ( DataRow row in ResultTable.Rows )
			{
				DataRow dr = ChartTable.NewRow( );
				dr["MoName"] = row["Vehicle"];
				// DBNull becomes zero; EventTime goes from seconds to hours, e.g. 5400 becomes
				// 1.5.
				dr["Distance"] = ( !DBNull.Value.Equals( row["RouteLenEvent"] ) ) ? row["RouteLenEvent"] : 0.0;
				dr["EventTime"] = ( !DBNull.Value.Equals( row["EventTime"] ) ) ? ( ( int )row["EventTime"] / 3600.0 ) : 0.0;
				dr["EventCnt"] = ( !DBNull.Value.Equals( row["EventCnt"] ) ) ? row["EventCnt"] : 0;
				ChartTable.Rows.Add( dr );
			}

			return true;
		}

		private void GetEventsData( DataRow row, int idMo )
		{
		}

		/// <summary>
		/// For each item, adds one element per mEvtTable row of idMo and aggregate av that overlaps
		/// the item, clipped to the item's bounds, with Time set to the clipped seconds. Once any
		/// row for the current item has needed clipping, that row and later ones for the item get
		/// Len as the item's share: item Len 2.0 over Time 100 with 30 s overlap gives 0.6. A row
		/// overlapping several items yields one element per item.
		/// </summary>
		private List<EventItem> GetEvents( List<EventItem> events, int av, int idMo)
		{
			List<EventItem> res = new List<EventItem>( );
			foreach ( var item in events )
			{
				bool overrap = false;
				foreach (DataRow dr in mEvtTable.Rows)
				{
					if ((int)dr["idMeasureObject"] == idMo
						&& (int)dr["idAggregateValue"] == av)
					{
						EventItem elm = new EventItem( );
						elm.Start = ( DateTime )dr["RouteStart"];
						elm.Stop = ( DateTime )dr["RouteStop"];
						if ( elm.Start < item.Stop && elm.Stop > item.Start )
						{
							elm.Len = ( float )dr["Distance"];
							elm.Time = ( int )dr["RouteTime"];
							elm.EventCnt++;
							if ( elm.Start < item.Start )
							{
								elm.Start = item.Start;
								overrap = true;
							}
							if ( elm.Stop > item.Stop )
							{
								elm.Stop = item.Stop;
								overrap = true;
							}
							var diffs = ( elm.Stop - elm.Start ).TotalSeconds;
							elm.Time = ( int )diffs;
							if ( overrap && item.Time != 0 )
							{
								var len = item.Len * ( diffs / item.Time );
								elm.Len = len;
							}
							res.Add( elm );
						}
					}
				}
			}
			return res;
		}


		private bool CheckArea( EventItem ei, int idArea, int idMo )
		{
			return CheckArea( ei.Start, idArea, idMo );
		}

		/// <summary>
		/// True when mTmpTable holds a row for idMo and idArea whose start and stop enclose start,
		/// both ends inclusive; an empty table returns false at once, and the overload above tests
		/// only the item's Start.
		/// </summary>
		private bool CheckArea( DateTime start, int idArea, int idMo )
		{
			if ( mTmpTable.Rows.Count <= 0 )
				return false;
			foreach ( DataRow row in mTmpTable.Rows )
			{
				if ((int)row["idMeasureObject"] == idMo
					&& (DateTime)row["start"] <= start && (DateTime)row["stop"] >= start
					&& idArea == (int)row["idArea"])
					return true;
			}
			return false;
		}


		/// <summary>
		/// EventItem
		/// </summary>
		private class EventItem : IComparable<EventItem>
		{
			public DateTime Start;
			public DateTime Stop;
			public double Len;
			public int Time;
			public int EventCnt;

			/// <summary>
			/// Orders items by Start alone, so sorting a list makes it chronological.
			/// </summary>
			public int CompareTo(EventItem other)
			{
				return Start.CompareTo(other.Start);
			}
		}
	}
}
