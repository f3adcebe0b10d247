/*
 * Reads and writes CO2 rate rows, each tying an IdDictEnvironmentalProtection to an IdCo2FuelType
 * with a decimal rate, over AGS.SqlConn. GetList uses the instance's IdDictEnvironmentalProtection
 * as a filter and returns new objects, while AddRecord, ModRecord and DelRecord persist the
 * instance's own fields. Each write runs its own SqlStmt in a transaction. On SqlException it
 * closes the statement, rolls back, logs and shows a message box rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Kernel;

namespace Torlafen.BaseForms
{
	/// <summary>
	/// Summary description for BaseCo2Rate.
	/// </summary>
	public class BaseCo2Rate
	{
		public Int32 Id;
		public Int32 IdDictEnvironmentalProtection;
		public Int32 IdCo2FuelType;
		public decimal Co2Rate;

		/// <summary>
		/// Only IdDictEnvironmentalProtection needs to be set on the caller. Each result gets that
		/// value copied in, because the query does not select it. On SqlException the error is
		/// logged and shown, and whatever rows were read so far are returned, so the list may be
		/// empty or partial.
		/// </summary>
		public List<BaseCo2Rate> GetList()
		{
			SqlStmt stmt = null;
			List<BaseCo2Rate> retList = new List<BaseCo2Rate>();

			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.Query = @"SELECT Id, IdCo2FuelType, Co2Rate FROM dbo.Co2Rate WHERE idDictEnvironmentalProtection = @idDictEnvironmentalProtection";
				stmt.AddParameter("@idDictEnvironmentalProtection", SqlDbType.Int, IdDictEnvironmentalProtection);
				stmt.PrepareQuery();
				stmt.Execute();
				
				while (stmt.Read())
				{
					BaseCo2Rate newObj = new BaseCo2Rate();
					
					// Indexes follow the SELECT order: 0 is Id, 1 is IdCo2FuelType and 2 is
					// Co2Rate.
					newObj.Id = stmt.GetInt32(0);
					newObj.IdCo2FuelType = stmt.GetInt32(1);
					newObj.Co2Rate = stmt.GetDecimal(2);
					newObj.IdDictEnvironmentalProtection = IdDictEnvironmentalProtection;

					retList.Add(newObj);				
				}	

			}
			catch (SqlException e)
			{
				Logs.Log(Logs.LogLevel.Error, e);
				AGS.MessageBoxShowSqlException(e);
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}													
			return retList;
		}

		/// <summary>
		/// Calls the procedure by name rather than as EXEC text, and takes the new key from its
		/// return value. The key is stored in Id and returned. On SqlException it returns
		/// SqlStmt.NullInt, the failure sentinel.
		/// </summary>
		public int AddRecord()
		{
			SqlStmt stmt = null;			
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.CommandType = CommandType.StoredProcedure;
				stmt.Query = "addCo2Rate";
				stmt.AddParameter("@idDictEnvironmentalProtection", SqlDbType.Int, IdDictEnvironmentalProtection);
				stmt.AddParameter("@idCo2FuelType", SqlDbType.Int, IdCo2FuelType);
				stmt.AddParameter("@co2Rate", SqlDbType.Decimal, 15, 2, Co2Rate);
				stmt.AddParameter("@id", System.Data.SqlDbType.Int, System.Data.ParameterDirection.ReturnValue);
			
				stmt.PrepareQueryAndBeginTransaction();
				stmt.ExecuteNonQuery();
				Id = (Int32) stmt.GetValue("@id");
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException e)
			{
				if (stmt != null)
					stmt.Close();
				// Rollback has its own try, so a rollback failure is reported separately and the
				// original SqlException is still logged and shown after it.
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
			return Id;
		}
		
		/// <summary>
		/// Updates the row with this Id and returns false after reporting a SqlException. Other
		/// exception types are not caught and reach the caller.
		/// </summary>
		public bool ModRecord()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				// EXEC arguments are positional, so this order must match the procedure's
				// parameter order.
				stmt.Query = "EXEC modCo2Rate @id, @idDictEnvironmentalProtection, @idCo2FuelType, @co2Rate";
				stmt.AddParameter("@id", SqlDbType.Int, Id);
				stmt.AddParameter("@idDictEnvironmentalProtection", SqlDbType.Int, IdDictEnvironmentalProtection);
				stmt.AddParameter("@idCo2FuelType", SqlDbType.Int, IdCo2FuelType);
				stmt.AddParameter("@co2Rate", SqlDbType.Decimal, 15, 2, Co2Rate);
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
		/// Deletes the row with this Id, using ModRecord's transaction and error handling.
		/// </summary>
		public bool DelRecord()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.Query = "EXEC delCo2Rate @id";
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
