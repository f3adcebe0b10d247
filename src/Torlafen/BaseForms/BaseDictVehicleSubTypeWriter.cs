/*
 * Persists a vehicle sub-type row, its Name and parent IdVehicleType, via add, modify and delete
 * procedures run as EXEC text. Each method uses its own SqlStmt in a transaction. On SqlException
 * it closes the statement, rolls back, logs, shows a message box and returns SqlStmt.NullInt or
 * false rather than throwing.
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
	/// Summary description for BaseDictVehicleSubTypeWriter.
	/// </summary>
	public class BaseDictVehicleSubTypeWriter : BaseDictVehicleSubType
	{
		public int AddRecord()
		{
			SqlStmt stmt = null;			
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.Query = "EXEC addDictVehicleSubType @name, @idVehicleType, @id OUTPUT";
				stmt.AddParameter("@name", SqlDbType.NChar, Name.Length, Name);
				stmt.AddParameter("@idVehicleType", SqlDbType.Int, IdVehicleType);
				stmt.AddParameter("@id", SqlDbType.Int, ParameterDirection.Output);
			
				stmt.PrepareQueryAndBeginTransaction();
				stmt.ExecuteNonQuery();
				// Read after ExecuteNonQuery and before Close. The boxed value is unboxed to Int32
				// and then converted to SqlInt32.
				Id = (SqlInt32) (Int32) stmt.GetValue("@id");
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException e)
			{
				if (stmt != null)
					stmt.Close();
				// A failed rollback is reported separately, and the original SqlException is still
				// logged and shown afterwards.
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
				stmt.Query = "EXEC modDictVehicleSubType @id, @idVehicleType, @name";
				stmt.AddParameter("@id", SqlDbType.Int, Id);
				stmt.AddParameter("@idVehicleType", SqlDbType.Int, IdVehicleType);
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
				stmt.Query = "EXEC delDictVehicleSubType @id";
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
