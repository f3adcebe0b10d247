/*
 * Keeps a running odometer for one vehicle as a ParameterDistance. InitOdometer creates the
 * parameter and seeds it from the vehicle's cached reading, Set overwrites it, and Add grows it by
 * the distance between successive GPS fixes. Fixes that arrive before initialization are queued,
 * and the first Add after initialization replays them in order. IsReadyToUse requires
 * initialization plus either a real parameter id or the km-sync fallback.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Torlafen.Kernel;
using BradeZa;
using BradeZa.Vehicle;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.MapControl;


namespace Torlafen.Status
{
    public class VehicleOdometer
    {
        /// <summary>
        /// One queued GPS fix. The constructor takes longitude before latitude.
        /// </summary>
        private class Location
        {
            public Location(double lon, double lat, DateTime dt)
            {
                Latitude = lat;
                Longitude = lon;
                Time = dt;
            }

            public double Latitude;
            public double Longitude;
            public DateTime Time;
        }

        private bool mInitialized;
        private bool mSynchIsInKm;
        private ParameterDistance mParameter;

        /// <summary>
        /// 361 lies outside both coordinate ranges, so it marks that no previous fix exists yet.
        /// The next fix then only becomes the starting point.
        /// </summary>
        private double mLatitude = 361;
        private double mLongitude = 361;

        Queue<Location> mLocQueue = new Queue<Location>();
        
        public VehicleOdometer()
        {
        }

        /// <summary>
        /// Must run before other members, since it creates mParameter with id 0. A vehicle without
        /// a distance counter is marked initialized at once but keeps id 0 and SynchIsInKm false,
        /// so IsReadyToUse stays false. Otherwise initialization needs a cached reading. An
        /// exception is logged and leaves the odometer uninitialized.
        /// </summary>
        public void InitOdometer(int idMo, SqlConnection conn)
        {
            mParameter = Parameter.Create(0, ParamTypes.TotalOdometer, LC.Localizer["StatusMod.Odometer"], idMo, "km") as ParameterDistance;
            try
            {
                IVehicle vehicle = BradeZa.BradeZa.CreateInstance(conn).GetVehicle(idMo);
                if (!vehicle.HasDistanceCounter)
                {
                    // esli ustroistvo ne podderjivaet schetchik probega to ni
                    // na odin etap inicializacii ispolnyat' ne nado
                    mInitialized = true;
                    return;
                }
                
                var parameter = vehicle.GetParameterForCanOdometer();
                if (parameter != null)
                {
                    mParameter.ID = parameter.Id;
                    mParameter.Name = parameter.Name;
                }
                else
                {
                    // Without a CAN odometer parameter the id stays 0, and this flag lets
                    // IsReadyToUse pass instead.
                    mSynchIsInKm = true;
                }
                
                DateTime fromTime = DateTime.UtcNow;
                double? mileage = vehicle.GetOdometerFromCache(fromTime);
                if (mileage.HasValue)
                {
                    mParameter.SetValue(mileage, fromTime);
                    mInitialized = true;
                }
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
        }

        public void Set(double value, DateTime dt)
        {
            mParameter.SetValue(value, dt);
            mInitialized = true;
        }

        public void Add(double lat, double lon, DateTime dt)
        {
            // proverka na pravil'nost' koordinat
            if (Math.Abs(lon) > 180 || Math.Abs(lat) > 90)
                return;

            if (!mInitialized)
            {
                mLocQueue.Enqueue(new Location(lon, lat, dt));
            }
            else
            {
                mLocQueue.Enqueue(new Location(lon, lat, dt));
                // Draining the whole queue applies backlog fixes in arrival order. For fixes A, B
                // and C the value grows by A to B and then B to C, and C becomes the new previous
                // fix.
                while (mLocQueue.Count > 0)
                {
                    Location l = mLocQueue.Dequeue();

                    if (mLatitude == 361 || mLongitude == 361)
                    {
                        mLongitude = l.Longitude;
                        mLatitude = l.Latitude;
                    }
                    else
                    {
                        mParameter.Value += LonLat.GetLen(new LonLat(mLongitude, mLatitude), new LonLat(l.Longitude, l.Latitude));
                        // Time is set to the dt of this call, not of each dequeued fix, so a
                        // flushed backlog is stamped with the newest time.
                        mParameter.Time = dt;
                        mLongitude = l.Longitude;
                        mLatitude = l.Latitude;
                    }
                }
            }
        }

        public double Odometer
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

        public bool SynchIsInKm
        {
            get { return mSynchIsInKm; }
        }

        public bool IsReadyToUse
        {
            get { return Initialized && (IdParameter > 0 || SynchIsInKm); }
        }
    }
}
