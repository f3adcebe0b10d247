/*
 * Loads one vehicle's base data, and separately its list of type names, from the tables linked to
 * a measure object. Read joins the measure object, vehicle, make and model rows into the inherited
 * fields. ReadTags fills VehicleTags from the tag and type tables. Neither method calls the other,
 * so a caller that needs both must call each one. Both open a SqlStmt on the shared AGS.SqlConn,
 * set the id by position, close the statement in the try and again in finally, and on a
 * SqlException log it, show a message box and return false.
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
    public class BaseVehicleRead : BaseVehicle
    {
        //****************************************************************
        // Read
        //****************************************************************	
        public bool Read(int idMObj)
        {
            // The id is set before the query, so it keeps the requested value even if the read
            // fails. When no row matches, the other fields keep their earlier values and the
            // method still returns true.
            IdMeasureObject = idMObj;
            SqlStmt sqlStmt = null;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);         
                sqlStmt.InitQuery();
                // Unlike the other text columns, a.name and b.globalID are not RTRIMmed in SQL.
                // They are trimmed in C# with Trim, which also strips leading spaces.
                sqlStmt.Append( "SELECT a.name, a.idOwner, b.globalID, RTRIM(c.Name), RTRIM(d.Name),  " );
                sqlStmt.Append("       RTRIM(b.vin), RTRIM(b.engineNr), RTRIM(b.fuelCard), RTRIM(b.warrantyCard), RTRIM(b.registrationNr), b.idFuel, b.registrationCard, b.engCapacity, b.insuranceNr ");  
                // The inner join requires a MOVehicles row; the LEFT JOINs leave the make and
                // model NULL when they are missing.
                sqlStmt.Append( "FROM MeasureObjects a JOIN MOVehicles b ON a.idMeasureObject = b.idMeasureObject " );
                sqlStmt.Append("LEFT JOIN TradeMark c ON b.idMark = c.idMark " );
                sqlStmt.Append("LEFT JOIN VehicleModels d ON b.idModel = d.idModel " );
                sqlStmt.Append("WHERE a.idMeasureObject = @idMObject " );
                sqlStmt.AddParameter("@idMObject",SqlDbType.Int); 
                sqlStmt.PrepareQuery();
                sqlStmt.SetValue(0,idMObj);			
                sqlStmt.Execute();
                if(sqlStmt.Read())
                {
                    // GetString throws on NULL, so name and globalID must be non-null for this
                    // read to succeed.
                    UniqName = sqlStmt.GetString(0).Trim();
                    // GetInt32 likewise throws if idOwner is NULL.
                    IdOwner = sqlStmt.GetInt32 (1);
                    GlobalID = sqlStmt.GetString(2).Trim ();
                    // Make and model are read with GetSqlString, so a missing LEFT JOIN match is
                    // kept as a null SqlString rather than throwing.
                    TradeMark = sqlStmt.GetSqlString (3);
                    ModelName = sqlStmt.GetSqlString(4);
                    Vin = sqlStmt.GetSqlString (5);
                    EngineNr = sqlStmt.GetSqlString (6);
                    FuelCard = sqlStmt.GetSqlString(7);
                    WarrantyCard = sqlStmt.GetSqlString(8);
                    RegistrationNr = sqlStmt.GetSqlString(9);
                    // idFuel is read as a 16-bit value, while engCapacity is read as a 32-bit
                    // value.
                    IdFuel = sqlStmt.GetSqlInt16(10);
                    // The registrationCard column is stored in NrEvidence.
                    NrEvidence = sqlStmt.GetSqlString(11);
                    EngineCapacity = sqlStmt.GetSqlInt32(12);
                    InsuranceNr = sqlStmt.GetSqlString(13);
                }
                sqlStmt.Close();
            }
            catch(SqlException sqlException)
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                Logs.Log(Logs.LogLevel.Error, sqlException);
                TorlafenMessageBox.Show (LC.Localizer["Messages.DbReadError"] + sqlException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error); 
                return false;
            }
            finally
            {
                if(sqlStmt!=null)
                    sqlStmt.Close();    
            }            
            return true;
        } 

        /// <summary>
        /// Replaces VehicleTags with the type names linked to the vehicle. The list is cleared only
        /// after the query succeeds.
        /// </summary>
        public bool ReadTags(int idMObj) 
        {  
            Torlafen.DBTools.SqlStmt sqlStmt = null;
            try
            {
                sqlStmt = new Torlafen.DBTools.SqlStmt(Torlafen.Kernel.AGS.SqlConn);         
                sqlStmt.InitQuery(); 
                // The join starts from MOVehicles, so a measure object without a vehicle row
                // matches nothing, and VehicleTags is left empty.
                sqlStmt.Query = "SELECT b.idVehicleType, RTRIM(c.name) " +
                    "FROM MOVehicles a JOIN VehicleTags b ON a.idMeasureObject = b.idMeasureObject " +
                    "  JOIN VehicleTypes c ON b.idVehicleType = c.idVehicleType " +
                    "WHERE a.idMeasureObject = @idMObject ";
                sqlStmt.AddParameter("@idMObject", SqlDbType.Int); 
                sqlStmt.PrepareQuery();
                // The value is set by position 0 after PrepareQuery, which matches the single
                // declared parameter.
                sqlStmt.SetValue(0, idMObj);			
                sqlStmt.Execute();
                // Each call rebuilds the list from scratch, so repeated calls do not pile up
                // entries. Tag rows that repeat a type in the table are still each added.
                VehicleTags.Clear ();
                while (sqlStmt.Read())
                {
                    // A NULL name would become the text "Null", since SqlString.ToString is called
                    // directly.
                    VehicleTags.Add(sqlStmt.GetSqlString(1).ToString ());
                }
                sqlStmt.Close();
            }
            catch(SqlException sqlException)
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                Logs.Log(Logs.LogLevel.Error, sqlException);
                TorlafenMessageBox.Show (LC.Localizer["Messages.DbReadError"] + sqlException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error); 
                return false;
                }
            finally
            {
                if(sqlStmt!=null)
                    sqlStmt.Close();    
            }            
            return true;
        }
    }
}
