/*
 * Caches database users from the Users table with the linked person id, display name, login, right
 * level and grants. UserCache gives SqlLogCache a full select and a log-based change query under
 * the eUser id. Translate maps a row onto a UserCacheObj, keyed by idDbUser, and Items exposes the
 * cached users.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Torlafen.Utils;
using FentaTo;

namespace Torlafen.Kernel
{
    public class UserCacheObj : BaseCacheObj
    {
        public string UserName;
        public string Login;
        public int? IdUser;
        public int? Grants;
        public Int16 RightLevel;
        
        public override string ToString()
        {
            return UserName;
        }
    }

    public class UserCache : SqlLogCache<UserCacheObj>
    {
        #region insert/update SQL query
        /// <summary>
        /// Index comes from idDbUser; idUser is carried separately in column 2 and may be NULL.
        /// </summary>
        private const string SelString =
            "SELECT a.idDbUser, null, a.idUser, RTRIM(a.userName), RTRIM(a.login), a.rightLevel, a.grants FROM Users a";

        private const string RefString =
            "SELECT DISTINCT a.idDbUser, l.operation, a.idUser, RTRIM(a.userName), RTRIM(a.login), a.rightLevel, a.grants " +
              " FROM Logs l, Users a " +
              " WHERE a.idDbUser = l.idRec " +
              "   AND l.idTable = @cacheID " +
              "   AND l.date >= @refTime " +
              "   AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null, null, null, null " +
               " FROM Logs l2 " +
               " WHERE l2.idTable = @cacheID  " +
               "  AND l2.date >= @refTime  " +
               "  AND l2.operation = 3";

        public UserCache(SqlConnection connection)
            : base((int)CacheID.eUser, connection, SelString, RefString)
        {
        }
        #endregion

        #region | Обработка функций класса Cache |

        /// <summary>Перемещает данные из считанной SQL-строки в объект</summary>
        protected override void Translate(ref UserCacheObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);

            // A NULL idUser maps to null, which covers a login with no linked person.
            if (!rd.IsDBNull(2))
                obj.IdUser = rd.GetInt32(2);
            else
                obj.IdUser = null;

            // userName and login are read without a NULL check, so GetString throws if either is
            // NULL.
            obj.UserName = rd.GetString(3);
            obj.Login = rd.GetString(4);
            // GetInt16 does no conversion, so rightLevel must come back as a 16-bit integer and
            // must not be NULL.
            obj.RightLevel = rd.GetInt16(5);

            if (!rd.IsDBNull(6))
                obj.Grants = rd.GetInt32(6);
            else
                obj.Grants = null;
        }

        #endregion

        public Dictionary<int, UserCacheObj>.ValueCollection Items
        {
            get { return this.mItemsColl.Values; }
        }
    }
}
