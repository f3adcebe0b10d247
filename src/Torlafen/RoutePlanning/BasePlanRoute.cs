/*
 * Loads, saves and deletes route plans and their schedules in a SQL Server database, and
 * bulk-imports whole routes with their points, areas and contractors. Instance methods work on one
 * route: Read fills the fields from one route and schedule pair, Save inserts a new one and keeps
 * the generated route id, and Mod and ChangeExportState write the current field values back.
 * Static helpers query across all routes: whether a schedule already has executions, the latest
 * start times, and the routes starting in a time window. Every database method catches
 * SqlException and logs it, and most also show a localized message box. They report failure
 * through a return value or a fallback result instead of throwing. SaveList runs its whole import
 * in one transaction on the shared connection and unlocks that connection when done.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Collections.Generic;

using Torlafen.Kernel;
using FentaTo;
using Torlafen.Utils;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.LangTools;

using FentaTo.Log;

namespace Torlafen.RoutePlanning
{
	/// <summary>
	/// Parametry trasy.
	/// </summary>
	public class BasePlanRoute
	{
		/// <summary>
		/// Route identifier; it stays -1 until Read, Save, GetList or SaveList assigns it, and Mod
		/// and ChangeExportState send whatever value it holds at the time.
		/// </summary>
		public SqlInt32 IdRoutePlanner = -1;
		/// <summary>
		/// Vehicle identifier; MOName treats any value of 0 or below as no vehicle.
		/// </summary>
		public SqlInt32 IdMO = -1;
		/// <summary>
		/// Read and GetList copy StartTime and StopTime from the database as they are, with no time
		/// zone conversion.
		/// </summary>
		public SqlDateTime StartTime;
		public SqlDateTime StopTime;
		/// <summary>
		/// Read and GetList overwrite this with the column value, and GetList replaces a database
		/// null with a configured value; Save and Mod send whatever it holds.
		/// </summary>
		public SqlInt32 DefaultBreakTime = 1800;
		public SqlInt32 IdRoutePlannersSchedule = -1;
		/// <summary>
		/// Holds the byte value of a RoutePlannerExportState; ChangeExportState updates it only
		/// after the database call succeeds.
		/// </summary>
		public SqlByte ExportState = (byte)RoutePlannerExportState.DontExport;

		/// <summary>
		/// PlanDistance and PlanTime are filled only by GetList, from aggregates over the route's
		/// points; Read leaves them at zero.
		/// </summary>
		public SqlSingle PlanDistance = 0f;
		public SqlInt32 PlanTime = 0;
		public SqlSingle RealDistance = 0f;
		/// <summary>
		/// Read and GetList load the optimal values from the optimalLen and optimalTime columns,
		/// and SaveList sends them when it inserts a route.
		/// </summary>
		public SqlSingle OptimalDistance = 0f;
		public SqlInt32 OptimalTime = 0;
		/// <summary>
		/// Read and GetList do not load points; SaveList walks this list in order and stores that
		/// order as the point order.
		/// </summary>
		public List<BaseRoutePlanPoint> Points = new List<BaseRoutePlanPoint>();

		/// <summary>
		/// Nazwa pojazdu
		/// </summary>
		public string MOName
		{
			get
			{
				// SqlInt32.Value throws on a null value, so IdMO must hold a number here; 0 and
				// below give the localized no-vehicle text.
				if (IdMO.Value <= 0)
				{
					return LC.Localizer["RoutePlan.NoCar"];
				}
				// The name comes from the in-memory measure object cache, not from the database; a
				// missing cache or an unknown id gives an empty string.
				MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as
						MeasureObjectsCache;
				if (null == moCache)
				{
					return "";
				}
				MeasureObjectObj objMO = moCache.GetItem(IdMO.Value);
				if (null != objMO)
				{
					// For example, RefName "A1" and Name "Van" give "A1; Van".
					return string.Format("{0}; {1}", objMO.RefName, objMO.Name);
				}
				return "";
			}
		}

		/// <summary>
		/// Nazwy obszarów (punktów)
		/// </summary>
		public string PointsText(char splitChar)
		{
			// Joins the area names of the points in list order with splitChar between them: names
			// A, B and C with ';' give "A;B;C", and an empty Points list gives an empty string.
			string ret = "";
			foreach (BaseRoutePlanPoint point in Points)
			{
				if (0 < ret.Length)
				{
					ret += splitChar;
				}
				// Every point must have a non-null Area here, or the loop throws.
				ret += point.Area.Name;
			}
			return ret;
		}

		/// <summary>
		/// Czasu pierwszego punktu
		/// </summary>
		public SqlDateTime FirstArriveTime;

		/// <summary>
		/// Czasu ostatniego punktu
		/// </summary>
		public SqlDateTime LastDepartTime;

		/// <summary>
		/// Czy porządkować punkty
		/// </summary>
		public bool OrderPoints;

		/// <summary>
		/// Nazwa trasy
		/// </summary>
		public string Name;

		/// <summary>
		/// Numer trasy
		/// </summary>
		public string Number;

		/// <summary>
		/// Liczba punktów
		/// </summary>
		public int PointsCnt;

		/// <summary>
		/// Czy trasa zarchiwizowana
		/// </summary>
		public bool Archive;

		/// <summary>
		/// Warstwy na mapie
		/// </summary>
		public LayersList LayersLst;

		/// <summary>
		/// Czyści warstwy na mapie.
		/// </summary>
        public void LayersClear()
        {
            // The list is created on first use, so after this call LayersLst is never null and is
            // empty.
            if (null == LayersLst)
            {
                LayersLst = new LayersList();
            }
            else
            {
                LayersLst.Clear();
            }
        }

		/// <summary>
		/// Sprawdza, czy harmonogram ma już wykonania (nie można go edytować)
		/// </summary>
        public static bool CheckNoEditable(int idRPSchedule)
        {
            SqlStmt sqlStmt = null;
            int ile = 0;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.InitQuery();

                // Counts the execution rows that reference the schedule; any count above zero
                // makes the method return true.
                sqlStmt.Append("SELECT COUNT(rpexe.idRoutePlannersSchedule) ");
                sqlStmt.Append("FROM RoutePlannerExecutions rpexe WHERE rpexe.idRoutePlannersSchedule = @idRPSchedule ");
                sqlStmt.AddParameter("@idRPSchedule", SqlDbType.Int, idRPSchedule);

                sqlStmt.PrepareQuery();
                sqlStmt.Execute();

                if (sqlStmt.Read())
                {
                    // COUNT always returns one row, so ile stays 0 only when nothing references
                    // the schedule.
                    if (!sqlStmt.IsNull(0))
                    {
                        ile = sqlStmt.GetInt32(0);
                    }
                }
                sqlStmt.Close();
            }
            catch (SqlException exc)
            {
                Logs.Log(Logs.LogLevel.Error, exc);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // A read error also returns false, the same answer as a schedule without
                // executions, after the user has seen the error box.
                return false;
            }
            finally
            {
                if (null != sqlStmt)
                {
                    // On success, Close runs here a second time after the call inside the try
                    // block.
                    sqlStmt.Close();
                }
            }
            if (ile > 0)
                return true;
            else
                return false;
        }

		/// <summary>
		/// Pobiera parametry trasy.
		/// </summary>
		/// <param name="idPR">Identyfikator trasy.</param>
	    /// <param name="idRPSchedule">Identyfikator harmonogramu</param>
		/// <returns>True - jezeli szczegóły trasy zostały pobrane.</returns>
        public bool Read(int idPR, int idRPSchedule)
        {
            SqlStmt sqlStmt = null;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.InitQuery();

                // Columns are read back by position below, so their order in this SELECT must
                // match the indexes 0 to 10 used in the if block.
                sqlStmt.Append("SELECT rp.idRoutePlanner, rp.name, rel.startTime, rel.stopTime, rel.idMO, ");
                sqlStmt.Append(" rel.orderPts, rel.defaultBreakTime, rel.idRoutePlannersSchedule, rp.exportState, rp.optimalLen, rp.optimalTime ");
                // Both ids must refer to the same schedule row, so a schedule id that belongs to
                // another route gives no row.
                sqlStmt.Append("FROM RoutePlanners rp, RoutePlannersSchedule rel where rp.idRoutePlanner = rel.idRoutePlanner and rp.idRoutePlanner = @idRP and rel.idRoutePlannersSchedule = @idRPSchedule ");
                sqlStmt.AddParameter("@idRP", SqlDbType.Int, idPR);
                sqlStmt.AddParameter("@idRPSchedule", SqlDbType.Int, idRPSchedule);

                sqlStmt.PrepareQuery();
                sqlStmt.Execute();
                // At most one row is used; if none matches, the fields keep their previous values
                // and the method still returns true.
                if (sqlStmt.Read())
                {
                    IdRoutePlanner = sqlStmt.GetInt32(0);
                    if (sqlStmt.IsNull(1))
                    {
                        // A null name becomes the localized no-name text; otherwise surrounding
                        // whitespace from the fixed-width column is trimmed away.
                        Name = LC.Localizer["RoutePlan.NoName"];
                    }
                    else
                    {
                        Name = sqlStmt.GetString(1).Trim();
                    }
                    StartTime = sqlStmt.GetDateTime(2);
                    StopTime = sqlStmt.GetDateTime(3);
                    IdMO = sqlStmt.GetInt32(4);
                    OrderPoints = sqlStmt.GetBoolean(5);
                    // These columns use the Sql-typed getters, and the matching fields are Sql
                    // types that can hold a null.
                    DefaultBreakTime = sqlStmt.GetSqlInt32(6);
                    IdRoutePlannersSchedule = sqlStmt.GetInt32(7);
                    ExportState = sqlStmt.GetSqlByte(8);
                    OptimalDistance = sqlStmt.GetSqlSingle(9);
                    OptimalTime = sqlStmt.GetSqlInt32(10);
                }
                sqlStmt.Close();
            }
            catch (SqlException exc)
            {
                Logs.Log(Logs.LogLevel.Error, exc);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (null != sqlStmt)
                {
                    sqlStmt.Close();
                }
            }
            return true;
        }

		/// <summary>
		/// Usuwa trasę
		/// </summary>
		/// <param name="idPR">Id trasy</param>
		/// <returns></returns>
		public static bool DelPlanRoute(int idPR)
		{
			SqlStmt sqlStmt = null;

			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);

				// The stored procedure runs inside a transaction that is committed only after
				// ExecuteNonQuery succeeds.
				sqlStmt.BeginTransaction();
				sqlStmt.Query = "Exec delRoutePlanners @idRP ";
				sqlStmt.AddParameter("@idRP", SqlDbType.Int, (SqlInt32)idPR);

				sqlStmt.PrepareQuery();
				sqlStmt.ExecuteNonQuery();
				sqlStmt.Close();
				sqlStmt.Commit();
			}
			catch (SqlException exc)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				// 547 is the SQL Server constraint-conflict error, raised when other rows still
				// reference the route; the user then gets a dedicated cannot-delete message
				// instead of the raw error text.
				if (exc.Number == 547)
				{
					Logs.Log(Logs.LogLevel.Error, exc);
					TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoDeleteRoutePlan"],
                        LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				else
				{
					Logs.Log(Logs.LogLevel.Error, exc);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + exc.Message,
						LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				// Rollback has its own try block, so a failure while rolling back is logged and
				// shown, and the method still returns false.
				try
				{
					if (sqlStmt != null)
						sqlStmt.Rollback();
				}
				catch (Exception exc2)
				{
					Logs.Log(Logs.LogLevel.Error, exc2);
					TorlafenMessageBox.Show(exc2.Message,
						LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Dodaje dane trasy do bazy
		/// </summary>
		public SqlInt32 Save()
		{
			SqlStmt sqlStmt = null;

			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);
				
				// Inserts the route together with its schedule in a single stored procedure call,
				// and the new route id comes back through the OUTPUT parameter.
				sqlStmt.BeginTransaction();

				sqlStmt.Query = "EXEC addRoutePlannersSchedule @archive, @name, @idMO, @startTime, @stopTime, @orderPoints, @defaultBreakTime, @idRoutePlanner OUTPUT";

				sqlStmt.AddParameter("@archive", SqlDbType.Bit, Archive);
				// Name is sent as NChar with a length of SqlStmt.LongNameLen.
				sqlStmt.AddParameter("@name", SqlDbType.NChar, SqlStmt.LongNameLen, Name);
				sqlStmt.AddParameter("@idMO", SqlDbType.Int, IdMO);
				sqlStmt.AddParameter("@startTime", SqlDbType.DateTime, StartTime);
				sqlStmt.AddParameter("@stopTime", SqlDbType.DateTime, StopTime);
				sqlStmt.AddParameter("@orderPoints", SqlDbType.Bit, OrderPoints);
				sqlStmt.AddParameter("@defaultBreakTime", SqlDbType.Int, DefaultBreakTime);
				sqlStmt.AddParameter("@idRoutePlanner", SqlDbType.Int, ParameterDirection.Output);

				sqlStmt.PrepareQuery();
				sqlStmt.ExecuteNonQuery();

				// Only IdRoutePlanner is taken from the result; IdRoutePlannersSchedule keeps its
				// earlier value.
				IdRoutePlanner = (SqlInt32)((int)(sqlStmt.GetValue("@idRoutePlanner")));
				
				sqlStmt.Close();
				sqlStmt.Commit();
			}
			catch (SqlException exc)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, exc);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + exc.Message,
									LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (sqlStmt != null)
						sqlStmt.Rollback();
				}
				catch (Exception exc2)
				{
					Logs.Log(Logs.LogLevel.Error, exc2);
					TorlafenMessageBox.Show(exc2.Message,
										LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				// On failure the caller gets SqlStmt.NullInt instead of an id.
				return SqlStmt.NullInt;
			}
			return IdRoutePlanner;
		}

		/// <summary>
		/// Zapisuje zmiany dla trasy
		/// </summary>
		public bool Mod()
		{
			SqlStmt sqlStmt = null;
			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);

				sqlStmt.BeginTransaction();

				// Both ids select the row to change, so they must already hold the identifiers set
				// by Read or Save; the other parameters carry the current field values.
				sqlStmt.Query = "EXEC modRoutePlannersScheduleMars @idRoutePlanner,@idRoutePlannerSchedule, @archive, @name, @idMO, @startTime, @stopTime, @orderPoints, @defaultBreakTime";

				sqlStmt.AddParameter("@idRoutePlanner", SqlDbType.Int, IdRoutePlanner);
				sqlStmt.AddParameter("@idRoutePlannerSchedule", SqlDbType.Int, IdRoutePlannersSchedule);
				sqlStmt.AddParameter("@archive", SqlDbType.Bit, Archive);
				sqlStmt.AddParameter("@name", SqlDbType.NChar, SqlStmt.LongNameLen, Name);
				sqlStmt.AddParameter("@idMO", SqlDbType.Int, IdMO);
				sqlStmt.AddParameter("@startTime", SqlDbType.DateTime, StartTime);
				sqlStmt.AddParameter("@stopTime", SqlDbType.DateTime, StopTime);
				sqlStmt.AddParameter("@orderPoints", SqlDbType.Bit, OrderPoints);
				sqlStmt.AddParameter("@defaultBreakTime", SqlDbType.Int, DefaultBreakTime);

				sqlStmt.PrepareQuery();
				sqlStmt.ExecuteNonQuery();

				sqlStmt.Close();
				sqlStmt.Commit();
			}
			catch (SqlException exc)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, exc);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + exc.Message,
									LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (sqlStmt != null)
						sqlStmt.Rollback();
				}
				catch (Exception exc2)
				{
					Logs.Log(Logs.LogLevel.Error, exc2);
					TorlafenMessageBox.Show(exc2.Message,
										LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Zmiana stanu eksportu trasy.
		/// </summary>
		/// <param name="state">Stan eksportu.</param>
		public bool ChangeExportState(RoutePlannerExportState state)
		{
			SqlStmt sqlStmt = null;

			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);

				sqlStmt.InitQuery();
				// Unlike Save, Mod and DelPlanRoute, this runs as a direct stored procedure call
				// without a transaction.
				sqlStmt.CommandType = CommandType.StoredProcedure;
				sqlStmt.Query = "setRoutePlannerExportState";
				sqlStmt.AddParameter("@idRoutePlanner", SqlDbType.Int, IdRoutePlanner);
				sqlStmt.AddParameter("@exportState", SqlDbType.TinyInt, (byte)state);

				sqlStmt.PrepareQuery();
				sqlStmt.ExecuteNonQuery();

				sqlStmt.Close();

				// Because the field changes only after a successful call, a failed update leaves
				// the old state in memory.
				ExportState = (byte) state;
			}
			catch (SqlException exc)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, exc);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + exc.Message,
									LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Pobiera datę ostatniej trasy
		/// </summary>
		/// <returns>Data ostatniej trasy, jeśli brak to dzisiaj</returns>
		public static DateTime GetLastRouteTime()
		{
			SqlStmt sqlStmt = null;
			object exeObject = null;
			DateTime lastDate;

			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);
				
				sqlStmt.InitQuery();
				// Takes the latest start time across every schedule, for all vehicles.
				sqlStmt.Query = "SELECT MAX(startTime) FROM RoutePlannersSchedule ";
				sqlStmt.PrepareQuery();

				exeObject = sqlStmt.ExecuteScalar();

				sqlStmt.Close();

				// MAX gives NULL on an empty table, which is not a DateTime, so the method falls
				// back to today.
				if (null != exeObject && exeObject is DateTime)
				{
					// ToLocalTime treats the stored value as UTC. The result is local midnight at
					// the start of the day after the latest start: a latest start at 14:30 on some
					// day gives 00:00 of the next day.
					lastDate = (DateTime)exeObject;
					lastDate = lastDate.ToLocalTime();
					lastDate = lastDate.AddDays(1.0);
					lastDate = lastDate.Date;
				}
				else
				{
					lastDate = DateTime.Today;
				}
			}
			catch(SqlException exc)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, exc);
				// Errors are only logged here, and the caller gets today, which it cannot tell
				// apart from the result for an empty table.
				lastDate = DateTime.Today;
			}
			
			return lastDate;
		}

		/// <summary>
		/// Pobiera daty ostatich tras dla obiektów.
		/// </summary>
		/// <returns>Kolekcja Id obieków i dat ostatnich tras.</returns>
		public static Dictionary<int, DateTime> GetLastRouteTimes()
		{
			Dictionary<int, DateTime> res = new Dictionary<int, DateTime>();
			SqlStmt sqlStmt = null;
			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);

				sqlStmt.InitQuery();
				// GROUP BY gives one row per vehicle, so each key is added to the dictionary only
				// once.
				sqlStmt.Query = "SELECT idMO, MAX(startTime) FROM RoutePlannersSchedule GROUP BY idMO ";
				sqlStmt.PrepareQuery();

				sqlStmt.Execute();
				
				while (sqlStmt.Read())
				{
					int idMO = sqlStmt.GetInt32(0);
					// The value is the vehicle's latest start time converted to local time,
					// despite the variable's name.
					DateTime stopTime = sqlStmt.GetDateTime(1).ToLocalTime();
					res.Add(idMO, stopTime);
				}

				sqlStmt.Close();
			}
			catch (SqlException exc)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, exc);
				// Null signals a read error; no schedules at all give an empty dictionary.
				return null;
			}

			return res;
		}

		/// <summary>
		/// Pobiera liste tras
		/// </summary>
		/// <param name="from">Data start</param>
		/// <param name="to">Data stop</param>
		/// <returns>Null przy błędzie, w przeciwnym razie lista tras</returns>
		public static List<BasePlanRoute> GetList(DateTime from, DateTime to)
		{
			List<BasePlanRoute> lst = new List<BasePlanRoute>();
			SqlStmt sqlStmt = null;

			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);
                
				sqlStmt.InitQuery();

				// Length and time come from subqueries per route: routeLen is the largest
				// segmentLen among its points, and routeTime is the sum of segmentTime plus
				// breakTime, with a null break counted as 0. For example, segments of 100 and 200
				// with breaks of 60 and null give 360.
				sqlStmt.Append("SELECT rp.idRoutePlanner, rp.name, rps.startTime, rps.stopTime, rps.idMO, rps.orderPts, ");
				sqlStmt.Append("       rps.defaultBreakTime, rps.idRoutePlannersSchedule, rp.exportState, rp.optimalLen, rp.optimalTime, ");
				sqlStmt.Append("       (SELECT MAX(rpp.segmentLen) FROM RoutePlannerPoints rpp WHERE rpp.idRoutePlanner = rp.idRoutePlanner) as routeLen, ");
				sqlStmt.Append("       (SELECT SUM(rpp.segmentTime + (CASE WHEN rpp.breakTime IS NOT NULL THEN rpp.breakTime ELSE 0 END)) FROM RoutePlannerPoints rpp WHERE rpp.idRoutePlanner = rp.idRoutePlanner) as routeTime, ");
				sqlStmt.Append("       (SELECT COUNT(*) FROM RoutePlannerPoints rpp WHERE rpp.idRoutePlanner = rp.idRoutePlanner) as ptCnt ");
				sqlStmt.Append("  FROM RoutePlannersSchedule rps ");
				sqlStmt.Append("  JOIN RoutePlanners rp ON (rp.idRoutePlanner = rps.idRoutePlanner) ");
				// The window includes from and excludes to, so two adjacent windows never both
				// return the same route.
				sqlStmt.Append(" WHERE rps.startTime >= @from ");
				sqlStmt.Append("   AND rps.startTime < @to ");

				// Both bounds are converted to universal time before they are compared with
				// startTime.
				sqlStmt.AddParameter("@from", SqlDbType.DateTime, from.ToUniversalTime());
				sqlStmt.AddParameter("@to", SqlDbType.DateTime, to.ToUniversalTime());

				sqlStmt.PrepareQuery();
				sqlStmt.Execute();

				while (sqlStmt.Read())
				{
					// Each row becomes a new object whose Points list stays empty.
					BasePlanRoute item = new BasePlanRoute();
					item.IdRoutePlanner = sqlStmt.GetInt32(0);

					if (sqlStmt.IsNull(1))
					{
						item.Name = LC.Localizer["RoutePlan.NoName"];
					}
					else
					{
						item.Name = sqlStmt.GetString(1).Trim();
					}
					
					item.StartTime = sqlStmt.GetDateTime(2);
					item.StopTime = sqlStmt.GetDateTime(3);
					item.IdMO = sqlStmt.GetInt32(4);
					item.OrderPoints = sqlStmt.GetBoolean(5);
					item.DefaultBreakTime = sqlStmt.GetSqlInt32(6);
					item.IdRoutePlannersSchedule = sqlStmt.GetInt32(7);
					item.ExportState = sqlStmt.GetSqlByte(8);
					item.OptimalDistance = sqlStmt.GetSqlSingle(9);
					item.OptimalTime = sqlStmt.GetSqlInt32(10);
					item.PlanDistance = sqlStmt.GetSqlSingle(11);
					item.PlanTime = sqlStmt.GetSqlInt32(12);
					// PointsCnt comes from the COUNT subquery, so a route without points gets 0.
					item.PointsCnt = sqlStmt.GetInt32(13, 0);

                    // A schedule with no break time of its own takes the /Main/RoutePlan/BreakTime
                    // setting, with 15 passed as the lookup's default.
                    if (item.DefaultBreakTime.IsNull)
                        item.DefaultBreakTime = Torlafen.Kernel.AGS.Config.GetValue("/Main/RoutePlan/BreakTime", 15);
					
					lst.Add(item);
				}

				sqlStmt.Close();
			}
			catch (SqlException exc)
			{
				Logs.Log(Logs.LogLevel.Error, exc);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message,
								LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				// Null means a read error, whereas an empty list means no routes in the window.
				return null;
			}
			finally
			{
				if (null != sqlStmt)
				{
					sqlStmt.Close();
				}
			}

			return lst;
		}

		/// <summary>
		/// Zapisuje zaimportowane tasy.
		/// </summary>
		/// <param name="lst">Lista tras</param>
		/// <returns>Czy zapisano</returns>
		public static bool SaveList(List<BasePlanRoute> lst)
		{
			// The whole import uses one transaction on AGS.SqlConn. The finally block rolls it
			// back unless Commit was reached, and it always unlocks the connection.
			SqlTransaction sqlTrans = null;
			SqlConnection conn = null;
			// numberHash maps a route Number to the area tag created for it, and contrHash maps a
			// contractor's foreign client id to the area created for it, so repeated numbers and
			// clients across all routes in lst are inserted only once per call.
			Dictionary<string, int> numberHash = new Dictionary<string, int>();
			Dictionary<long, int> contrHash = new Dictionary<long, int>();
			try
			{
				conn = AGS.SqlConn;
				sqlTrans = conn.BeginTransaction();

				//Trasa
				SqlCommand cmdPR = conn.CreateCommand();
				// Each command is built once and reused for every row, with the loops changing
				// only parameter values. Each one needs Transaction set, because ADO.NET refuses
				// commands on a connection with a pending transaction otherwise.
				cmdPR.Transaction = sqlTrans;
				cmdPR.CommandType = CommandType.StoredProcedure;
				cmdPR.CommandText = "addRoutePlanner";
				// The ReturnValue parameter is added first, so Parameters[0] reads the new route
				// id after execution; the schedule, point, area and contractor commands follow the
				// same pattern.
				cmdPR.Parameters.Add("idRoutePlanner", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				cmdPR.Parameters.Add("archive", SqlDbType.Bit).Value = false;
				cmdPR.Parameters.Add("name", SqlDbType.NChar, 50);	//name
				cmdPR.Parameters.Add("optimalLen", SqlDbType.Real);	//optimalLen
				cmdPR.Parameters.Add("optimalTime", SqlDbType.Int);	//optimalTime

				//Harmonogram trasy
				SqlCommand cmdPRS = conn.CreateCommand();
				cmdPRS.Transaction = sqlTrans;
				cmdPRS.CommandType = CommandType.StoredProcedure;
				cmdPRS.CommandText = "addRoutePlannersSchedule2";
				cmdPRS.Parameters.Add("idRoutePlannersSchedule", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				cmdPRS.Parameters.Add("idRoutePlanner", SqlDbType.Int);//@idRoutePlanner
				cmdPRS.Parameters.Add("idMO", SqlDbType.Int);//@idMO
				cmdPRS.Parameters.Add("startTime", SqlDbType.DateTime);//@startTime
				cmdPRS.Parameters.Add("stopTime", SqlDbType.DateTime);//@stopTime
				cmdPRS.Parameters.Add("orderPoints", SqlDbType.Bit).Value = false;//@orderPoints
				cmdPRS.Parameters.Add("defaultBreakTime", SqlDbType.Int).Value = SqlInt32.Null;//@defaultBreakTime

				//Obszar powiązany z przyjazdem na ten punkt
				SqlCommand cmdPRP = conn.CreateCommand();
				cmdPRP.Transaction = sqlTrans;
				cmdPRP.CommandType = CommandType.StoredProcedure;
				cmdPRP.CommandText = "addRoutePlannerPointEx";
				cmdPRP.Parameters.Add("idRoutePlannerPoint", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				cmdPRP.Parameters.Add("idRoutePlanner", SqlDbType.Int);//@idRoutePlanner
				cmdPRP.Parameters.Add("pointOrder", SqlDbType.Int);//@pointOrder
				cmdPRP.Parameters.Add("idArea", SqlDbType.Int);//@idArea
				cmdPRP.Parameters.Add("startTime", SqlDbType.Int).Value = SqlInt32.Null;//@startTime
				cmdPRP.Parameters.Add("stopTime", SqlDbType.Int).Value = SqlInt32.Null;//@stopTime
				cmdPRP.Parameters.Add("breakTime", SqlDbType.Int).Value = SqlInt32.Null;//@breakTime
				// Every imported point gets the InAndOut visit condition and has no start, stop or
				// break time.
				cmdPRP.Parameters.Add("idVisitCondition", SqlDbType.Int).Value = (int)ERoutePlannInOut.InAndOut;//@idVisitCondition
				cmdPRP.Parameters.Add("segmentLen", SqlDbType.Real);//	 @segmentLen REAL		= NULL,
				cmdPRP.Parameters.Add("segmentTime", SqlDbType.Int);//	 @segmentTime INT 		= NULL,
				cmdPRP.Parameters.Add("info", SqlDbType.Xml).Value = SqlXml.Null;//	 @info XML		= NULL
				cmdPRP.Parameters.Add("skip", SqlDbType.Bit);//	 @skip 	BIT  = NULL

				//Obszar
				SqlCommand cmdCA = conn.CreateCommand();
				cmdCA.Transaction = sqlTrans;
				cmdCA.CommandType = CommandType.StoredProcedure;
				cmdCA.CommandText = "addCircleArea";
				cmdCA.Parameters.Add("idArea", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				cmdCA.Parameters.Add("tolerance", SqlDbType.Float).Value = 10;
				cmdCA.Parameters.Add("name", SqlDbType.NChar, 50);//@name
				cmdCA.Parameters.Add("info", SqlDbType.NChar, 256);//@info
				cmdCA.Parameters.Add("centerLon", SqlDbType.Float);//@centerLon
				cmdCA.Parameters.Add("centerLat", SqlDbType.Float);//@centerLat
				cmdCA.Parameters.Add("radiusLon", SqlDbType.Float);//@radiusLon
				cmdCA.Parameters.Add("radiusLat", SqlDbType.Float);//@radiusLat
				cmdCA.Parameters.Add("idAreaTag", SqlDbType.Int);//@idAreaTag

				//Obszar
				SqlCommand cmdCAM = conn.CreateCommand();
				cmdCAM.Transaction = sqlTrans;
				cmdCAM.CommandType = CommandType.StoredProcedure;
				cmdCAM.CommandText = "modCircleArea";
				cmdCAM.Parameters.Add("idArea", SqlDbType.Int);//@idArea
				cmdCAM.Parameters.Add("tolerance", SqlDbType.Float).Value = 10;
				cmdCAM.Parameters.Add("name", SqlDbType.NChar, 50);//@name
				cmdCAM.Parameters.Add("info", SqlDbType.NChar, 256);//@info
				cmdCAM.Parameters.Add("centerLon", SqlDbType.Float);//@centerLon
				cmdCAM.Parameters.Add("centerLat", SqlDbType.Float);//@centerLat
				cmdCAM.Parameters.Add("radiusLon", SqlDbType.Float);//@radiusLon
				cmdCAM.Parameters.Add("radiusLat", SqlDbType.Float);//@radiusLat

				//numer obszaru - tag
				SqlCommand cmdATG = conn.CreateCommand();
				cmdATG.Transaction = sqlTrans;
				cmdATG.CommandType = CommandType.StoredProcedure;
				cmdATG.CommandText = "addAreaTags";
				cmdATG.Parameters.Add("name", SqlDbType.NChar, 50);//@name
				// The tag id comes back through an output parameter rather than a return value, so
				// it is read by name.
				cmdATG.Parameters.Add("idAreaTag", SqlDbType.Int).Direction = ParameterDirection.Output;

				//Kontrahent
				SqlCommand cmdCO = conn.CreateCommand();
				cmdCO.Transaction = sqlTrans;
				cmdCO.CommandType = CommandType.StoredProcedure;
				cmdCO.CommandText = "addContractor";
				cmdCO.Parameters.Add("idContractor", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				cmdCO.Parameters.Add("idClientForeignDB", SqlDbType.BigInt);//@idClientForeignDB
				cmdCO.Parameters.Add("nameP1", SqlDbType.NChar, 60);//@nameP1
				cmdCO.Parameters.Add("nameP2", SqlDbType.NChar, 256);//@nameP2
				cmdCO.Parameters.Add("nip", SqlDbType.NChar, 20).Value = SqlString.Null;
				cmdCO.Parameters.Add("regon", SqlDbType.NChar, 20).Value = SqlString.Null;
				cmdCO.Parameters.Add("city", SqlDbType.NChar, 40);//@city
				cmdCO.Parameters.Add("postCode", SqlDbType.NChar, 10);//@postCode
				cmdCO.Parameters.Add("streetAddr", SqlDbType.NChar, 100);//@streetAddr
				cmdCO.Parameters.Add("phone", SqlDbType.NChar, 30).Value = SqlString.Null;
				cmdCO.Parameters.Add("idCountry", SqlDbType.Int).Value = SqlInt32.Null;
				cmdCO.Parameters.Add("idState", SqlDbType.Int).Value = SqlInt32.Null;
				cmdCO.Parameters.Add("info", SqlDbType.Text).Value = SqlString.Null;

				SqlCommand cmdCOM = conn.CreateCommand();
				cmdCOM.Transaction = sqlTrans;
				cmdCOM.CommandType = CommandType.StoredProcedure;
				cmdCOM.CommandText = "modContractor";
				cmdCOM.Parameters.Add("idContractor", SqlDbType.Int);//@idContractor
				cmdCOM.Parameters.Add("idClientForeignDB", SqlDbType.BigInt);//@idClientForeignDB
				cmdCOM.Parameters.Add("nameP1", SqlDbType.NChar, 60);//@nameP1
				cmdCOM.Parameters.Add("nameP2", SqlDbType.NChar, 256);//@nameP2
				cmdCOM.Parameters.Add("nip", SqlDbType.NChar, 20).Value = SqlString.Null;
				cmdCOM.Parameters.Add("regon", SqlDbType.NChar, 20).Value = SqlString.Null;
				cmdCOM.Parameters.Add("city", SqlDbType.NChar, 40);//@city
				cmdCOM.Parameters.Add("postCode", SqlDbType.NChar, 10);//@postCode
				cmdCOM.Parameters.Add("streetAddr", SqlDbType.NChar, 100);//@streetAddr
				cmdCOM.Parameters.Add("phone", SqlDbType.NChar, 30).Value = SqlString.Null;
				cmdCOM.Parameters.Add("idCountry", SqlDbType.Int).Value = SqlInt32.Null;
				cmdCOM.Parameters.Add("idState", SqlDbType.Int).Value = SqlInt32.Null;
				cmdCOM.Parameters.Add("info", SqlDbType.Text).Value = SqlString.Null;

				SqlCommand cmdCOAR = conn.CreateCommand();
				cmdCOAR.Transaction = sqlTrans;
				cmdCOAR.CommandType = CommandType.StoredProcedure;
				cmdCOAR.CommandText = "addAreaContractorRel";
				cmdCOAR.Parameters.Add("idContractor", SqlDbType.Int);//@idContractor
				cmdCOAR.Parameters.Add("idArea", SqlDbType.Int);//@idArea
				// Every new contractor is linked to its area with the same fixed relation type
				// value.
				cmdCOAR.Parameters.Add("idContrAreaType", SqlDbType.Int).Value = 1;//@idContrAreaType

				foreach (BasePlanRoute pr in lst)
				{
					//Uzupełnienie i zapis trasy
					cmdPR.Parameters["name"].Value = pr.Name;
					cmdPR.Parameters["optimalLen"].Value = pr.OptimalDistance;
					cmdPR.Parameters["optimalTime"].Value = pr.OptimalTime;
					cmdPR.ExecuteNonQuery();
					// The generated id is written back into the route object, and the schedule and
					// point inserts below take it from there.
					pr.IdRoutePlanner = (int)cmdPR.Parameters[0].Value;

					//Zapis harmonogramu
					cmdPRS.Parameters["idRoutePlanner"].Value = pr.IdRoutePlanner;
					cmdPRS.Parameters["idMO"].Value = pr.IdMO;
					cmdPRS.Parameters["startTime"].Value = pr.StartTime;
					cmdPRS.Parameters["stopTime"].Value = pr.StopTime;
					cmdPRS.ExecuteNonQuery();
					pr.IdRoutePlannersSchedule = (int)cmdPRS.Parameters[0].Value;

					// ordr numbers this route's points from 0 in list order.
					int ordr = 0;
					//Przetwarzanie wszystkich punktów
					foreach (BaseRoutePlanPoint point in pr.Points)
					{
						// A point whose area has no tags gets the tag named after the route
						// Number. The first route with that Number creates the tag, and later
						// points and routes reuse it from numberHash.
						if (point.Area.TagsList.Count == 0)//Numer RefName obszaru i tag
						{
							if (!numberHash.ContainsKey(pr.Number))
							{
								cmdATG.Parameters["name"].Value = pr.Number;
								cmdATG.ExecuteNonQuery();
								int idAreaTag = (int)cmdATG.Parameters["idAreaTag"].Value;
								point.Area.TagsList.Add(idAreaTag);
								numberHash.Add(pr.Number, idAreaTag);
							}
							else
							{
								int idAreaTag = numberHash[pr.Number];
								point.Area.TagsList.Add(idAreaTag);
							}
						}
						bool areaAdded = false;//obszar przypisany do kontrahenta
						int idArea;
						// && binds tighter than ||, so the area is written when it has no id or a
						// zero id, or when a contractor is present and its address changed;
						// otherwise the stored IdArea is used as it is.
						if (point.Area.IdArea.IsNull || point.Area.IdArea.Value == 0 || point.Contractor != null &&
							point.Contractor.AddressChanged)
						{
							// A contractor already stored with a positive IdContractor means that
							// the existing area and contractor are modified in place, and
							// areaAdded then skips the second contractor update further down.
							if (point.Contractor.IdContractor > 0)
							{
								//Modyfikacja obszaru
								cmdCAM.Parameters["idArea"].Value = point.Area.IdArea;
								cmdCAM.Parameters["name"].Value = point.Area.Name;
								cmdCAM.Parameters["info"].Value = point.Area.Info;
								cmdCAM.Parameters["centerLon"].Value = ((PositionPoint)point.Area.PointList[0]).Longitude;
								cmdCAM.Parameters["centerLat"].Value = ((PositionPoint)point.Area.PointList[0]).Latitude;
								cmdCAM.Parameters["radiusLon"].Value = ((PositionPoint)point.Area.PointList[1]).Longitude;
								cmdCAM.Parameters["radiusLat"].Value = ((PositionPoint)point.Area.PointList[1]).Latitude;
								cmdCAM.ExecuteNonQuery();
								cmdCOM.Parameters["idContractor"].Value = point.Contractor.IdContractor;
								cmdCOM.Parameters["idClientForeignDB"].Value = point.Contractor.IdClientForeignDB;
								cmdCOM.Parameters["nameP1"].Value = point.Contractor.NameP1;
								cmdCOM.Parameters["nameP2"].Value = point.Contractor.NameP2;
								cmdCOM.Parameters["city"].Value = point.Contractor.City;
								cmdCOM.Parameters["postCode"].Value = point.Contractor.PostCode;
								cmdCOM.Parameters["streetAddr"].Value = point.Contractor.StreetAdr;
								cmdCOM.ExecuteNonQuery();
								idArea = point.Area.IdArea.Value;
								areaAdded = true;
							}
							else if (!contrHash.ContainsKey(point.Contractor.IdClientForeignDB.Value))
							{
								//Dodanie obszaru
								cmdCA.Parameters["name"].Value = point.Area.Name;
								// A client not yet seen in this import gets a new circle area
								// tagged with the area's first tag, then a contractor row, then
								// the link between them. PointList[0] supplies the centre and
								// PointList[1] the radius values.
								cmdCA.Parameters["info"].Value = point.Area.Info;
								cmdCA.Parameters["centerLon"].Value = ((PositionPoint)point.Area.PointList[0]).Longitude;
								cmdCA.Parameters["centerLat"].Value = ((PositionPoint)point.Area.PointList[0]).Latitude;
								cmdCA.Parameters["radiusLon"].Value = ((PositionPoint)point.Area.PointList[1]).Longitude;
								cmdCA.Parameters["radiusLat"].Value = ((PositionPoint)point.Area.PointList[1]).Latitude;
								cmdCA.Parameters["idAreaTag"].Value = point.Area.TagsList[0];
								
								cmdCA.ExecuteNonQuery();
								idArea = (int)cmdCA.Parameters[0].Value;
								//Dodanie kontrahenta
								cmdCO.Parameters["idClientForeignDB"].Value = point.Contractor.IdClientForeignDB;
								cmdCO.Parameters["nameP1"].Value = point.Contractor.NameP1;
								cmdCO.Parameters["nameP2"].Value = point.Contractor.NameP2;
								cmdCO.Parameters["city"].Value = point.Contractor.City;
								cmdCO.Parameters["postCode"].Value = point.Contractor.PostCode;
								cmdCO.Parameters["streetAddr"].Value = point.Contractor.StreetAdr;
								cmdCO.ExecuteNonQuery();
								int idContractor = (int)cmdCO.Parameters[0].Value;
								//Przypisanie kontrahenta
								cmdCOAR.Parameters["idContractor"].Value = idContractor;
								cmdCOAR.Parameters["idArea"].Value = idArea;
								cmdCOAR.ExecuteNonQuery();
								// Recording the new area under the foreign client id lets later
								// points for the same client reuse it instead of inserting it
								// again.
								contrHash.Add(point.Contractor.IdClientForeignDB.Value, idArea);
							}
							else
							{
								// The same client appeared earlier in this call, so the area
								// created then is reused with no further inserts.
								idArea = contrHash[point.Contractor.IdClientForeignDB.Value];
							}
						}
						else
						{
							// Area and contractor address are unchanged, so the point refers to
							// the stored area.
							idArea = point.Area.IdArea.Value;
						}
						//Uzupełnienie kontrahenta
						if (point.Contractor != null && point.Contractor.Changed && !areaAdded)
						{
							// Changed contractor details are written here unless the modify branch
							// above already wrote them, so a contractor is updated at most once
							// per point.
							cmdCOM.Parameters["idContractor"].Value = point.Contractor.IdContractor;
							cmdCOM.Parameters["idClientForeignDB"].Value = point.Contractor.IdClientForeignDB;
							cmdCOM.Parameters["nameP1"].Value = point.Contractor.NameP1;
							cmdCOM.Parameters["nameP2"].Value = point.Contractor.NameP2;
							cmdCOM.Parameters["city"].Value = point.Contractor.City;
							cmdCOM.Parameters["postCode"].Value = point.Contractor.PostCode;
							cmdCOM.Parameters["streetAddr"].Value = point.Contractor.StreetAdr;
							cmdCOM.ExecuteNonQuery();
						}


						//Uzupełnienie i zapis obszaru przyjazdu
						cmdPRP.Parameters["idRoutePlanner"].Value = pr.IdRoutePlanner;
						// pointOrder is the zero-based position in pr.Points.
						cmdPRP.Parameters["pointOrder"].Value = ordr;
						cmdPRP.Parameters["idArea"].Value = idArea;
						cmdPRP.Parameters["segmentLen"].Value = point.SegmentLen;	// float
						cmdPRP.Parameters["segmentTime"].Value = point.SegmentTime;	// int
						// Only the first and last points are flagged to skip: with four points,
						// orders 0 and 3 get true and orders 1 and 2 get false, and a lone point
						// is both first and last.
						cmdPRP.Parameters["skip"].Value = (ordr == 0 || ordr == pr.Points.Count - 1) ? true : false;	// bit

						cmdPRP.ExecuteNonQuery();
						// The new point id and the route id are stored back on the point object.
						point.IdRoutePlannerPoint = (int)cmdPRP.Parameters[0].Value;
						point.IdRoutePlanner = pr.IdRoutePlanner;
						ordr++;
					}

				}

				sqlTrans.Commit();
				// Clearing the reference tells the finally block that the commit succeeded, so it
				// does not roll back.
				sqlTrans = null;

				// Uzupełnienie IdArea w importowanych obiektach
				foreach (BasePlanRoute pr in lst)
				{
					foreach (BaseRoutePlanPoint point in pr.Points)
					{
						if ((point.Area.IdArea.IsNull || point.Area.IdArea.Value <= 0) &&
							contrHash.ContainsKey(point.Contractor.IdClientForeignDB.Value))
						{
							point.Area.IdArea = contrHash[point.Contractor.IdClientForeignDB.Value];
						}
					}
				}
			}
			catch (SqlException exc)
			{
				Logs.Log(Logs.LogLevel.Error, exc);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + exc.Message,
									LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				// Only SqlException shows a message and returns false; other exceptions propagate
				// after the finally block has run.
				return false;
			}
			finally
			{
				// This is still set only when the commit was not reached. Any exception, not only
				// SqlException, leaves the whole import rolled back, unless the server has already
				// ended the transaction.
				if (null != sqlTrans && sqlTrans.Connection != null)
				{
					sqlTrans.Rollback();
				}
				// The connection is unlocked on every exit path, after any rollback.
				AGS.SqlConnMgr.Unlock(conn);
			}

			return true;
		}
	}
}
