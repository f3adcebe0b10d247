/*
 * Holds one user's identity and rights and answers access questions for the rest of the program.
 * ReadUserData fills the fields from the database by login, then asks SaveUserLog to record the
 * login. The form checks read two sources loaded there: a per-form rights dictionary that takes
 * precedence, and a grant bitmask for forms without an entry. Owner checks use the owner id, the
 * rights level and the set of org-unit ids. GetUserDefGrants and GetUserDefRevoke derive default
 * masks per level from one another, and the remaining methods query pending tasks, crash-alarm
 * confirmations, reachable org units and the report header for this user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Cryptography;

using System.Resources;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;

using FentaTo.Log;
using Torlafen.Plugins;
using Torlafen.DBTools;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Информация о пользователе - логин, пароль, права
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// Флаг блокировки на доступ к некоторым объектам
        /// </summary>
        private Object Locker = new Object();

        /// <summary>
        /// Имя пользователя
        /// </summary>
        private String mLogin;
        /// <summary>
        /// Пароль пользователя
        /// </summary>
        private System.Security.SecureString mPassword;
        /// <summary>
        /// Имя (ранее использовались -- FIO, ImObOt1, ImObOt2)
        /// </summary>
        private String mName;
        /// <summary>
        /// Фамилия
        /// </summary>
        private String mLastName;
        /// <summary>
        /// Аббревиатура (ранее -- Acronym)
        /// </summary>
        private String mAcronym;
        /// <summary>
        /// Индекс в JUsers
        /// </summary>
        private Int32 mIdUser;
        /// <summary>
        /// Номер в таблице БД
        /// </summary>
        private Int32 mIdDbUser;
        /// <summary>
        /// Индекс привязки в StuffAppointments
        /// </summary>
        private Int32 mIdAppointment;
        /// <summary>
        /// Индекс привязки в OrganizationsUnits
        /// </summary>
        private Int32 mIdOwner;
        /// <summary>
        /// Индекс орг. структуры для базовой подгрузки логотипа (только для полных пользователей)
        /// </summary>
        private Int32 mLogoOwnerUnit;
        /// <summary>
        /// Уровень прав пользователя
        /// </summary>
        private Torlafen.DataTypes.EUserRightLevel mUserLevel;
        /// <summary>
        /// Индексы орг. структур, относительно которых есть навигационный доступ
        /// </summary>
        Dictionary<Int32, Int32> mOrgUnits;
        /// <summary>
        /// Количество орг. структур, относительно которых есть навигационный доступ
        /// </summary>
        private Int32 mOrgUnitsCnt;
        /// <summary>
        /// Права на используемые объекты
        /// </summary>
        private Dictionary<int, EObjectRights> mFormRights;
        /// <summary>
        /// Генеральные права на объекты
        /// </summary>
        private UInt32 mGrants;

        /// <summary>
        /// Индекс записи журнала пользователя
        /// </summary>
        private Int32 mIdUserLog = 0;
        /// <summary>
        /// Время, когда следует обновить текущее состояние журнала пользователя
        /// </summary>
        private DateTime mNextLogUpd = DateTime.Now.AddMinutes(5);

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public UserInfo()
        {
        }

        /// <summary>
        /// Создание нового с указанием id
        /// </summary>
        /// <param name="id"></param>
        public UserInfo(int id)
        {
            // Only the id is set; login, names and rights stay empty, and ReadUserData cannot fill
            // them because it looks the user up by login.
            mIdUser = id;
        }

        /// <summary>
        /// Конструктор с указанием имени и хеша пароля
        /// </summary>
        /// <param name="login"></param>
        /// <param name="pass"></param>
        public UserInfo(String login, System.Security.SecureString pass)
        {
            mLogin = login;
            // Keeps the caller's SecureString reference as the password.
            mPassword = pass;
        }

        /// <summary>
        /// Конструктор с указанием имени и пароля
        /// </summary>
        /// <param name="login"></param>
        /// <param name="pass"></param>
        public UserInfo(String login, String pass)
        {
            mLogin = login;
            // The plain password is turned into a SecureString through AGS.EncryptString, and this
            // object keeps only the result.
            mPassword = AGS.EncryptString(pass);
        }

        /// <summary>
        /// Есть ли право на указанную форму?
        /// </summary>
        /// <param name="formName">Имя формы</param>
        /// <returns>Есть или ссылки на такую форму нет</returns>
        public bool AccessToForm(string formName)
        {
            // An unknown form name is denied here, while HasAccessToForm(FormInfo) lets a null
            // form through.
            FormInfo fi = AGS.GetFormByName(formName);
            if (null == fi)
                return false;

            return HasAccessToForm(fi);
        }
        /// <summary>
        /// Есть ли право на указанную форму?
        /// </summary>
        /// <param name="form">Форма</param>
        /// <returns>Есть или ссылки на такую форму нет</returns>
        public bool HasAccessToForm(FormInfo form)
        {
            // A null form counts as not restricted and is allowed.
            if (null == form)
                return true; // не определена

            UInt32 grants = mGrants;
            bool use_forms = true; // признак того: учитывать FormRights?
            bool ta;
            // A per-form entry takes precedence: only its bit 2 decides, so a stored value of 3
            // gives 3 & 2 = 2 and access, while 1 gives 0 and no access. Without an entry the
            // form's ObjectType is tested against the grant mask: with mGrants 0x3256, ObjectType
            // 0x4 passes (0x3256 & 0x4 = 0x4) and 0x8 fails (0x3256 & 0x8 = 0).
            if (mFormRights == null || !mFormRights.ContainsKey((int)form.IdObject))
            {
                ta = ((grants & (UInt32)form.ObjectType) != 0);
            }
            else
            {
                // use_forms is fixed to true, so this result depends only on the stored rights.
                ta = (use_forms && ((byte)mFormRights[(int)form.IdObject] & 2) > 0);
            }

            return ta;
        }
        /// <summary>
        /// Есть ли право на указанную форму?
        /// </summary>
        /// <param name="formName">Имя формы</param>
        /// <returns>Есть или ссылки на такую форму нет</returns>
        public bool HasAccessToForm(string formName)
        {
            Torlafen.Plugins.FormInfo formInfo = AGS.GetFormByName(formName);
            if (null == formInfo)
                return false;

            // The check runs against the user held in AGS.Glob.User, not against this instance, so
            // it reflects this object's rights only when this object is that user.
            return AGS.Glob.User.HasAccessToForm(formInfo);
        }

        /// <summary>
        /// Возвращает уровень доступа за формой
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public EObjectRights HasAccessToEditForm(FormInfo form)
        {
            // Uses the same lookup order as HasAccessToForm, but a form with an entry returns its
            // stored EObjectRights value as is; without an entry the grant mask yields only Deny
            // or Access.
            if (null == form)
                return EObjectRights.Access; // не определена

            UInt32 grants = mGrants;

            if (mFormRights == null || !mFormRights.ContainsKey((int)form.IdObject))
            {
                // The mask is tested over the full 32 bits, as in HasAccessToForm.
                if ((grants & (UInt32)form.ObjectType) == 0)
                    return EObjectRights.Deny;
                else
                    return EObjectRights.Access;
            }
            else
            {
                return mFormRights[(int)form.IdObject];
            }
        }

        /// <summary>
        /// Доступен ли определённый владелец/филиал?
        /// </summary>
        /// <param name="p">Индекс филиала</param>
        /// <returns></returns>
        public Boolean HasAccestToOwner(int p)
        {
            lock (Locker)
            {
                // The four listed levels see every owner whatever p is. Other levels see their own
                // owner and the units in mOrgUnits, and when mOrgUnits was never created only the
                // own owner passes.
                if (mUserLevel == DataTypes.EUserRightLevel.ReportAccess ||
                    mUserLevel == DataTypes.EUserRightLevel.AdvUsers ||
                    mUserLevel == DataTypes.EUserRightLevel.TopLevel ||
                    mUserLevel == DataTypes.EUserRightLevel.UserBranch)
                {
                    return true;
                }

                if (mIdOwner == p)
                {
                    return true;
                }

                if (mOrgUnits != null && mOrgUnits.ContainsKey(p))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Получение прав для определённого класса пользователя
        /// </summary>
        /// <param name="userLevel">Уровень прав пользователя</param>
        /// <returns>Набор прав на основные объекты AG</returns>
        public UInt32 GetUserDefGrants(DataTypes.EUserRightLevel userLevel)
        {
            // Levels build on each other by recursion, so changing a lower level's mask changes
            // every level derived from it. The results are Department 0x3256, SubDepartment and
            // UserBranch 0x365E, DslpSelfAccess 0x375E, ReportAccess 0x777E, AdvUsers 0x1FF7F,
            // TopLevel all 32 bits and any other level 0.
            UInt32 rights = 0;

            switch (userLevel)
            {
                case DataTypes.EUserRightLevel.TopLevel: // кл = 7
                    {
                        rights = 0xffffffff;
                    }
                    break;
                case DataTypes.EUserRightLevel.Department: // кл = 1
                    {
                        rights = 0x3256;
                    }
                    break;
                case DataTypes.EUserRightLevel.SubDepartment: // кл = 2
                    {
                        // 0x3256 | 0x8 | 0x400 = 0x365E.
                        rights = GetUserDefGrants(DataTypes.EUserRightLevel.Department) |
                            0x8 |
                            0x400;
                    }
                    break;
                case DataTypes.EUserRightLevel.DslpSelfAccess: // кл=5
                    {
                        rights = GetUserDefGrants(DataTypes.EUserRightLevel.SubDepartment) |
                            0x100;
                    }
                    break;
                case DataTypes.EUserRightLevel.ReportAccess: // cl=6
                    {
                        // 0x375E | 0x20 | 0x4000 = 0x777E.
                        rights = GetUserDefGrants(DataTypes.EUserRightLevel.DslpSelfAccess) |
                            0x20 |
                            0x4000;
                    }
                    break;
                case DataTypes.EUserRightLevel.UserBranch: // кл = 3
                    {
                        rights = GetUserDefGrants(DataTypes.EUserRightLevel.SubDepartment);
                    }
                    break;
                case DataTypes.EUserRightLevel.AdvUsers: // кл = 4
                    {
                        // 0x365E | 0x1C921 = 0x1FF7F.
                        rights = GetUserDefGrants(DataTypes.EUserRightLevel.SubDepartment) |
                            0x1C921;
                    }
                    break;
                // прочее -- минимум прав
                default:
                    {
                        rights = 0;
                    }
                    break;
            }
            return rights;
        }

        /// <summary>
        /// Получить запрет таблиц для данного пользователя
        /// </summary>
        /// <param name="userLevel">Уровень прав пользователя</param>
        /// <returns>Набор прав на основные объекты AG</returns>
        public UInt32 GetUserDefRevoke(DataTypes.EUserRightLevel userLevel)
        {
            // Revoke masks also derive recursively, by clearing or adding bits: Department 0x49A9,
            // SubDepartment 0x49A1, DslpSelfAccess 0x48A0 and UserBranch 0x68A2. ReportAccess is a
            // fixed 0x800 that does not derive from the others, TopLevel and AdvUsers revoke
            // nothing, and any other level revokes all bits.
            UInt32 revoke = 0;
            switch (userLevel)
            {
                case DataTypes.EUserRightLevel.TopLevel: //7
                    {
                        revoke = 0;
                    }
                    break;
                case DataTypes.EUserRightLevel.Department: //1
                    {
                        revoke = 0x49A9;
                    }
                    break;
                case DataTypes.EUserRightLevel.SubDepartment: // 2
                    {
                        // 0x49A9 with bit 0x8 cleared gives 0x49A1.
                        revoke = GetUserDefRevoke(DataTypes.EUserRightLevel.Department)
                            & ~0x8u;
                    }
                    break;
                case DataTypes.EUserRightLevel.DslpSelfAccess: // 5
                    {
                        // 0x49A1 with bits 0x100 and 0x1 cleared gives 0x48A0.
                        revoke = GetUserDefRevoke(DataTypes.EUserRightLevel.SubDepartment)
                            & ~(0x100u | 0x1u);
                    }
                    break;
                case DataTypes.EUserRightLevel.ReportAccess: // 6
                    {
                        revoke = 0x800; //DailyJournalUtils.EUserRights.DailyJournalAll - запрет просмотра журнала регламентных работ
                    }
                    break;
                case DataTypes.EUserRightLevel.UserBranch: // 3
                    {
                        revoke = GetUserDefRevoke(DataTypes.EUserRightLevel.DslpSelfAccess);
                        // 0x48A0 | 0x2 | 0x2000 = 0x68A2.
                        revoke |= (
                            0x2
                            |
                            0x2000);
                    }
                    break;
                case DataTypes.EUserRightLevel.AdvUsers: // 4
                    {
                        revoke = 0;
                    }
                    break;
                // прочее -- минимум прав
                default:
                    {
                        revoke = 0xFFFFFFFF;
                    }
                    break;
            }
            return revoke;
        }


        /// <summary>
        /// Чтение основных данных пользователя (табельный номер (индекс), 
        ///    код владельца, уровень доступа, имя, идентификатор пользователя БД)
        /// </summary>
        /// <returns>True - прочитано</returns>
        public bool ReadUserData()
        {
            BaseUsersRead brec = new BaseUsersRead();
            // The lookup uses mLogin, so Login must be set first; when no record is found nothing
            // is changed and no log record is written.
            if (brec.Read(mLogin))
            {
                mUserLevel = (DataTypes.EUserRightLevel)brec.RightLevel.Value;
                mName = brec.ToString(brec.Name);
                mLastName = brec.ToString(brec.LastName);
                mAcronym = brec.ToString(brec.Acronym);
                // A database NULL becomes SqlStmt.NullInt, which SaveUserLog treats as a user that
                // is not logged.
                mIdUser = (brec.IdUser.IsNull) ? SqlStmt.NullInt : brec.IdUser.Value;
                mIdDbUser = brec.IdDbUser.Value;
                mIdAppointment =
                    (brec.IdAppointment.IsNull) ? SqlStmt.NullInt : brec.IdAppointment.Value;
                mIdOwner = (brec.IdOwner.IsNull) ? SqlStmt.NullInt : brec.IdOwner.Value;

                mLogoOwnerUnit = brec.LogoOrgUnit;

                mOrgUnitsCnt = brec.OrgUnitsCnt;
                // This mask answers HasAccessToForm and HasAccessToEditForm for every form that
                // has no entry in mFormRights.
                mGrants = brec.Grants;
                // индекс орг.структуры
                if (mOrgUnitsCnt > 0)
                {
                    // Each unit id is stored as both key and value, so the dictionary acts as a
                    // set for HasAccestToOwner and GetOrgUnits. With a count of 0 it is not
                    // created here and may stay null.
                    mOrgUnits = new Dictionary<Int32, Int32>(mOrgUnitsCnt);
                    foreach (Int32 ous in brec.OrgUnits)
                        mOrgUnits.Add(ous, ous);
                }

                if (brec.FormRights != null && brec.FormRights.Count > 0)
                {
                    // When no form rights are read, mFormRights keeps its previous value (null on
                    // a fresh object), and access falls back to the grant mask.
                    mFormRights = new Dictionary<Int32, EObjectRights>(brec.FormRights);
                }

                // Records the login right after the user is identified. This stores mIdUserLog,
                // and later logout calls do nothing without it.
                SaveUserLog(true, false);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets IdDbUser, the database user number, and leaves IdUser unchanged.
        /// </summary>
        public void SetUserId(Int32 id)
        {
            mIdDbUser = id;
        }

        /// <summary>
        /// Запись данных о регистрации (входе) пользователя в журнал
        /// </summary>
        /// <param name="login">Флаг зарегистрировавшегося пользователя, иначе разлогиниевшийся</param>
        /// <param name="end">Флаг логаута из программы, иначе логаут по таймерному событию</param>
        public void SaveUserLog(Boolean login, Boolean end)
        {
            // Three guards apply: no user id means no logging, a logout before any login record
            // exists is skipped, and a periodic logout (end false) waits until mNextLogUpd.
            if (mIdUser == SqlStmt.NullInt)
                return;
            if (!login && mIdUserLog == 0)
                return;

            if (!login && !end && DateTime.Now < mNextLogUpd)
                return;

            SqlConnection connSql = null;
            try
            {
                connSql = AGS.SqlConn;

                SqlCommand cmdSql = connSql.CreateCommand();
                cmdSql.CommandType = CommandType.StoredProcedure;
                if (login)
                {
                    cmdSql.CommandText = "[dbo].[userLoginLog]";
                    // Added first so it is Parameters[0], which is read after execution to get the
                    // new log record id.
                    cmdSql.Parameters.Add("@idUserLog", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    cmdSql.Parameters.Add("@platform", SqlDbType.NChar).Value = Environment.OSVersion.Platform.ToString();
                    cmdSql.Parameters.Add("@servisPack", SqlDbType.NChar).Value = Environment.OSVersion.ServicePack;
                    cmdSql.Parameters.Add("@systemVersion", SqlDbType.NChar).Value = AGS.OperationSystemVersion.ToString();
                    cmdSql.Parameters.Add("@systemVersionMajor", SqlDbType.Int).Value = AGS.OperationSystemVersion.Major;
                    cmdSql.Parameters.Add("@systemVersionMinor", SqlDbType.Int).Value = AGS.OperationSystemVersion.Minor;
                    cmdSql.Parameters.Add("@machineName", SqlDbType.NChar).Value = System.Environment.MachineName;
                    cmdSql.Parameters.Add("@userNameWin", SqlDbType.NChar).Value = System.Environment.UserName;
                    cmdSql.Parameters.Add("@processorCount", SqlDbType.Int).Value = System.Environment.ProcessorCount;
                    cmdSql.Parameters.Add("@langRuntimeVersion", SqlDbType.NChar).Value = System.Environment.Version.ToString();
                    string appVersionString = System.Windows.Forms.Application.ProductVersion;
                    cmdSql.Parameters.Add("@bradeZaVersion", SqlDbType.NChar).Value = appVersionString;
                    // Version needs at least major.minor, and missing build or revision parts read
                    // as -1, so "1.2" sends Build -1 and Revision -1. A string that does not parse
                    // throws, and the catch below then drops the whole login record.
                    Version appVersion = new Version(System.Windows.Forms.Application.ProductVersion);
                    cmdSql.Parameters.Add("@bradeZaVersionMajor", SqlDbType.Int).Value = appVersion.Major;
                    cmdSql.Parameters.Add("@bradeZaVersionMinor", SqlDbType.Int).Value = appVersion.Minor;
                    cmdSql.Parameters.Add("@bradeZaVersionBuild", SqlDbType.Int).Value = appVersion.Build;
                    cmdSql.Parameters.Add("@bradeZaVersionRevision", SqlDbType.Int).Value = appVersion.Revision;
                    cmdSql.Parameters.Add("@screensCount", SqlDbType.Int).Value = System.Windows.Forms.Screen.AllScreens.Length;
                    cmdSql.Parameters.Add("@mainScreenResWidth", SqlDbType.Int).Value = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                    cmdSql.Parameters.Add("@mainScreenResHeight", SqlDbType.Int).Value = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                }
                else
                {
                    cmdSql.CommandText = "[dbo].[userLogoutLog]";
                    // A logout updates the record created at login, which is identified by the
                    // stored log id.
                    cmdSql.Parameters.Add("@idUserLog", SqlDbType.Int).Value = mIdUserLog;
                }
                cmdSql.Parameters.Add("@idUser", SqlDbType.Int).Value = mIdUser;

                cmdSql.ExecuteNonQuery();

                if (login)
                    mIdUserLog = (Int32)cmdSql.Parameters[0].Value;
                // The next periodic update is pushed five minutes ahead after every successful
                // login or logout write.
                mNextLogUpd = DateTime.Now.AddMinutes(5);
            }
            catch (System.Exception exc)
            {
                // Errors are only logged, so callers get no signal; after a failed login
                // mIdUserLog stays 0 and later logouts are skipped.
                Logs.Log(Logs.LogLevel.Error, exc);
            }
            finally
            {
                // The connection goes back to the manager on both the success and the error path.
                AGS.SqlConnMgr.Unlock(connSql);
            }
        }

        /// <summary>
        /// Конфигурация шапки фаст-отчёта для пользователя
        /// </summary>
        /// <returns></returns>
        public ReportHeaderConfig GetUserHdrConfig()
        {
            // The method returns null when the logo cache is unavailable, when the entry for unit
            // 1 is missing, or when the org unit record cannot be read.
            OwnersLogoCache logoCache = (OwnersLogoCache)AGS.CacheMgr.GetCache(DataTypes.CardFiles.OwnersLogo);
            if (null == logoCache)
                return null;

            OwnerLogoObj lo = null;
            // для нормальных пользователей единственный вариант -- головной
            if (0 == mLogoOwnerUnit)
            {
                // TryGetItem lets a missing entry end in null, while the other branch uses the
                // cache indexer directly.
                lo = logoCache.TryGetItem(1);
                if (null == lo)
                    return null;
            }
            else
            {
                lo = logoCache[mLogoOwnerUnit];
            }

            // Подгружаем описание организационной единицы из БД
            BaseJORead jo = new BaseJORead();
            // The header text comes from the logo entry, and the organisation details come from
            // the record at the logo entry's Index.
            if (!jo.ReadRecord(lo.Index))
                return null;
            //строка, выравнивание
            ReportHeaderConfig hc = new ReportHeaderConfig(lo.HdrLine1, lo.HdrLine2, lo.HdrLine3, lo.HdrAlign, jo);
            hc.Logo = lo.Logo;
            return hc;
        }

        /// <summary>
        /// Answers whether this user has any task event that is not closed and is already due or
        /// inside its reminder window.
        /// </summary>
        public Boolean HaveTasks()
        {
            // тут ЭксТРИМ!!! -- это всё же клиент..., и ему куда дороже время на сохранение запроса, чем на расчёт
            if (mIdUser <= 0)
                return false;

            Int32 cnt = 0;
            Boolean res = false;
            SqlStmt qu = null;
            // Expiry times are compared against the current UTC time.
            DateTime now = DateTime.UtcNow;
            try
            {
                qu = new SqlStmt(AGS.SqlConn);
                qu.InitQuery();
                qu.Append("SELECT mte.expireTime, tt.remindBefore ");
                qu.Append("  FROM MObjectTaskEvents mte ");
                qu.Append("  JOIN TaskTypes tt ON (tt.idTaskType = mte.idTaskType) ");
                qu.Append(" WHERE mte.idUser = @idUser ");
                qu.Append("   AND mte.state <> @state ");
                qu.AddParameter("@idUser", SqlDbType.Int, mIdUser);
                qu.AddParameter("@state", SqlDbType.TinyInt, (int)Torlafen.DataTypes.ETaskEventState.Closed);
                qu.PrepareQuery();
                qu.Execute();
                while (qu.Read())
                {
                    DateTime expireTime = qu.GetDateTime(0);
                    int remindBefore = qu.GetInt32(1);
                    // A task expiring at 12:00 with remindBefore 3600 seconds counts from 11:00
                    // onward.
                    if (expireTime <= now || expireTime.AddSeconds(-remindBefore) <= now)
                        cnt++;
                }
                qu.Close();
                // Clearing qu after a normal close keeps finally from closing it again.
                qu = null;
                res = (cnt > 0);
            }
            catch (SqlException exc)
            {
                // SQL errors are logged and the method answers false; any other exception
                // propagates after finally closes the statement.
                if (qu != null) qu.Close();
                Logs.Log(Logs.LogLevel.Error, exc);
            }
            finally
            {
                if (qu != null)
                    qu.Close();
            }
            return res;
        }

        public Nullable<DateTime> CrashAlarmConfirmed(Int32 idMo, DateTime alarmTime)
        {
            // Without a positive user id, null is returned and the database is not queried.
            if (IdUser <= 0)
                return null;

            BaseUsersRead brec = new BaseUsersRead();
            brec.IdUser = new System.Data.SqlTypes.SqlInt32(IdUser);
            return brec.CrashAlarmConfirmed(idMo, alarmTime);
        }

        public Boolean ConfirmCrashAlarm(Int32 idMo, DateTime alarmTime)
        {
            if (IdUser <= 0)
                return false;
            // Without a positive user id, false is returned and nothing is written; otherwise the
            // confirmation goes through BaseUserWrite.
            return new BaseUserWrite() { IdUser = new System.Data.SqlTypes.SqlInt32(IdUser)}.ConfirmCrashAlarm(idMo, alarmTime);
        }

        public IEnumerable<OrgUnitObj> GetOrgUnits()
        {
            // The level decides the scope. Department gets only its own unit, SubDepartment gets
            // its own unit plus all descendants, DslpSelfAccess gets its own unit plus the ids in
            // OrgUnits, and every other level gets all cached units.
            OrgUnitCache orgUnitsCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.OrgUnits) as OrgUnitCache;

            List<OrgUnitObj> units = new List<OrgUnitObj>();
            if (UserLevel == DataTypes.EUserRightLevel.Department)
            {
                units.Add(orgUnitsCache.TryGetItem(IdOwner));
            }
            else if (UserLevel == DataTypes.EUserRightLevel.SubDepartment)
            {
                units.Add(orgUnitsCache.TryGetItem(IdOwner));
                units.AddRange(GetSubOwners(IdOwner, orgUnitsCache));
            }
            else if(UserLevel == DataTypes.EUserRightLevel.DslpSelfAccess)
            {
                units.Add(orgUnitsCache.TryGetItem(IdOwner));
                if (OrgUnits != null)
                {
                    foreach (var orgUnit in OrgUnits.Keys)
                    {
                        units.Add(orgUnitsCache.TryGetItem(orgUnit));
                    }
                }
            }
            else
            {
                units.AddRange(orgUnitsCache.Items);
            }


            return units;
        }

        private IEnumerable<OrgUnitObj> GetSubOwners(int parentId, OrgUnitCache orgUnitsCache)
        {
            // Collects every descendant of parentId, level by level: if unit 1 has children 2 and
            // 3 and unit 2 has child 4, the list grows from [2,3] to [2,3,4].
            List<OrgUnitObj> list = new List<OrgUnitObj>();
            list.AddRange(from x in orgUnitsCache.Items
                          where x.Parent == parentId
                          select x);

            // list.Count is re-read on each pass, so children appended during the loop are visited
            // in turn.
            for (int i = 0; i < list.Count; i++)
            {
                OrgUnitObj unit = list[i];
                list.AddRange(from x in orgUnitsCache.Items
                              where x.Parent == unit.Index
                              select x);
            }
            return list;
        }

        public string Login
        {
            get { return mLogin; }
            set { mLogin = value; }
        }

        public System.Security.SecureString Password
        {
            get { return mPassword; }
            set { mPassword = value; }
        }

        /// <summary>
        /// The only writable id; HaveTasks, CrashAlarmConfirmed and ConfirmCrashAlarm treat a value
        /// of 0 or less as no user.
        /// </summary>
        public Int32 IdUser
        {
            get { return mIdUser; }
            set { mIdUser = value; }
        }

        /// <summary>
        /// This and the read-only properties below are filled by ReadUserData, and IdDbUser also by
        /// SetUserId.
        /// </summary>
        public Int32 IdDbUser
        {
            get { return mIdDbUser; }
        }

        public Int32 IdAppointment
        {
            get { return mIdAppointment; }
        }

        public Int32 IdOwner
        {
            get { return mIdOwner; }
        }

        public String Name
        {
            get { return mName; }
        }

        public String LastName
        {
            get { return mLastName; }
        }

        public String Acronym
        {
            get { return mAcronym; }
        }

        public Torlafen.DataTypes.EUserRightLevel UserLevel
        {
            get { return mUserLevel; }
        }

        public Dictionary<Int32, Int32> OrgUnits
        {
            // Null when no org units were read.
            get { return mOrgUnits; }
        }
    }
}
