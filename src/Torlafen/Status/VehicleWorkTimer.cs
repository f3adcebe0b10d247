/*
 * Tracks a vehicle's engine work time as a ParameterWorkTime. InitTimer creates the parameter and
 * seeds it from the vehicle's cached value. When the vehicle has no WorkTimer parameter, Refresh
 * re-reads the value from the database through RefreshCounter, at most once every ten minutes.
 * IsReadyToUse requires initialization plus either a real parameter id or that hours-sync
 * fallback.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using Torlafen.Kernel;
using BradeZa;
using BradeZa.Vehicle;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.MapControl;


namespace Torlafen.Status
{
    public class VehicleWorkTimer
    {
        private int mIDMo;
        private bool mInitialized;
        private bool mSynchIsInHours;
        private ParameterWorkTime mParameter;
        /// <summary>
        /// Starts at construction time, so the first Refresh may query at once unless InitTimer's
        /// cache load pushed it ten minutes ahead.
        /// </summary>
        private DateTime NextRefresh = DateTime.UtcNow;

        public VehicleWorkTimer()
        {
        }

        /// <summary>
        /// Stores idMo for later refreshes and creates mParameter with id 0, so it must run before
        /// other members. A vehicle without a work-hours counter is marked initialized and returns.
        /// Otherwise initialization depends on a cached value, and an exception is logged and
        /// leaves the timer uninitialized.
        /// </summary>
        public void InitTimer(int idMo, SqlConnection conn)
        {
            mIDMo = idMo;
            mParameter = Parameter.Create(0, ParamTypes.WorkTimer, LC.Localizer["StatusMod.WorktTime"], idMo, "mth") as ParameterWorkTime;
            try
            {
                IVehicle vehicle = BradeZa.BradeZa.CreateInstance(conn).GetVehicle(idMo);
                if (!vehicle.HasMotohoursCounter)
                {
                    // esli ustroistvo ne podderjivaet schetchik motochasov to ni
                    // na odin etap inicializacii ispolnyat' ne nado
                    mInitialized = true;
                    return;
                }

                var parameter = vehicle.GetParameters().FirstOrDefault(x => x.Type == ParamTypes.WorkTimer);
                if (parameter != null)
                {
                    mParameter.ID = parameter.Id;
                    mParameter.Name = parameter.Name;
                }
                else
                {
                    mSynchIsInHours = true;
                }
                
                DateTime fromTime = DateTime.UtcNow;
                double? workTime = vehicle.GetMotoHoursFromCache(fromTime);
                if (workTime != null)
                {
                    mParameter.SetValue(workTime, fromTime);
                    mInitialized = true;
                    NextRefresh = fromTime.AddMinutes(10);
                }

            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
        }

        /// <summary>
        /// Overwrites the value and time without touching mInitialized, unlike VehicleOdometer.Set.
        /// </summary>
        public void Set(double value, DateTime dt)
        {
            mParameter.SetValue(value, dt);
        }


        public void Refresh()
        {
            // Only the fallback mode, where the vehicle has no WorkTimer parameter, is refreshed
            // from the database here.
            if (!Initialized || !SynchIsInHours)
                return;

            // Counter budem obnovlyat' kontroliruya skol'ko vremeni proshlo posle poslednego obnovleniya
            if (DateTime.UtcNow < NextRefresh)
            {
                return;
            }
            RefreshCounter();
            // The next slot is pushed ten minutes ahead even when RefreshCounter got no value or
            // logged an exception, so a failure is retried no sooner than that.
            NextRefresh = DateTime.UtcNow.AddMinutes(10);
        }

        private void RefreshCounter()
        {
            SqlConnection connection = null;
            try
            {
                // The connection comes from AGS.SqlConn and is handed back with SqlConnMgr.Unlock
                // in the finally block, so it is released whether or not the query throws.
                connection = AGS.SqlConn;
                IVehicle vehicle = BradeZa.BradeZa.CreateInstance(connection).GetVehicle(mIDMo);
                DateTime fromTime = DateTime.UtcNow;
                double? workTime = vehicle.GetMotoHours(fromTime);
                // A null result leaves the previous value and time in place.
                if (workTime != null)
                {
                    mParameter.SetValue(workTime, fromTime);
                }               
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
            finally
            {
                if (connection != null)
                {
                    AGS.SqlConnMgr.Unlock(connection);
                }
            }
        }

        /// <summary>
        /// Set in sec
        /// </summary>
        public double WorkTime
        {
            get { return mParameter.Value; }
        }

        public int IdParameter
        {
            get { return mParameter.ID; }
        }
        
        public Parameter Parameter
        {
            get { return mParameter; }
        }
        
        public bool Initialized
        {
            get { return mInitialized; }
        }

        public bool SynchIsInHours
        {
            get { return mSynchIsInHours; }
        }

        public bool IsReadyToUse
        {
            get { return Initialized && (IdParameter > 0 || SynchIsInHours); }
        }
    }
}
