/*
 * Decides whether a vehicle's database record may be deleted, must be archived, or must be kept,
 * and then carries out that decision. It checks what still refers to the vehicle: parameters,
 * sensors, measured data, fleet expense and event rows, and eToll status. Each check runs a
 * SqlStmt on AGS.SqlConn and returns true or false, or null after a SqlException has been logged
 * and shown to the user. DelVehicleWithConfirm runs these checks in a fixed order, asks the user
 * to confirm, calls Delete or Archive, and on success posts a card-file message through
 * AGS.CliConn. Every query and message uses IdMeasureObject, which the constructor sets.
 */
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using BradeZa;
using System.Data.SqlTypes;
using Torlafen.DBTools;
using FentaTo.Log;
using Torlafen.Kernel;
using Shared.Communication3;
using Torlafen.LangTools;
using Torlafen.Devices;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Class of vehicle for delete opperation
    /// </summary>
    public class BaseVehiclesDel : BaseVehicles
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mo">IdMeasureObject</param>
        public BaseVehiclesDel(int mo)
        {
            // Every query in the class binds this id, and DelVehicleWithConfirm and Archive read
            // IdMeasureObject.Value, so it must hold a value before any of them is called.
            IdMeasureObject = mo;
        }

        /// <summary>
        /// Delete vehicle
        /// </summary>
        /// <param name="withParameters">Delete is perform with parameters</param>
        /// <returns>If opperation was successfull or not.</returns>
        public bool Delete(bool withParameters)
        {
            // Declared outside the try so that the catch block can close a statement that failed
            // partway through.
            SqlStmt st = null;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                st.Query = "EXEC delVehicle @idMeasureObject, @delParams";
                st.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject);
                // The bool becomes a SQL bit (true gives 1, false gives 0) for the delVehicle
                // procedure; what the procedure removes for each value is decided in the database.
                st.AddParameter("@delParams", SqlDbType.Bit, withParameters ? 1 : 0);
                st.PrepareQuery();
                st.ExecuteNonQuery();
                // Closed here on success; the catch closes it on failure. Only SqlException is
                // caught, so any other exception reaches the caller.
                st.Close();
            }
            catch (SqlException ex)
            {
                if (st != null)
                    st.Close();
                // A failure is logged, shown in a message box with the database error text, and
                // reported to the caller as false.
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Archive vehicle
        /// </summary>
        /// <returns>If opperation was successfull or not.</returns>
        public bool Archive()
        {
            // Unlike the other methods, this one takes the connection itself, and the finally
            // block hands it back through AGS.SqlConnMgr.Unlock whether archiving succeeds or
            // throws a SqlException.
            System.Data.SqlClient.SqlConnection sqlConn = null;
            try
            {
                sqlConn = AGS.SqlConn;
                // Archiving is done through the BradeZa vehicle object for this id, not through a
                // SQL statement built here.
                var veh = BradeZa.BradeZa.CreateInstance(sqlConn).GetVehicle(IdMeasureObject.Value);
                veh.MoveToArchive();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // If AGS.SqlConn throws, sqlConn stays null and nothing is unlocked.
                if (sqlConn != null)
                    AGS.SqlConnMgr.Unlock(sqlConn);
            }
            return true;
        }

        /// <summary>
        /// Restore vehicle
        /// </summary>
        /// <returns>If opperation was successfull or not.</returns>
        public bool Restore()
        {
            SqlStmt st = null;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                // Passes only the id to the restoreVehicle procedure; nothing in this class calls
                // Restore.
                st.Query = "EXEC restoreVehicle @idMeasureObject";
                st.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject);
                st.PrepareQuery();
                st.ExecuteNonQuery();
                st.Close();
            }
            catch (SqlException ex)
            {
                if (st != null)
                    st.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Vehicle has any parameters
        /// </summary>
        /// <returns>True - has, False - hasn't, NULL - on error</returns>
        public bool? HasParameters()
        {
            SqlStmt st = null;
            bool found = false;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                // COUNT(*) returns one row even when nothing matches, so the result depends on the
                // count, not on whether a row exists.
                st.Query = "SELECT COUNT(*) FROM Parameters WHERE idMeasureObject = @idMeasureObject";
                st.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject);
                st.PrepareQuery();
                st.Execute();

                // The && short-circuits, so no row gives false. Otherwise a count of 0 gives false
                // and, for example, 3 gives true.
                found = st.Read() && st.GetInt32(0) > 0;
                st.Close();
            }
            catch (SqlException ex)
            {
                if (st != null)
                    st.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // Null tells callers the check itself failed, which is different from a plain
                // false.
                return null;
            }
            return found;
        }

        /// <summary>
        /// Vehicle has any sensors
        /// </summary>
        /// <returns>True - has, False - hasn't, NULL - on error</returns>
        public bool? HasSensors()
        {
            SqlStmt st = null;
            bool found = false;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                // Counts the same rows as HasParameters but only those with idSensor set, so a
                // vehicle can have parameters and still have no sensors.
                st.Query = "SELECT COUNT(*) FROM Parameters WHERE idMeasureObject = @idMeasureObject AND idSensor IS NOT NULL ";
                st.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject);
                st.PrepareQuery();
                st.Execute();

                found = st.Read() && st.GetInt32(0) > 0;
                st.Close();
            }
            catch (SqlException ex)
            {
                if (st != null)
                    st.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            return found;
        }

        /// <summary>
        /// Vehicle has any data
        /// </summary>
        /// <returns>True - has, False - hasn't, NULL - on error</returns>
        public bool? HasData()
        {
            SqlStmt st = null;
            SqlStmt st2 = null;
            bool found = false;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                // Lists each of the vehicle's parameters with its type; the type decides which
                // data table is checked next.
                st.Query = "SELECT idParameter, idParamType FROM Parameters WHERE idMeasureObject = @idMeasureObject ";
                st.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject);
                st.PrepareQuery();
                st.Execute();

                // A second statement is opened on AGS.SqlConn while st's reader is still being
                // read, and it is reused for every parameter.
                st2 = new SqlStmt(AGS.SqlConn);
                // Stops at the first parameter whose data table has rows, so true means at least
                // one table holds data and later parameters are never queried.
                while (!found && st.Read()) 
                {
                    int idParameter = st.GetInt32(0);
                    ParamTypes paramType = (ParamTypes)st.GetInt32(1);

                    // Resets the query text so that each iteration builds its own SELECT.
                    st2.InitQuery();
                    if (paramType == ParamTypes.ptInCard)
                    {
                        // Card-type data is counted by vehicle id, not by parameter id, so it
                        // covers the whole vehicle. Both values are ints placed into the text by
                        // AppendFormat.
                        st2.AppendFormat("SELECT COUNT(*) FROM {0} WHERE idMeasureObject = {1} ", AGS.GetTableName(paramType), IdMeasureObject);
                    }
                    else if (paramType != ParamTypes.ptGeozones && paramType != ParamTypes.ptRFID
                        && paramType != ParamTypes.ptGPS && paramType != ParamTypes.ptRFIDEvents)
                    {
                        // Geozone, RFID, GPS and RFID-event parameters skip this count through the
                        // else/continue. A vehicle whose only parameters are of those types
                        // therefore gets false.
                        st2.AppendFormat("SELECT COUNT(*) FROM {0} WHERE idParameter = {1} ", AGS.GetTableName(paramType), idParameter);
                    }
                    else { continue; }

                    st2.PrepareQuery();
                    st2.Execute();
                    found = st2.Read() && st2.GetInt32(0) > 0;
                    // Only the reader is closed, so st2 can run the next parameter's query; it is
                    // fully closed after the loop.
                    st2.CloseReader();

                }
                st2.Close();
                st.Close();
            }
            catch (SqlException ex)
            {
                if (st != null)
                    st.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            return found;
        }

        /// <summary>
        /// Vehicle has any data
        /// </summary>
        /// <returns>True - has, False - hasn't, NULL - on error</returns>
        public bool? HasData2()
        {
            SqlStmt st = null;
            SqlStmt st2 = null;
            bool found = false;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                st.Query = "SELECT idParameter, idParamType FROM Parameters WHERE idMeasureObject = @idMeasureObject ";
                st.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject);
                st.PrepareQuery();
                st.Execute();

                st2 = new SqlStmt(AGS.SqlConn);
                while (!found && st.Read())
                {
                    int idParameter = st.GetInt32(0);
                    int paramType = st.GetInt32(1);

                    st2.InitQuery();
                    // Unlike HasData, every parameter type is counted by idParameter in its own
                    // table, with no type skipped and no special case for card data. Nothing in
                    // this class calls it.
                    st2.AppendFormat("SELECT COUNT(*) FROM {0} WHERE idParameter = {1} ", AGS.GetTableName((ParamTypes)paramType), idParameter);

                    st2.PrepareQuery();
                    st2.Execute();
                    found = st2.Read() && st2.GetInt32(0) > 0;
                    st2.CloseReader();

                }
                st2.Close();
                st.Close();
            }
            catch (SqlException ex)
            {
                if (st != null)
                    st.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            return found;
        }

        /// <summary>
        /// Vehicle is member of flit
        /// </summary>
        /// <returns>True - is, False - isn't, NULL - on error</returns>
        public bool? HasFleetRelations()
        {
            SqlStmt st = null;
            bool res = false;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                // The vehicle counts as a fleet member if it has rows in either FMVehicleExpenses
                // or FMVehicleEvents.
                st.Query = "SELECT COUNT(*) FROM FMVehicleExpenses WHERE idVehicle = @idMeasureObject ";
                st.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject);
                st.PrepareQuery();
                st.Execute();

                res = st.Read() && st.GetInt32(0) > 0; 
                // The reader must be closed before the same statement runs again for the events
                // table.
                st.CloseReader();

                // The events table is queried only when no expense rows were found. The new query
                // reuses the @idMeasureObject parameter already added to this statement.
                if (!res)
                {
                    st.Query = "SELECT COUNT(*) FROM FMVehicleEvents WHERE idVehicle = @idMeasureObject ";
                    st.PrepareQuery();
                    st.Execute();

                    res = st.Read() && st.GetInt32(0) > 0; 
                }

                st.Close();
            }
            catch (SqlException ex)
            {
                if (st != null)
                    st.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            return res;
        }
        
        /// <summary>
        /// Delete vehicle with confirmation
        /// </summary>
        /// <param name="confirmText">Confirmation text</param>
        /// <returns>If opperation was successfull or not.</returns>
        public bool DelVehicleWithConfirm(string confirmText)
        {
            // Starts as false, so every early return reports that nothing was deleted or archived.
            bool success = false;

            // The fleet check runs first because its result is needed on every path. On error the
            // method stops silently, as the check has already shown a message.
            bool? hasFleetRelations = HasFleetRelations();
            if (!hasFleetRelations.HasValue)
                return success;

            //dohledani parametru
            bool? hasParams = HasParameters();
            // Direct deletion without parameters happens only when HasParameters returned false
            // and there are no fleet relations. If HasParameters returned null, this is skipped
            // and the sensor check runs.
            if ( hasParams.HasValue && !hasParams.Value && !hasFleetRelations.Value )
            {
                //potvrzovaci hlaska bez parametru
                if (TorlafenMessageBox.Show(confirmText, LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                {
                    // Passes false as the delVehicle bit, since there are no parameters.
                    if (Delete(false))
                    {
                        // After a delete, other clients are told through a card-file packet of
                        // type mtDel for cfActVehicle, carrying the vehicle id and this
                        // application's token.
                        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.cfActVehicle, ModTypes.mtDel, IdMeasureObject.Value, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
                        success = true;
                    }
                }
                return success;
            }

            //dohledani senzoru
            hasParams = HasSensors();
            // Attached sensors block both delete and archive, and the user is told to disconnect
            // them. A null result from HasSensors does not block and falls through to the data
            // checks.
            if (hasParams.HasValue && hasParams.Value)
            { //je odpojte od senzoru
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.DelArchVehDisconSens"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                return success;
            }

            //dohledani dat
            hasParams = HasData();
            //DEF E-Toll
            bool? hasETollData = HasETollData();
            //DEF E-Toll
            if ((!hasParams.HasValue || !hasETollData.HasValue) && hasParams != true && hasETollData != true)
                return success;

            // Archiving is chosen when either check found rows; a single positive check is enough to
            // archive, even when the other check failed.
            if ((hasParams.HasValue && hasParams.Value) || (hasETollData.HasValue && hasETollData.Value) ) // kvuli pripadnym detailnim datum v karte //DEF E-Toll
            {//potvrzovaci hlaska archivace
                // The archive prompt uses a fixed localized text instead of confirmText.
                if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.ConfirmVehArchive"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                {
                    if (Archive())
                    {
                        // Archiving posts mtEdit rather than mtDel, since the vehicle record stays
                        // in the database.
                        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.cfActVehicle, ModTypes.mtEdit, IdMeasureObject.Value, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
                        success = true;
                    }

                }
            }
            else
            {
                //nejsou zadna data - smazat
            
                if (hasFleetRelations.Value)
                { // nelze mazat vozidlo, ktere je nekde vedene a ma ukoncene tankovani MAE99999 //DEF 41635
                    //hodit hlasku ze je potreba nejprve odeslat zpravu PMC_VEH_EXP_REQ pro bezny exporty a prip PCM_EVENT_EXP_REQ pro urceny eventy (export ukoncenych zaznamu);
                    TorlafenMessageBox.Show(LC.Localizer["CardFiles.DelArchVehDelFleet"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                    // Reached when there is no data or eToll status but the vehicle has fleet
                    // expense or event rows; deletion is refused with an information message.
                    return success;
                }
            
                //potvrzovaci hlaska
                if (TorlafenMessageBox.Show(confirmText, LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                {
                    // This branch runs only when HasData and HasETollData both returned false and
                    // there are no fleet relations, which means the vehicle got past the parameter
                    // branch above. Delete is therefore called with the parameter bit set to true.
                    if (Delete(true))
                    {
                        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.cfActVehicle, ModTypes.mtDel, IdMeasureObject.Value, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
                        success = true;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Vehicle has eToll data
        /// </summary>
        /// <returns>True - has, False - hasn't, NULL - on error</returns>
        public bool? HasETollData()
        {
            SqlStmt st = null;
            bool found = false;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                // Any matching row counts. The value read is not used, only whether a first row
                // exists.
                st.Query = "SELECT vehicleId FROM eTollStatus WHERE vehicleId = @idMeasureObject ";
                st.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasureObject);
                st.PrepareQuery();
                st.Execute();

                found = st.Read();
                st.Close();
            }
            catch (SqlException ex)
            {
                if (st != null)
                    st.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            return found;
        }
    }  // class BaseVehiclesDel
}  // master namespace
