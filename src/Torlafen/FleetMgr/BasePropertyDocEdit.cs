/*
 * Updates an existing property document and deletes documents, as two BasePropertyDoc subclasses
 * that override Save. BasePropertyDocEdit copies a loaded document, then its Save updates the
 * header and replaces the whole equipment list inside one transaction. BasePropertyDocDel needs
 * only an id and runs one delete call without a transaction. Both log a SqlException, show a
 * localized message box and return false instead of rethrowing.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;


using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.FleetMgr
{
	//**************************************************************
	// Modify
	//**************************************************************
	public class BasePropertyDocEdit : BasePropertyDoc
	{
		/// <summary>
		/// Copies each field from the source so the edit starts from its current state; IsNewDoc is
		/// false and PrevDoc null because this object only updates an existing row.
		/// </summary>
		public BasePropertyDocEdit(BasePropertyDoc doc)
		{
			IdPropertyDoc = doc.IdPropertyDoc;
			DateCreate = (SqlDateTime)doc.DateCreate;
			DocNr = doc.DocNr;
			DocNrTxt = doc.DocNrTxt;
			Place = doc.Place;
			Date = doc.Date;
			DocType = doc.DocType;
			IdSupervisor = doc.IdSupervisor;
			IdWorker = doc.IdWorker;
			IdMeasureObject = doc.IdMeasureObject;
			PrevPropertyDoc = doc.PrevPropertyDoc;
			Info = doc.Info;
			// The modification stamp is taken in UTC when the object is built, not when Save runs.
			DateModif = (SqlDateTime)DateTime.Now.ToUniversalTime();
			Meter = doc.Meter;
			FuelLevel = doc.FuelLevel;
			// Cloning gives this copy its own array, so equipment changes here leave the source
			// document's array untouched; a null source array throws here.
			IdEquipment = (int[])doc.IdEquipment.Clone();
			IdEquipmentCnt = doc.IdEquipmentCnt;
            IdMpk = doc.IdMpk;
            IsNewDoc = false;
            PrevDoc = null;

		}

		public override bool Save()
		{
			//Transaction
            SqlStmt sqlStmt = null;
			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);  					
				// Header update, equipment delete and equipment re-insert all run before Commit,
				// so a SqlException in any step reaches the Rollback in finally.
				sqlStmt.BeginTransaction();  	
				sqlStmt.Query = "EXEC modPropertyDoc "+
					"@idPropertyDoc,@place,@date,@info,@meter,@dateModif,@fuelLevel";
   				sqlStmt.AddParameter("@idPropertyDoc", SqlDbType.Int, IdPropertyDoc);    
				sqlStmt.AddParameter("@place", SqlDbType.NChar, SqlStmt.LongNameLen, Place);
				sqlStmt.AddParameter("@date", SqlDbType.DateTime, Date);
				sqlStmt.AddParameter("@info", SqlDbType.Text, SqlStmt.InfoTextLen, Info);
				sqlStmt.AddParameter("@meter", SqlDbType.Real, Meter); 
    			sqlStmt.AddParameter("@dateModif", SqlDbType.DateTime, DateModif);   
				sqlStmt.AddParameter("@fuelLevel", SqlDbType.Real, FuelLevel); 
				sqlStmt.PrepareQuery(); 			
				sqlStmt.ExecuteNonQuery();  

				sqlStmt.Reset();
				//
				// modifikacia vybavenia
				//
				sqlStmt.Query = "EXEC delPropDocEquipment @idPropertyDoc";
   				// Deleting every equipment row and re-adding the current ones makes the stored set
   				// match the first IdEquipmentCnt entries; with a count of 0 the document ends with
   				// no equipment.
   				sqlStmt.AddParameter("@idPropertyDoc",SqlDbType.Int,IdPropertyDoc);  
    		    sqlStmt.PrepareQuery(); 	
    		    sqlStmt.ExecuteNonQuery(); 	

				sqlStmt.Reset(); 
				if(IdEquipmentCnt >0)
				{
					sqlStmt.Query = "EXEC addPropDocEquipment @idPropertyDoc,@idEquipment";
		   			sqlStmt.AddParameter("@idPropertyDoc",SqlDbType.Int,IdPropertyDoc);  
		   			sqlStmt.AddParameter("@idEquipment", SqlDbType.Int); 
				    sqlStmt.PrepareQuery(); 	
                    // Prepared once, the statement changes only @idEquipment per row; for example
                    // IdEquipmentCnt 3 runs addPropDocEquipment three times with IdEquipment[0],
                    // [1] and [2].
                    for(int i=0; i<IdEquipmentCnt; i++) 
					{
						sqlStmt.SetValue("@idEquipment",IdEquipment[i]);
						sqlStmt.ExecuteNonQuery(); 
					}
				}

 				sqlStmt.Close();
				sqlStmt.Commit();
                // Clearing the reference after Commit keeps finally from rolling back a successful
                // save.
                sqlStmt = null;
			}
			catch(SqlException sqlException)
			{
				// The reference stays set here, so finally closes again and rolls back the open
				// transaction.
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, sqlException);    		
			 	TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + 
					sqlException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, 
					MessageBoxIconA.Error);  		
				return false;
			}  
			finally
			{
                if(sqlStmt != null)
                {
                    sqlStmt.Close();	
			        sqlStmt.Rollback();
                }
			}
			return true;
		}
	}

	//*************************************************************
	// Delete
	//*************************************************************
	public class BasePropertyDocDel : BasePropertyDoc
	{
		public  BasePropertyDocDel (int id)
		{
			IdPropertyDoc = id;
		}

        /// <summary>
        /// Deletes by IdPropertyDoc alone; no other field is used.
        /// </summary>
        public override bool Save()
		{
		    SqlStmt sqlStmt = null;
			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn); 
				sqlStmt.Query = "EXEC delPropertyDoc @idPropertyDoc";
   				sqlStmt.AddParameter("@idPropertyDoc",SqlDbType.Int, IdPropertyDoc);    
				sqlStmt.PrepareQuery(); 	
	    		sqlStmt.ExecuteNonQuery(); 	
				sqlStmt.Close();
			}
			catch(SqlException sqlException)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, sqlException );    		
				TorlafenMessageBox.Show (LC.Localizer["Messages.DbSaveError"] + sqlException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);  		
				return false;
			}  
			return true;
		}  		
	}
}
