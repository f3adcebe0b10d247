/*
 * Caches countries from the Countries table with a name, an English name and a code, all trimmed
 * by the SQL. CountriesCache gives SqlLogCache a full select and a log-based change query under
 * the eCountry id. Its Translate maps one reader row onto a CountryCacheObj.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using Torlafen.Utils;
using FentaTo;

namespace Torlafen.Kernel
{
    public class CountryCacheObj : BaseCacheObj
    {
        public String Name;
        public String EngName;
        public String Code;

        public override string ToString()
        {
            return Name;
        }
    }

    public class CountriesCache : SqlLogCache<CountryCacheObj>
    {
        #region insert/update SQL query
        private const string SelString =
            @"SELECT idCountry, null, RTRIM(name), RTRIM(engName), RTRIM(code)
                FROM Countries";

        private const string RefString =
            @"SELECT DISTINCT a.idCountry, l.operation, RTRIM(a.name), RTRIM(a.engName), RTRIM(a.code)
                FROM Logs l, Countries a 
                WHERE a.idCountry = l.idRec
                 AND l.idTable = @cacheID 
                 AND l.date >= @refTime 
                 AND l.operation IN (1, 2) 
            UNION
                        SELECT l2.idRec, l2.operation, null, null, null
                FROM Logs l2 
                WHERE l2.idTable = @cacheID  
                  AND l2.date >= @refTime 
                  AND l2.operation = 3";

        public CountriesCache(SqlConnection connection)
            : base((int)CacheID.eCountry, connection, SelString, RefString)
        {
        }
        #endregion

        #region | Обработка функций класса Cache |

        /// <summary>Перемещает данные из считанной SQL-строки в объект</summary>
        protected override void Translate(ref CountryCacheObj obj, SqlDataReader rd)
        {
            // Columns follow the select order: 0 id, 1 operation (skipped), 2 name, 3 English
            // name, 4 code. GetString throws on NULL, so all three text columns must be filled for
            // a row read here.
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            obj.EngName = rd.GetString(3);
            obj.Code = rd.GetString(4);
        }
        #endregion
    }
}
