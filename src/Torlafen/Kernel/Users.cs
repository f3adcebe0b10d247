/*
 * Loads a user's identity, rights and organisational scope from the database and records
 * crash-alarm confirmations. BaseUsers only holds the values. BaseUsersRead fills them by database
 * user id or by login. Read(string) also works out the logo owner, the owner units the user may
 * see and the per-form rights, in that order, on one statement object. BaseUserWrite stores a
 * confirmation for an alarm, and CrashAlarmConfirmed looks it up by the same three keys. SQL
 * errors are logged, shown in a localized message box and reported through the return value.
 */
namespace Torlafen.Kernel
{
    using Torlafen.DataTypes;
    using Torlafen.DBTools;
    using Torlafen.LangTools;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Windows.Forms;
    using FentaTo.Log;

    public class BaseUsers
    {
        public SqlInt32 IdDbUser;
        public SqlString Name;
        public SqlString LastName;
        public SqlString Acronym;
        public SqlByte Archived;
        public SqlInt32 IdOwner;
        public SqlInt32 IdUser;
        public SqlString OwnerName;
        public SqlString Login;
        public SqlString UserName;
        public SqlInt16 RightLevel;
        public SqlString Password;
        private bool needConnectToAC;
        public SecureString SecPassword;
        public SqlInt32 IdAppointment;
        /// <summary>
        /// When the grants column is NULL, both Read methods fill this from GetUserDefGrants for
        /// the user's right level.
        /// </summary>
        public uint Grants;
        public Dictionary<int, EObjectRights> FormRights;
        /// <summary>
        /// Built only by Read(string), and only when the user has related owners or right level 2;
        /// otherwise it keeps its previous value.
        /// </summary>
        public List<int> OrgUnits;
        /// <summary>
        /// Starts as the count of RelUserOwner rows and is replaced by the list length only when
        /// the user's own owner gets appended.
        /// </summary>
        public int OrgUnitsCnt;
        /// <summary>
        /// Left unchanged when no owner from the parentOwners lookup has a logo row.
        /// </summary>
        public int LogoOrgUnit;

        /// <summary>
        /// Gives an empty string for any SQL null value and the value's own text otherwise.
        /// </summary>
        public string ToString(INullable obj)
        {
            if (obj.IsNull)
            {
                return "";
            }
            return obj.ToString();
        }

        public bool NeedConnectToAC
        {
            get
            {
                return this.needConnectToAC;
            }
            set
            {
                this.needConnectToAC = value;
            }
        }
    }

    public class BaseUsersRead : BaseUsers
    {
        /// <summary>
        /// Returns one of three kinds of result: the stored confirmation time when this user
        /// confirmed the alarm of object idMo that started at alarmTime, DateTime.MinValue when no
        /// such row exists, and null when the query fails.
        /// </summary>
        public DateTime? CrashAlarmConfirmed(int idMo, DateTime alarmTime)
        {
            DateTime? nullable = new DateTime?(DateTime.MinValue);
            SqlStmt sqlQ = null;
            try
            {
                sqlQ = new SqlStmt(AGS.SqlConn);
                sqlQ.InitQuery();
                sqlQ.Append("SELECT confirmTime ");
                sqlQ.Append("  FROM CrashalarmConfirms ");
                sqlQ.Append(" WHERE idMeasureObject = @idMO ");
                sqlQ.Append("   AND idUser = @idUser ");
                sqlQ.Append("   AND timeStart = @startTime ");
                sqlQ.AddParameter("@idMO", SqlDbType.Int, idMo);
                // IdUser has to be loaded first because it is sent as the user key; the three keys
                // match those written by ConfirmCrashAlarm.
                sqlQ.AddParameter("@idUser", SqlDbType.Int, this.IdUser);
                sqlQ.AddParameter("@startTime", SqlDbType.DateTime, alarmTime);
                sqlQ.PrepareQuery();
                sqlQ.Execute();
                if (sqlQ.Read())
                {
                    nullable = new DateTime?(sqlQ.GetDateTime(0));
                }
                sqlQ.Close();
            }
            catch (SqlException exc)
            {
                if (sqlQ != null) sqlQ.Close();
                Logs.Log(Logs.LogLevel.Error, exc);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                nullable = null;
            }
            finally
            {
                if (sqlQ != null)
                {
                    sqlQ.Close();
                }
            }
            return nullable;
        }

