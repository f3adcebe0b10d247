/*
 * Reads, adds, changes and deletes rows of VehicleReservations for one vehicle, and decides from
 * the user's rights level who may reserve for others. ReadList fills every field from the row,
 * then derives Subject and Tooltip from the worker's name in the workers cache. Add, Mod and Del
 * all go through Execute, which binds every field as a parameter and turns a database error into a
 * logged message and a null result. Each call takes the connection from AGS.SqlConn and hands it
 * back to AGS.SqlConnMgr in finally, whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using FentaTo.Log;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// One reservation of a vehicle for a worker over a time range, as FReservationCars lists it
    /// and FEditReservation edits it (table VehicleReservations, db/014_CardFiles.sql).
    /// </summary>
    public class BaseVehicleReservation
    {
        public int IdReservation;
        public int IdMeasureObject;
        public int IdWorker;
        public int IdUser;
        public DateTime StartTime;
        public DateTime EndTime;
        /// <summary>
        /// Description is stored in the table; Subject and Tooltip are not and are set only by
        /// ReadList, so a reservation built in code keeps them empty.
        /// </summary>
        public string Description = "";
        public string Subject = "";
        public string Tooltip = "";

        /// <summary>The worker's name as the workers cache holds it; empty for an unknown worker.</summary>
        public string WorkerName
        {
            get
            {
                // A missing cache manager, a cache of another type or an id the cache lacks all
                // end in an empty name rather than an exception.
                WorkersCache cache = AGS.CacheMgr != null ? AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Worker) as WorkersCache : null;
                WorkerCacheObj w = cache != null ? cache.TryGetItem(IdWorker) : null;
                return w != null ? w.ToString().Trim() : "";
            }
        }

        public string GetToolTip()
        {
            // Three lines: the worker's name, the start and end to the minute, then the
            // description.
            return string.Format("{0}\r\n{1:yyyy-MM-dd HH:mm} - {2:yyyy-MM-dd HH:mm}\r\n{3}", WorkerName, StartTime, EndTime, Description);
        }

        /// <summary>
        /// Levels that see every organisational unit may reserve for another worker; the others
        /// only for themselves.
        /// </summary>
        public static bool AccesToSelWorker()
        {
            // With no signed-in user nobody may choose another worker.
            return AGS.Glob.User != null && RightsToMail(AGS.Glob.User.UserLevel);
        }

        /// <summary>The same levels are the ones told of reservations by mail.</summary>
        public static bool RightsToMail(EUserRightLevel level)
        {
            return level == EUserRightLevel.ReportAccess || level == EUserRightLevel.AdvUsers
                || level == EUserRightLevel.TopLevel || level == EUserRightLevel.UserBranch;
        }

        /// <summary>The reservations of one vehicle, earliest first; null after a database error.</summary>
        public static List<BaseVehicleReservation> ReadList(int idMeasureObject)
        {
            List<BaseVehicleReservation> list = new List<BaseVehicleReservation>();
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT idReservation, idMeasureObject, idWorker, idUser, startTime, endTime, description " +
                    "FROM VehicleReservations WHERE idMeasureObject = @idMO ORDER BY startTime";
                cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = idMeasureObject;
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        BaseVehicleReservation r = new BaseVehicleReservation();
                        r.IdReservation = dr.GetInt32(0);
                        r.IdMeasureObject = dr.GetInt32(1);
                        r.IdWorker = dr.GetInt32(2);
                        r.IdUser = dr.GetInt32(3);
                        r.StartTime = dr.GetDateTime(4);
                        r.EndTime = dr.GetDateTime(5);
                        r.Description = dr.IsDBNull(6) ? "" : dr.GetString(6);
                        // Subject and Tooltip are fixed here, so changing IdWorker or the times
                        // afterwards leaves them stale until the list is read again.
                        r.Subject = r.WorkerName;
                        r.Tooltip = r.GetToolTip();
                        list.Add(r);
                    }
                }
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                // Null, not an empty list, tells the caller the read failed; an empty list means
                // the vehicle has no reservations.
                return null;
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(conn);
            }
            return list;
        }

        public bool Add()
        {
            // The appended SELECT returns the new identity, and with all set a null scalar counts
            // as failure.
            object id = Execute("INSERT INTO VehicleReservations (idMeasureObject, idWorker, idUser, startTime, endTime, description) " +
                "VALUES (@idMO, @idWorker, @idUser, @start, @stop, @desc); SELECT CAST(SCOPE_IDENTITY() AS INT)", true);
            if (id == null)
                return false;
            // IdReservation is set only when the insert returned an id, so a failed Add leaves it
            // as it was.
            IdReservation = Convert.ToInt32(id);
            return true;
        }

        public bool Mod()
        {
            // Only the worker, times and description change; the vehicle and the user stay as
            // stored. SELECT 1 yields a non-null scalar, so the result is true whenever no
            // SqlException occurs, even if no row has this id.
            return Execute("UPDATE VehicleReservations SET idWorker = @idWorker, startTime = @start, endTime = @stop, description = @desc " +
                "WHERE idReservation = @id; SELECT 1", false) != null;
        }

        public bool Del()
        {
            // As with Mod, true means only that the statement ran, even when no row had this id.
            return Execute("DELETE FROM VehicleReservations WHERE idReservation = @id; SELECT 1", false) != null;
        }

        private object Execute(string sql, bool all)
        {
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                // Every statement gets all seven parameters, so one helper serves insert, update
                // and delete, whichever ones the text uses.
                cmd.Parameters.Add("@id", SqlDbType.Int).Value = IdReservation;
                cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = IdMeasureObject;
                cmd.Parameters.Add("@idWorker", SqlDbType.Int).Value = IdWorker;
                cmd.Parameters.Add("@idUser", SqlDbType.Int).Value = IdUser;
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = StartTime;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = EndTime;
                cmd.Parameters.Add("@desc", SqlDbType.NVarChar, 500).Value = Description ?? "";
                // A null scalar becomes null when all is set, so Add fails, and 0 otherwise, so
                // for Mod and Del only an exception gives null.
                return cmd.ExecuteScalar() ?? (all ? null : (object)0);
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.SqlError"] + ex.Message, LC.Localizer["Messages.Error"],
                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(conn);
            }
        }
    }
}
