/*
 * Writes a vehicle held in the inherited fields to the database inside one transaction. The
 * measure-object row is saved first, then the vehicle details. The operator links and tag links
 * are then replaced by deleting the old ones and adding the current array contents. A SQL error is
 * logged, shown to the user and rolled back, and the method returns SqlStmt.NullInt instead of an
 * id.
 */
using System;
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
	public class BaseVehiclesEdit : BaseVehicles
	{
		/// <summary>
		/// Zapisanie pojazdu z bieżącego kontenera
		/// </summary>
		public int Save()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				// All following statements run in this transaction, so a failure at any step
				// undoes the earlier ones, including the deleted operator and tag links.
				stmt.BeginTransaction();
				stmt.Query = "EXEC modMeasureObject @name, @idMOType, @idOwner, @idMeasureObject";
				// An empty UniqName is sent as the four-letter text "null", not as a database
				// NULL; a non-empty one is trimmed first.
				stmt.AddParameter("@name", SqlDbType.NChar,
					SqlStmt.LongNameLen, (UniqName.Length > 0 ? UniqName.Trim() : "null"));
				stmt.AddParameter("@idMOType", SqlDbType.Int, (SqlInt32)IdMOType);
				stmt.AddParameter("@idOwner", SqlDbType.Int, (SqlInt32)IdOwner);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int,
					(SqlInt32)IdMeasureObject);
				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();

				// The text fields use fixed-width NChar parameters sized by the SqlStmt length
				// constants, and the reading code strips the padding again with RTRIM.
				stmt.Query =
					"EXEC modVehicle @globalID,@idMark,@idModel,@prodYear,@registrationCard,@registrationNr,@info,@idFuel,@fuelTank,@fuelCalc,@refuelCalcID,@combustion,@vin,@engineNr,@fuelCard,@warrantyCard,@maxSpeed,@idleEngSpeed,@maxEngSpeed,@idMOVehicle,@idUserCarAdmin,@eppStart,@eppStop,@engCapacity,@insuranceNr";

				stmt.AddParameter("@globalID", SqlDbType.NChar,
					SqlStmt.CommonNameLen, (GlobalID.Length > 0 ? GlobalID.Trim() : "null"));
				stmt.AddParameter("@idMark", SqlDbType.Int, IdMark);
				stmt.AddParameter("@idModel", SqlDbType.Int, IdModel);
				stmt.AddParameter("@prodYear", SqlDbType.SmallInt, ProdYear);
				stmt.AddParameter("@registrationCard", SqlDbType.NChar,
					SqlStmt.ShortNameLen, RegistrationCard);
				stmt.AddParameter("@registrationNr", SqlDbType.NChar,
					SqlStmt.CommonNameLen, RegistrationNr);
				stmt.AddParameter("@info", SqlDbType.Text,
					SqlStmt.InfoTextLen, Info);
				stmt.AddParameter("@idFuel", SqlDbType.SmallInt, IdFuel);
				stmt.AddParameter("@fuelTank", SqlDbType.TinyInt, FuelTank);
				stmt.AddParameter("@fuelCalc", SqlDbType.TinyInt, FuelCalc);
				stmt.AddParameter("@refuelCalcID", SqlDbType.TinyInt, RefuelCalcID);
				stmt.AddParameter("@combustion", SqlDbType.Float, Combustion);
				stmt.AddParameter("@vin", SqlDbType.NChar,
					SqlStmt.ShortNameLen, Vin);
				stmt.AddParameter("@engineNr", SqlDbType.NChar,
					SqlStmt.CommonNameLen, EngineNr);
				stmt.AddParameter("@fuelCard", SqlDbType.NChar,
					SqlStmt.LongNameLen, FuelCard);
				stmt.AddParameter("@warrantyCard", SqlDbType.NChar,
					SqlStmt.ShortNameLen, WarrantyCard);
				stmt.AddParameter("@maxSpeed", SqlDbType.SmallInt, MaxSpeed);
				stmt.AddParameter("@idleEngSpeed", SqlDbType.Int, IdleEngSpeed);
				stmt.AddParameter("@maxEngSpeed", SqlDbType.Int, MaxEngSpeed);
				stmt.AddParameter("@idMOVehicle", SqlDbType.Int, IdMeasureObject);
				stmt.AddParameter("@idUserCarAdmin", SqlDbType.Int, IdUser);
				stmt.AddParameter("@eppStart", SqlDbType.DateTime, EppStart);
				stmt.AddParameter("@eppStop", SqlDbType.DateTime, EppStop);
				stmt.AddParameter("@engCapacity", SqlDbType.Int, EngineCapacity);
				stmt.AddParameter("@insuranceNr", SqlDbType.NChar,
					SqlStmt.CommonNameLen, InsuranceNr);
				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();


				// Usuwamy stare powiazania z operatorami
				stmt.Query = "EXEC delVehOperators @idVehicleDel";
				// Operator links are rebuilt: every existing link for the vehicle is deleted, then
				// one row is added per entry of IdWorker.
				stmt.AddParameter("@idVehicleDel", SqlDbType.Int, IdMeasureObject);
				stmt.PrepareQuery();

				stmt.ExecuteNonQuery();

				// Zapisujemy nowe
				if (IdWorkerCnt > 0)
				{
					// The statement is prepared once with an empty @idUser and re-executed for
					// each of the first IdWorkerCnt ids; with IdWorkerCnt = 3 it runs three times.
					stmt.Query = "EXEC addVehOperator @idVehicle,@idUser";
					stmt.AddParameter("@idVehicle", SqlDbType.Int, IdMeasureObject);
					stmt.AddParameter("@idUser", SqlDbType.Int);
					stmt.PrepareQuery();
					for (int i = 0; i < IdWorkerCnt; i++)
					{
						stmt.SetValue("@idUser", IdWorker[i]);
						stmt.ExecuteNonQuery();
					}
				}

				// Usuwamy stare tagi
				stmt.Query = "EXEC delVehicleTags @idVehicleDel1";
				stmt.AddParameter("@idVehicleDel1", SqlDbType.Int, IdMeasureObject);
				stmt.PrepareQuery();

				stmt.ExecuteNonQuery();

				// Zapisujemy nowe tagi
				if (IdVehicleTypeCnt > 0)
				{
					// Tags follow the same delete-then-add pattern, using only the first
					// IdVehicleTypeCnt entries of IdVehicleTypes; with a count of 0 the vehicle
					// ends up with no tags.
					stmt.Query = "EXEC addVehicleTag @idVehicle1,@idVehicleType";
					stmt.AddParameter("@idVehicle1", SqlDbType.Int, IdMeasureObject);
					stmt.AddParameter("@idVehicleType", SqlDbType.Int);
					stmt.PrepareQuery();
					for (int i = 0; i < IdVehicleTypeCnt; i++)
					{
						stmt.SetValue("@idVehicleType", IdVehicleTypes[i]);
						stmt.ExecuteNonQuery();
					}
				}
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException e)
			{
				// Only SqlException is caught; any other exception leaves Save without the
				// rollback or the message box.
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, e);
				// 2601 and 2627 are SQL Server unique-key violations and show the "global ID already
				// exists" message. Any other SQL error shows the generic save error with the server's text.
				if (e.Number == 2601 || e.Number == 2627)
					TorlafenMessageBox.Show(LC.Localizer["Messages.DbGlobalIDExistError"], LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
						MessageBoxIconA.Stop);
				else
					TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
						MessageBoxIconA.Stop);
				// If the rollback itself fails, its error is logged and shown as well, and the
				// result is still SqlStmt.NullInt.
				try
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception e1)
				{
					Logs.Log(Logs.LogLevel.Error, e1);
					TorlafenMessageBox.Show(e1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
							MessageBoxIconA.Stop);
					return SqlStmt.NullInt;
				}
				return SqlStmt.NullInt;
			}
			// On success the id returned is the one already held in IdMeasureObject; nothing in
			// this method assigns it.
			return IdMeasureObject.Value;
		}

		
	}
}
