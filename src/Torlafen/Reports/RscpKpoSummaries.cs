/*
 * Plain field holders with no behaviour: one collects a working day's start and stop times, work
 * and break durations, distance and break count, and the other collects fuel levels at start and
 * stop, usage and tank value.
 */
using System;

namespace Torlafen.Reports
{
    // =======================================================================
    // Podsumowanie dnia pracy

    internal class WorkDaySummary
    {
        public DateTime StartWork;
        public DateTime StopWork;
        public TimeSpan WorkTime;
        public TimeSpan BreakTime;
        public double Distance;
        public int BreakCnt;
    }

    // =======================================================================
    // Podsumowanie zużycia paliwa

    internal class FuelUsageSummary
    {
        public double LevelStart;
        public double LevelStop;
        public double FuelUsage;
        public double FuelTank;
    }
}
