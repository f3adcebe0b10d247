/*
 * Loads a vehicle from the database into the inherited fields. Read fills the scalar details and
 * display names, and ReadEngineCapacity and GetCarAdmin fetch single columns. ReadTags and
 * ReadOperators fill parallel lists of names and id arrays with their counts, in the form Save
 * writes back. Each method opens its own SqlStmt on AGS.SqlConn and closes it in finally. SQL
 * errors are logged; all but GetCarAdmin also show a message box and return false or -1.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.Devices
{
	public class BaseVehiclesRead: BaseVehicles
	{

		public bool Read(int idMObj)
		{
			// The id is stored before the query, so it stays set even when the read fails or finds
			// no row.
			IdMeasureObject = idMObj;
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append("SELECT a.name, a.idOwner, b.globalID, b.idMark, b.idModel, b.prodYear, ");
				stmt.Append("       RTRIM(b.registrationCard), RTRIM(b.registrationNr), b.info, b.idFuel, b.fuelTank, ");
				stmt.Append("       b.fuelCalc, b.refuelCalcID, RTRIM(c.Name), RTRIM(d.Name), RTRIM(e.Name), b.combustion, ");
				stmt.Append("       RTRIM(b.vin), RTRIM(b.engineNr), RTRIM(b.fuelCard), RTRIM(b.warrantyCard), b.maxSpeed, b.idleEngSpeed, b.maxEngSpeed, b.idUser, ");
				stmt.Append("       b.eppStart, b.eppStop, b.engCapacity, b.insuranceNr ");
				stmt.Append("  FROM MeasureObjects a ");
				stmt.Append("  JOIN MOVehicles b ON a.idMeasureObject = b.idMeasureObject ");
				// Owners is an inner join, so a vehicle whose owner row is absent returns no row;
				// mark and model are left joins, so missing ones give null names.
				stmt.Append("  JOIN Owners e ON e.idOwner = a.idOwner ");
				stmt.Append("  LEFT JOIN TradeMark c ON b.idMark = c.idMark ");
				stmt.Append("  LEFT JOIN VehicleModels d ON b.idModel = d.idModel ");
				stmt.Append(" WHERE a.idMeasureObject = @idMObject ");
				stmt.AddParameter("@idMObject", System.Data.SqlDbType.Int);
				// Read and ReadTags run their select in a transaction that is committed after the
				// reader closes; the other readers do not begin one.
				stmt.PrepareQueryAndBeginTransaction();
				stmt.SetValue(0, idMObj);
				stmt.Execute();
				// When no row matches, no field is changed and the method still returns true.
				if (stmt.Read())
				{
					// Column positions 0 to 28 follow the SELECT list order, so adding or moving a
					// column there means renumbering every getter below; UniqName, IdOwner and
					// GlobalID use plain getters while the rest keep SQL nulls.
					UniqName = stmt.GetString(0).Trim();
					IdOwner = stmt.GetInt32(1);
					GlobalID = stmt.GetString(2).Trim();
					IdMark = stmt.GetSqlInt32(3);
					IdModel = stmt.GetSqlInt32(4);
					ProdYear = stmt.GetSqlInt16(5);
					RegistrationCard = stmt.GetSqlString(6);
					RegistrationNr = stmt.GetSqlString(7);
					Info = stmt.GetSqlString(8);
					IdFuel = stmt.GetSqlInt16(9);
					FuelTank = stmt.GetSqlByte(10);
					FuelCalc = stmt.GetSqlByte(11);
					RefuelCalcID = stmt.GetSqlByte(12);
					TradeMark = stmt.GetSqlString(13);
					ModelName = stmt.GetSqlString(14);
					OwnerName = stmt.GetSqlString(15);
					Combustion = stmt.GetSqlDouble(16);
					Vin = stmt.GetSqlString(17);
					EngineNr = stmt.GetSqlString(18);
					FuelCard = stmt.GetSqlString(19);
					WarrantyCard = stmt.GetSqlString(20);
					MaxSpeed = stmt.GetSqlInt16(21);
					IdleEngSpeed = stmt.GetSqlInt32(22);
					MaxEngSpeed = stmt.GetSqlInt32(23);
					IdUser = stmt.GetSqlInt32(24);
					EppStart = stmt.GetSqlDateTime(25);
					EppStop = stmt.GetSqlDateTime(26);
					EngineCapacity = stmt.GetSqlInt32(27);
					InsuranceNr = stmt.GetSqlString(28);
				}
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException e)
			{
				if (stmt != null)
					stmt.Close();
				// The rollback is attempted before the read error is logged; if it fails, its own
				// error is shown instead and the original SQL error is not logged.
				try
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception e1)
				{
					Logs.Log(Logs.LogLevel.Error, e1);
					TorlafenMessageBox.Show(e1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
					return false;
				}
				Logs.Log(Logs.LogLevel.Error, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
				return false;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
			return true;
		}

		public bool ReadTags(int idMObj)
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Query = "SELECT b.idVehicleType, RTRIM(c.name) " +
					"FROM MOVehicles a " +
					"JOIN VehicleTags b ON a.idMeasureObject = b.idMeasureObject " +
					"  JOIN VehicleTypes c ON b.idVehicleType = c.idVehicleType " +
					"WHERE a.idMeasureObject = @idMObject ";
				stmt.AddParameter("@idMObject", System.Data.SqlDbType.Int);
				stmt.PrepareQueryAndBeginTransaction();
				stmt.SetValue(0, idMObj);
				stmt.Execute();
				// Czytanie tagow
				VehicleTags.Clear();
				// The name list is cleared before reading, so after a failure inside the loop it
				// may hold only part of the tags while IdVehicleTypes keeps its old value.
				List<int> idsVT = new List<int>();
				while (stmt.Read())
				{
					// Each row adds to both lists, so VehicleTags[i] is the name of
					// IdVehicleTypes[i].
					VehicleTags.Add(stmt.GetSqlString(1).ToString());
					idsVT.Add(stmt.GetSqlInt32(0).Value);
				}
				// The count is taken from the list length, so it always equals the array length
				// Save loops over.
				IdVehicleTypeCnt = idsVT.Count;
				IdVehicleTypes = idsVT.ToArray();
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException e)
			{
				if (stmt != null)
					stmt.Close();
				try
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception e1)
				{
					Logs.Log(Logs.LogLevel.Error, e1);
					TorlafenMessageBox.Show(e1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
					return false;
				}
				Logs.Log(Logs.LogLevel.Error, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
				return false;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
			return true;
		}

		public int ReadEngineCapacity(int idMObj)
		{
			// -1 is the result both when no vehicle row exists and when the query throws a SQL
			// error.
			int engineCap = -1;
			SqlStmt stmt = null;
			SqlConnection sqlConn = AGS.SqlConn;
			try
			{
				stmt = new SqlStmt(sqlConn);
				stmt.InitQuery();
				stmt.Append("SELECT engCapacity FROM MOVehicles ");
				stmt.Append(" WHERE idMeasureObject = @idMObject ");
				stmt.AddParameter("@idMObject", System.Data.SqlDbType.Int);
				stmt.PrepareQuery();
				stmt.SetValue(0, idMObj);
				stmt.Execute();
				if (stmt.Read())
				{
					engineCap = stmt.GetInt32(0, -1);
				}
				stmt.Close();
			}
			catch (SqlException e)
			{
				stmt.Close();				
				Logs.Log(Logs.LogLevel.Error, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
				return -1;
			}
			finally
			{
				if (stmt != null)
				{
					stmt.Close();
				}
			}
			return engineCap;
		}

		/// <summary>
		/// zwraca wszystkich operatorow obiektu pomiarowego
		/// Zwraca true jesli ok
		/// </summary>
		public bool ReadOperators(int idMObj)
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Query =
					"SELECT b.idUser, RTRIM(d.name), RTRIM(d.lastName) " +
					"  " +
					"FROM MOVehicles a " +
					"  JOIN VehicleOperators b ON a.idMeasureObject = b.idVehicle " +
					"  JOIN Workers c ON b.idUser = c.idUser " +
					"  JOIN Persons d ON c.idUser = d.idUser  " +
					"WHERE a.idMeasureObject = @idMObject ";
				stmt.AddParameter("@idMObject", System.Data.SqlDbType.Int);
				stmt.PrepareQuery();
				stmt.SetValue(0, idMObj);
				stmt.Execute();
				// Czytanie operatorow
				VehicleOperators.Clear();
				List<int> idsU = new List<int>();
				while (stmt.Read())
				{
					// Each operator shows as first name, a space, then last name, so name "X" and
					// last name "Y" give "X Y".
					VehicleOperators.Add(string.Format("{0} {1}",stmt.GetSqlString(1).ToString(), 
                                                                 stmt.GetSqlString(2).ToString()));
					// Ids are collected in the same order, so VehicleOperators[i] belongs to
					// IdWorker[i], and IdWorkerCnt matches the array length.
					idsU.Add(stmt.GetSqlInt32(0).Value);
				}
				IdWorkerCnt = idsU.Count;
				IdWorker = idsU.ToArray();
				stmt.Close();
			}
			catch (SqlException e)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
				return false;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
			return true;
		}

		public int GetCarAdmin(int idMObj)
		{
			// 0 is returned unless the scalar result is an int, so a missing row, a value that is
			// not an int, or a SQL error all give 0.
			int idCa = 0;
			SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Query = "SELECT TOP 1 a.idUser FROM MOVehicles a WHERE a.idMeasureObject = @idMObject";
                stmt.AddParameter("@idMObject", System.Data.SqlDbType.Int);
                stmt.PrepareQuery();
                stmt.SetValue(0, idMObj);

                object obj = stmt.ExecuteScalar();
                if (obj != null && obj is int)
                    idCa = (int)obj;
                stmt.Close();
            }
            catch (SqlException e)
            {
                if (stmt != null)
                    stmt.Close();
                // Errors are only logged here; unlike the other readers no message box is shown.
                Logs.Log(Logs.LogLevel.Error, e);
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            return idCa;
		}

	}
}
