/*
 * Caches measurement parameters, each tied to a measure object and a unit, with the unit symbol
 * pulled in by a LEFT JOIN to ParamUnits. ParameterObj works out its archive and binary status
 * from the stored flag and type. Items hides parameters whose name begins with "#" unless the
 * current user has one of three customer levels. The user is read through the statically imported
 * AGS members.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using static Torlafen.Kernel.AGS;

namespace Torlafen.Kernel
{
    public class ParameterObj : FentaTo.BaseCacheObj
    {
        public string Name;
        public int IdMObject;
        public int IdJm;
        public string JmSymbol;
        public Torlafen.DataTypes.ParamTypes ParamType;
        public byte? Archived;

        /// <summary>
        /// True only for a stored 1; null and any other byte value count as not archived.
        /// </summary>
        public bool IsArchived
        {
            get { return Archived.HasValue && Archived.Value == 1; }
        }

        // Zwraca true jesli parametr jest typu binarnego
        public bool IsBinary
        {
            get
            {
                // Four parameter types count as binary: BINARY, TRACER, ACCGYRO and GPSINTERN.
                return (ParamType == DataTypes.ParamTypes.BINARY ||
                    ParamType == DataTypes.ParamTypes.TRACER ||
                    ParamType == DataTypes.ParamTypes.ACCGYRO ||
                    ParamType == DataTypes.ParamTypes.GPSINTERN);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class ParametersCache : FentaTo.SqlLogCache<ParameterObj>
    {
        // Wybierz
        const string SelString =
            "SELECT a.idParameter, null, RTRIM(a.name), " +
            "a.idParamType, a.idMeasureObject, a.idJm, RTRIM(b.symbol), a.Archived " +
            "FROM Parameters a LEFT JOIN ParamUnits b ON a.idJm = b.idJm " +
            "ORDER BY a.idMeasureObject, a.name";
        // PrzeLOGuj
        const string RefString =
            "SELECT DISTINCT a.idParameter, l.operation, " +
            " RTRIM(a.name), a.idParamType, a.idMeasureObject, a.idJm, " +
            " RTRIM(b.symbol), a.Archived " +
            "FROM Logs l, Parameters a LEFT JOIN ParamUnits b ON a.idJm = b.idJm " +
            " WHERE a.idParameter = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null, null, null, null, null " +
            " FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID " +
            "  AND l2.date >= @refTime " +
            "  AND l2.operation = 3";

        public ParametersCache(SqlConnection connection)
            : base(34, connection, SelString, RefString)
        { }

        /// <summary>
        /// A parameter without a unit gets IdJm -1 and an empty JmSymbol; the type id is cast
        /// straight to ParamTypes.
        /// </summary>
        protected override void Translate(ref ParameterObj obj, SqlDataReader rd)
        {
            obj.Index = (rd.GetInt32(0));
            obj.Name = rd.GetString(2);
            obj.JmSymbol = rd.IsDBNull(6) ? "" : rd.GetString(6);
            obj.IdMObject = rd.GetInt32(4);
            obj.IdJm = rd.IsDBNull(5) ? -1 : rd.GetInt32(5);
            obj.ParamType =
                (Torlafen.DataTypes.ParamTypes)rd.GetInt32(3);
            obj.Archived = rd.IsDBNull(7) ? (byte?)null : rd.GetByte(7);
        }

        public Dictionary<int, ParameterObj>.ValueCollection Items
        {
            get
            {
                // CustomerService, CustomerSvcAdm and CustomerAdmin get the cache's own value
                // view, with "#" names included.
                if (Glob.User.UserLevel == DataTypes.EUserRightLevel.CustomerService
                    || Glob.User.UserLevel == DataTypes.EUserRightLevel.CustomerSvcAdm
                    || Glob.User.UserLevel == DataTypes.EUserRightLevel.CustomerAdmin)
                {
                    return mItemsColl.Values;
                }

                // Other levels get a fresh copy on every read, holding only names where "#" is not
                // the first character: "#raw" is hidden, while "A#1" and "" are kept. The copy
                // does not follow later changes to the cache.
                var itemsColl = new Dictionary<int, ParameterObj>(mItemsColl.Count);
                foreach (var item in mItemsColl)
                {
                    if (item.Value.Name.IndexOf("#") != 0)
                        itemsColl.Add(item.Key, item.Value);
                }

                return itemsColl.Values;
            }
        }
    }
}
