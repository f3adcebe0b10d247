/*
 * Wraps an open SQL connection together with cached vehicle and worker records, and hands out
 * vehicle and worker wrappers bound to that connection and to this instance. Instances come only
 * from CreateInstance; the constructor takes the measure-object and worker caches from a cache
 * manager, optionally waiting for them to refresh. The RFID methods run SQL directly on the
 * connection: they rewrite an identifier, read its latest usage, or look for a conflicting worker.
 * Aggregation types are read from the database once per instance and then reused. The static
 * members act across the whole process: ClearCaches empties four vehicle caches, and
 * LogDBExecutionTime turns on query timing logs in WorkerImpl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using FentaTo.SqlRelatedExtension;
using FentaTo.Log;
using System.Data;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using BradeZa.Worker;
using BradeZa.AggregationTypes;

namespace BradeZa
{
    public class BradeZa: IBradeZaInternal
    {
        /// <summary>
        /// Static, so one value is shared by every instance; WorkerImpl reads it after each vehicle
        /// query to decide whether to log the duration and row count at debug level.
        /// </summary>
        public static bool LogDBExecutionTime { get; set; }

        /// <summary>
        /// Shared with every wrapper this instance creates. No code here opens the connection, so
        /// it must already be open before any query method runs.
        /// </summary>
        private SqlConnection Connection;

        /// <summary>
        /// Source for GetVehicle; items are looked up by the integer index callers pass.
        /// </summary>
        private MeasureObjectsCache vehiclesDataCache;

        private WorkersCache workersDataCache;

        /// <summary>
        /// Stays null until the first GetAggregations call, which fills it for the rest of this
        /// instance's life.
        /// </summary>
        private IEnumerable<IAggregationType> Aggregations = null;

        /// <summary>
        /// When refreshCaches is true, both caches are requested with WaitForUpdate; when false,
        /// with None.
        /// </summary>
        private BradeZa(SqlConnection connection, bool refreshCaches)
        {
            this.Connection = connection;
            SpecCacheMngr cmgr = GetCacheManager(Connection);

            var rt = refreshCaches 
                ? CacheRefreshType.WaitForUpdate 
                : CacheRefreshType.None;

            // Because of the 'as' casts, a cache of another type is stored as null.
            this.vehiclesDataCache = cmgr.GetCache(CardFiles.MeasureObject, rt) as MeasureObjectsCache;
            this.workersDataCache = cmgr.GetCache(CardFiles.Worker, rt) as WorkersCache;
        }

        #region IBradeZaInternal Members

        /// <summary>
        /// Same as the two-argument overload with refreshCaches set to true.
        /// </summary>
        public static IBradeZa CreateInstance(SqlConnection connection)
        {
            return CreateInstance(connection, true);
        }

        public static IBradeZa CreateInstance(SqlConnection connection, bool refreshCaches)
        {
            // A null connection is rejected here, before any cache is touched.
            if (connection == null)
                throw new ArgumentNullException("connection");

            return new BradeZa(connection, refreshCaches);
        }

        /// <summary>
        /// Each cache comes from GetInstance, so clearing it affects every BradeZa instance in the
        /// process, not only one.
        /// </summary>
        public static void ClearCaches()
        {
            VehicleCounterSynchCache.GetInstance().Clear();
            VehicleOdometerCache.GetInstance().Clear();
            VehicleParamsCache.GetInstance().Clear();
            VehicleMotoHoursCache.GetInstance().Clear();

        }

        /// <summary>
        /// Unlike TryGetWorker, there is no null path here; the result for an unknown index depends
        /// on the cache's GetItem.
        /// </summary>
        public IVehicle GetVehicle(int index)
        {
            return new VehicleImpl(this.vehiclesDataCache.GetItem(index), this.Connection, this);
        }

        public IWorker GetWorker(int index)
        {
            return new WorkerImpl(this.workersDataCache.GetItem(index), Connection, this);
        }

        public IWorker TryGetWorker(int index)
        {
            // TryGetItem yields null for a missing worker, and the method then returns null rather
            // than a wrapper.
            WorkerCacheObj data = this.workersDataCache.TryGetItem(index);
            return data != null ? new WorkerImpl(data, Connection, this) : null;
        }

        /// <summary>
        /// Runs one query per worker id and merges the vehicles by VehicleId, keeping the first
        /// wrapper seen. For example, workers 1 and 2 who both drove vehicle 7 give one entry for
        /// 7. An empty id list gives an empty result.
        /// </summary>
        public IEnumerable<IVehicle> GetVehiclesForWorkersWasDriving(IEnumerable<int> workersIds, DateTime fromTime, DateTime toTime)
        {
            IDictionary<int, IVehicle> result = new Dictionary<int, IVehicle>();

            foreach (var wid in workersIds)
            {
                foreach (IVehicleWasDriving v in this.GetWorker(wid).GetVehiclesWasDriving(fromTime, toTime))
                {
                    if (!result.ContainsKey(v.Vehicle.VehicleId))
                        result.Add(v.Vehicle.VehicleId, v.Vehicle);
                }
            }
            return result.Values;
        }

        public IEnumerable<IAggregationType> GetAggregations()
        {
            // Any non-null list from an earlier call is returned without another database read.
            if (this.Aggregations != null)
                return this.Aggregations;

            IAggregationTypesReader r = new AggregationTypesReader(this.Connection);
            this.Aggregations = r.GetAll();
            return this.Aggregations;
         
        }

        /// <summary>
        /// IndexOf == 0 means the name starts with the text, so "TP1" matches and "XTP" does not.
        /// Returns null when no name matches.
        /// </summary>
        public IAggregationType GetPrivateRouteAggregation()
        {
            // first aggregation which name starts with 'TP'
            return this.GetAggregations().FirstOrDefault(x => x.Name.IndexOf("TP") == 0);
        }

        /// <summary>
        /// Same rule as GetPrivateRouteAggregation, with the prefix "TS".
        /// </summary>
        public IAggregationType GetBusinessRouteAggregation()
        {
            // first aggregation which name starts with 'TS'
            return this.GetAggregations().FirstOrDefault(x => x.Name.IndexOf("TS") == 0);
        }

        public bool RewriteIdentifierToWorker(long rfid, int workerId, DateTime fromTime)
        {
            SqlCommand cmd = this.Connection.CreateCommand();

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "[dbo].[RewriteIdentifier]";

            // The procedure's RETURN value comes back through this parameter, and the method
            // reports success only when it is 0.
            cmd.Parameters.Add("@result", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.Add("@rfid", SqlDbType.BigInt).Value = rfid;
            cmd.Parameters.Add("@fromTime", SqlDbType.DateTime).Value = fromTime;
            cmd.Parameters.Add("@idWorker", SqlDbType.Int).Value = workerId;

            cmd.ExecuteNonQuery();

            // The return-value parameter is filled only after ExecuteNonQuery, so it must be read
            // after that call.
            int result = (int)cmd.Parameters["@result"].Value;

            return result == 0;
        }

        public WorkerRfid GetLastRfidTagUsage(long rfid)
        {
            // получаем первые день применения и день окончания любого rfid тега идентификатора. возвращаем null, если не нашли
            SqlCommand cmd = this.Connection.CreateCommand();

            // TOP 1 with ORDER BY applyDate DESC picks the most recent use of the tag, and RTRIM
            // removes trailing spaces from the text form.
            cmd.CommandText =
                "SELECT TOP 1 [idWorker],[rfid],RTRIM([rfidText]),[idRFIDType],[applyDate],[expireDate] " +
                " FROM [WorkersRFID] " +
                " WHERE [rfid] = @rfid " +
                " ORDER BY applyDate DESC";

            cmd.Parameters.Add("@rfid", SqlDbType.BigInt).Value = rfid;

            // The using block disposes the reader, including when the method returns from inside
            // it.
            using (SqlDataReader rdr = cmd.ExecuteReader())
            {
                if (rdr.Read())
                    return new WorkerRfid
                    {
                        IdWorker = rdr.GetInt32(0),
                        Rfid = rdr.GetInt64(1),
                        RfidText = rdr.GetString(2),
                        RfidType = (RfidType)rdr.GetInt32(3),
                        ApplyDate = rdr.GetDateTimeUtc(4),
                        ExpireDate = rdr.GetNullableDateTimeUtc(5)
                    };
            }
            return null;
        }

        /// <summary>
        /// The scalar function returns the id of a worker whose tag usage clashes, or NULL. A null
        /// ExpireDate or currentApplyDate is sent as DBNull.
        /// </summary>
        public IWorker CheckRfidConflict(WorkerRfid rfidData, DateTime? currentApplyDate)
        {
            SqlCommand cmd = this.Connection.CreateCommand();

            cmd.CommandText = "SELECT [dbo].[GetRfidConflictedWorker](@idWorker, @rfid, @applyDate, @expireDate, @currentApplyDate) AS workerId ";
            cmd.Parameters.Add("@idWorker", SqlDbType.Int).Value = rfidData.IdWorker;
            cmd.Parameters.Add("@rfid", SqlDbType.BigInt).Value = rfidData.Rfid;
            cmd.Parameters.Add("@applyDate", SqlDbType.DateTime).Value = rfidData.ApplyDate;
            cmd.Parameters.Add("@expireDate", SqlDbType.DateTime).Value = (object)rfidData.ExpireDate ?? DBNull.Value;
            cmd.Parameters.Add("@currentApplyDate", SqlDbType.DateTime).Value = (object)currentApplyDate ?? DBNull.Value;

            object result = cmd.ExecuteScalar();

            // ExecuteScalar gives null when there is no row and DBNull for an SQL NULL; both mean
            // no conflict, so the method returns null.
            if (result != null && !DBNull.Value.Equals(result))
                return this.GetWorker((int)result);

            return null;
        }

        #endregion

        /// <summary>
        /// Uses AGS.CacheMgr when it is set; otherwise it builds a new SpecCacheMngr on this
        /// connection.
        /// </summary>
        private SpecCacheMngr GetCacheManager(SqlConnection connection)
        {
            return AGS.CacheMgr ?? new SpecCacheMngr(connection);
        }
    } 
}
