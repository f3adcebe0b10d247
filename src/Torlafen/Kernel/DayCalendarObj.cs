/*
 * Holds one calendar day as a cache entry: its date, name, work-day flag and optional owner,
 * measure object and parent ids.
 */
using System;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DayCalendarObj : BaseCacheObj
    {
        public int? IdOwner;
        public DateTime Day;
        public string Name;
        public bool IsWorkDay;
        public int? IdMeasureObject;
        public int? Parent;
        public override string ToString()
        {
            return Name;
        }
    }
}
