using System;
using System.Collections.Generic;

namespace Torlafen.Utils.DeviceSharedObj.Teltonika2021
{
    /// <summary>
    /// One AVL record of a Teltonika 2021 tracker: its time, GPS element and I/O elements by
    /// parameter id (TeltonikaParametersInfo describes them).
    /// </summary>
    public class TeltonikaRecord
    {
        readonly Dictionary<int, ParamValue> mValues = new Dictionary<int, ParamValue>();

        public DateTime RTCDate;
        public byte Priority;
        public double Latitude;
        public double Longitude;
        public double Altitude;
        public int Direction;
        public int SatelitesCount;
        public int SpeedGPS;
        /// <summary>Id of the I/O element whose change made the record (0: none).</summary>
        public int EventID;

        public void AddParamValue(ParamValue value)
        {
            mValues[value.ID] = value;
        }

        public IEnumerable<ParamValue> GetParamValues()
        {
            return mValues.Values;
        }

        /// <summary>The value of the parameter; null when the record does not carry it.</summary>
        public ParamValue GetParamValue(int id)
        {
            ParamValue v;
            return mValues.TryGetValue(id, out v) ? v : null;
        }
    }
}
