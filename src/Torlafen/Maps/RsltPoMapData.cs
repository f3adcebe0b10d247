/*
 * Describes fuel changes for one vehicle: each OneFuelChangeParams records a time span, a
 * position, a double Value and a named point, and RsltPoMapData gathers them in a list.
 */
using System;
using System.Collections.Generic;
using Torlafen.MapControl;

namespace Torlafen.Maps
{
    public class OneFuelChangeParams
    {
        private DateTime mStart;
        private DateTime mStop;
        /// <summary>
        /// Only the position is created up front; PointName and PointDesc stay null until set.
        /// </summary>
        private LonLat mLonLat = new LonLat();
        private double mValue;
        private string mPointName;
        private string mPointDesc;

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

        public double Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public string PointName
        {
            get { return mPointName; }
            set { mPointName = value; }
        }

        public string PointDesc
        {
            get { return mPointDesc; }
            set { mPointDesc = value; }
        }
    }

    public class RsltPoMapData
    {
        public int MOID;
        public string VehicleName;
        public string VehicleRefNr;
        /// <summary>
        /// Starts as an empty list, so callers can add entries or iterate without a null check.
        /// </summary>
        public List<OneFuelChangeParams> ChangeData = new List<OneFuelChangeParams>();
    }
}
