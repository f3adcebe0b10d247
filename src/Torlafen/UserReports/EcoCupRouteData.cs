/*
 * Plain record of one route's figures: two ids, start and stop times, distance, duration, speed
 * values and event counts, with no behavior.
 */
using System;

namespace Torlafen.UserReports
{
    class EcoCupRouteData
    {
        public int IdMo;
        public int IdWo;
        public DateTime RouteStart;
        public DateTime RouteStop;
        public Double Distance;
        public int RouteTime;
        public Double MaxSpeed;
        public Double OverSpeed160Len;
        public int AccIntensitySum;
        public int TurnsCnt;
        public int BrakingCnt;
        public int TwentySpeedLimitCnt;
    }
}
