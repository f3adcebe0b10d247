/*
 * Reads, inserts, updates and deletes refuel rows in a SQL Server vehicle expense table, all tied
 * to expense type 1 so that reads return the same kind of rows the saves write. ReadRefuels runs a
 * parameterised SELECT and maps each row into a FuelExpence. The three write methods call stored
 * procedures through SqlStmt inside a transaction that is committed only after every call has
 * succeeded. Times are sent to the database as UTC, and the unit of measure defaults to liters on
 * both write and read. On SqlException each method logs the error, shows a localized message box
 * and returns null or false rather than rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using MeasureUnits = BradeZaWebApi.Application.Shared.VehicleExpenses.MeasureUnits;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.SqlRelatedExtension;
using Torlafen.Utils.CommonClasses.Expences;

namespace Torlafen.FleetMgr
{
	/// <summary>
	/// Holds no fields: every method takes its connection from AGS.SqlConn on each call and keeps
	/// nothing between calls.
	/// </summary>
	static class BaseRefuels
	{
		/// <summary>
		/// Загрузка заправок из БД
		/// </summary>
		public static List<IFuelExpence> ReadRefuels(RefuelFilter filter)
		{
			// Declared outside the try so that the finally block can close it even when the query
			// throws.
			SqlConnection connection = null;

			try
			{
				connection = AGS.SqlConn;
				SqlCommand command = connection.CreateCommand();
				command.CommandText = "SELECT idExpense, date, value, cost, idWorker, idJM, info  " +
									  "FROM FMVehicleExpenses " +
									  "WHERE idVehicle = @idMeasureObject   " +
									  "AND idEType = @idType   " +
									  "AND date >= @start   " +
									  "AND date <= @stop " +
									  "ORDER BY date";
				// Both bounds are inclusive (>= and <=) and are converted to UTC to match how
				// AddRefuel and ModRefuel store dates.
				command.Parameters.Add("@start", SqlDbType.DateTime).Value = filter.From.ToUniversalTime();
				command.Parameters.Add("@stop", SqlDbType.DateTime).Value = filter.To.ToUniversalTime();
				command.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = filter.IdMeasureObject;
				command.Parameters.Add("@idType", SqlDbType.Int).Value = 1;
				using (SqlDataReader reader = command.ExecuteReader())
				{
					List<IFuelExpence> refuels = new List<IFuelExpence>();
					while (reader.Read())
					{
						FuelExpence refuel = new FuelExpence();
						refuel.ID = reader.GetInt32(0);
						refuel.VehicleID = filter.IdMeasureObject;
						refuel.Time = reader.GetDateTimeUtc(1);
						refuel.Value = reader.GetFloat(2);
						// When the column is NULL, Cost and IdWorker are left untouched, so they
						// keep whatever FuelExpence gives them by default.
						if (!reader.IsDBNull(3)) refuel.Cost = reader.GetDecimal(3);
						if (!reader.IsDBNull(4)) refuel.IdWorker = reader.GetInt32(4);
						// A NULL unit is read as liters, the same default the save methods apply,
						// so a refuel saved with JM null comes back as MeasureUnits.l.
						refuel.JM = (MeasureUnits?)(reader.IsDBNull(5) ? (int)MeasureUnits.l : reader.GetInt32(5));
						if (!reader.IsDBNull(6))
						{
							string info = reader.GetString(6);
							// Extra parameters are parsed only when the info column is present;
							// the save methods fill that column from GetExtraParamsXml.
							refuel.SetExtraParams(info);
						}
						refuels.Add(refuel);
					}
					// A range with no matching rows yields an empty list, not null; null is
					// returned only from the SqlException path.
					return refuels;
				}
			}
			catch (SqlException ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
				MessageBoxIconA.Error);
				return null;
			}
			finally
			{
				if (connection != null)
					connection.Close();
			}
		}

		/// <summary>
		/// Сохранить/модифицировать заправку в БД
		/// </summary>
		public static bool AddRefuel(IFuelExpence refuel)
		{
			SqlStmt stmt = null;

			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();
				stmt.CommandType = CommandType.StoredProcedure;
				stmt.Query = "addFMVehicleExpenses";
				// The stored procedure's return value is the new expense id. It is copied into
				// refuel.ID after execution, so the same object can later be passed to ModRefuel
				// or DelRefuel.
				stmt.AddParameter("@idExpense", SqlDbType.Int, ParameterDirection.ReturnValue);
				stmt.AddParameter("@idVehicle", SqlDbType.Int, refuel.VehicleID);
				stmt.AddParameter("@idEType", SqlDbType.Int, 1);
				stmt.AddParameter("@date", SqlDbType.DateTime, refuel.Time.ToUniversalTime());
				stmt.AddParameter("@value", SqlDbType.Real, refuel.Value);
				stmt.AddParameter("@idJM", SqlDbType.Int, (int)(refuel.JM ?? MeasureUnits.l)); 
				// A missing cost is sent as SqlDecimal.Null so that the column receives NULL
				// instead of zero.
				if (refuel.Cost.HasValue)
					stmt.AddParameter("@cost", SqlDbType.Decimal, refuel.Cost.Value);
				else
					stmt.AddParameter("@cost", SqlDbType.Decimal, SqlDecimal.Null);
				stmt.AddParameter("@info", SqlDbType.Xml, refuel.GetExtraParamsXml());
				stmt.AddParameter("@idWorker", SqlDbType.Int, refuel.IdWorker);
				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();
				refuel.ID = (int)stmt.GetValue("@idExpense");
				stmt.Close();
				stmt.Commit();
				// Clearing stmt after the commit keeps the finally block from closing it a second
				// time.
				stmt = null;
				return true;
			}
			catch (SqlException ex)
			{
				// The statement is closed before the rollback. A failing rollback is logged and
				// shown on its own, so the original SqlException is still reported after it.
				if (stmt != null)
					stmt.Close();
				try
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception ex2)
				{
					Logs.Log(Logs.LogLevel.Error, ex2);
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
						MessageBoxIconA.Error);
				}
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
					MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
		}

		/// <summary>
		/// Сохранить/модифицировать заправку в БД
		/// </summary>
		public static bool ModRefuel(IFuelExpence refuel)
		{
			SqlStmt stmt = null;

			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();
				stmt.CommandType = CommandType.StoredProcedure;
				stmt.Query = "modFMVehicleExpenses";
				// The existing id selects the row to update. Nothing is read back, so refuel.ID
				// stays as it was.
				stmt.AddParameter("@idExpense", SqlDbType.Int, refuel.ID);
				stmt.AddParameter("@idVehicle", SqlDbType.Int, refuel.VehicleID);
				stmt.AddParameter("@idEType", SqlDbType.Int, 1);
				stmt.AddParameter("@date", SqlDbType.DateTime, refuel.Time.ToUniversalTime());
				stmt.AddParameter("@value", SqlDbType.Real, refuel.Value);
				stmt.AddParameter("@idJM", SqlDbType.Int, (int)(refuel.JM ?? MeasureUnits.l));
				if (refuel.Cost.HasValue)
					stmt.AddParameter("@cost", SqlDbType.Decimal, refuel.Cost.Value);
				else
					stmt.AddParameter("@cost", SqlDbType.Decimal, SqlDecimal.Null);
				stmt.AddParameter("@info", SqlDbType.Xml, refuel.GetExtraParamsXml());
				stmt.AddParameter("@idWorker", SqlDbType.Int, refuel.IdWorker);
				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();
				stmt.Close();
				stmt.Commit();
				return true;
			}
			catch (SqlException ex)
			{
				// Same error path as AddRefuel: close, attempt a rollback, report both failures
				// separately, then return false.
				if (stmt != null)
					stmt.Close();
				try
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception ex2)
				{
					Logs.Log(Logs.LogLevel.Error, ex2);
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
						MessageBoxIconA.Error);
				}
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
				MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
		}

		public static bool DelRefuel(int idRefuel)
		{
			SqlStmt stmt = null;

			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();
				stmt.CommandType = CommandType.StoredProcedure;
				// The expense's tag links are deleted before the expense row. Both calls reuse the
				// same @idExpense parameter and transaction, so the commit happens only when both
				// deletions succeed.
				stmt.Query = "delRelExpenseTags";
				stmt.AddParameter("@idExpense", SqlDbType.Int, idRefuel);
				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();
				stmt.Query = "delFMVehicleExpenses";
				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();
				stmt.Close();
				stmt.Commit();
				return true;
			}
			catch (SqlException ex)
			{
				// Only SqlException is handled here; any other exception leaves the method after
				// the finally block closes the statement.
				if (stmt != null)
					stmt.Close();
				try
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception ex2)
				{
					Logs.Log(Logs.LogLevel.Error, ex2);
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
						MessageBoxIconA.Error);
				}
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
					MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
		}
	}
}
