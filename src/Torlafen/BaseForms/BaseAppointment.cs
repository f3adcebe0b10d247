/*
 * Holds an appointment's key and name, and writes them to the database through stored procedures.
 * BaseAppointmentWriter adds, changes or deletes one row per call, each time building a SqlStmt on
 * the shared AGS.SqlConn, binding the inherited fields as parameters and using the statement's
 * transaction-starting prepare step. AddRecord stores the key returned by the procedure into
 * IdAppointment, which ModRecord and DelRecord then send, so a row must be added or its key set
 * before it can be changed or removed. On a SqlException each method closes the statement, tries a
 * rollback, logs and shows the error, and returns a failure value.
 */
using System;
using System.Data.SqlTypes;
using System.Data;
using System.Data.SqlClient;
using Torlafen.Kernel;
using Torlafen.DBTools;

namespace Torlafen.BaseForms
{
    public class BaseAppointment
    {
        /// <summary>
        /// Starts as SqlInt32 Null by default; AddRecord fills it from the procedure's output, or a
        /// caller sets it, and ModRecord and DelRecord send it as the row key.
        /// </summary>
        public SqlInt32 IdAppointment;
        /// <summary>
        /// Must be non-null before AddRecord or ModRecord: its Length sizes the NChar parameter,
        /// and a NullReferenceException there is not caught by the SqlException handlers.
        /// </summary>
        public string Appointment;
    }
        public class BaseAppointmentWriter : BaseAppointment
    {
        /// <summary>
        /// Метод добавления в базу данных
        /// </summary>
        /// <returns></returns>
        public int AddRecord() 
        {
            // Declared outside the try so the catch can tell whether the statement was created
            // before the failure.
            SqlStmt sqlStmt = null;
            try 
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.Query = "EXEC addAppointment @name, @idAppointment OUTPUT";
                sqlStmt.AddParameter("@name", SqlDbType.NChar, Appointment.Length, Appointment);
                // Output parameter; the procedure's new key is read back from it after
                // ExecuteNonQuery.
                sqlStmt.AddParameter("@idAppointment", SqlDbType.Int, ParameterDirection.Output);
                sqlStmt.PrepareQueryAndBeginTransaction();
                sqlStmt.ExecuteNonQuery();
                // The boxed output is unboxed to int and then wrapped as SqlInt32; for example, an
                // output of 42 sets IdAppointment to 42, and the method returns 42.
                IdAppointment = (SqlInt32)(int)sqlStmt.GetValue("@idAppointment");
                sqlStmt.Close();
                // Close runs before Commit here, and the catch keeps the same order, closing
                // before the rollback.
                sqlStmt.Commit();
            }
            catch (SqlException err) 
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                // Rollback failures are caught on their own so that the original SqlException is
                // still logged and shown afterwards; the user may then see two messages.
                try 
                {
                    if (sqlStmt != null)
                        sqlStmt.Rollback();
                } 
                catch (Exception rollerr) 
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, rollerr);
                    TorlafenMessageBox.Show(rollerr.Message, LangTools.LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
                AGS.MessageBoxShowSqlException(err);
                // Failure returns SqlStmt.NullInt instead of a key, so callers must compare the
                // result against it.
                return SqlStmt.NullInt;
            }
            return IdAppointment.Value;
        }
        /// <summary>
        /// Метод для модификации записи в базе данных
        /// </summary>
        /// <returns></returns>
        public bool ModRecord() 
        {
            SqlStmt sqlStmt = null;
            try 
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.Query = "EXEC modAppointment @idAppointment, @name";
                // Sends the key that AddRecord stored or that the caller set.
                sqlStmt.AddParameter("@idAppointment", SqlDbType.Int, IdAppointment);
                sqlStmt.AddParameter("@name", SqlDbType.NChar, this.Appointment.Length, this.Appointment);
                sqlStmt.PrepareQueryAndBeginTransaction();
                sqlStmt.ExecuteNonQuery();
                sqlStmt.Close();
                sqlStmt.Commit();
            }
            catch (SqlException err) 
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                try 
                {
                    if (sqlStmt != null)
                        sqlStmt.Rollback();
                } 
                catch (Exception rollerr) 
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, rollerr);
                    TorlafenMessageBox.Show(rollerr.Message, LangTools.LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
                AGS.MessageBoxShowSqlException(err);
                // false is returned only for SqlException; other exception types leave the method
                // uncaught.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Метод для удаления записи в базе данных
        /// </summary>
        /// <returns></returns>
        public bool DelRecord() 
        {
            SqlStmt sqlStmt = null;
            try 
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.Query = "EXEC delAppointment @idAppointment";
                // Only the key is sent and Appointment is not read, so it may be null for a
                // delete.
                sqlStmt.AddParameter("@idAppointment", SqlDbType.Int, IdAppointment);
                sqlStmt.PrepareQueryAndBeginTransaction();
                sqlStmt.ExecuteNonQuery();
                sqlStmt.Close();
                sqlStmt.Commit();
            }
            catch (SqlException err) 
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                try 
                {
                    if (sqlStmt != null)
                        sqlStmt.Rollback();
                } 
                catch (Exception rollerr) 
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, rollerr);
                    TorlafenMessageBox.Show(rollerr.Message, LangTools.LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
                AGS.MessageBoxShowSqlException(err);
                return false;
            }
            return true;
        }
    }
}
