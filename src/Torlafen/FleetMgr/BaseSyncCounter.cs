/*
 * Holds one odometer reading for a measure object and moves it to and from the FMSyncCounter
 * table. GetList builds a list of readings for one measure object, while AddSyncCounter,
 * ModSyncCounter and DelSyncCounter act on the instance's own public fields through stored
 * procedures. Each method opens its own SqlStmt on the shared AGS.SqlConn and closes it when done.
 * On a SqlException it logs the error, shows a localized message box and returns a failure value
 * instead of throwing. AddSyncCounter fills IdSyncCounter, which ModSyncCounter and DelSyncCounter
 * then use as the key.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using System.Collections.Generic;

using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.FleetMgr
{
	/// <summary>
	/// One odometer sync reading for a measure object, mirrored from an FMSyncCounter row.
	/// </summary>
	public class BaseSyncCounter
	{
        public SqlInt32 IdMeasureObject;
        public SqlDateTime ReadTime;
        /// <summary>
        /// WriteTime is loaded by GetList and by BaseSyncCounterRead.Read, but neither
        /// AddSyncCounter nor ModSyncCounter sends it, so changing it here is not saved.
        /// </summary>
        public SqlDateTime WriteTime;
        /// <summary>
        /// A new instance starts with this as SQL null; AddSyncCounter or a read fills it, and
        /// ModSyncCounter and DelSyncCounter key on it.
        /// </summary>
        public SqlInt32 IdSyncCounter;
        /// <summary>
        /// Counter holds a double-precision value and is bound as SqlDbType.Float, the 8-byte SQL
        /// float, when saved.
        /// </summary>
        public SqlDouble Counter;
        public SqlInt32 IdUser;
        public SqlInt32 IdSyncType;
        public SqlInt32 IdCounterType;

        /// <summary>
        /// Returns the readings oldest first, ordered by readTime. Returns null, not an empty list,
        /// on a SQL error.
        /// </summary>
        public static List<BaseSyncCounter> GetList(int idMO)
        {
            // The list is created before the query, so when no rows match, the loop never runs and
            // this empty list is returned.
            List<BaseSyncCounter> list = new List<BaseSyncCounter>();
            SqlStmt sqlStmt = null;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.InitQuery();
                // The counterF column feeds Counter as a double.
                sqlStmt.Append("SELECT idSyncCounter, readTime, counterF, writeTime, idUser, idSyncType, idCounterType ");
                sqlStmt.Append("FROM FMSyncCounter ");
                // Rows with equal readTime come back in no fixed order, since SQL orders only by
                // the listed column.
                sqlStmt.Append("WHERE idMeasureObject = @idMeasureObject order by readTime ");
                // This parameter gets its value when it is added. The read methods in
                // BaseSyncCounterRead and BaseVehicleRead instead set theirs by position after
                // PrepareQuery.
                sqlStmt.AddParameter("@idMeasureObject", SqlDbType.Int, idMO);
                sqlStmt.PrepareQuery();
                sqlStmt.Execute();
                while (sqlStmt.Read())
                {
                    BaseSyncCounter synCnt = new BaseSyncCounter();
                    // This field is taken from the idMO argument rather than read from the row,
                    // because the WHERE clause already limits the rows to that id.
                    synCnt.IdMeasureObject = idMO;

                    // GetInt32 throws if idSyncCounter is NULL, so this line requires a non-null
                    // key.
                    int idSyncCounter = sqlStmt.GetInt32(0);

                    // The GetSql calls return SQL null types, so NULL values in these columns are
                    // kept as IsNull values instead of throwing.
                    synCnt.IdSyncCounter = sqlStmt.GetSqlInt32(0);
                    synCnt.ReadTime = sqlStmt.GetSqlDateTime(1);
                    synCnt.Counter = sqlStmt.GetSqlDouble(2);
                    synCnt.WriteTime = sqlStmt.GetSqlDateTime(3);
                    synCnt.IdUser = sqlStmt.GetSqlInt32(4);
                    synCnt.IdSyncType = sqlStmt.GetSqlInt32(5);
                    synCnt.IdCounterType = sqlStmt.GetSqlInt32(6);

                    list.Add(synCnt);

                }
                sqlStmt.Close();
            }
            catch (SqlException sqlException)
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                Logs.Log(Logs.LogLevel.Error, sqlException);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sqlException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            finally
            {
                if (sqlStmt != null)
                    sqlStmt.Close(); 
            }            
            return list;
        }
            
		//****************************************************************
		// Add
		//****************************************************************
		public  bool AddSyncCounter()
		{
            SqlStmt sqlStmt = null;
			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);
				// In stored-procedure mode the Query holds only the procedure name, and the values
				// go through the named parameters below.
				sqlStmt.CommandType = CommandType.StoredProcedure;
				sqlStmt.Query = "addFMSyncCounter";
                // The new id is the procedure's return value, read back into IdSyncCounter.
                sqlStmt.AddParameter("@idSyncCounter", System.Data.SqlDbType.Int, System.Data.ParameterDirection.ReturnValue);
				sqlStmt.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject); 
				sqlStmt.AddParameter("@readTime", SqlDbType.DateTime, ReadTime);
				sqlStmt.AddParameter("@counter", SqlDbType.Float, Counter);
				sqlStmt.AddParameter("@idUser", SqlDbType.Int, IdUser);
				sqlStmt.AddParameter("@idSyncType", SqlDbType.Int, IdSyncType);
				sqlStmt.AddParameter("@idCounterType", SqlDbType.Int, IdCounterType);
				// Execute the command.
				sqlStmt.PrepareQuery(); 			
				sqlStmt.ExecuteNonQuery();  
				// The return value comes back as an object and is unboxed to int. Only
				// SqlException is caught below, so any other exception from this line reaches the
				// caller.
				IdSyncCounter = (int)sqlStmt.GetValue("@idSyncCounter");
				// This method has no finally block, so Close runs only here on success or in the
				// catch block.
				sqlStmt.Close();
			}
			catch(SqlException sqlException)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, sqlException);    		
				TorlafenMessageBox.Show (LC.Localizer["Messages.DbSaveError"] + sqlException.Message, 
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);  		
				return false;
			}  
			// A true result means the insert ran and IdSyncCounter now holds the new key.
			return true;
		}

		//****************************************************************
		// Mod
		//****************************************************************
		public bool ModSyncCounter()
		{
            SqlStmt sqlStmt = null;
			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);
				//
				// Execute the SQL statement.
				//
				sqlStmt.CommandType = CommandType.StoredProcedure;
				// All fields are rewritten, keyed by IdSyncCounter, so load the full row before
				// modifying it.
				sqlStmt.Query = "modFMSyncCounter";
                sqlStmt.AddParameter("@idSyncCounter", SqlDbType.Int, IdSyncCounter);
                sqlStmt.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject); 
                sqlStmt.AddParameter("@readTime", SqlDbType.DateTime, ReadTime);
                sqlStmt.AddParameter("@counter", SqlDbType.Float, Counter);
                sqlStmt.AddParameter("@idUser", SqlDbType.Int, IdUser);
                sqlStmt.AddParameter("@idSyncType", SqlDbType.Int, IdSyncType);
                sqlStmt.AddParameter("@idCounterType", SqlDbType.Int, IdCounterType);
                sqlStmt.PrepareQuery(); 			
	    		// The affected-row count from ExecuteNonQuery is not examined, so an IdSyncCounter
	    		// that matches no row still returns true.
	    		sqlStmt.ExecuteNonQuery(); 
				sqlStmt.Close();
			}
			catch(SqlException sqlException)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, sqlException);    		
				TorlafenMessageBox.Show (LC.Localizer["Messages.DbSaveError"] + sqlException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);  		
				return false;
			}  

			return true;
		}

		//*********************************************************
		// DelSyncCntr
		//*********************************************************
		public bool DelSyncCounter() 
		{
            SqlStmt sqlStmt = null;
			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);

                // Deletes by IdSyncCounter only; the other fields are ignored.
                sqlStmt.Query = "EXEC delFMSyncCounter @idSyncCounter ";

                sqlStmt.AddParameter("@idSyncCounter", SqlDbType.Int, IdSyncCounter);

                sqlStmt.PrepareQuery(); 			
                // As in ModSyncCounter, no row count is checked, so deleting an id that matches no
                // row still returns true.
                sqlStmt.ExecuteNonQuery(); 	
                sqlStmt.Close();
			}
			catch(SqlException sqlException)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, sqlException);    		
				TorlafenMessageBox.Show (LC.Localizer["Messages.DbSaveError"] + sqlException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);  		
				return false;
			}  
			return true;
		}
  	}
}