        public bool Read(int idDbUser)
        {
            // Stored before querying, so it keeps the requested id even when no row matches; a
            // missing row still returns true.
            this.IdDbUser = (SqlInt32)idDbUser;
            SqlStmt sqlQ = null;
            try
            {
                sqlQ = new SqlStmt(AGS.SqlConn);
                sqlQ.InitQuery();
                sqlQ.Append("SELECT a.userName, a.login, a.rightLevel, a.idUser, ");
                sqlQ.Append("       RTRIM(b.name), RTRIM(b.lastName), RTRIM(b.acronym), c.idOwner, a.grants ");
                sqlQ.Append("FROM Users a LEFT JOIN Persons b ON a.idUser = b.idUser ");
                sqlQ.Append("LEFT JOIN Workers c ON a.idUser = c.idUser ");
                sqlQ.Append("WHERE a.idDbUser = @idDbUser ");
                sqlQ.AddParameter("@idDbUser", SqlDbType.Int);
                sqlQ.PrepareQuery();
                sqlQ.SetValue(0, idDbUser);
                sqlQ.Execute();
                if (sqlQ.Read())
                {
                    this.UserName = sqlQ.GetSqlString(0);
                    this.Login = sqlQ.GetSqlString(1);
                    this.RightLevel = sqlQ.GetSqlInt16(2);
                    this.IdUser = sqlQ.GetSqlInt32(3);
                    // NULL name parts from the Persons join become empty strings and a NULL owner
                    // becomes 0, so later code sees values instead of SQL nulls.
                    this.Name = !sqlQ.IsNull(4) ? sqlQ.GetString(4) : "";
                    this.LastName = !sqlQ.IsNull(5) ? sqlQ.GetString(5) : "";
                    this.Acronym = !sqlQ.IsNull(6) ? sqlQ.GetSqlString(6) : "";
                    this.IdOwner = !sqlQ.IsNull(7) ? sqlQ.GetInt32(7) : 0;
                    // Stored grants take priority; a NULL grants column falls back to the defaults
                    // for the right level read at index 2.
                    this.Grants = !sqlQ.IsNull(8) ? ((uint)sqlQ.GetInt32(8)) : AGS.Glob.User.GetUserDefGrants((EUserRightLevel)this.RightLevel.Value);
                }
                sqlQ.Close();
            }
            catch (SqlException exc)
            {
                if (sqlQ != null) sqlQ.Close();
                Logs.Log(Logs.LogLevel.Error, exc);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sqlQ != null)
                {
                    sqlQ.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike Read(int), this returns false when no user has this login, and on success it also
        /// loads LogoOrgUnit, OrgUnits and FormRights.
        /// </summary>
        public bool Read(string login)
        {
            SqlStmt sqlQ = null;
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                sqlQ = new SqlStmt(conn);
                sqlQ.InitQuery();
                sqlQ.Append("SELECT a.userName, a.idDbUser, a.rightLevel, a.idUser, ");
                sqlQ.Append("       RTRIM(b.name), RTRIM(b.lastName), RTRIM(b.acronym), c.idOwner, c.idAppointment, ");
                // The subquery counts the user's RelUserOwner rows into OrgUnitsCnt, which later
                // decides whether the owner list is loaded.
                sqlQ.Append("       (SELECT COUNT(*) FROM RelUserOwner d WHERE d.idDbUser = a.idDbUser), a.grants ");
                sqlQ.Append("FROM Users a LEFT JOIN Persons b ON a.idUser = b.idUser ");
                sqlQ.Append("LEFT JOIN Workers c ON a.idUser = c.idUser ");
                sqlQ.Append("WHERE a.login = @login ");
                sqlQ.AddParameter("@login", SqlDbType.NVarChar, SqlStmt.LongNameLen, login);
                sqlQ.PrepareQuery();
                Logs.Log(Logs.LogLevel.Debug, "Login: " + login + ", Zapytanie SQL: " + sqlQ.Query);
                sqlQ.Execute();
                if (sqlQ.Read())
                {
                    this.UserName = sqlQ.GetSqlString(0);
                    this.IdDbUser = sqlQ.GetSqlInt32(1);
                    this.RightLevel = sqlQ.GetSqlInt16(2);
                    this.IdUser = sqlQ.GetSqlInt32(3);
                    this.Name = !sqlQ.IsNull(4) ? sqlQ.GetString(4) : "";
                    // A NULL last name falls back to UserName rather than to an empty string as in
                    // Read(int).
                    this.LastName = !sqlQ.IsNull(5) ? ((SqlString)sqlQ.GetString(5)) : this.UserName;
                    this.Acronym = !sqlQ.IsNull(6) ? sqlQ.GetSqlString(6) : "";
                    this.IdOwner = !sqlQ.IsNull(7) ? sqlQ.GetSqlInt32(7) : 0;
                    this.IdAppointment = !sqlQ.IsNull(8) ? sqlQ.GetSqlInt32(8) : 0;
                    this.OrgUnitsCnt = sqlQ.GetSqlInt32(9).Value;
                    this.Grants = !sqlQ.IsNull(10) ? ((uint)sqlQ.GetInt32(10)) : AGS.Glob.User.GetUserDefGrants((EUserRightLevel)this.RightLevel.Value);
                }
                else
                {
                    // This return still runs the finally block, so the statement is closed and the
                    // connection unlocked.
                    return false;
                }
                sqlQ.Reset();
                sqlQ.InitQuery();
                // Of the owners returned by parentOwners for the user's owner, only those with an
                // OwnersLogo row qualify, and the one with the lowest lvl is taken.
                sqlQ.Append("SELECT TOP 1 po.idOwner ");
                sqlQ.Append("  FROM parentOwners(@idUsrOwner) po, OwnersLogo ol");
                sqlQ.Append(" WHERE ol.idOwner = po.idOwner");
                sqlQ.Append(" ORDER BY po.lvl");
                sqlQ.AddParameter("@idUsrOwner", SqlDbType.Int, this.IdOwner);
                sqlQ.PrepareQuery();
                sqlQ.Execute();
                if (sqlQ.Read())
                {
                    this.LogoOrgUnit = sqlQ.GetInt32(0);
                }
                sqlQ.Reset();
                // Users at right level 2 get the list even with no RelUserOwner rows, because
                // their units come from subOwners instead.
                if ((this.OrgUnitsCnt > 0) || (this.RightLevel.Value == 2))
                {
                    sqlQ.InitQuery();
                    if (this.RightLevel.Value != 2)
                    {
                        // The user's own owner is excluded here and appended below, so it appears
                        // once, at the end of the list.
                        sqlQ.Append("SELECT idOwner FROM RelUserOwner WHERE idDbUser = @idDbUser AND idOwner <> @idOwner ");
                        sqlQ.AddParameter("@idDbUser", SqlDbType.Int, this.IdDbUser);
                        sqlQ.AddParameter("@idOwner", SqlDbType.Int, this.IdOwner);
                    }
                    else
                    {
                        // For right level 2, the units are all owners returned by subOwners for
                        // the user's owner, not the explicit RelUserOwner links.
                        sqlQ.Append("SELECT idOwner FROM dbo.subOwners(@idOwner) WHERE idOwner <> @idOwner ");
                        sqlQ.AddParameter("@idOwner", SqlDbType.Int, this.IdOwner);
                    }
                    sqlQ.PrepareQuery();
                    sqlQ.Execute();
                    // OrgUnitsCnt only sets the initial capacity; the list grows if more rows
                    // arrive.
                    this.OrgUnits = new List<int>(this.OrgUnitsCnt);
                    while (sqlQ.Read())
                    {
                        this.OrgUnits.Add(sqlQ.GetSqlInt32(0).Value);
                    }
                    // Example: links to owners 5 and 7 with own owner 3 give OrgUnits [5, 7, 3]
                    // and OrgUnitsCnt 3; an owner of 0 is never added.
                    if ((this.IdOwner.Value != 0) && !this.OrgUnits.Contains(this.IdOwner.Value))
                    {
                        this.OrgUnits.Add(this.IdOwner.Value);
                        this.OrgUnitsCnt = this.OrgUnits.Count;
                    }
                    sqlQ.Reset();
                }
                sqlQ.InitQuery();
                // Rows with NULL rights are filtered out, so only explicit per-form rights enter
                // the dictionary.
                sqlQ.Append("SELECT idForm, rights FROM RelUserForm WHERE idDbUser = @idDbUserF AND rights IS NOT NULL");
                sqlQ.AddParameter("@idDbUserF", SqlDbType.Int, this.IdDbUser);
                sqlQ.PrepareQuery();
                sqlQ.Execute();
                this.FormRights = new Dictionary<int, EObjectRights>();
                while (sqlQ.Read())
                {
                    EObjectRights rights = (EObjectRights) sqlQ.GetInt8(1, 0);
                    int id = sqlQ.GetSqlInt32(0).Value;
                    // An idForm repeated for the same user would make Dictionary.Add throw
                    // ArgumentException, which the SqlException handler does not catch.
                    this.FormRights.Add(id, rights);
                }
                sqlQ.Reset();
            }
            catch (SqlException exc)
            {
                // The statement is not closed here; the finally block closes it and unlocks the
                // connection.
                Logs.Log(Logs.LogLevel.Error, exc);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sqlQ != null)
                {
                    sqlQ.Close();
                }
                AGS.SqlConnMgr.Unlock(conn);
            }
            return true;
        }
    }

