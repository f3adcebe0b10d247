/*
 * Writes country records (name, code, English name) through stored procedures, each call inside
 * its own transaction on AGS.SqlConn. Every method builds a SqlStmt, binds the inherited fields,
 * prepares while beginning the transaction, executes, then closes the statement and commits.
 * AddRecord stores the id the procedure returns in IdCountry, which ModRecord and DelRecord then
 * send to find the row. On a SqlException the statement is closed and a rollback is tried; a
 * failure in that rollback is logged and shown under the localized Messages.SqlError title, and
 * then the original SQL error is logged and reported as well.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.BaseForms
{
    public class BaseCauntryWriter : BaseCauntry
    {
      
        /// <summary>
        /// Returns the new country id, or SqlStmt.NullInt after a SQL error; a null Country, Code
        /// or EngName throws NullReferenceException, which is not caught here.
        /// </summary>
        public int AddRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = @"EXEC addCountry @name, @code, @engName, @idCountry OUTPUT";

                // Each NChar parameter is sized to the string's current length, so a two-letter
                // code gets size 2.
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, Country.Length, Country);
                sp.AddParameter("@code", System.Data.SqlDbType.NChar, Code.Length, Code);
                sp.AddParameter("@engName", System.Data.SqlDbType.NChar, EngName.Length, EngName);
                sp.AddParameter("@idCountry", System.Data.SqlDbType.Int, System.Data.ParameterDirection.Output);

                sp.PrepareQueryAndBeginTransaction();
                sp.ExecuteNonQuery();
                // Read after execution and before Commit; the cast assumes the procedure filled
                // the output.
                IdCountry = (int)sp.GetValue("@idCountry");
                sp.Close();
                // Commit follows Close here, and the catch keeps the same order of Close before
                // Rollback.
                sp.Commit();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                if (sp != null)
                    sp.Close();
                // Rollback runs in its own try so that a failure there does not stop the original
                // SQL error from being reported below.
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
            return IdCountry.Value;
        }

        public bool ModRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC modCountry @idCountry, @name, @code, @engName";

                // EXEC binds by position, so this order must match modCountry's parameter order,
                // not the order used for addCountry.
                sp.AddParameter("@idCountry", System.Data.SqlDbType.Int, IdCountry);
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, Country.Length, Country);
                sp.AddParameter("@code", System.Data.SqlDbType.NChar, Code.Length, Code);
                sp.AddParameter("@engName", System.Data.SqlDbType.NChar, EngName.Length, EngName);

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
                sp.Query = "EXEC delCountry @idCountry";

                sp.AddParameter("@idCountry", System.Data.SqlDbType.Int, IdCountry);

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
