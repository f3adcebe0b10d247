/*
 * Holds the fields of a task event and loads them from MObjectTaskEvents joined with TaskTypes.
 * BaseTaskEventRead either fills its own fields for one event id or builds a list of TaskEventObj
 * rows. The list is filtered by the requested states and by either a user or a measure object, and
 * is sorted by expiry. On a SqlException both methods log, show a localized message and return
 * false or null.
 */
namespace Torlafen.Alarms
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Data;
    using System.Data.SqlTypes;
    using System.Data.SqlClient;
    using Torlafen.DataTypes;
    using Torlafen.DBTools;
    using Torlafen.Kernel;
    using Log = FentaTo.Log;
    using LangTools = Torlafen.LangTools;

    /// <summary>
    /// Template for task events.
    /// </summary>
    public class BaseTaskEvent
    {
        public int IdTaskEvent;

        public int IdMeasureObject;

        /// <summary>
        /// Start and stop times are nullable because the columns can be NULL; ExpireTime is always
        /// read.
        /// </summary>
        public Nullable<DateTime> StartTime;

        public Nullable<DateTime> StopTime;

        public DateTime ExpireTime;

        public int IdTaskType;

        public string Info;

        public string Name;

        public byte State;

        public int IdUser;

        public int RemindBefore;

        public byte MsgType;

        /// <summary>
        /// This is an overload, not an override of object.ToString. A null SQL value such as
        /// SqlString.Null gives "", and any other value gives its own ToString text.
        /// </summary>
        public string ToString(INullable obj)
        {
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

    public class BaseTaskEventRead : BaseTaskEvent
    {
        /// <summary>
        /// Fills this object's fields from the event with the given id. If no row matches, it still
        /// returns true and leaves every field except IdTaskEvent unchanged.
        /// </summary>
        public bool Read(int idTaskEvent)
        {
            this.IdTaskEvent = idTaskEvent;

            SqlStmt qStmt = null;

            try
            {
                qStmt = new SqlStmt(AGS.SqlConn);

                qStmt.InitQuery();
                qStmt.Append("SELECT a.idTaskType, a.idMeasureObject, a.startTime, a.stopTime, a.expireTime, a.info, a.state, RTRIM(b.name), a.msgType ");
                qStmt.Append("FROM MObjectTaskEvents a JOIN TaskTypes b ON a.idTaskType = b.idTaskType ");
                qStmt.Append("WHERE idTaskEvent = @idTaskEvent ");
                qStmt.AddParameter("@idTaskEvent", SqlDbType.Int);
                qStmt.PrepareQuery();

                // The id is bound at parameter position 0 after the query is prepared.
                qStmt.SetValue(0, idTaskEvent);

                qStmt.Execute();

                if (qStmt.Read())
                {
                    this.IdTaskType = qStmt.GetInt32(0);
                    this.IdMeasureObject = qStmt.GetInt32(1);
                    if (!qStmt.IsNull(2))
                    {
                        // These times are stored as read, without the local-time conversion that
                        // ReadList applies.
                        this.StartTime = qStmt.GetDateTime(2);
                    }
                    if (!qStmt.IsNull(3))
                    {
                        this.StopTime = qStmt.GetDateTime(3);
                    }
                    this.ExpireTime = qStmt.GetDateTime(4);
                    this.Info = qStmt.IsNull(5) ? "" : qStmt.GetString(5);
                    this.State = qStmt.GetInt8(6);
                    this.Name = qStmt.GetString(7);
                    this.MsgType = qStmt.GetInt8(8);
                }

                // No transaction is opened in this method, so closing the statement is the only
                // cleanup.
                qStmt.Close();
            }
            catch (SqlException sqle)
            {
                if (qStmt != null)
                    qStmt.Close();

                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + sqle.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                return false;
            }
            finally
            {
                if (qStmt != null)
                {
                    qStmt.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the tasks in the states chosen by filter, for one user when user is above 0 and
        /// otherwise for one measure object. It returns an empty list when filter is 0 and null
        /// after a SqlException.
        /// </summary>
        public List<TaskEventObj> ReadList(int idMeasureObject, TaskFilter filter, int user)
        {
            SqlStmt qStmt = null;

            List<TaskEventObj> task = new List<TaskEventObj>(10);

            if (filter == 0)
            {
                return task;
            }

            try
            {
                // make state for query
                string state = "";
                // This builds a comma-separated list of enum numbers. If both NewTasks and
                // Completed are set, state becomes New's number, then ", ", then Closed's number.
                if ((filter & TaskFilter.NewTasks) == TaskFilter.NewTasks)
                {
                    state += Torlafen.DataTypes.ETaskEventState.New.ToString("D");
                }
                if ((filter & TaskFilter.InProgress) == TaskFilter.InProgress)
                {
                    if (state != "")
                    {
                        state += ", ";
                    }
                    state += Torlafen.DataTypes.ETaskEventState.InProgress.ToString("D");
                }
                if ((filter & TaskFilter.Completed) == TaskFilter.Completed)
                {
                    if (state != "")
                    {
                        state += ", ";
                    }
                    state += Torlafen.DataTypes.ETaskEventState.Closed.ToString("D");
                }

                qStmt = new SqlStmt(AGS.SqlConn);
                qStmt.InitQuery();
                qStmt.Append("SELECT a.idTaskEvent, a.idTaskType, a.startTime, a.stopTime, a.expireTime, a.info, a.state, RTRIM(b.name),  ");
                qStmt.Append("       a.idUser, b.remindBefore, b.period, a.idMeasureObject, a.msgType ");
                qStmt.Append("FROM MObjectTaskEvents a JOIN TaskTypes b ON a.idTaskType = b.idTaskType ");
                // A positive user filters on idUser and ignores idMeasureObject; otherwise the
                // measure object is used.
                if (user > 0)
				{
                    qStmt.Append("WHERE a.idUser = @idUser ");
				}
                else
				{
                    qStmt.Append("WHERE a.idMeasureObject = @idMeasureObject ");
				}
                // The IN list is written into the SQL text instead of being bound, and holds only
                // the enum numbers built above.
                qStmt.Append("AND a.State IN ( " + state + ") ");
                qStmt.Append(" ORDER BY a.expireTime ASC");
                if (user > 0)
				{
                    qStmt.AddParameter("@idUser", SqlDbType.Int, user);
				}
                else
				{
                    qStmt.AddParameter("@idMeasureObject", SqlDbType.Int, idMeasureObject);
				}
                qStmt.PrepareQueryAndBeginTransaction();

                qStmt.Execute();

                while (qStmt.Read())
                {
                    TaskEventObj taskEvent = new TaskEventObj();
                    taskEvent.IdMeasureObject = qStmt.GetInt32(11);
                    taskEvent.IdTaskEvent = qStmt.GetInt32(0);
                    taskEvent.IdTaskType = qStmt.GetInt32(1);
                    if (!qStmt.IsNull(2))
                    {
                        // ToLocalTime treats a value of Unspecified kind as UTC, so the stored
                        // times are shifted into the machine's time zone.
                        taskEvent.StartTime = qStmt.GetDateTime(2).ToLocalTime();
                    }
                    if (!qStmt.IsNull(3))
                    {
                        taskEvent.StopTime = qStmt.GetDateTime(3).ToLocalTime();
                    }
                    taskEvent.ExpireTime = qStmt.GetDateTime(4).ToLocalTime();
                    if (!qStmt.IsNull(5))
                    {
                        // Info is trimmed and is left at its default when the column is NULL.
                        taskEvent.Info = qStmt.GetString(5).Trim();
                    }
                    taskEvent.State = (ETaskEventState)qStmt.GetInt8(6);
                    taskEvent.Name = qStmt.GetString(7);
                    taskEvent.IdUser = qStmt.GetInt32(8);
                    taskEvent.RemindBefore = qStmt.GetInt32(9);
                    if (!qStmt.IsNull(10))
                    {
                        // Period is read as a 64-bit value and set only when the column is not
                        // NULL.
                        taskEvent.Period = qStmt.GetInt64(10);
                    }
                    taskEvent.MsgType = (AlarmMsgType)qStmt.GetInt8(12);

                    task.Add(taskEvent);
                }

                qStmt.Close();

                qStmt.Commit();
            }
            catch (SqlException sqle)
            {
                if (qStmt != null)
                    qStmt.Close();

                // The rollback is attempted before logging. If it fails, only the rollback error
                // is reported and null is returned.
                try
                {
                    if (qStmt != null)
                        qStmt.Rollback();
                }
                catch (System.Exception e)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.FatalError, e);

                    TorlafenMessageBox.Show(e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                    return null;
                }

                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + sqle.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                return null;
            }
            finally
            {
                if (qStmt != null)
                {
                    qStmt.Close();
                }
            }

            return task;
        }
    }
}
