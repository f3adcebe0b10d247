/*
 * Persists a BaseDictTachoCompanyCards row through add, modify and delete procedures run as EXEC
 * text on AGS.SqlConn. Each method builds its own SqlStmt, runs it in a transaction and commits.
 * On SqlException it closes the statement, rolls back, logs, shows a message box and returns a
 * failure value instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Kernel;

namespace Torlafen.BaseForms
{
	/// <summary>
	/// Summary description for BaseDictTachoCompanyCardsWriter.
	/// </summary>
	public class BaseDictTachoCompanyCardsWriter : BaseDictTachoCompanyCards
	{
		public int AddRecord()
		{
			SqlStmt stmt = null;			
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.Query = "EXEC addDictTachoCompanyCards @name, @serialNumber, @id OUTPUT";
				stmt.AddParameter("@name", SqlDbType.NChar, Name.Length, Name);
				stmt.AddParameter("@serialNumber", SqlDbType.NVarChar, SerialNumber.Length, SerialNumber);
				stmt.AddParameter("@id", SqlDbType.Int, ParameterDirection.Output);
			
				stmt.PrepareQueryAndBeginTransaction();
				stmt.ExecuteNonQuery();
				// The boxed output value is unboxed to Int32 and then converted to SqlInt32. It is
				// read after ExecuteNonQuery and before Close.
				Id = (SqlInt32) (Int32) stmt.GetValue("@id");
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException e)
			{
				if (stmt != null)
					stmt.Close();
				// Rollback has its own try, so a rollback failure is reported separately and the
				// original error is still logged and shown.
				try
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception e1)
				{
					Logs.Log(Logs.LogLevel.Error, e1);
					TorlafenMessageBox.Show( e1.Message, 
						LangTools.LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Stop );
				}
				Logs.Log(Logs.LogLevel.Error, e);
				AGS.MessageBoxShowSqlException(e);
				return SqlStmt.NullInt;
			}		
			return Id.Value;
		}
		
		public bool ModRecord()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				// EXEC arguments are positional. This order (id, serial number, name) differs from
				// AddRecord's (name, serial number, id) and must match the procedure's own
				// parameters.
				stmt.Query = "EXEC modDictTachoCompanyCards @id, @serialNumber, @name";
				stmt.AddParameter("@id", SqlDbType.Int, Id);
				stmt.AddParameter("@serialNumber", SqlDbType.NVarChar, SerialNumber.Length, SerialNumber);
				stmt.AddParameter("@name", SqlDbType.NChar, Name.Length, Name);
								
				stmt.PrepareQueryAndBeginTransaction();
				stmt.ExecuteNonQuery();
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
					TorlafenMessageBox.Show( e1.Message, 
						LangTools.LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Stop );
				}
				Logs.Log(Logs.LogLevel.Error, e);
				AGS.MessageBoxShowSqlException(e);
				return false;
			}		
			return true;
		}

		/// <summary>
		/// Deletes the row with this Id and returns false after reporting a SqlException, true
		/// otherwise.
		/// </summary>
		public bool DelRecord()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.Query = "EXEC delDictTachoCompanyCards @id";
				stmt.AddParameter("@id", SqlDbType.Int, Id);
								
				stmt.PrepareQueryAndBeginTransaction();
				stmt.ExecuteNonQuery();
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
					TorlafenMessageBox.Show( e1.Message, 
						LangTools.LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Stop );
				}
				Logs.Log(Logs.LogLevel.Error, e);
				AGS.MessageBoxShowSqlException(e);			
				return false;
			}		
			return true;
		}

	}
}
