/*
 * Collects route-plan statistics for each measured object over a date range and writes one result
 * row per object. ReadData loads every route planner scheduled in the range for the filtered
 * objects and groups the rows into MoRoutes entries, each holding planner ids and summed planned
 * and real distances. Recalculate then runs two more queries per entry, GetRepValues for point,
 * time and value figures and GetClientsValues for distinct visited areas, and fills ResultTable.
 * Parameters must be set before ReadData, and ReadData must run before Recalculate, since mMOList
 * is shared between them. On an SqlException the error is logged and shown in a message box, and
 * the method returns false or null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using FentaTo.Log;

using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.DBTools;

namespace Torlafen.RoutePlanning
{
	public class RoptPoDataSet: ReportDataSet
	{
		/// <summary>
		/// Holds an instance built by the Parameters setter, not the object that was passed in.
		/// </summary>
		RoptPoParamsObj mParam;
		/// <summary>
		/// Filled by ReadData in measured-object order and read by Recalculate; each entry has at
		/// least one planner id, because an entry is created and given its first id in the same
		/// loop pass.
		/// </summary>
		List <MoRoutes> mMOList = new List <MoRoutes> ();
		// konstruktory

		public RoptPoDataSet()
        {
            // Recalculate writes these columns by name, so the names must stay in step with its
            // indexers.
            AddColumn(ResultTable, "MOName", Type.GetType("System.String"));
            AddColumn(ResultTable, "idMeasureObject", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "RoutesCnt", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "PointsCnt", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "Visited", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "NotVisited", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "AvgPktRoute", Type.GetType("System.Double"));
			AddColumn(ResultTable, "AvgTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "MinTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "MaxTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "SumValue", Type.GetType("System.Double"));
			AddColumn(ResultTable, "ClientsCnt", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "ClientsVisited", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "ClientsDiff", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "PlanDistance", Type.GetType("System.Double"));
			AddColumn(ResultTable, "RealDistance", Type.GetType("System.Double"));
			AddColumn(ResultTable, "DiffDistance", Type.GetType("System.Double"));
			AddColumn(ResultTable, "DiffPercent", Type.GetType("System.Double"));
		}

        public override Kernel.IReportParameters Parameters 
		{
			get
			{
				return mParam;
			}
			set
			{
				// A new RoptPoParamsObj is built from the value, so the getter returns a different
				// instance from the one assigned. A value of another type makes the cast throw.
				mParam = new RoptPoParamsObj ((RoptPoParamsObj) value);
			}
		}

		public override bool ReadData()
		{
			// The as cast gives null when the cache is of another type; names then come from the
			// query's mo.Name column.
			MeasureObjectsCache moCache = AGS.CacheMgr.GetCache (DataTypes.CardFiles.vMeasureObject) as MeasureObjectsCache;
			string sIDMOList = mParam.GetVehiclesIDCommaStringFilteredByTags ();

			RowsFetched = 0;

			SqlStmt s = null;

			mMOList.Clear ();
			try
			{
				s = new SqlStmt (AGS.SqlConn);
				s.InitQuery ();
				s.Append (" SELECT rp.idRoutePlanner, rps.idMO, mo.Name, ");
				// PlanDist is the largest rounded segmentLen among the planner's points, and
				// RealDist is the rounded routeLen of the execution for that schedule.
				s.Append (" (SELECT MAX(ROUND(rpp.segmentLen, 1)) FROM RoutePlannerPoints rpp WHERE rpp.idRoutePlanner = rps.idRoutePlanner) AS PlanDist, ");
				s.Append (" (SELECT ROUND(rpe.routeLen, 1)  FROM RoutePlannerExecutions rpe WHERE rpe.idRoutePlannersSchedule = rps.idRoutePlannersSchedule) AS RealDist ");
				s.Append (" FROM RoutePlanners rp, RoutePlannersSchedule rps, MeasureObjects mo ");
				s.Append (" WHERE rp.idRoutePlanner = rps.idRoutePlanner ");
				s.Append (" AND rps.idMO = mo.idMeasureObject ");
				s.AppendFormat ("  AND mo.idMeasureObject IN ({0}) ", sIDMOList);
				s.Append (" AND  rps.startTime >= @start ");
				s.Append (" AND rps.startTime < @stop ");
				// Ordering by idMO keeps each object's rows together, which the grouping loop
				// needs. Without it, one object would be split into several MoRoutes entries.
				s.Append (" ORDER BY rps.idMO, rp.idRoutePlanner ");
				s.AddParameter ("@start", SqlDbType.DateTime, mParam.DateStart);
				s.AddParameter ("@stop", SqlDbType.DateTime, mParam.DateStop);

				s.PrepareQuery ();
				s.Execute ();

				int idmoOld = -1;
				int idmoAct = -1;
				MoRoutes mor = null;
				mMOList.Clear ();
				while (s.Read())
				{
					idmoAct = s.GetInt32 (1);
					double dPlan;
					double dReal;
					
					// A change of object id closes the current entry and starts a new one. The -1
					// sentinel makes the first row always start an entry.
					if (idmoAct != idmoOld)
					{
						idmoOld = idmoAct;
						// dodaj do listy 
						if (mor != null)
							mMOList.Add (mor);
						// utwórz nową pozycję
						string sMOName = "";
						if (moCache != null)
						{
							sMOName = moCache.GetItem(idmoAct).ToString();
							mor = new MoRoutes (idmoAct, sMOName);
						}
						else
						{
							
							mor = new MoRoutes (idmoAct, s.GetString (2));
						}
					}

					// A planner scheduled more than once in the range is added once per schedule,
					// which gives duplicate ids in Lst; the SQL IN lists built from it still match
					// each planner once.
					mor.Add (s.GetInt32(0));
					dPlan = s.GetDouble (3, 0);                         // dane dotyczące RouteDifference
					dReal = s.GetDouble (4, 0);
					// Only the planned value is divided by 1000 before rounding, while the real
					// value is added as read. For example, plan 12345 becomes 12.345 and adds 12.3
					// to PlanDist.
					dPlan = dPlan / 1000;
					mor.PlanDist += Math.Round (dPlan, 1);
					mor.RealDist += dReal;
				}
				// dodaj do listy
				if (mor != null)
					mMOList.Add (mor);
				s.Close();
			}
			catch(SqlException ex)
			{
				if (s != null)
					s.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (s != null)
					s.Close();
			}
			return base.ReadData();
		}

		// Algorytm wymaga sumowaniz datatable
		public override bool Recalculate ()
		{
			// Rows are rebuilt from mMOList on each call. If either helper returns null, the
			// method returns false and the rows added so far remain in the table.
			ResultTable.Rows.Clear();
			foreach (MoRoutes moroute in mMOList)
			{
				DataRow newRow = ResultTable.NewRow();
				newRow ["MOName"] = moroute.MOName;
				newRow ["idMeasureObject"] = moroute.IDMO;

				// dane z  routePlanner
				RepValues vals = GetRepValues (moroute);
				if (vals == null)
					return false;
				newRow ["RoutesCnt"] = vals.RoutesCnt;
				newRow ["PointsCnt"] = vals.AllCnt;
				newRow ["Visited"] = vals.VisitCnt;
				newRow ["NotVisited"] = vals.NoVisitCnt;
				// With no routes the cell stays DBNull; 12 points over 3 routes give 4.0.
				if (vals.RoutesCnt != 0)
					newRow ["AvgPktRoute"] = (double) vals.AllCnt / (double) vals.RoutesCnt;
				newRow ["AvgTime"] = vals.AvgTime;
				newRow ["MinTime"] = vals.MinTime;
				newRow ["MaxTime"] = vals.MaxTime;
				
				newRow ["SumValue"] = vals.SumValue;

				// klienci odwiedzeni
				vals = GetClientsValues (moroute);
				if (vals == null)
					return false;
				newRow ["ClientsCnt"] = vals.ClientsPlan;
				newRow ["ClientsVisited"] = vals.ClientsVisited;
				newRow ["ClientsDiff"] =  vals.ClientsDiff;

				// odległość
				double dPercent = 0.0;
				double dDiff = 0.0;
				newRow ["PlanDistance"] = moroute.PlanDist;
				newRow ["RealDistance"] = moroute.RealDist;
				// For example, plan 40.0 and real 46.0 give a difference of 6.0 and 15 percent; a
				// zero plan leaves the percent at 0.
				dDiff =  moroute.RealDist - moroute.PlanDist;
				newRow ["DiffDistance"] = dDiff;
				if (moroute.PlanDist != 0.0)
					dPercent = (dDiff * 100.0) / moroute.PlanDist;
				newRow ["DiffPercent"] = dPercent;

				ResultTable.Rows.Add (newRow);

			}

			// Counts objects, which equals the rows added when every helper call succeeded.
			RowsFetched = mMOList.Count;

			UseResultTable = true;
			return true;
		}

		/// <summary>
		/// Wylicza ilość unikalnych punktów
		/// Wylicza ilość punktów odwiedzonych
		/// Na postawie listy rbuting planerów wyszukujemy idPointów -> dodajemy je do slownika, wyszukujemy ich stanu
		/// w tabeli itineraru
		/// </summary>
		/// <param name="mr"></param>
		/// <returns></returns>
		private RepValues GetClientsValues (MoRoutes mr)
		{
			// Counts distinct idArea values over all non-skipped points of the object's planners,
			// and how many of those areas were visited. An area counts as visited if any of its
			// rows is visited, so rows false, true, false for one area give true. ClientsDiff is
			// the planned count minus the visited count.
			SqlStmt s = null;
			RepValues rv = new RepValues ();
			Dictionary <int, bool> rpList = new Dictionary<int, bool>();
			int iridpoint = 0;
			bool bvisit = false;
		
			try
			{				
				s = new SqlStmt (AGS.SqlConn);
				s.InitQuery ();
				s.Append (" SELECT  rpp.idArea, it.visited ");
				s.Append (" FROM RoutePlannerPoints rpp ");
				s.Append (" LEFT OUTER JOIN RoutePlannerItinerary it  ON rpp.idRoutePlannerPoint = it.idRoutePlannerPoint ");
				// Lst already returns the list in parentheses.
				s.AppendFormat (" WHERE rpp.idRoutePlanner in {0} ", mr.Lst ());
				s.Append (" AND (rpp.skip is null OR rpp.skip = 0 ) ");
				
				s.PrepareQuery ();
				s.Execute ();

				while (s.Read())
				{
					iridpoint = s.GetInt32(0);
					bvisit = s.GetBoolean (1, false);
					// The first row for an area sets its state, and a later true row replaces a
					// false one; a false row never replaces a true one.
					if (rpList.ContainsKey (iridpoint))
					{
						if (bvisit)
						{
							rpList.Remove (iridpoint);
							rpList.Add (iridpoint, bvisit);
						} 
					} else 
					{
						rpList.Add (iridpoint, bvisit);
					}
				}

				s.Close();
			}
			catch(SqlException ex)
			{
				if (s != null)
					s.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return null;
			}
			finally
			{
				if (s != null)
					s.Close();
			}

			rv.ClientsPlan =  rpList.Count;
			foreach (bool b in rpList.Values)
			{
				if (b)
					rv.ClientsVisited++;
			}
			rv.ClientsDiff = rv.ClientsPlan - rv.ClientsVisited;
			return rv;
		}
		
		/// <summary>
		/// Reads one grouped row per non-skipped point, ordered by planner, inside a transaction
		/// that is committed after the reader is closed. RoutesCnt counts changes of planner id,
		/// which depends on the ORDER BY. Minimum, maximum and average stop times use only positive
		/// per-point values.
		/// </summary>
		private RepValues GetRepValues (MoRoutes mr)
		{
			SqlStmt s = null;
			RepValues rv = new RepValues ();

			try
			{
				s = new SqlStmt (AGS.SqlConn);
				s.InitQuery ();
				s.Append (" SELECT rpp.idRoutePlanner, rpp.idRoutePlannerPoint, ");
				s.Append (" (SELECT SUM(ddv.value) FROM DeliveryDocuments ddv WHERE ddv.idRoutePlannerPoint = rpp.idRoutePlannerPoint) AS value, ");
				s.Append (" SUM(it.stopTime) as ResidenceTime, ");
				s.Append (" MIN(it.ArriveTime) as ArriveTime, ");
				s.Append (" MAX(it.departTime) as DepartTime, ");
				s.Append (" MAX(CAST (it.visited AS int)) as Visited, ");
				s.Append (" MIN(it.stopTime) as MinStopTime, ");
				s.Append (" MAX(it.stopTime) as MaxStopTime, ");
				s.Append (" AVG(it.stopTime) as AvgStopTime ");
				s.Append (" FROM RoutePlannerPoints  rpp ");
				s.Append (" LEFT OUTER JOIN  DeliveryDocuments dd ON rpp.idRoutePlannerPoint = dd.idRoutePlannerPoint ");
				s.Append (" LEFT OUTER JOIN  RoutePlannerItinerary it  ON rpp.idRoutePlannerPoint = it.idRoutePlannerPoint ");
				s.AppendFormat (" WHERE rpp.idRoutePlanner in {0} ", mr.Lst ());
				s.AppendFormat (" AND (rpp.skip is null OR rpp.skip = 0 ) ");
				// Grouping by point gives one row for each point, and the document values of the
				// point are summed in a subquery. Per-point counts are taken only on the first row
				// of a point, while values are summed on every row.
				s.Append (" GROUP BY rpp.idRoutePlanner, rpp.idRoutePlannerPoint ");
				s.Append (" ORDER BY rpp.idRoutePlanner, rpp.idRoutePlannerPoint ");

				s.PrepareQueryAndBeginTransaction ();
				s.Execute ();

				int iRPold = -1;
				int iRPact = -1;
				int iRPPold = -1;
				int iRPPact = -1;
				int minimum = int.MaxValue;
				int maximum = 0;
				int suma = 0;
				int ilosc = 0;
				
				while (s.Read())
				{
					iRPact = s.GetInt32 (0);                         // dane  dotyczące RoutePlannerPoints
					iRPPact = s.GetInt32 (1);
				
					if (iRPact != iRPold)						 // dane do rv.RoutesCnt 
					{
						iRPold = iRPact;
						rv.RoutesCnt ++;
					}

					if (iRPPact != iRPPold)						 // dane do rv.AllCnt, rv.VisitCnt, rv.NoVisitCnt, AvgTime, MinTime, MaxTime
					{
						iRPPold = iRPPact;
						rv.AllCnt ++;
	
						// A point counts as visited when its largest visited flag is above 0.
						if (s.GetInt32(6, 0) > 0)                // wartość 0 przez braki  danych
						   	rv.VisitCnt ++;
						else rv.NoVisitCnt ++;

						int imin = s.GetInt32 (7, 0);
						// Minimum starts at int.MaxValue, so point minimums of 120, 0 and 300 give
						// 120; the zero is skipped.
						if (imin > 0 && imin < minimum)
							minimum = imin;

						int imax = s.GetInt32 (8, 0);
						if (imax > 0 && imax > maximum)
							maximum = imax;

						// The average is taken over per-point averages with integer division, so
						// 101 and 150 give 251 / 2 = 125.
						int iall = s.GetInt32 (9, 0);
						if (iall > 0)
						{
							suma += iall;
							ilosc++;
						}
					}

					// The document value sum for the point is 0 when no documents exist, and it is
					// added on every row.
					double dval  = (double) ((s.IsNull (2) ? 0m : s.GetDecimal (2) ));
					rv.SumValue = rv.SumValue + dval;
				
					int iVisit = s.GetInt32 (6, 0);
					rv.AddVisitState (iRPPact, iVisit);
				}

				// With no positive minimum seen, MinTime falls back to 0 instead of int.MaxValue.
				rv.MinTime = minimum < int.MaxValue ? minimum : 0;
				rv.MaxTime = maximum;
				rv.AvgTime = ilosc != 0 ? suma / ilosc : 0;

				s.Close();
				s.Commit();
			}
			catch(SqlException ex)
			{
				if (s != null)
					s.Close();
				// If the rollback itself fails, that error is shown instead of the query error and
				// the method returns null.
				try
				{
					if (s != null)
						s.Rollback();
				}
				catch (Exception exInternal)
				{
					Logs.Log(Logs.LogLevel.Error, exInternal);
					TorlafenMessageBox.Show(exInternal.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return null	;
				}
				
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return null;
			}
			finally
			{
				if (s != null)
					s.Close();
			}

			return rv;
	}

	}

	/// <summary>
	/// Recalculate copies values from this holder into the result row: GetRepValues fills the
	/// route, point, time and value fields, and GetClientsValues fills the client fields.
	/// </summary>
	public class RepValues
	{
		public int RoutesCnt = 0;
		public int AllCnt = 0;
		public int VisitCnt = 0;
		public int NoVisitCnt = 0;
		public int AvgTime = 0;
		public int MinTime = 0;
		public int MaxTime = 0;
		public int SumTime = 0;
		public double SumValue = 0;
		public int ClientsPlan = 0;
		public int ClientsVisited = 0;
		public int ClientsDiff = 0;
		public double PlanLen = 0.0;
		public double RealLen = 0.0;
		public int OrdersCnt = 0;
		public int OrdersTelCnt = 0;
		public int OrdersOutPlan = 0;

		public Dictionary <int, int> VisitPoints = new Dictionary<int, int>();

		/// <summary>
		/// The stored state is replaced only while it is zero or negative, so the first positive
		/// value for a point is kept: 0, 1, 0 ends as 1.
		/// </summary>
		public void AddVisitState (int rpp, int val)
		{
			if (VisitPoints.ContainsKey (rpp))
			{
				if (VisitPoints  [rpp] <= 0)
					VisitPoints [rpp] = val;
				else return;
			} else
				VisitPoints.Add (rpp, val);
		}


	}

	/// <summary>
	/// Holds one measured object, its route planner ids in read order, and the distances summed
	/// over those planners.
	/// </summary>
	public class MoRoutes
	{
		public int IDMO = -1;
		public string MOName = "";
		public List <int> RPList = new List <int> ();
		public double PlanDist = 0.0;
		public double RealDist = 0.0;

		public MoRoutes ()
		{ }

		public MoRoutes (int idmo, string name)
		{
			IDMO = idmo;
			MOName = name;
		}


		public void Add (int idrp)
		{
			RPList.Add (idrp);
		
		}

		/// <summary>
		/// Builds an SQL list such as "(3, 8, 9)" from [3, 8, 9]; one id gives "(5)" and an empty
		/// list gives an empty string.
		/// </summary>
		public string Lst ()
		{
			// liczba elementów
			int iCnt = RPList.Count;
			if (iCnt < 1)
				return "";
			if (iCnt == 1)
				return string.Format ("({0})", RPList [0]);

			StringBuilder lb = new StringBuilder ();
			for (int i = 0; i < iCnt; i++)
			{
				if (i == 0)
					lb.AppendFormat ("({0}", RPList [i]);
				else if (i == iCnt - 1)
					lb.AppendFormat (", {0})", RPList [i]);
				else
					lb.AppendFormat (", {0}", RPList [i]);
			}

			return lb.ToString ();
		}
	}
}
