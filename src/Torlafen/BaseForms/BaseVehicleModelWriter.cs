/*
 * Writes vehicle models, each linked to a trade mark by IdTradeMark, through stored procedures
 * with one transaction per call on AGS.SqlConn. AddRecord keeps the id that addVehicleModel
 * returns in IdVehicleModel, which ModRecord and DelRecord send as @idModel. The client parameter
 * names @idMark and @idModel carry the IdTradeMark and IdVehicleModel fields. Each method prepares
 * and begins, executes, closes and commits; a SqlException leads to a close, an attempted
 * rollback, and a logged and reported error.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.BaseForms
{
    public class BaseVehicleModelWriter : BaseVehicleModel
    {
        /// <summary>
        /// Returns the new model id, or SqlStmt.NullInt on a SQL error; a null VehicleModel throws
        /// NullReferenceException, which is not caught.
        /// </summary>
        public int AddRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                // Positional order is name, trade mark, output id; modVehicleModel instead takes
                // id, trade mark, name.
                sp.Query = "EXEC addVehicleModel @name, @idMark, @idModel OUTPUT";
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, VehicleModel.Length, VehicleModel);
                sp.AddParameter("@idMark", System.Data.SqlDbType.Int, IdTradeMark);                
                sp.AddParameter("@idModel", System.Data.SqlDbType.Int, System.Data.ParameterDirection.Output);

                sp.PrepareQueryAndBeginTransaction();
                sp.ExecuteNonQuery();
                // Read before Commit; the cast assumes the procedure set @idModel.
                IdVehicleModel = (int)sp.GetValue("@idModel");
                sp.Close();
                // Commit comes after Close, and the catch mirrors that by closing before Rollback.
                sp.Commit();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                // sp is still null if the SqlException came from creating the statement, leaving
                // nothing to close or roll back.
                if (sp != null)
                    sp.Close();
                // Rollback has its own catch, so its failure is reported without stopping the SQL
                // error from being logged and reported below.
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
            return IdVehicleModel.Value;
        }



        public bool ModRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC modVehicleModel @idModel, @idMark, @name";

                sp.AddParameter("@idModel", System.Data.SqlDbType.Int, IdVehicleModel);
                sp.AddParameter("@idMark", System.Data.SqlDbType.Int, IdTradeMark);    
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, VehicleModel.Length, VehicleModel);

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
                sp.Query = "EXEC delVehicleModel @idModel";

                // Only IdVehicleModel is sent; IdTradeMark and the name play no part in the delete
                // call.
                sp.AddParameter("@idModel", System.Data.SqlDbType.Int, IdVehicleModel);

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
