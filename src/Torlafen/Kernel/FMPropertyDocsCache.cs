/*
 * Caches FMPropertyDoc rows as FMPropertyDocObj entries keyed by idPropertyDoc. They are filled by
 * a full select and kept current by a refresh select over Logs. Translate maps each reader row
 * into an object by column position. GetWorkerFromPropertyDocForMO then scans Items for a type-1
 * document on a given measure object that no other document names as its predecessor, and returns
 * that document's worker.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo;

namespace Torlafen.Kernel
{
    public class FMPropertyDocsCache : SqlLogCache<FMPropertyDocObj>
    {
        // Wybierz
        const string SelString =
            "SELECT a.idPropertyDoc, null, a.dateCreate, a.docNr, RTRIM(a.docNrTxt), " +
            "RTRIM(a.place), a.date, a.docType, a.idSupervisor, a.idWorker, " +
            "a.idMeasureObject, a.prevPropertyDoc, null, a.meter, a.dateModif " +
            "FROM FMPropertyDoc a ";
        // PrzeLOGuj
        const string RefString =
            "SELECT DISTINCT a.idPropertyDoc, l.operation, a.dateCreate, a.docNr, RTRIM(a.docNrTxt), " +
            "RTRIM(a.place), a.date, a.docType, a.idSupervisor, a.idWorker, " +
            "a.idMeasureObject, a.prevPropertyDoc, null, a.meter, a.dateModif " +
            "FROM Logs l, FMPropertyDoc a " +
            " WHERE a.idPropertyDoc = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null, null, null, null, null, null, null, null, null, null, null, null " +
            "  FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID " +
            "  AND l2.date >= @refTime " +
            "  AND l2.operation = 3";

        public FMPropertyDocsCache(SqlConnection connection)
            : base(52, connection, SelString, RefString)
        { }
        /// <summary>
        /// Column order matches both queries: 0 is the id, 1 the operation (not read), and 2 to 14
        /// the document fields. Nullable columns map to null, except Info, which maps to an empty
        /// string.
        /// </summary>
        protected override void Translate(ref FMPropertyDocObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.DateCreate = rd.GetDateTime(2);
            obj.DocNr = (rd.IsDBNull(3)) ? (int?)null : rd.GetInt32(3);
            obj.DocNrTxt = rd.GetString(4);
            obj.Place = rd.GetString(5);
            obj.Date = rd.GetDateTime(6);
            obj.DocType = rd.GetInt16(7);
            obj.IdSupervisor = rd.GetInt32(8);
            obj.IdWorker = rd.GetInt32(9);
            obj.idMeasureObject = rd.GetInt32(10);
            obj.PrevPropertyDoc = (rd.IsDBNull(11)) ? (int?)null : rd.GetInt32(11);
            obj.Info = (rd.IsDBNull(12)) ? "" : rd.GetString(12);
            obj.Meter = (rd.IsDBNull(13)) ? (float?)null : (float)rd.GetFloat(13);
            obj.DateModif = (rd.IsDBNull(14)) ? (DateTime?)null : rd.GetDateTime(14);
        }

        public Dictionary<int, FMPropertyDocObj>.ValueCollection Items
        {
            get
            {
                return mItemsColl.Values;
            }
        }
        /// <summary>
        /// Returns the worker of the first type-1 document for idMO that no document references
        /// through PrevPropertyDoc, or null if none qualifies. Each candidate triggers a full inner
        /// scan, so the cost grows with the square of the item count. Example: doc 5 (type 1, MO 7)
        /// is skipped when doc 9 has PrevPropertyDoc 5; if doc 9 is also type 1 on MO 7 and
        /// unreferenced, its IdWorker is returned. When several documents qualify, the one returned
        /// depends on dictionary enumeration order.
        /// </summary>
        public int? GetWorkerFromPropertyDocForMO(int idMO)
        {
            foreach (var propertyDoc in Items)
            {
                if ((propertyDoc.DocType == 1) && (propertyDoc.idMeasureObject == idMO))
                {
                    bool isPropertyDocDeleted = false;
                    foreach (var propertyDocDelete in Items)
                    {
                        if ((propertyDocDelete.PrevPropertyDoc != null) && (propertyDocDelete.PrevPropertyDoc.Value == propertyDoc.Index))
                        {
                            isPropertyDocDeleted = true;
                            break;
                        }
                    }
                    if (!isPropertyDocDeleted)
                        return propertyDoc.IdWorker;
                }
            }
            return null;
        }
    }
}
