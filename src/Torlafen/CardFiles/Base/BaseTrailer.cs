/*
 * Saves, changes and deletes one trailer row through the stored procedures addTrailer, modTrailer
 * and delTrailer, and sends the public Sql-typed fields as their parameters. Each method creates a
 * statement on the shared AGS.SqlConn, prepares and runs it, then closes it. On a SqlException it
 * closes the statement, logs the error, shows a localized message box and returns a failure value
 * instead of rethrowing. Other exception types are not caught and reach the caller.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;
using DbTools = Torlafen.DBTools;

namespace Torlafen.CardFiles.Base {
    public class BaseTrailer {
        /// <summary>
        /// Read by ModTrailer and DelTrailer; AddTrailer returns the new id but does not store it
        /// here.
        /// </summary>
        public SqlInt32 IdTrailer;
        public SqlInt32 IdOwner;
        public SqlString Name;
        public SqlInt64 Rfid;
        /// <summary>
        /// Sent only by ModTrailer; AddTrailer passes no archived value.
        /// </summary>
        public SqlByte Archived;

        public int AddTrailer()
        {
            int result = -1;
            DbTools.SqlStmt stmt = null;
            try {
                stmt = new DbTools.SqlStmt(AGS.SqlConn);
                stmt.Query = "EXEC addTrailer @idOwner, @name, @rfid, @idTrailer OUTPUT ";
                stmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
                // Name must hold a value, because SqlString.Value throws on null; the parameter
                // size is the current length, so "Trailer 7" gives 9.
                stmt.AddParameter("@name", SqlDbType.NChar, Name.Value.Length, Name);
                stmt.AddParameter("@rfid", SqlDbType.BigInt, Rfid);
                // Output parameter; its value is read only after ExecuteNonQuery has run.
                stmt.AddParameter("@idTrailer", SqlDbType.Int,
                                   ParameterDirection.Output);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                result = (int)stmt.GetValue("@idTrailer");
                stmt.Close();
            }
            catch (SqlException sqle) {
                // stmt is still null if the constructor itself threw, so Close is guarded.
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, sqle);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + sqle.Message,
                                    LC.Localizer["Messages.SqlError"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
                // -1 is the failure value and matches result's initial value.
                return -1;
            }
            return result;
        }

        public bool ModTrailer()
        {
            DbTools.SqlStmt stmt = null;
            try {
                stmt = new DbTools.SqlStmt(AGS.SqlConn);
                stmt.Query = "EXEC modTrailer @idTrailer, @idOwner, @name, @rfid, @archived ";
                stmt.AddParameter("@idTrailer", SqlDbType.Int, IdTrailer);
                stmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
                stmt.AddParameter("@name", SqlDbType.NChar, Name.Value.Length, Name);
                stmt.AddParameter("@rfid", SqlDbType.BigInt, Rfid);
                stmt.AddParameter("@archived", SqlDbType.Bit, Archived);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                stmt.Close();
            }
            catch (SqlException sqle) {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, sqle);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + sqle.Message,
                                    LC.Localizer["Messages.SqlError"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
                // false tells the caller the change was not saved; the error has already been
                // shown to the user.
                return false;
            }
            return true;
        }

        public bool DelTrailer()
        {
            DbTools.SqlStmt stmt = null;
            try {
                stmt = new DbTools.SqlStmt(AGS.SqlConn);
                stmt.Query = "EXEC delTrailer @idTrailer ";
                // Only IdTrailer is sent; the other fields are ignored for a delete.
                stmt.AddParameter("@idTrailer", SqlDbType.Int, IdTrailer);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                stmt.Close();
            }
            catch (SqlException sqle) {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, sqle);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + sqle.Message,
                                    LC.Localizer["Messages.SqlError"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
                return false;
            }
            return true;
        }
    }
}
