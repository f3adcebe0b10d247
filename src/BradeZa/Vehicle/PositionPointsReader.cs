/*
 * Loads a vehicle's GPS points for a time window from ValuesGPS. It returns them in time order as
 * a list that is fully read before the reader closes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using FentaTo.SqlRelatedExtension;
using System.Data;

namespace BradeZa.Vehicle
{
    internal class PositionPointsReader : IPositionPointsReader
    {
        private SqlConnection Connection;

        /// <summary>
        /// Both time bounds are inclusive. Rows whose latitude or longitude is 361 or more are left
        /// out, and ORDER BY time keeps the points in time order.
        /// </summary>
        private const string Query =
                    " SELECT time, latitude, longitude, speed" +
                    "   FROM ValuesGPS" +
                    "  WHERE idMeasureObject = @idMo" +
                    "    AND time <= @stop" +
                    "    AND time >= @start" +
                    "    AND latitude < 361" +
                    "    AND longitude < 361" +
                    "  ORDER BY time; ";

        public PositionPointsReader(SqlConnection connection)
        {
            this.Connection = connection;
        }

        #region IPositionPointsReader Members

        /// <summary>
        /// All rows are copied into a List inside the using block, so the caller can enumerate the
        /// result after the reader is disposed. Speed stays null when the column is NULL.
        /// </summary>
        public IEnumerable<VehiclePositionPoint> GetPoints(IVehicle forVehicle, DateTime fromTime, DateTime toTime)
        {
            SqlDataReader rdr = null;
            SqlCommand cmd = this.Connection.CreateCommand();

            cmd.CommandText = Query;
            cmd.Parameters.Add("@idMo", SqlDbType.Int).Value = forVehicle.VehicleId;
            cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = fromTime;
            cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = toTime;

            using (rdr = cmd.ExecuteReader())
            {
                List<VehiclePositionPoint> result = new List<VehiclePositionPoint>();

                while (rdr.Read())
                {
                    VehiclePositionPoint p = new VehiclePositionPoint
                    {
                        Time = rdr.GetDateTimeUtc(0),
                        Latitude = rdr.GetDouble(1),
                        Longitude = rdr.GetDouble(2),
                        Speed = rdr.GetNullableSingle(3)
                    };

                    result.Add(p);
                }
                return result;
            }
        }

        #endregion
    }
}
