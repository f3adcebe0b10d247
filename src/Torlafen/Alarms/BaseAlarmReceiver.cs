/*
 * Reads, inserts, modifies and deletes one alarm receiver row through a SqlStmt on the shared
 * AGS.SqlConn connection. BaseAlarmReceiver keeps the row in SqlInt32 and SqlByte fields, so
 * database nulls stay nulls on the way in and out. The Read, Save and Del subclasses fill or send
 * those fields. Each write method begins a transaction, runs one statement, closes the statement
 * and commits. On a SqlException it closes, logs, shows a localized message, tries a rollback and
 * returns false.
 */
namespace Torlafen.Alarms
{
    using System;
    using System.Windows.Forms;
    using System.Data;
    using System.Data.SqlTypes;
    using System.Data.SqlClient;
    using Torlafen.DataTypes;
    using Torlafen.DBTools;
    using Torlafen.Kernel;
    using Log = FentaTo.Log;
    using LangTools = Torlafen.LangTools;

    public class BaseAlarmReceiver
    {
        /// <summary>
        /// Read, Modify and Del use IdReceiver as the key, and Save overwrites it with the id the
        /// insert procedure returns.
        /// </summary>
        public SqlInt32 IdReceiver;
        public SqlInt32 IdAlarmDef;
        public SqlInt32 IdOwner;
        public SqlInt32 IdMeasureObject;
        public SqlInt32 IdUser;
        public SqlByte MsgType;

        /// <summary>
        /// Null SQL values become an empty string instead of the text the SqlTypes give for null.
        /// </summary>
        public string ToString(INullable obj)
        {
            // Only SQL nulls are handled here; passing a null reference would throw on IsNull.
            if (obj.IsNull)
			{
                return "";
			}
            else
			{
                return obj.ToString();
			}
        }
    }

    public class BaseAlarmReceiverRead : BaseAlarmReceiver
    {
        /// <summary>
        /// Returns true even when no row matches; the fields then keep their previous values and
        /// only IdReceiver is set.
        /// </summary>
        public bool Read(int idReceiver)
        {
            // The id is stored before the query runs, so it holds the requested id even when the
            // read fails or finds no row.
            this.IdReceiver = idReceiver;

            SqlStmt qStmt = null;

            // No transaction is begun for this read, so the error path has nothing to commit or
            // roll back.
            try
            {
                qStmt = new SqlStmt(AGS.SqlConn);

                qStmt.InitQuery();
                qStmt.Append("SELECT idMeasureObject, idOwner, idUser, idAlarmDef, msgType ");
                qStmt.Append("FROM AlarmReceivers ");
                qStmt.Append("WHERE idReceiver = @idReceiver ");
                qStmt.AddParameter("@idReceiver", SqlDbType.Int);
                qStmt.PrepareQuery();

                // The id is bound after preparing, by parameter position 0.
                qStmt.SetValue(0, idReceiver);

                qStmt.Execute();

                // Only the first returned row is used; any further rows are ignored.
                if (qStmt.Read())
				{
                    // Read as SqlInt32 so database nulls are kept as null instead of being turned
                    // into -1.
                    this.IdMeasureObject = qStmt.GetSqlInt32(0);
                    this.IdOwner = qStmt.GetSqlInt32(1);
                    this.IdUser = qStmt.GetSqlInt32(2);
                    this.IdAlarmDef = qStmt.GetSqlInt32(3);
                    this.MsgType = qStmt.GetSqlByte(4);
				}

                // On success, Close runs here and again in finally.
                qStmt.Close();
            }
            catch (SqlException sqle)
            {
                // This path returns false without a rollback, since no transaction was started;
                // finally still closes once more.
                if (qStmt != null)
                    qStmt.Close();

                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + sqle.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                
                return false;
            }
            finally
            {
                // Runs on both the success and the error path, after the catch block has already
                // returned its value.
                if (qStmt != null)
				{
                    qStmt.Close();
				}
            }

            return true;
        }
    }

    public class BaseAlarmReceiverSave : BaseAlarmReceiver
    {
        public BaseAlarmReceiverSave()
        {
        }

