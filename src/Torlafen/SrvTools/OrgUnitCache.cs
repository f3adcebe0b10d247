/*
 * Maps SQL rows into OrgUnitObj records and caches them by integer index in a SqlLogCache. Each
 * record holds a name, an optional parent index and an optional archived byte.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using FentaTo;
using Torlafen.CliSrvComm;

namespace Torlafen.SrvTools
{
    public class OrgUnitObj : BaseCacheObj
    {
        public String Name;
        public Int32? Parent;
        public Byte? Archived;

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// True only when the column held exactly 1: a NULL column or any other byte, such as 0 or
        /// 2, counts as not archived.
        /// </summary>
        public bool IsArchived { get { return Archived.HasValue && Archived.Value == 1; } }
    }

    public class OrgUnitCache : SqlLogCache<OrgUnitObj>
    {
        public OrgUnitCache(SqlConnection connection, string selStr, string refStr)
            : base((byte)SrvDefines.ClientLogTypes.OrgUnits, connection, selStr, refStr)
        {
        }

        protected override void Translate(ref OrgUnitObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            // Column 1 is not read, and NULL in column 3 or 4 is kept as null rather than replaced
            // by a default.
            obj.Name = rd.GetString(2);
            if (rd.IsDBNull(3))
                obj.Parent = null;
            else
                obj.Parent = rd.GetInt32(3);
            if (rd.IsDBNull(4))
                obj.Archived = null;
            else
                obj.Archived = rd.GetByte(4);
        }

        public Dictionary<Int32, OrgUnitObj>.ValueCollection Items
        {
            get { return mItemsColl.Values; }
        }

    }
}
