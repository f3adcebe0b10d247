/*
 * Maps rows from an SQL query into ClientArea records, which a SqlLogCache keeps by integer index,
 * and exposes the cached records as a live collection. Translate fills only the scalar fields, so
 * Points and Tags stay as created.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FentaTo;
using System.Data.SqlClient;
using Torlafen.DataTypes;
using Torlafen.CliSrvComm;

namespace Torlafen.SrvTools
{
    public class ClientArea : BaseCacheObj
    {
        public AreaTypes   AreaType;
        public double      Tolerance;
        public string      Name;

        public List<AreaPoint>      Points = new List<AreaPoint>();
        public List<Int32>          Tags = new List<Int32>();
        public bool                Changed = false;
        public bool                Archived = false;
        
    }

    public class CacheAreas : SqlLogCache<ClientArea>
    {
        public CacheAreas ( SqlConnection conn, string selStr, string refStr )
            : base ( (byte) SrvDefines.ClientLogTypes.Areas, conn, selStr, refStr )
        { 
        }

        protected override void Translate ( ref ClientArea obj, SqlDataReader rd )
        {
            obj.Index     = rd.GetInt32(0);

            obj.AreaType  = ( AreaTypes ) rd.GetInt16(2);

            obj.Tolerance = rd.GetDouble (3);

            // A NULL column counts as not archived; otherwise only the byte value 1 means
            // archived, so 0 or 2 both give false.
            if (!rd.IsDBNull(4))
                obj.Archived = (rd.GetByte(4) == 1);
            else
                obj.Archived = false;

            obj.Name      = rd.GetString (5);

            // Set on every row read, so a record just loaded or reloaded from the database is
            // always marked changed.
            obj.Changed   = true;

        }

        public Dictionary<Int32, ClientArea>.ValueCollection Items
        {
            get { return mItemsColl.Values; }
        }

    }
}
