/*
 * Loads vehicle measure objects that have a positive speed limit or engine-speed limit, and turns
 * each result row into an aggregation object. GetSelectObjCmd supplies the query. GetAgregObjIndex
 * and GetAgregObject read column 0 as the object index and columns 1 and 2 as the two limits.
 * RefreshAgregObj later rewrites only those limits on an existing object. New objects take
 * StartTime and MapConnection from this block when GetAgregObject runs, so set both properties
 * before objects are built.
 */
using System;
using System.Data.SqlClient;
using Torlafen.SrvTools;
using FentaTo;


namespace Torlafen.ASAgregation
{
    class DynamicAgreg : AgregBlock
    {
        // Private member(s)...
        private MapConnectionMngr mMapConn = null;
        private DateTime mStartTime = DateTime.MinValue;
        
        // Constructor...
        public DynamicAgreg(IMsgManager msgManager, string connStr) : base(msgManager, connStr) {}
        
        // Overriden method(s)...
        protected override string GetSelectObjCmd(string dbName)
        {
            // Doubling every "]" keeps dbName inside its [..] quoting in both places it appears.
            // The WHERE clause drops vehicles where neither limit is above zero.
            return String.Format(
                "SELECT mo.idMeasureObject, mov.maxSpeed, mov.maxEngSpeed " +
                "  FROM [{0}].[dbo].MeasureObjects mo, [{0}].[dbo].MOVehicles mov " +
                " WHERE mov.idMeasureObject = mo.idMeasureObject " +
                "AND (mov.maxSpeed > 0 OR mov.maxEngSpeed > 0)",
                dbName == null ? null : dbName.Replace("]", "]]"));
        }
        protected override AgregObjIndex GetAgregObjIndex(string dbName, SqlDataReader dr)
        {
            DynamicAgregObjIndex obj = new DynamicAgregObjIndex(dbName);
            obj.Index = dr.GetInt32(0);
            return (AgregObjIndex)obj;
        }
        protected override AgregMeasObj GetAgregObject(string dbName, SqlDataReader dr)
        {
            DynamicAgregObj obj = new DynamicAgregObj(dbName);
            
            // The cast expects the new object's Index to be a DynamicAgregObjIndex; any other type
            // throws InvalidCastException.
            DynamicAgregObjIndex ind = (DynamicAgregObjIndex)obj.Index;
            ind.Index = dr.GetInt32(0);

            // maxSpeed is read as a 16-bit value and widened to int, while maxEngSpeed is read as
            // a 32-bit value; a NULL column becomes a null limit.
            if (!dr.IsDBNull(1))
                obj.MaxSpeed = (int)dr.GetInt16(1);
            else
                obj.MaxSpeed = null;

            if (!dr.IsDBNull(2))
                obj.MaxEngSpeed = dr.GetInt32(2);
            else
                obj.MaxEngSpeed = null;

            obj.StartTime = mStartTime;
            obj.MapConnection = mMapConn;

            return (AgregMeasObj)obj;
        }
        /// <summary>
        /// Only the two limits are refreshed; the index, StartTime and MapConnection set at
        /// creation stay as they were.
        /// </summary>
        protected override void RefreshAgregObj(AgregMeasObj obj, SqlDataReader dr)
        {
            DynamicAgregObj agObj = (DynamicAgregObj)obj;

            if (!dr.IsDBNull(1))
                agObj.MaxSpeed = (int)dr.GetInt16(1);
            else
                agObj.MaxSpeed = null;

            if (!dr.IsDBNull(2))
                agObj.MaxEngSpeed = dr.GetInt32(2);
            else
                agObj.MaxEngSpeed = null;
        }
        /// <summary>
        /// This block keeps no statistics, so there is nothing to refresh.
        /// </summary>
        protected override void RefreshStatistics(AgregMeasObj obj)
        {
        }

        // Properties...
        public MapConnectionMngr MapConnection
        {
            get { return mMapConn; }
            set { mMapConn = value; }
        }
        public DateTime StartTime
        {
            get { return mStartTime; }
            set { mStartTime = value; }
        }
    }
}
