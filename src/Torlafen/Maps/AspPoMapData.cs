/*
 * Holds one vehicle's identifiers with a single LocationPoint, a LonLat extended by two timestamps
 * that can be copied into a new instance or over an existing one.
 */
using System;
using Torlafen.MapControl;

namespace Torlafen.Maps
{
    
	public class AspPoMapData
    {
        public int MOID;
        public string VehicleName;
        public string VehicleRefNr;
        /// <summary>
        /// Created with the object, so a new instance never has a null point.
        /// </summary>
        public LocationPoint LPoint = new LocationPoint();
    }

    public class LocationPoint : LonLat
    {
        public DateTime DateTimeIn;
        public DateTime DateTimeReal;

        public LocationPoint()
        {
            
        }

        public LocationPoint(LocationPoint lp)
        {
            DateTimeIn = lp.DateTimeIn;
            DateTimeReal = lp.DateTimeReal;
            Latitude = lp.Latitude;
            Longitude = lp.Longitude;
        }

        /// <summary>
        /// Unlike the copy constructor, this overwrites the existing instance, so every holder of
        /// it sees the new values; a null argument throws.
        /// </summary>
        public void SetValues(LocationPoint lp)
        {
            DateTimeIn = lp.DateTimeIn;
            DateTimeReal = lp.DateTimeReal;
            Latitude = lp.Latitude;
            Longitude = lp.Longitude;
        }
    }
}
