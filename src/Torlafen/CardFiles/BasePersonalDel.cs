/*
 * Deletes, archives or restores the worker named by IdUser through stored procedures. It also
 * answers two questions about that worker: whether the user row has a database account id, and
 * whether any RFID measurement rows refer to the worker or their card. Each method opens its own
 * SqlStmt on AGS.SqlConn. On a SqlException it closes the statement, logs the error as fatal,
 * shows a localized message box and returns false or null instead of throwing. Only Delete wraps
 * its procedure in a transaction. The instance holds nothing but IdUser, so the methods may be
 * called in any order.
 */
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;

using Torlafen.DBTools;
using Torlafen.Kernel;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Every method below reads IdUser, and none of them changes it.
    /// </summary>
    public class BasePersonalDel : BasePersonal
    {
        #region Constructors

        public BasePersonalDel(int idUser)
        {
            IdUser = idUser;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Runs delWorker for IdUser and returns true once the transaction is committed. On a
        /// SqlException the statement is closed and rolled back. If the rollback itself throws,
        /// that second error is logged and shown in place of the first, so exactly one message box
        /// appears either way, and the method returns false.
        /// </summary>
        public bool Delete()
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.Query = "EXEC delWorker @idUser";
                stmt.AddParameter("@idUser", SqlDbType.Int, IdUser);
                // Unlike Archive and Restore, this call opens a transaction, so a failure inside
                // delWorker can be rolled back in the catch block.
                stmt.PrepareQueryAndBeginTransaction();
                stmt.ExecuteNonQuery();

                stmt.Close();
                stmt.Commit();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();

                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (System.Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, ex);
                    TorlafenMessageBox.Show(ex.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                    return false;
                }

                // Reached only when the rollback succeeded or stmt was never created, so the
                // original SQL error is the one reported.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the Users row for IdUser exists and its idDbUser is not NULL. Returns
        /// false when the row is missing or the column is NULL, and null when the query fails,
        /// which callers must read as unknown rather than as no account.
        /// </summary>
        public bool? HasDbUserAccount()
        {
            SqlStmt stmt = null;
            bool showDellDbUser = false;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.Query = @"SELECT idDbUser FROM Users WHERE idUser = @idUser";
                stmt.AddParameter("@idUser", SqlDbType.Int, IdUser);
                stmt.PrepareQuery();
                stmt.Execute();

                // The && keeps IsNull from being called when Read returned false, that is when no
                // user row matched.
                showDellDbUser = stmt.Read() && (!stmt.IsNull(0));
                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                return null;
            }
            return showDellDbUser;

        }
        /// <summary>
        /// Returns whether ValuesRFID holds any row matched by idUser or by the worker's card value
        /// from Workers; null means a SQL failure. Two queries run one after the other on separate
        /// SqlStmt instances, and the first supplies the card value to the second.
        /// </summary>
        public bool? HasMeasureData()
        {
            SqlStmt stmt = null;
            bool isValuesRFID = false;
            SqlInt64 rfid;

            try
            {
                // --- Pobierz value z Workers, aby w ValuesRFID sprawdziæ czy istniej¹ dane zwi¹zane z t¹ kart¹
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.Query = "SELECT rfid FROM Workers WHERE idUser = @idUser";
                stmt.AddParameter("@idUser", SqlDbType.Int, IdUser);
                stmt.PrepareQuery();
                stmt.Execute();
                // Starts at 0, which is not SQL NULL. If no Workers row exists, the second query
                // becomes idUser = @idUser OR value = 0. Only a row whose rfid column is NULL
                // drops the card condition.
                rfid = 0;
                if (stmt.Read())
                {
                    rfid = stmt.GetSqlInt64(0);
                }
                stmt.Close();

                // --- SprawdŸ czy w ValuesRFID istniej¹ dane ---
                stmt = new SqlStmt(AGS.SqlConn);
                // Comparing value with a NULL parameter matches nothing in SQL, so for a NULL card
                // only idUser is tested.
                if (rfid.IsNull)
                {
                    stmt.Query = @"SELECT COUNT(*) FROM ValuesRFID WHERE idUser = @idUser ";   
                }
                else
                {
                    stmt.Query = @"SELECT COUNT(*) FROM ValuesRFID WHERE idUser = @idUser OR value = @rfid ";
                }
                stmt.AddParameter("@idUser", SqlDbType.Int, IdUser);
                // @rfid is added in both branches; the idUser-only query simply does not reference
                // it.
                stmt.AddParameter("@rfid", SqlDbType.BigInt, rfid);
                stmt.PrepareQuery();
                stmt.Execute();

                if (stmt.Read())
                {
                    // A count such as 3 matching rows gives true; a count of 0 gives false.
                    isValuesRFID = (stmt.GetInt32(0, 0) > 0);
                }

                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                return null;
            }

            return isValuesRFID;

        }

        // --- Archiwum ----
        public bool Archive()
        {
            // Runs archiveWorker for IdUser using PrepareQuery instead of
            // PrepareQueryAndBeginTransaction, so no transaction is opened or committed here.
            // Returns false after logging and showing a SqlException.
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.Query = "EXEC archiveWorker @idUser";
                stmt.AddParameter("@idUser", SqlDbType.Int, IdUser);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();

                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same shape as Archive but calls restoreWorker. It also runs without a transaction and
        /// has the same error handling.
        /// </summary>
        public bool Restore()
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.Query = "EXEC restoreWorker @idUser";
                stmt.AddParameter("@idUser", SqlDbType.Int, IdUser);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();

                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                return false;
            }

            return true;
        }

        #endregion
    }
}
