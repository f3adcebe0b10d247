/*
 * Records one report-generation statistic — user, form, generation time and time range — by
 * calling a stored procedure in a transaction. Callers fill the public fields and then call
 * SaveToBase, which returns false on any failure. Errors are only logged, never shown to the user.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using FentaTo.Log;
using Logs = FentaTo.Log.Logs;

namespace Torlafen.Reports
{
	/// <summary>
	/// Opis podsumowania aktywności użytkownika z raportów.
	/// </summary>
	public class BaseReportsStats
	{
		#region Public Properties
		public SqlInt32 IdDbUser;
		public SqlInt32 idForm;
		public SqlInt32 GenTime;
		public SqlDateTime FromTime;
		public SqlDateTime ToTime;
		#endregion YACS_Exclude_Block

		#region Public Methods
		/// <summary>
		/// Zapisuje Reports Stats do bazy danych
		/// </summary>
		/// <returns>true, gdy zapis się powiódł</returns>
		public bool SaveToBase()
		{
			bool retValue = true;

			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt(AGS.SqlConn);
				sql.BeginTransaction();

				sql.CommandType = CommandType.StoredProcedure;
				// PREPEARE QUERY
				sql.Query = "addReportStat";
				// The user id comes from the global session, not from the IdDbUser field, which
				// this method does not read.
				sql.AddParameter("@idDbUser", SqlDbType.Int, AGS.Glob.User.IdDbUser);
				// Converting a null SqlInt32 to int throws SqlNullValueException, so an unset
				// idForm ends in the catch block and a false result.
				sql.AddParameter("@idForm", SqlDbType.Int, (int)idForm);
				sql.AddParameter("@GenTime", SqlDbType.Int, GenTime);
				sql.AddParameter("@FromTime", SqlDbType.DateTime, FromTime);
				sql.AddParameter("@ToTime", SqlDbType.DateTime, ToTime);
				sql.PrepareQuery();
				sql.ExecuteNonQuery();
				sql.Close();
				sql.Commit();
				// Clearing the reference after commit keeps the finally block from closing the
				// statement a second time.
				sql = null;
			}
			catch (Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				try
				{
					if (sql != null)
						sql.Rollback();

				}
				catch (Exception rollex)
				{
					Logs.Log(Logs.LogLevel.Error, rollex);
					retValue = false;
				}

				// Failed
				retValue = false;
			}
			finally
			{
				if (sql != null)
					sql.Close();
			}

			return retValue;
		}
		#endregion YACS_Exclude_Block
	}
}
