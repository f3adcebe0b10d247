/*
 * Writes vehicle types through stored procedures, each call in its own transaction on AGS.SqlConn.
 * AddRecord sends VehicleType and keeps the procedure's output id in IdVehicleType, the key that
 * ModRecord and DelRecord later send back. Every method prepares and begins the transaction,
 * executes, closes the statement and commits. On a SqlException it closes, tries a rollback whose
 * own failure is logged and shown, then logs and reports the SQL error and returns SqlStmt.NullInt
 * or false.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.BaseForms
{
    public class BaseVehicleTypeWriter : BaseVehicleType
    {

        /// <summary>
        /// Returns the new id, or SqlStmt.NullInt on a SQL error; a null VehicleType throws
        /// NullReferenceException, which is not caught.
        /// </summary>
        public int AddRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC addVehicleType @name, @idVehicleType OUTPUT";
                // NChar sized to the current length; for a four-character type the size is 4.
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, VehicleType.Length, VehicleType);
                sp.AddParameter("@idVehicleType", System.Data.SqlDbType.Int, System.Data.ParameterDirection.Output);

                sp.PrepareQueryAndBeginTransaction();
                sp.ExecuteNonQuery();
                // The output is read before Commit; the cast assumes addVehicleType assigned it.
                IdVehicleType = (int)sp.GetValue("@idVehicleType");
                sp.Close();
                // Commit follows Close; the error path likewise closes before Rollback.
                sp.Commit();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                // sp is still null if creating the statement threw, so Close and Rollback are
                // skipped.
                if (sp != null)
                    sp.Close();
                // Rollback is guarded separately so that its failure does not stop the SQL error
                // below from being logged and reported.
                try
                {
                    if (sp != null)
                        sp.Rollback();
                }
                catch (Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                    TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sql_e);
                AGS.MessageBoxShowSqlException(sql_e);
                return SqlStmt.NullInt;
            }
            return IdVehicleType.Value;
        }



        public bool ModRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC modVehicleType @idVehicleType, @name";

                // Positional EXEC: id then name, matching modVehicleType, whereas addVehicleType
                // takes the name first.
                sp.AddParameter("@idVehicleType", System.Data.SqlDbType.Int, IdVehicleType);
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, VehicleType.Length, VehicleType);

                sp.PrepareQueryAndBeginTransaction();

                sp.ExecuteNonQuery();

                sp.Close();
                sp.Commit();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                if (sp != null)
                    sp.Close();
                try
                {
                    if (sp != null)
                        sp.Rollback();
                }
                catch (Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                    TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sql_e);
                AGS.MessageBoxShowSqlException(sql_e);
                return false;
            }
            return true;
        }

        public bool DelRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC delVehicleType @idVehicleType";

                // Only the id goes to delVehicleType; VehicleType is not sent.
                sp.AddParameter("@idVehicleType", System.Data.SqlDbType.Int, IdVehicleType);

                sp.PrepareQueryAndBeginTransaction();

                sp.ExecuteNonQuery();

                sp.Close();
                sp.Commit();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                if (sp != null)
                    sp.Close();
                try
                {
                    if (sp != null)
                        sp.Rollback();
                }
                catch (Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                    TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sql_e);
                AGS.MessageBoxShowSqlException(sql_e);
                return false;
            }
            return true;
        }
    }
}