        /// <summary>
        /// The new receiver id comes back as the procedure's return value and is stored only on
        /// success.
        /// </summary>
        public bool Save()
        {
            SqlStmt qStmt = null;
            try
            {
                // The transaction starts before the procedure is set up, so the insert and its
                // commit belong to one unit.
                qStmt = new SqlStmt(AGS.SqlConn);

                qStmt.BeginTransaction();

                qStmt.CommandType = CommandType.StoredProcedure;
                qStmt.Query = "addAlarmReceiver";
                // Null SqlInt32 fields are passed through as database nulls.
                qStmt.AddParameter("@idReceiver", SqlDbType.Int, ParameterDirection.ReturnValue);
                qStmt.AddParameter("@idAlarmDef", SqlDbType.Int, this.IdAlarmDef);
                qStmt.AddParameter("@idOwner", SqlDbType.Int, this.IdOwner);
                qStmt.AddParameter("@idMeasureObject", SqlDbType.Int, this.IdMeasureObject);
                qStmt.AddParameter("@idUser", SqlDbType.Int, this.IdUser);
                qStmt.AddParameter("@msgType", SqlDbType.TinyInt, this.MsgType);

                qStmt.PrepareQuery();
                qStmt.ExecuteNonQuery();

                // The return-value parameter holds the new id only after ExecuteNonQuery, so it
                // must be read after execution and before the statement is closed.
                this.IdReceiver = (int)qStmt.GetValue("@idReceiver");

                // Close comes before Commit, and the catch also closes before rolling back, so the
                // statement is closed before the transaction ends on both paths.
                qStmt.Close();

                qStmt.Commit();
            }
            catch (SqlException sqle)
            {
                if (qStmt != null)
                    qStmt.Close();

                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + sqle.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                // A failed rollback is logged and shown as a second message after the save error,
                // and the method returns false either way.
                try
                {
                    // qStmt is null here only when the SqlStmt constructor itself threw.
                    if (qStmt != null)
                        qStmt.Rollback();
                }
                catch (System.Exception e)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.FatalError, e);

                    TorlafenMessageBox.Show(e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                    return false;
                }

                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Changes owner, measure object and message type only; definition and user stay as stored.
        /// </summary>
        public bool Modify()
        {
            SqlStmt qStmt = null;
            try
            {
                qStmt = new SqlStmt(AGS.SqlConn);

                qStmt.BeginTransaction();

                qStmt.CommandType = CommandType.StoredProcedure;
                qStmt.Query = "modAlarmReceiver";
                // IdReceiver must already name an existing row, as it does after Read or Save;
                // null owner or measure object fields are sent as database nulls.
                qStmt.AddParameter("@idReceiver", SqlDbType.Int, this.IdReceiver);
                qStmt.AddParameter("@idOwner", SqlDbType.Int, this.IdOwner);
                qStmt.AddParameter("@idMeasureObject", SqlDbType.Int, this.IdMeasureObject);
                qStmt.AddParameter("@msgType", SqlDbType.TinyInt, this.MsgType);

                qStmt.PrepareQuery();
                qStmt.ExecuteNonQuery();

                qStmt.Close();

                qStmt.Commit();
            }
            catch (SqlException sqle)
            {
                if (qStmt != null)
                    qStmt.Close();

                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + sqle.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                try
                {
                    if (qStmt != null)
                        qStmt.Rollback();
                }
                catch (System.Exception e)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.FatalError, e);

                    TorlafenMessageBox.Show(e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                    return false;
                }

                return false;
            }
            
            return true;
        }

    }

    public class BaseAlarmReceiverDel : BaseAlarmReceiver
    {
        /// <summary>
        /// Only the key is set; the other fields stay at their defaults and the delete does not use
        /// them.
        /// </summary>
        public BaseAlarmReceiverDel(int id)
        {
            this.IdReceiver = id;
        }

        /// <summary>
        /// Deletes by the id given to the constructor in its own transaction.
        /// </summary>
        public bool Save()
        {
            SqlStmt qStmt = null;

            try
            {
                qStmt = new SqlStmt(AGS.SqlConn);

                qStmt.BeginTransaction();

                // The procedure is called through EXEC text with the @idReceiver placeholder bound
                // by name, instead of setting CommandType as Save and Modify do.
                qStmt.Query = "EXEC delAlarmReceiver @idReceiver";
                qStmt.AddParameter("@idReceiver", SqlDbType.Int, this.IdReceiver);

                qStmt.PrepareQuery();
                qStmt.ExecuteNonQuery();

                qStmt.Close();

                qStmt.Commit();

            }
            catch (SqlException sqle)
            {
                if (qStmt != null)
                    qStmt.Close();

                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                // Unlike the definition delete, a SQL error here is shown to the user as well as
                // logged.
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + sqle.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                try
                {
                    if (qStmt != null)
                        qStmt.Rollback();
                }
                catch (System.Exception e)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.FatalError, e);

                    TorlafenMessageBox.Show(e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                    return false;
                }

                return false;
            }
            
            return true;
        }
    }
}
