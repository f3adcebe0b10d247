/*
 * Holds the figures for one route of an IdMo and IdWo pair: start and stop times, distance, time,
 * top speed, over-120 length and acceleration totals.
 */
using System;

namespace Torlafen.Reports
{
    internal class EcoWo1Tmp
    {
        public int IdMo;
        public int IdWo;
        public DateTime RouteStart;
        public DateTime RouteStop;

        public double Distance;
        public int RouteTime;
        public double MaxSpeed;
        public double Over120SpeedLen;
        public int AccIntensitySum;
        public int AccelSum;
        public int AccelCnt;
        public int DecelSum;
        public int DecelCnt;
    }
}
