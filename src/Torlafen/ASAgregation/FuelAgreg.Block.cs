/*
 * Adapts the aggregation block to fuel. It supplies the query for active fuel aggregations on
 * measure objects that are not archived, builds a FuelAgregObj from each row, refreshes each
 * object's stop time and point count, and adds up their counters. The column order of the SELECT
 * fixes the ordinals that the readers use: 0 aggregation id, 1 measure object, 2 start, 3 stop, 4
 * params, 5 type, 6 parameter. LoopOperations also runs a quarterly cut of all the objects.
 */
namespace Torlafen.ASAgregation
{
    using Torlafen.DataTypes;
    using Torlafen.CliSrvComm;
    using Torlafen.FuelAgregationDefs;
    using Torlafen.SrvTools;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    class FuelAgreg : AgregBlock
    {
        private int mLevelsSaved = 0;
        private int mChangeAccepted = 0;
        private int mChangeDiscard = 0;
        private int mPointsCnt = 500;

        private DateTime mNextCut = DateTime.MinValue;

        public FuelAgreg(IMsgManager msgManager, string connStr) : base(msgManager, connStr)
        {
        }

        protected override string GetSelectObjCmd(string dbName)
        {
            // The database name goes inside brackets as a three-part name, and {1:D} writes the
            // Fuel enum as its number, so it can be compared with idParamType.
            return String.Format( "SELECT fa.idFuelAgregation, p.idMeasureObject, fa.start, fa.stop, fa.params, fa.idAgregationType, fa.idParameter " +
                                  "FROM [{0}].[dbo].FuelAgregation fa, [{0}].[dbo].Parameters p, [{0}].[dbo].MeasureObjects mo " + 
                                  "WHERE p.idParameter = fa.idParameter AND p.idParamType = {1:D} AND mo.idMeasureObject = p.idMeasureObject " + 
                                  " AND fa.offFlag = 0 AND (mo.archived = 0 OR mo.archived IS NULL)", dbName, ParamTypes.Fuel );
        }
        
        protected override AgregObjIndex GetAgregObjIndex(string dbName, SqlDataReader dr)
        {
            FuelObjIndex idx = new FuelObjIndex(dbName);
            idx.Index = dr.GetInt32(0);
            return idx;
        }
        
        protected override AgregMeasObj GetAgregObject(string dbName, SqlDataReader dr)
        {
            // Column 5 is read as a byte. Only Algoritm1 builds an object, and any other type
            // throws.
            FuelAgregationType type = (FuelAgregationType)dr.GetByte(5);
            if (type == FuelAgregationType.Algoritm1) {
                FuelAgregObj obj = new FuelAgregObj(dbName);
                FuelObjIndex index = (FuelObjIndex)obj.Index;
                index.Index = dr.GetInt32(0);
                obj.MeasureObjID = dr.GetInt32(1);
                obj.Start = dr.GetDateTime(2);
                // A NULL stop column leaves Stop null.
                if ( dr.IsDBNull(3) )
                    obj.Stop = null;
                else
                    obj.Stop = dr.GetDateTime(3);
                obj.LoadParams(dr.GetString(4));
                obj.FuelParameter = dr.GetInt32(6);
                // The block's current point count is copied at creation, and RefreshAgregObj later
                // applies changes through SetPointsCnt.
                obj.PointsCnt = mPointsCnt;
                obj.MsgManager = mMsgManager;
                return obj;
            }
            throw new Exception(String.Format("Unsuported algoritm type: {0}", type));
        }
        
        protected override void RefreshAgregObj(AgregMeasObj obj, SqlDataReader dr) {
            FuelAgregObj obj1 = (FuelAgregObj)obj;
            if ( dr.IsDBNull(3) )
                obj1.Stop = null;
            else
                obj1.Stop = dr.GetDateTime(3);
            obj1.SetPointsCnt(mPointsCnt);
        }

        protected override void RefreshStatistics(AgregMeasObj obj) {
            FuelAgregObj obj1 = (FuelAgregObj)obj;
            // These totals only grow here, since nothing in this class resets them.
            mChangeAccepted += obj1.ChangeAccepted;
            mChangeDiscard += obj1.ChangeDiscard;
            mLevelsSaved += obj1.LevelsSaved;
        }

        protected override void LoopOperations() {
            base.LoopOperations();
            // Adding one day makes the check pass on the day before the first of a month in UTC.
            // For example, on the last day of month 3, now is day 1 of month 4, and (4-1) % 3 is
            // 0, so the cut runs. Only months 1, 4, 7 and 10 qualify.
            DateTime now = DateTime.UtcNow.AddDays(1);
            //execute only on first day of each third month
            if ( now > mNextCut && mAgregObj.Count > 0 && now.Day == 1 && ((now.Month-1) % 3 == 0 ) ) {
                CutAggregation(new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Local));
                // Pushing mNextCut 80 days ahead stops repeated cuts for the rest of that day, and
                // 80 days is shorter than a quarter, so the next quarter still fires.
                mNextCut = DateTime.UtcNow.AddDays(80);
            }
        }

        private void CutAggregation(DateTime dt) {
            LogMgr.Log(LogMgr.LogLevel.Information, "Cut aggregation on {0}", dt);
            String currDb = "";
            foreach ( AgregMeasObj obj in mAgregObj) {
                // An object is skipped only when its database matches the one just cut, so one cut
                // runs per run of adjacent objects from the same database.
                if (obj.BaseName == currDb)
                    continue;
                FuelAgregObj obj1 = obj as FuelAgregObj;
                obj1.CutAggregation(dt);
                currDb = obj.BaseName;
            }
        }

        #region PROPERTIES

        public int LevelsSaved {
            get {
                return mLevelsSaved;
            }
        }

        public int ChangeAccepted {
            get {
                return mChangeAccepted;
            }
        }

        public int ChangeDiscard {
            get {
                return mChangeDiscard;
            }
        }

        public int PointsCnt {
            get {
                return mPointsCnt;
            }
            set {
                mPointsCnt = value;
            }
        }
        
        #endregion
    }
}
