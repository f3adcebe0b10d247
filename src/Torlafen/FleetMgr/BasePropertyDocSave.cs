/*
 * Inserts a new property document and the records tied to it in one transaction. The constructor
 * fixes type, supervisor, measure object and optional predecessor. Save stamps the creation time,
 * calls addPropertyDoc, takes the new id from its output parameter, and stores the equipment list
 * under that id. For document types 1 and 2 it also sets or clears the vehicle's MPK. A
 * SqlException is logged, shown as a localized save error and returns false, while finally rolls
 * back anything not committed.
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
	// Add
	//**************************************************************
	public class BasePropertyDocSave : BasePropertyDoc
	{
		/// <summary>
		/// Marks the object as new. When a predecessor is given, it keeps both the object and its
		/// id; prevDoc must then already have an IdPropertyDoc, since its Value is read here.
		/// </summary>
		public BasePropertyDocSave(EDocType dtype, int idSupervisor, int idMO, BasePropertyDoc prevDoc )
		{
			IsNewDoc = true;
			DocType = (short)dtype;
			IdSupervisor = idSupervisor;
            IdMeasureObject = idMO; 
			if(prevDoc  != null)
            {
			    PrevDoc = prevDoc;
                PrevPropertyDoc = prevDoc.IdPropertyDoc.Value; 
            }
		}
		public override bool Save()
		{
            // The creation time is taken in UTC when Save runs, not when the object is built.
            DateCreate = DateTime.Now.ToUniversalTime();
            SqlStmt sqlStmt = null;          
			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);
				sqlStmt.BeginTransaction();  		
				sqlStmt.Query = "EXEC addPropertyDoc "+
					"@dateCreate,@docNr,@docNrTxt,@place,@date,@docType,@idSupervisor,@idWorker, " +
					"@idMeasureObject,@prevPropertyDoc,@info,@meter,@idPropertyDoc OUTPUT,@fuelLevel,@idMpk ";
				sqlStmt.AddParameter("@dateCreate",SqlDbType.DateTime,DateCreate); 
				sqlStmt.AddParameter("@docNr", SqlDbType.Int, DocNr);
				sqlStmt.AddParameter("@docNrTxt", SqlDbType.NChar, SqlStmt.LongNameLen, DocNrTxt);
				sqlStmt.AddParameter("@place", SqlDbType.NChar, SqlStmt.LongNameLen, Place);
				sqlStmt.AddParameter("@date", SqlDbType.DateTime, Date);
				sqlStmt.AddParameter("@docType", SqlDbType.SmallInt, DocType);
				sqlStmt.AddParameter("@idSupervisor", SqlDbType.Int, IdSupervisor);
				sqlStmt.AddParameter("@idWorker", SqlDbType.Int, IdWorker);
				sqlStmt.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject);
				sqlStmt.AddParameter("@prevPropertyDoc", SqlDbType.Int, PrevPropertyDoc);
                sqlStmt.AddParameter("@info", SqlDbType.Text, SqlStmt.InfoTextLen, Info);
				sqlStmt.AddParameter("@meter", SqlDbType.Real, Meter);    
				sqlStmt.AddParameter("@idPropertyDoc", SqlDbType.Int, ParameterDirection.Output);
				sqlStmt.AddParameter("@fuelLevel", SqlDbType.Real, FuelLevel);    
                sqlStmt.AddParameter("@idMPK", SqlDbType.Int, IdMpk);    

				sqlStmt.PrepareQuery(); 			
				sqlStmt.ExecuteNonQuery();  
                // The id generated by addPropertyDoc comes back through the OUTPUT parameter and
                // is stored before the equipment rows, which are inserted under it.
                IdPropertyDoc = (SqlInt32)(int)sqlStmt.GetValue("@idPropertyDoc"); 
                //
				// Ukladanie vybavenia pri premnik
				//
				sqlStmt.Reset();  
				if(IdEquipmentCnt >0)
				{
					sqlStmt.Query = "EXEC addPropDocEquipment @idPropertyDoc,@idEquipment";
		   			sqlStmt.AddParameter("@idPropertyDoc", SqlDbType.Int, IdPropertyDoc);  
		   			sqlStmt.AddParameter("@idEquipment", SqlDbType.Int); 
				    sqlStmt.PrepareQuery(); 	
                    // The prepared statement is reused, changing only @idEquipment for each
                    // element of IdEquipment.
                    for (int i=0; i < IdEquipment.Length; i++) 
					{
						sqlStmt.SetValue("@idEquipment", IdEquipment[i]);
   						sqlStmt.ExecuteNonQuery(); 
					}
				}
                //
                // Ak ide o montaz MPK 
                //
                if (DocType.IsNull == false && DocType.Value == 1 && !IdMpk.IsNull)
                {
                    // Type 1 with an MPK on this document assigns that MPK to the vehicle given by
                    // IdMeasureObject, recording the current user and computer name.
                    sqlStmt.Reset();
                    sqlStmt.Query = "EXEC setVehicleMpk @idVehicle, @idMpk, @idUser, @machineName ";
                    sqlStmt.AddParameter("@idVehicle", SqlDbType.Int, IdMeasureObject);
                    sqlStmt.AddParameter("@idMpk", SqlDbType.Int, IdMpk);
                    sqlStmt.AddParameter("@idUser", SqlDbType.Int, AGS.Glob.User.IdDbUser);
                    sqlStmt.AddParameter("@machineName", SqlDbType.NVarChar, 50, AGS.ComputerName);
                    sqlStmt.ExecuteNonQuery();
                }
                if (DocType.IsNull == false && DocType.Value == 2 && PrevDoc != null && !PrevDoc.IdMpk.IsNull)
                {
                    // Type 2 clears the vehicle's MPK only when the predecessor document carried
                    // one; without PrevDoc nothing is cleared.
                    sqlStmt.Reset();
                    sqlStmt.Query = "EXEC clearVehicleMpk @idVehicle, @idUser, @machineName ";
                    sqlStmt.AddParameter("@idVehicle", SqlDbType.Int, IdMeasureObject);
                    sqlStmt.AddParameter("@idUser", SqlDbType.Int, AGS.Glob.User.IdDbUser);
                    sqlStmt.AddParameter("@machineName", SqlDbType.NVarChar, 50, AGS.ComputerName);
                    sqlStmt.ExecuteNonQuery();
                }
				sqlStmt.Close();
				sqlStmt.Commit();
                // Nulling the statement after Commit keeps finally from rolling back; after an
                // exception it stays set, so finally closes and rolls back.
                sqlStmt = null;
			}
			catch(SqlException sqlException)
			{
				Logs.Log(Logs.LogLevel.Error, sqlException);    		
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + 
					sqlException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, 
					MessageBoxIconA.Error);  		
				return false;
			}  
			finally
			{
                if (sqlStmt != null)
                {
                    sqlStmt.Close();	
                    sqlStmt.Rollback(); 
                }
			}
			return true;
		}
	}
}
