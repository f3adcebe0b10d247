/*
 * Exposes one worker from the cache, with IdWorker taken from the cached record's Index. The
 * vehicle history comes from the SQL function GetVehiclesByDriver, and each returned id is turned
 * into a vehicle through the owning instance's GetVehicle. When the static flag on BradeZa is set,
 * it logs how long that query took. Name formatting and identifier lookup use only the cached
 * data, without touching the database.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Torlafen.Kernel;
using FentaTo.Log;
using System;
using System.Diagnostics;
using BradeZa.Worker;
using BradeZa.Vehicle;
using FentaTo.SqlRelatedExtension;
using System.Data;

namespace BradeZa.Worker
{
    /// <summary>
    /// Wraps a cached worker record, and uses the owning IBradeZa to resolve vehicle ids into
    /// vehicles.
    /// </summary>
    internal class WorkerImpl : IWorker
    {
        private SqlConnection Connection;

        private IBradeZa AppInstance;

        public WorkerImpl(WorkerCacheObj data, SqlConnection connection, IBradeZa instance)
        {
            this.Data = data;
            this.Connection = connection;
            this.AppInstance = instance;
        }

        #region IWorker Members

        /// <summary>
        /// The same index that BradeZa.GetWorker accepts, so it can be passed back to look this
        /// worker up again.
        /// </summary>
        public int IdWorker
        {
            get
            {
                return this.Data.Index;
            }
        }

        public WorkerCacheObj Data { get; private set; }

        #endregion
        #region IWorker Members

        /// <summary>
        /// Returns one entry per row from the function. Rows for the same vehicle are not merged
        /// here; BradeZa.GetVehiclesForWorkersWasDriving does that merging.
        /// </summary>
        public IEnumerable<IVehicleWasDriving> GetVehiclesWasDriving(DateTime fromTime, DateTime toTime)
        {
            Stopwatch w = new Stopwatch();
            IList<IVehicleWasDriving> result = null;

            var cmd = this.Connection.CreateCommand();

            cmd.CommandText = "SELECT idMeasureObject, start, stop FROM GetVehiclesByDriver(@idWorker, @start, @stop) ".ToString();
            cmd.Parameters.Add("@idWorker", System.Data.SqlDbType.Int).Value = this.IdWorker;
            cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = fromTime;
            cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = toTime;

            // Timing starts after the command is built and covers executing it, reading every row
            // and resolving each vehicle.
            w.Start();
            using (SqlDataReader rdr = cmd.ExecuteReader())
            {
                result = new List<IVehicleWasDriving>();

                while (rdr.Read())
                {
                    VehicleWasDrivingImpl i = new VehicleWasDrivingImpl
                        {
                            Vehicle = this.AppInstance.GetVehicle(rdr.GetInt32(0)),
                            FromTime = rdr.GetDateTimeUtc(1),
                            ToTime = rdr.GetDateTimeUtc(2)
                        };

                    result.Add(i);
                }
            }
             
            w.Stop();
            // Local time is used only in the log text; the query parameters are sent as they were
            // given.
            if (BradeZa.LogDBExecutionTime)
                Logs.Log(
                    Logs.LogLevel.Debug,
                    "Worker[{0}]:GetVehicleThatWasDriving({1}, {2}) execute time {3:F2} return records {4}",
                    this.IdWorker,
                    fromTime.ToLocalTime().ToString(),
                    toTime.ToLocalTime().ToString(),
                    w.Elapsed.TotalMilliseconds,
                    result.Count);

            return result;
        }

        #endregion
        public string GetName(EWorkerNameFormat format)
        { 
            // Trim drops the separating space when one name part is empty, so Name "A" with an
            // empty LastName gives "A". Acronym is not trimmed, and format values not listed fall
            // back to first name then last name.
            switch (format)
            {
                case EWorkerNameFormat.LastNameFirstName: return string.Format("{0} {1}", this.Data.LastName, this.Data.Name).Trim();
                case EWorkerNameFormat.Acronym: return string.Format("{0}", this.Data.Acronym); 
                case EWorkerNameFormat.FirstNameLastName:
                default:  return string.Format("{0} {1}", this.Data.Name, this.Data.LastName).Trim();
           }
        }
  
        public Torlafen.Kernel.WorkerRfid GetIdentifier(long rfidTag)
        {
            // Searches only the cached identifiers and returns the first entry whose Rfid matches,
            // or null if none does; there is no database query, unlike
            // BradeZa.GetLastRfidTagUsage.
            return this.Data.Identifiers.FirstOrDefault(x => x.Rfid == rfidTag);
        }
    }
}
