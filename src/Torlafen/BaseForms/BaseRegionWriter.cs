/*
 * Writes region records, each tied to a country by IdCountry, through stored procedures that run
 * in one transaction per call on AGS.SqlConn. Every method prepares a SqlStmt while beginning the
 * transaction, executes, closes the statement and commits. AddRecord keeps the returned id in
 * IdRegion for later ModRecord and DelRecord calls. On a SqlException the statement is closed and
 * a rollback is tried; a rollback failure is logged and shown under a localized title, and the SQL
 * error is then logged and reported as well.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.BaseForms
{
    public class BaseRegionWriter : BaseRegion
    {
        /// <summary>
        /// Returns the new region id, or SqlStmt.NullInt after a SQL error; a null Region throws
        /// NullReferenceException, which is not caught.
        /// </summary>
        public int AddRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                // Arguments go by position: name, country, then the output id, so reordering here
                // changes what addRegion receives.
                sp.Query = "EXEC addRegion @name, @idCountry, @idRegion OUTPUT";
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, Region.Length, Region);
                sp.AddParameter("@idCountry", System.Data.SqlDbType.Int, IdCountry);
                sp.AddParameter("@idRegion", System.Data.SqlDbType.Int, System.Data.ParameterDirection.Output);

                sp.PrepareQueryAndBeginTransaction();
                sp.ExecuteNonQuery();
                // Read before Commit, while the transaction is still open; the cast assumes the
                // procedure set the output.
                IdRegion = (int)sp.GetValue("@idRegion");
                sp.Close();
                // Close precedes Commit, and the catch likewise closes before rolling back.
                sp.Commit();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                // sp is still null if the SqlException came from creating the statement, and then
                // there is nothing to close or roll back.
                if (sp != null)
                    sp.Close();
                // A Rollback failure is reported but swallowed, so the original SQL error below is
                // still logged and reported.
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
            return IdRegion.Value;
        }



        public bool ModRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                // The order differs from addRegion: id, country, name, matching modRegion's
                // positional parameters.
                sp.Query = "EXEC modRegion @idRegion, @idCountry, @name";

                sp.AddParameter("@idRegion", System.Data.SqlDbType.Int, IdRegion);
                sp.AddParameter("@idCountry", System.Data.SqlDbType.Int, IdCountry);
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, Region.Length, Region);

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
                sp.Query = "EXEC delRegion @idRegion";

                sp.AddParameter("@idRegion", System.Data.SqlDbType.Int, IdRegion);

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
