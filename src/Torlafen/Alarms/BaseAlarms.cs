/*
 * Row classes for alarms, alarm types and alarm definitions, with SqlTypes fields that start out
 * as SQL null. Each Read, Save or delete method opens a SqlStmt on AGS.SqlConn and runs one query
 * or procedure inside a transaction, committing on success. On SqlException it closes the
 * statement, tries a rollback, logs the error, shows a message box and returns failure. Only
 * SqlException is caught by the outer handler; other exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Utils;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Alarms
{
	public class BaseAlarm
	{
		/// <summary>
		/// All fields begin as SQL null, so a field never read renders as an empty string through
		/// ToString(INullable).
		/// </summary>
		public SqlInt32		IdAlarm = new SqlInt32();			
		public SqlInt32     IdMeasureObject = new SqlInt32();
		public SqlDateTime 	StartTime	= new SqlDateTime();
		public SqlDateTime	StopTime	= new SqlDateTime();		
		public SqlInt32     IdAlarmDef	= new SqlInt32();
		public SqlDouble    Value		= new SqlDouble();
		public SqlInt32     IdParameter	= new SqlInt32();
		public SqlInt32		IdUser		= new SqlInt32();

		public string ToString(INullable obj)
		{
			if (obj.IsNull) return "";
			else return obj.ToString();
		}
	};
	
	public class BaseAlarmRead : BaseAlarm
	{
		/// <summary>
		/// IdAlarm is set before the query, so when no row matches it still holds idAlarm, the
		/// other fields keep their earlier values, and the method returns true.
		/// </summary>
		public bool Read(int idAlarm)
		{
			IdAlarm = idAlarm;
			SqlStmt stmt = null;
			
			try {
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append("SELECT idMeasureObject, startTime, stopTime, idAlarmDef, value, idParameter, idUser ");
				stmt.Append("FROM Alarms ");
				stmt.Append("WHERE idAlarm = @idAlarm ");
				
				stmt.AddParameter("@idAlarm", SqlDbType.Int);
				
				stmt.PrepareQueryAndBeginTransaction();
				
				// The value is bound after PrepareQueryAndBeginTransaction, at index 0, the only
				// parameter added.
				stmt.SetValue(0, idAlarm);
				stmt.Execute();
				if (stmt.Read()) 
				{
					// Reader indexes follow the SELECT list, from 0 for idMeasureObject to 6 for
					// idUser.
					IdMeasureObject = stmt.GetSqlInt32(0);
					StartTime 	= stmt.GetSqlDateTime(1);
					StopTime 	= stmt.GetSqlDateTime(2);
					IdAlarmDef 	= stmt.GetSqlInt32(3);
					Value 		= stmt.GetSqlDouble(4);
					IdParameter	= stmt.GetSqlInt32(5);
					IdUser		= stmt.GetSqlInt32(6);
				}
				stmt.Close();
				stmt.Commit();
			} catch (SqlException ex1) {
				if (stmt != null)
					stmt.Close();
				try {
					if (stmt != null)
						stmt.Rollback();
				} catch (Exception ex2) {
					Logs.Log(Logs.LogLevel.Error, ex2);
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				Logs.Log(Logs.LogLevel.Error, ex1);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			} finally {
				if(stmt != null)
					stmt.Close();
			}
			return true;
		}
	}

	public class BaseAlarmType
	{
		public SqlInt32     IdAlarmType  = new SqlInt32();
		public SqlString    Name	= new SqlString();
		public SqlString   	Symbol = new SqlString();
		public SqlByte      TypeGroup = new SqlByte();

		public override string ToString()
		{
			if (!Name.IsNull) return Name.Value;
			else return "";
		}
	};
	
	public class BaseAlarmTypeRead : BaseAlarmType
	{
		/// <summary>
		/// Same flow as BaseAlarmRead.Read, except that a failed rollback does not return early, so
		/// the original SqlException is also logged and shown.
		/// </summary>
		public bool Read(int idAlarmType)
		{
			IdAlarmType = idAlarmType;
			SqlStmt stmt = null;
			
			try {
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append("SELECT typeGroup, name, symbol ");
				stmt.Append("FROM AlarmTypes ");
				stmt.Append("WHERE idAlarmType = @idAlarmType ");
				
				stmt.AddParameter("@idAlarmType", SqlDbType.Int);
				
				stmt.PrepareQueryAndBeginTransaction();
				
				stmt.SetValue(0, idAlarmType);
				stmt.Execute();
				if (stmt.Read()) 
				{
					TypeGroup 	= stmt.GetSqlByte(0);
					Name 		= stmt.GetSqlString(1);
					Symbol 		= stmt.GetSqlString(2);
				}
				stmt.Close();
				stmt.Commit();
			} catch (SqlException ex1) {
				if (stmt != null)
					stmt.Close();
				try {
					if (stmt != null)
						stmt.Rollback();
				} catch (Exception ex2) {
					Logs.Log(Logs.LogLevel.Error, ex2);
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				Logs.Log(Logs.LogLevel.Error, ex1);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			} finally {
				if(stmt != null)
					stmt.Close();
			}
			return true;
		}

		/// <summary>
		/// Returns every AlarmTypes row sorted by name, or null on SqlException, so callers must
		/// tell an empty list (no rows) from null (failure). Value on a null column throws
		/// SqlNullValueException, which the SqlException handler does not catch, though finally
		/// still closes the statement.
		/// </summary>
		public List<AlarmDef> Read()
		{
			SqlStmt stmt = null;
			List<AlarmDef> result = new List<AlarmDef>(10);
			
			try {
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append("SELECT b.idAlarmType, b.name, b.symbol, b.typeGroup ");
				stmt.Append("  FROM AlarmTypes b ");
				stmt.Append(" ORDER BY b.name ");
				
				stmt.PrepareQueryAndBeginTransaction();
				
				stmt.Execute();
				while (stmt.Read()) 
				{
					AlarmDef item = new AlarmDef();			
					item.IdAlarmType = stmt.GetSqlInt32(0).Value;
					// The stored byte is cast straight to ETypeGroup, so a value outside the enum
					// passes through and later matches no case in AlarmFactory.CreateAlarm.
					item.TypeGroup = (ETypeGroup)stmt.GetSqlByte(3).Value;
					// Trim removes padding, including the trailing spaces an NChar symbol column
					// returns.
					item.Name = stmt.GetSqlString(1).Value.Trim();
					item.Symbol = stmt.GetSqlString(2).Value.Trim();
					result.Add(item);
				}
				stmt.Close();
				stmt.Commit();
			} catch (SqlException ex1) {
				if (stmt != null)
					stmt.Close();
				try {
					if (stmt != null)
						stmt.Rollback();
				} catch (Exception ex2) {
					Logs.Log(Logs.LogLevel.Error, ex2);
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				Logs.Log(Logs.LogLevel.Error, ex1);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return null;
			} finally {
				if(stmt != null)
					stmt.Close();
			}
			return result;
		}
		
	};

	public class BaseAlarmTypeSave : BaseAlarmType
	{
		public bool Save()
		{
			SqlStmt stmt = null;
			
			try {
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();
				// Sent as a plain EXEC batch, unlike the edit and delete classes, which set
				// CommandType.StoredProcedure; the OUTPUT keyword carries the new id back.
				stmt.Query = "EXEC addAlarmType @typeGroup, @name, @symbol, @params, @idAlarmType OUTPUT ";

				stmt.AddParameter("@typeGroup", SqlDbType.TinyInt, TypeGroup);
				stmt.AddParameter("@name", SqlDbType.NVarChar, SqlStmt.VeryLongNameLen, Name);
				stmt.AddParameter("@symbol", SqlDbType.NChar, SqlStmt.SymbolLen, Symbol);
				stmt.AddParameter("@params", SqlDbType.Xml, 150, SqlString.Null);
				stmt.AddParameter("@idAlarmType", SqlDbType.Int, ParameterDirection.Output);

				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();

				// Read after ExecuteNonQuery, once the output parameter is filled; the int cast
				// needs the procedure to have set a value.
				IdAlarmType = (int)stmt.GetValue("@idAlarmType");
				
				stmt.Close();
				stmt.Commit();
			} catch (SqlException ex1) {
				if (stmt != null)
					stmt.Close();
				// The save classes log and show the error before the rollback, the reverse of the
				// Read methods, and a failed rollback adds a second message.
				Logs.Log(Logs.LogLevel.Error, ex1);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				try {
					if (stmt != null)
						stmt.Rollback();
				} catch (Exception ex2) {
					Logs.Log(Logs.LogLevel.Error, ex2);
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}		
				return false;
			} 
			return true;
		}
	}

	public class BaseAlarmTypeEdit : BaseAlarmType
	{
		/// <summary>
		/// Updates the row with IdAlarmType through modAlarmType; TypeGroup is not sent to the
		/// procedure.
		/// </summary>
		public bool Save()
		{
			SqlStmt stmt = null;
			
			try {
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();
				stmt.CommandType = CommandType.StoredProcedure;
				stmt.Query = "modAlarmType";

				stmt.AddParameter("@idAlarmType", SqlDbType.Int, IdAlarmType);
				stmt.AddParameter("@name", SqlDbType.NVarChar, SqlStmt.VeryLongNameLen, Name);
				stmt.AddParameter("@symbol", SqlDbType.NChar, SqlStmt.SymbolLen, Symbol);
				// @params goes as SQL null, as in BaseAlarmTypeSave, but here without a size
				// argument.
				stmt.AddParameter("@params", SqlDbType.Xml, SqlString.Null);

				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();

				stmt.Close();
				stmt.Commit();
			} catch (SqlException ex1) {
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex1);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				try {
					if (stmt != null)
						stmt.Rollback();
				} catch (Exception ex2) {
					Logs.Log(Logs.LogLevel.Error, ex2);
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}		
				return false;
			} 
			return true;
		}
	}
	
	public class BaseAlarmTypeDel : BaseAlarmType
	{
		/// <summary>
		/// The id is the only state Save uses; the other inherited fields stay null.
		/// </summary>
		public BaseAlarmTypeDel(int id)
		{
			IdAlarmType = id;
		}
		
		public bool Save()
		{
			SqlStmt stmt = null;
			
			try {
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();
				stmt.CommandType = CommandType.StoredProcedure;
				stmt.Query = "delAlarmType";

				stmt.AddParameter("@idAlarmType", SqlDbType.Int, IdAlarmType);

				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();

				stmt.Close();
				stmt.Commit();
			} catch (SqlException ex1) {
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex1);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				try {
					if (stmt != null)
						stmt.Rollback();
				} catch (Exception ex2) {
					Logs.Log(Logs.LogLevel.Error, ex2);
					TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}		
				return false;
			} 
			return true;
		}
	}

	
	public class BaseAlarmDefinition
	{
		public SqlInt32		IdAlarmDef = new SqlInt32();
		public SqlInt32   IdAlarmType = new SqlInt32();
		public SqlString	Params = new SqlString();
		/// <summary>
		/// Archived has no initializer, so it holds default(SqlByte), which reports IsNull.
		/// </summary>
		public SqlByte		Archived;
		/// <summary>
		/// Not created here; it stays null until a caller assigns a list.
		/// </summary>
		public List<AlarmObject> AlarmObjects;
	
		public string ToString(INullable obj)
		{
			if (obj.IsNull) return "";
			else return obj.ToString();
		}
		
	};
}
