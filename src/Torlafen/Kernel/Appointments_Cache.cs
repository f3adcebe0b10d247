/*
 * Keeps an in-memory set of appointments from the Appointments table, each holding a record id and
 * a trimmed name. AppointmentsCache passes SqlLogCache a full select and a change query over Logs
 * under the eAppointment id. It overrides Translate to copy one reader row into an AppointmentObj.
 * Items then exposes the cached objects, and AppointmentObj can also appear as a tag item by name
 * and id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Torlafen.Utils;
using FentaTo;

namespace Torlafen.Kernel
{
    public class AppointmentObj : BaseCacheObj, ITagListItem
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }

        #region | ITagListItem |

        public string TagName
        {
            get { return Name; }
        }

        public int TagValue
        {
            // The tag value is the record id held in Index.
            get { return base.Index; }
        }

        #endregion
    }

    
    public class AppointmentsCache : SqlLogCache<AppointmentObj>
    {
        #region insert/update SQL query
        /// <summary>
        /// Column 1 is a NULL placeholder so the full select has the same column layout as
        /// RefString, where column 1 carries the log operation.
        /// </summary>
        private const string SelString =
            "SELECT idAppointment, null, RTRIM(name) FROM Appointments";

        private const string RefString =
            "SELECT DISTINCT t.idAppointment, l.operation, RTRIM(t.name) " +
                "FROM Logs l, Appointments t " +
                "WHERE t.idAppointment = l.idRec " +
                " AND l.idTable = @cacheID " +
                " AND l.date >= @refTime " +
                " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null " +
                " FROM Logs l2 " +
                " WHERE l2.idTable = @cacheID  " +
                "  AND l2.date >= @refTime  " +
                "  AND l2.operation = 3";

        public AppointmentsCache(SqlConnection connection)
            : base((int)CacheID.eAppointment, connection, SelString, RefString)
        {
        }
        #endregion

        #region | Обработка функций класса Cache |

        /// <summary>Перемещает данные из считанной SQL-строки в объект</summary>
        protected override void Translate(ref AppointmentObj obj, SqlDataReader rd)
        {
            // Column 1, the operation, is not read here. GetString throws on a NULL, so any row
            // passed in must carry a name.
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        #endregion

        /// <summary>
        /// Live view over the cache dictionary's values, so later changes to the cache show through
        /// it rather than a copy.
        /// </summary>
        public Dictionary<int, AppointmentObj>.ValueCollection Items
        {
            get { return this.mItemsColl.Values; }
        }
    }
}
