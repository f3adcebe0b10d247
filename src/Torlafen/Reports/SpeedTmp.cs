using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.Reports
{
    /// <summary>
    /// One route of a vehicle as the speed reports (SPEED_PP, SPEED_D) read it: its time and length,
    /// the speed excess statistics (null when the route has none) and the driver it is booked to.
    /// </summary>
    public class SpeedTmp
    {
        public int IdMo;
        /// <summary>The driver of the route; -1 when no driver link covers it.</summary>
        public int IdWo = -1;
        public DateTime RouteStart;
        public DateTime RouteStop;
        /// <summary>Route time in seconds.</summary>
        public int RouteTime;
        public double RoutesLen;
        public double MaxSpeed;
        public int? OSLimitCnt;
        public int? OSLTime;
        public double? OSLLen;
        /// <summary>Average speed over the limit while exceeding it.</summary>
        public double? OSLAvgSpeed;
        public int? NoBulidAreaCnt;
        public int? BulidAreaCnt;
        public double? NoBulidAreaLen;
        public double? BulidAreaLen;
        /// <summary>The vehicle's speed limit (MOVehicles.maxSpeed).</summary>
        public int? CarSpeedLimit;
        public string DriverName = "";
        public EDriverSourceType DriverAssignMethod;
    }
}
