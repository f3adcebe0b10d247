/*
 * Persists a BaseDictVehicleSubSubType row, its Name and parent IdVehicleSubType, via add, modify
 * and delete procedures run as EXEC text. Each method uses its own SqlStmt in a transaction. On
 * SqlException it closes the statement, rolls back, logs, shows a message box and returns
 * SqlStmt.NullInt or false instead of throwing.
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
	/// Summary description for BaseDictVehicleSubSubTypeWriter.
	/// </summary>
	public class BaseDictVehicleSubSubTypeWriter : BaseDictVehicleSubSubType
	{
		public int AddRecord()
		{
			SqlStmt stmt = null;			
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.Query = "EXEC addDictVehicleSubSubType @name, @idVehicleSubType, @id OUTPUT";
				stmt.AddParameter("@name", SqlDbType.NChar, Name.Length, Name);
				stmt.AddParameter("@idVehicleSubType", SqlDbType.Int, IdVehicleSubType);
				stmt.AddParameter("@id", SqlDbType.Int, ParameterDirection.Output);
			
				stmt.PrepareQueryAndBeginTransaction();
				stmt.ExecuteNonQuery();
				// Read after ExecuteNonQuery but before Close. The boxed value is unboxed to Int32
				// and then converted to SqlInt32.
				Id = (SqlInt32) (Int32) stmt.GetValue("@id");
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException e)
			{
				if (stmt != null)
					stmt.Close();
				// A failed rollback is reported on its own, and the original SqlException is still
				// logged and shown after it.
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
				// EXEC arguments are positional. This order (id, parent, name) must match the
				// procedure and differs from AddRecord's (name, parent, id).
				stmt.Query = "EXEC modDictVehicleSubSubType @id, @idVehicleSubType, @name";
				stmt.AddParameter("@id", SqlDbType.Int, Id);
				stmt.AddParameter("@idVehicleSubType", SqlDbType.Int, IdVehicleSubType);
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
		/// Deletes the row with this Id. A false result means a SqlException occurred and was
		/// already reported.
		/// </summary>
		public bool DelRecord()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.Query = "EXEC delDictVehicleSubSubType @id";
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
