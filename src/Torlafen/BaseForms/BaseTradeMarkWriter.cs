/*
 * Writes trade marks through stored procedures, one transaction per call on AGS.SqlConn, using the
 * inherited TradeMark and IdTradeMark fields. AddRecord stores the id that addTradeMark returns,
 * and ModRecord and DelRecord send that id back as @idMark. Each method prepares and begins,
 * executes, closes and commits; on a SqlException it closes, tries a rollback, then logs and
 * reports the SQL error. A failure inside the rollback is logged and shown separately from the SQL
 * error.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.BaseForms
{
    public class BaseTradeMarkWriter : BaseTradeMark
    {
        /// <summary>
        /// Returns the new trade-mark id, or SqlStmt.NullInt on a SQL error; a null TradeMark
        /// throws NullReferenceException outside the SqlException catch.
        /// </summary>
        public int AddRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC addTradeMark @name, @idMark OUTPUT";
                // NChar sized to the current length, e.g. size 5 for a five-character name.
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, TradeMark.Length, TradeMark);
                sp.AddParameter("@idMark", System.Data.SqlDbType.Int, System.Data.ParameterDirection.Output);

                sp.PrepareQueryAndBeginTransaction();
                sp.ExecuteNonQuery();
                // The cast assumes addTradeMark filled @idMark; it is read after execution but
                // before Commit.
                IdTradeMark = (int)sp.GetValue("@idMark");
                sp.Close();
                sp.Commit();
            }
            catch (System.Data.SqlClient.SqlException sql_e)
            {
                // A SqlException can also come from Commit, in which case Close runs a second time
                // here.
                if (sp != null)
                    sp.Close();
                try
                {
                    // Null when creating the statement threw; then there is nothing to roll back.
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
            return IdTradeMark.Value;
        }

        public bool ModRecord()
        {
            SqlStmt sp = null;
            try
            {
                sp = new SqlStmt(AGS.SqlConn);
                sp.Query = "EXEC modTradeMark @idMark, @name";

                // Id first, then name, matching modTradeMark's positional order; addTradeMark
                // takes the name first.
                sp.AddParameter("@idMark", System.Data.SqlDbType.Int, IdTradeMark);
                sp.AddParameter("@name", System.Data.SqlDbType.NChar, TradeMark.Length, TradeMark);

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
                sp.Query = "EXEC delTradeMark @idMark";

                // Only the id is sent; the row to delete is found by IdTradeMark alone.
                sp.AddParameter("@idMark", System.Data.SqlDbType.Int, IdTradeMark);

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