    public class BaseUserWrite : BaseUsers
    {
        /// <summary>
        /// Writes the confirmation through the addCrashAlarmConfirm procedure inside a transaction
        /// and returns false if any step raises a SqlException.
        /// </summary>
        public bool ConfirmCrashAlarm(int idMo, DateTime alarmTime)
        {
            bool flag = true;
            SqlStmt sqlQ = null;
            try
            {
                sqlQ = new SqlStmt(AGS.SqlConn);
                sqlQ.InitQuery();
                sqlQ.CommandType = CommandType.StoredProcedure;
                sqlQ.Append("addCrashAlarmConfirm");
                sqlQ.AddParameter("@idMeasureObject", SqlDbType.Int, idMo);
                sqlQ.AddParameter("@idUser", SqlDbType.Int, this.IdUser);
                sqlQ.AddParameter("@timeStart", SqlDbType.DateTime, alarmTime);
                sqlQ.PrepareQueryAndBeginTransaction();
                sqlQ.ExecuteNonQuery();
                sqlQ.Close();
                sqlQ.Commit();
            }
            catch (SqlException exc)
            {
                if (sqlQ != null) sqlQ.Close();
                // Rollback runs in its own try so that a failure there is logged separately and
                // does not hide the original error, which is still logged and shown.
                try
                {
                    if (sqlQ != null)
                        sqlQ.Rollback();
                }
                catch (Exception exc2)
                {
                    Logs.Log(Logs.LogLevel.Error, exc2);
                }
                Logs.Log(Logs.LogLevel.Error, exc);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                flag = false;
            }
            finally
            {
                if (sqlQ != null)
                {
                    sqlQ.Close();
                }
            }
            return flag;
        }
    }
}
