/*
 * Describes layovers for one vehicle: each OneLayoverParams holds a time span, a position, an id
 * and an info text behind plain get/set properties.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.MapControl;

namespace Torlafen.Maps
{
    public class OneLayoverParams
    {
        private DateTime mStart;
        private DateTime mStop;
        /// <summary>
        /// Position and info start non-null, so a new layover can be read without checks; Start and
        /// Stop start at DateTime.MinValue.
        /// </summary>
        private LonLat mLonLat = new LonLat();
        private int mId;
        private string mInfo = "";

        public DateTime Start
        {
            get { return mStart; }
            set { mStart = value; }
        }

        public DateTime Stop
        {
            get { return mStop; }
            set { mStop = value; }
        }

        public LonLat LonLat
        {
            get { return mLonLat; }
            set { mLonLat = value; }
        }

        public int Id
        {
            get { return mId; }
            set { mId = value; }
        }

        public string Info
        {
            get { return mInfo; }
            set { mInfo = value; }
        }
    }

    public class RslpoPoMapData
    {
        public int MOID;
        /// <summary>
        /// Not initialized, so it stays null until a list is assigned.
        /// </summary>
        public List<OneLayoverParams> LayoverData;
        public string VehicleName;
        public string VehicleRefNr;
    }
}
