/*
 * Holds a task type's name, reminder lead and period as SqlTypes values, and reads, inserts,
 * updates or deletes it. BaseTaskTypeRead loads one row of TaskTypes by id with a parameterised
 * SELECT. The other subclasses each run one EXEC of a procedure inside a transaction. Every method
 * catches SqlException, logs it, shows it to the user and returns false, and the writers also try
 * a rollback. BaseTaskTypeSave is the only one that gets an id back, through an OUTPUT parameter.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Torlafen.DBTools;
using System.Data.SqlClient;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Data.SqlTypes;
using FentaTo.Log;

namespace Torlafen.Alarms
{
    public class BaseTaskType
    {
        /// <summary>
        /// SqlTypes fields can hold database NULL, which Read copies straight from the columns.
        /// </summary>
        public SqlInt32 IdTaskType;
        public SqlString Name;
        public SqlInt32 RemindBefore;
        public SqlInt64 Period;

        /// <summary>
        /// A null SqlTypes value becomes an empty string; any other value uses its own ToString.
        /// </summary>
        public string ToString(INullable obj)
        {
            if (obj.IsNull)
                return "";
            else
                return obj.ToString();
        }
    }

    public class BaseTaskTypeRead : BaseTaskType
    {
        /// <summary>
        /// IdTaskType is set first, so it holds the requested id even when the query fails or finds
        /// no row.
        /// </summary>
        public bool Read(int idTaskType)
        {
            IdTaskType = idTaskType;
            SqlStmt sqlStat = null;
            try
            {
                sqlStat = new SqlStmt(AGS.SqlConn);
                sqlStat.InitQuery();
                sqlStat.Append("SELECT name, remindBefore, period "); //0,1,2
                sqlStat.Append("FROM TaskTypes ");
                sqlStat.Append("WHERE idTaskType = @idTaskType ");
                // The parameter is added without a value and set by position after PrepareQuery;
                // index 0 is @idTaskType, the only parameter.
                sqlStat.AddParameter("@idTaskType", SqlDbType.Int);
                sqlStat.PrepareQuery();
                sqlStat.SetValue(0, idTaskType);
                sqlStat.Execute();

                // When no row matches, Name, RemindBefore and Period keep whatever they held
                // before, and Read still returns true.
                if (sqlStat.Read())
                {
                    Name =  sqlStat.GetSqlString(0);
                    RemindBefore = sqlStat.GetSqlInt32(1);
                    Period = sqlStat.GetSqlInt64(2);
                }
                sqlStat.Close();
            }
            catch (SqlException e)
            {
                if (sqlStat != null)
                    sqlStat.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // Runs on every path, including after the Close calls in the try and catch blocks.
                if (sqlStat != null) sqlStat.Close();
            }
            return true;
        }
    }

    /// <summary>
    /// Inserts a new task type; Name, RemindBefore and Period must be set before calling Save.
    /// </summary>
    public class BaseTaskTypeSave : BaseTaskType
    {
        public BaseTaskTypeSave()
        {
        }

        public bool Save()
        {
            SqlStmt sqlStat = null;
            try
            {
                sqlStat = new SqlStmt(AGS.SqlConn);
                sqlStat.BeginTransaction();
                // @idTaskType is passed as OUTPUT, so the procedure writes the new id into it, and
                // the id is read back after execution.
                sqlStat.Query = "EXEC addTaskType @name,@remindBefore,@period,@idTaskType OUTPUT ";
                // Name is sent as NVarChar, sized by SqlStmt.VeryLongNameLen.
                sqlStat.AddParameter("@name", SqlDbType.NVarChar, SqlStmt.VeryLongNameLen, Name);
                sqlStat.AddParameter("@remindBefore", SqlDbType.Int, RemindBefore);
                sqlStat.AddParameter("@period", SqlDbType.BigInt, Period);
                sqlStat.AddParameter("@idTaskType", SqlDbType.Int, ParameterDirection.Output);
                
                sqlStat.PrepareQuery();
                sqlStat.ExecuteNonQuery();
                IdTaskType = (int)sqlStat.GetValue("@idTaskType");
                sqlStat.Close();
                sqlStat.Commit();
            }
            catch (SqlException ex)
            {
                if (sqlStat != null)
                    sqlStat.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                try
                {
                    if (sqlStat != null)
                        sqlStat.Rollback();
                }
                catch (Exception e)
                {
                    Logs.Log(Logs.LogLevel.Error, e);
                    TorlafenMessageBox.Show(e.Message,
                        LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Updates the task type whose IdTaskType is set, overwriting its name, reminder and period
    /// with the current field values.
    /// </summary>
    public class BaseTaskTypeEdit : BaseTaskType
    {
        public BaseTaskTypeEdit()
        {
        }

        public bool Save()
        {
            SqlStmt sqlStat = null;
            try
            {
                sqlStat = new SqlStmt(AGS.SqlConn);
                sqlStat.BeginTransaction();
                
                sqlStat.Query = "EXEC modTaskType @idTaskType,@name,@remindBefore,@period";
                sqlStat.AddParameter("@idTaskType", SqlDbType.Int, IdTaskType);
                sqlStat.AddParameter("@name", SqlDbType.NVarChar, SqlStmt.VeryLongNameLen, Name);
                sqlStat.AddParameter("@remindBefore", SqlDbType.Int, RemindBefore);
                sqlStat.AddParameter("@period", SqlDbType.BigInt, Period);
                
                sqlStat.PrepareQuery();
                sqlStat.ExecuteNonQuery();
                sqlStat.Close();
                sqlStat.Commit();
            }
            catch (SqlException ex)
            {
                if (sqlStat != null)
                    sqlStat.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                try
                {
                    if (sqlStat != null)
                        sqlStat.Rollback();
                }
                catch (Exception e)
                {
                    Logs.Log(Logs.LogLevel.Error, e);
                    TorlafenMessageBox.Show(e.Message,
                        LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Deletes the task type with the given id; no other field is used.
    /// </summary>
    public class BaseTaskTypeDel : BaseTaskType
    {
        public BaseTaskTypeDel(int id)
        {
            IdTaskType = id;
        }

        public bool Save()
        {
            SqlStmt sqlStat = null;
            try
            {
                sqlStat = new SqlStmt(AGS.SqlConn);
                sqlStat.BeginTransaction();
                sqlStat.Query = "EXEC delTaskType @idTaskType";
                sqlStat.AddParameter("@idTaskType", SqlDbType.Int, IdTaskType);
                sqlStat.PrepareQuery();
                sqlStat.ExecuteNonQuery();
                sqlStat.Close();
                sqlStat.Commit();
            }
            catch (SqlException ex)
            {
                if (sqlStat != null)
                    sqlStat.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                // A failing rollback is reported as well and still leads to false.
                try
                {
                    if (sqlStat != null)
                        sqlStat.Rollback();
                }
                catch (Exception e)
                {
                    Logs.Log(Logs.LogLevel.Error, e);
                    TorlafenMessageBox.Show(e.Message,
                        LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                return false;
            }

            return true;
        }
    }

}
