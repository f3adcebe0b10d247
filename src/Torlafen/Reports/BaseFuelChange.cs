/*
 * Marks a fuel change as accepted or discarded by running one stored-procedure call inside a
 * transaction, recording the current database user. Accept and Discard differ only in the grade
 * they pass to ChangeGrade. On failure the error is logged and shown in a message box, and the
 * caller gets false instead of an exception.
 */
using System;

using Torlafen.DBTools;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
	internal static class BaseFuelChange
	{
		public static bool Accept(int idFuelChange)
		{
			return ChangeGrade(idFuelChange, FuelAgregationDefs.AcceptFuelChange.accepted);
		}

		public static bool Discard(int idFuelChange)
		{
			return ChangeGrade(idFuelChange, FuelAgregationDefs.AcceptFuelChange.discarted);
		}

		private static bool ChangeGrade(int idFuelChange, FuelAgregationDefs.AcceptFuelChange grade)
		{
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt(AGS.SqlConn);
				sql.BeginTransaction();

				// PREPEARE QUERY
				sql.Query = "EXEC modFuelChangeGrade @idFuelChange, @idDBUser, @grade";
				sql.AddParameter("@idFuelChange", System.Data.SqlDbType.Int, idFuelChange);
				sql.AddParameter("@idDBUser", System.Data.SqlDbType.Int, AGS.Glob.User.IdDbUser);
				// The enum is cast to int and sent as a TinyInt, so grade values must fit in
				// 0–255.
				sql.AddParameter("@grade", System.Data.SqlDbType.TinyInt, (int)grade);
				sql.PrepareQuery();
				sql.ExecuteNonQuery();
				sql.Close();
				sql.Commit();
			}
			catch (System.Data.SqlClient.SqlException exc)
			{
				// For SQL errors the statement is closed and the transaction rolled back. A
				// failure during rollback gets its own log entry and message box before the
				// original error is logged and shown.
				if (sql != null)
					sql.Close();
				try
				{
					if (sql != null)
						sql.Rollback();
				}
				catch (Exception e)
				{
					// Write log file
					FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
					TorlafenMessageBox.Show(e.Message, LangTools.LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
				}

				// Write log file
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, exc);
				TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + exc.Message, LangTools.LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			// Error
			catch (Exception exc)
			{
				if (sql != null)
					sql.Close();

				// Write log file
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, exc);
				TorlafenMessageBox.Show(exc.Message, LangTools.LC.Localizer["Messages.Error"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				// Runs on success as well, so Close is reached again after the explicit close in
				// the try block or catch block.
				if (sql != null)
					sql.Close();
			}

			return true;
		}

	}
}
