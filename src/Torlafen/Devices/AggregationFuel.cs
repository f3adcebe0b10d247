/*
 * Holds one fuel aggregation record and moves it to and from the FuelAgregation data through
 * SqlStmt. AddAggreg creates a record via addFuelAgregation and stores the returned key in
 * IdFuelAgregation. ModAggreg starts a following record via addNextFuelAgregation. Read fills the
 * fields either from the record key or from the open record of a parameter. ParamsXml (and
 * IdAggValue for AddAggreg) are read by the writers, so they must be set before calling them. A
 * failed write is rolled back, logged, shown in a message box and reported as SqlStmt.NullInt.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;

namespace Torlafen.Devices
{
	/// <summary>
	/// agregacja paliwowa
	/// </summary>
	public class AggregationFuel
	{
		/// <summary>idFuelAgregation</summary>
		public SqlInt32 IdFuelAgregation;
		/// <summary>Nazwa</summary>
		public string AggregateName;
		/// <summary>idAgregationValue</summary>
		public SqlInt32 IdAggValue;
		/// <summary>Parametry konfiguracji agregacji w formacie XML</summary>
		public string ParamsXml = "";

		/// <summary>
		/// dodawanie agregacji
		/// </summary>
		public int AddAggreg(SqlInt32 idParameter)
		{
			SqlStmt stmt = null;
			try
			{
				// Each write runs in its own transaction on a new statement. On SqlException the
				// statement is closed, the transaction rolled back and SqlStmt.NullInt returned.
				// If the rollback itself throws, only that second error is logged and shown.
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();
				stmt.Query = "addFuelAgregation";
				stmt.CommandType = System.Data.CommandType.StoredProcedure;
				// The procedure's return value is the new record key, read back after execution
				// into IdFuelAgregation.
				stmt.AddParameter("@idFuelAgregation", SqlDbType.Int, ParameterDirection.ReturnValue);
				stmt.AddParameter("@idParameter", SqlDbType.Int, idParameter);
				// This method always sends aggregation type 1.
				stmt.AddParameter("@idAgregationType", SqlDbType.TinyInt, (SqlByte)(byte)1);
				stmt.AddParameter("@params", SqlDbType.Xml, ParamsXml.Length, ParamsXml);
				// The start time comes from AGS.Servers.Now and is converted to UTC before it is
				// sent.
				stmt.AddParameter("@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime()); // zmiana strefy czasowej
				stmt.AddParameter("@idAggregationValue", SqlDbType.Int, IdAggValue);
				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();
				object obj = stmt.GetValue("@idFuelAgregation");
				IdFuelAgregation = new SqlInt32((int)obj);
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException ex)
			{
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
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
					return SqlStmt.NullInt;
				}

				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return SqlStmt.NullInt;	// nie udało się zapisać
			}
			// On success the method returns the idParameter it was given, not the new key, so
			// callers wanting the key read IdFuelAgregation.
			return (int)idParameter;
		}

		public int ModAggreg(SqlInt32 idFuelAgregation, SqlInt32 idParameter)
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();
				// Unlike AddAggreg, the procedure is called through an EXEC text query with no
				// type or aggregation-value argument. On success the method returns the
				// idFuelAgregation passed in.
				stmt.Query = "EXEC addNextFuelAgregation @idFuelAgregation, @idParameter, @params, @start ";
				stmt.AddParameter("@idFuelAgregation", SqlDbType.Int, idFuelAgregation);
				stmt.AddParameter("@idParameter", SqlDbType.Int, idParameter);
				stmt.AddParameter("@params", SqlDbType.Xml, ParamsXml.Length, ParamsXml);
				stmt.AddParameter("@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime()); // zmiana strefy czasowej
				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException ex)
			{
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
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
					return SqlStmt.NullInt;
				}

				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return SqlStmt.NullInt;	// nie udało się zapisać
			}
			return (int)idFuelAgregation;
		}

		public bool Read(SqlInt32 id)
		{
			return Read(id, false);
		}

		public bool Read(SqlInt32 id, bool fromParam)
		{
			bool result = true;
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);

				stmt.InitQuery();
				stmt.Append(@"select idFuelAgregation, idAgregationType, params, idAggregationValue ");
				stmt.Append(@"from FuelAgregation ");
				// With fromParam the id is an idParameter, and only a record with no stop time
				// matches; otherwise the id is the record key. Only the first returned row is
				// used.
				if (fromParam)
				{
					//Z parametru
					stmt.Append(@"where idParameter = @idPar and stop is null ");
					stmt.AddParameter("@idPar", System.Data.SqlDbType.Int, id);
				}
				else 
				{
					//Z indeksu tabeli
				stmt.Append(@"where idFuelAgregation = @idFuelAgr ");
				stmt.AddParameter("@idFuelAgr", System.Data.SqlDbType.Int, id);
				}

				stmt.PrepareQuery();
				stmt.Execute();
				// Fields change only when a row is found; otherwise they keep their old values and
				// the method returns false. AggregateName is set to a fixed text rather than read
				// from the row.
				if(stmt.Read())
				{
					IdFuelAgregation = stmt.GetSqlInt32(0);
					ParamsXml=stmt.GetXmlString(2, "");
					AggregateName = "Paliwowa";
					IdAggValue = stmt.GetSqlInt32(3);
				}
				else
				{
					result = false;
				}

				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null) stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex, string.Format("SQL_QUERY = '{0}'\r\n@idParam = @idFuelAgr = {1}", stmt.Query, id));
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (stmt != null) stmt.Close();
			}

			return result;
		}

	}
}
