/*
 * Builds per-day working and non-working calendars for a measure object or an organisational unit
 * by layering calendar records from the DayCalendar cache over holidays supplied by a plugin.
 * CheckDays1 walks the org unit tree from the root down to the requested object and seeds a
 * dictionary with plugin holidays for each year touched. It then applies matching calendar records
 * in that order, so the most specific owner's record overrides its ancestors'. CheckDays and
 * GetDaysByType expand that dictionary into one entry per day of the range, and GetDays filters
 * the GetDaysByType flags against requested combinations.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.PluginInterface;

namespace Torlafen.Kernel
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class DayCalendar
    {
        #region Properties

        private bool mFreeSaturday;
        private bool mFreeSunday;
        /// <summary>
        /// Culture code passed to the holidays plugin with each year request; nothing in this class
        /// changes it.
        /// </summary>
        private string mCultureID = "PL";
        #endregion // Properties

        #region Constructor
        public DayCalendar()
        {
        }
        #endregion // Constructor

        /// <summary>
        /// Same as the five-argument overload with weekendFree false, so days without a calendar or
        /// holiday entry count as working days.
        /// </summary>
        public Dictionary<DateTime, bool> CheckDays(DateTime dayFrom, DateTime dayTo, int? idMO, int? idOwner)
        {
            return CheckDays(dayFrom, dayTo, idMO, idOwner, false);
        }

        /// <summary>
        /// Returns one entry per day from dayFrom's date up to dayTo, true meaning a working day. A
        /// day found in CheckDays1's dictionary takes its WorkDay value. Any other day is a working
        /// day unless weekendFree is set, in which case Saturday and Sunday become free. Example:
        /// with weekendFree true and no entries, a Friday-to-Monday range yields true, false,
        /// false, true.
        /// </summary>
        public Dictionary<DateTime, bool> CheckDays(DateTime dayFrom, DateTime dayTo, int? idMO, int? idOwner, bool weekendFree)
        {
            Dictionary<DateTime, DayCalendarItem> allDays = CheckDays1(dayFrom, dayTo, idMO, idOwner);
            Dictionary<DateTime, bool> retval = new Dictionary<DateTime, bool>();
            // The loop starts at midnight of dayFrom but compares against dayTo as given, so a
            // dayTo carrying a time of day still includes its own date.
            for (DateTime day = dayFrom.Date; day <= dayTo; day = day.AddDays(1))
            {
                if (allDays.ContainsKey(day))
                {
                    retval.Add(day, allDays[day].WorkDay);
                }
                else if (weekendFree)
                {
                    // DayOfWeek runs from Sunday = 0 to Saturday = 6, so this range test picks
                    // Monday to Friday.
                    if (day.DayOfWeek > DayOfWeek.Sunday && day.DayOfWeek < DayOfWeek.Saturday)
                    {
                        retval.Add(day, true);
                    }
                    else
                    {
                        retval.Add(day, false);
                    }
                }
                else
                {
                    retval.Add(day, true);
                }
            }
            return retval;
        }
        /// <summary>
        /// Gets list of DayCalendarItems between dayFrom and dayTo
        /// </summary>
        /// <param name="dayFrom">From daytime</param>
        /// <param name="dayTo">To daytime</param>
        /// <param name="idMO">ID od MO; can be NULL</param>
        /// <param name="idOwner">ID od OrgUnit; can be NULL</param>
        /// <returns>List of calendar days</returns>
        public Dictionary<DateTime, DayCalendarItem> CheckDays1(DateTime dayFrom, DateTime dayTo, int? idMO, int? idOwner)
        {
            // A reversed range is rejected before any cache is touched; equal dates are allowed
            // and give a one-day range.
            if (dayFrom > dayTo)
            { 
                throw new ArgumentException("Date range is incorect."); 
            }

            // The DayCalendar cache is requested with CacheRefreshType.Refresh, the org unit cache
            // with None and the measure object cache without that argument; any of the three
            // missing makes the method return null rather than an empty dictionary.
            DayCalendarCache dcCache = (DayCalendarCache)AGS.CacheMgr.GetCache(CardFiles.DayCalendar, CacheRefreshType.Refresh);
            if (dcCache == null) 
            {
                return null;
            }

            OrgUnitCache ouCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnit, CacheRefreshType.None) as OrgUnitCache;
            if (ouCache == null)
            {
                return null;
            }
            // Lists the owners whose calendar records apply, ordered from the tree root down to
            // the requested object, because later entries overwrite earlier ones when records are
            // applied.
            List<DCalItem> inheritance = new List<DCalItem>();
            // The starting 0 is replaced by one of the two branches below before it is read.
            int? parentID = 0;
            // When idMO is given, idOwner is not read; the chain starts at the measure object and
            // continues with the org unit that owns it.
            if (idMO != null)
            {
                MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObject) as MeasureObjectsCache;
                if (moCache == null)
                {
                    return null;
                }
                MeasureObjectObj mo = moCache.GetItem(idMO.Value);
                inheritance.Add(new DCalItem(idMO.Value, CardFiles.MeasureObject));
                parentID = mo.IdOwner;
            }
            else
            {
                OrgUnitObj ou = ouCache.TryGetItem(idOwner.Value);
                inheritance.Add(new DCalItem(idOwner.Value, CardFiles.OrgUnit));
                parentID = ou.Parent;
            }
            // Climbs parent links until an org unit with no parent is reached, inserting each at
            // the front. Example: MO 7 owned by unit 4, whose parent is root unit 1, gives the
            // chain 1, 4, MO 7.
            while (parentID.HasValue)
            {
                OrgUnitObj ou = ouCache.GetItem(parentID.Value);
                inheritance.Insert(0, new DCalItem(ou.Index, CardFiles.OrgUnit));
                parentID = ou.Parent;
            }

            // Seeds the result with the plugin holidays of every year in the requested range.
            // Later overrides replace these entries.
            Dictionary<DateTime, DayCalendarItem> dayDict = new Dictionary<DateTime,DayCalendarItem>();
            dayDict = GetYearHolidays(dayFrom);
            // Holidays of the following years up to dayTo's year are merged in, so a range
            // spanning three calendar years asks the plugin three times. The dictionary holds
            // whole years, not only the requested days.
            for (int year = dayFrom.Year + 1; year <= dayTo.Year; year++)
            {
                foreach (KeyValuePair<DateTime, DayCalendarItem> h in GetYearHolidays(new DateTime(year, 1, 1)))
                {
                    dayDict[h.Key] = h.Value;
                }
            }
            // Records are applied owner by owner in chain order, and within one owner in the
            // cache's item order. Every matching record is applied whatever its date, so the
            // result may hold days outside the range; CheckDays and GetDaysByType only read the
            // days they iterate.
            foreach (DCalItem item in inheritance)
            {
                // Measure object entries match records by IdMeasureObject, org unit entries by
                // IdOwner; records lacking that id are skipped.
                if (item.Type == CardFiles.MeasureObject)
                {
                    foreach (DayCalendarObj dco in dcCache.Items)
                    {
                        if (dco.IdMeasureObject.HasValue && dco.IdMeasureObject.Value == item.Id)
                        {
                            AddToDayDict(dco, dayDict);
                        }
                    }
                }
                else
                {
                    foreach (DayCalendarObj dco in dcCache.Items)
                    {
                        if (dco.IdOwner.HasValue && dco.IdOwner.Value == item.Id)
                        {
                            AddToDayDict(dco, dayDict);
                        }
                    }
                }
            }

            return dayDict;

        }
        /// <summary>
        /// Writes one calendar record into dayDict. When the day already has an entry, whether a
        /// plugin holiday or a record from an earlier owner, that entry object is updated in place
        /// and keeps its Day; otherwise the new item is added. Name and WorkDay therefore come from
        /// the last record applied for that day.
        /// </summary>
        private void AddToDayDict(DayCalendarObj dco, Dictionary<DateTime, DayCalendarItem> dayDict)
        {
            DayCalendarItem ciNew = new DayCalendarItem();
           
            ciNew.Day = dco.Day;
            ciNew.IdDayCalendar = dco.Index;
            ciNew.Name = dco.Name;
            ciNew.WorkDay = dco.IsWorkDay;
            if (ciNew != null )
            {
                if (dayDict.ContainsKey(ciNew.Day))
                {
                    dayDict[ciNew.Day].IdDayCalendar = ciNew.IdDayCalendar;
                    dayDict[ciNew.Day].Name = ciNew.Name;
                    dayDict[ciNew.Day].WorkDay = ciNew.WorkDay;
                }
                else
                {
                    dayDict.Add(ciNew.Day, ciNew);
                }
            }
        }
        /// <summary>
        /// Turns CheckDays1's dictionary into a flag set per day from dayFrom's date to dayTo. Each
        /// day starts at EDayCalendar.AllDays, and Weekends is added for Saturday and Sunday.
        /// Holidays is added when the plugin's list for that day's year contains it, independently
        /// of calendar records; the plugin is asked once per day in the range.
        /// </summary>
        public Dictionary<DateTime, EDayCalendar> GetDaysByType(DateTime dayFrom, DateTime dayTo, int? idMO, int? idOwner)
        {
            Dictionary<DateTime, DayCalendarItem> allDays = CheckDays1(dayFrom, dayTo, idMO, idOwner);
            Dictionary<DateTime, EDayCalendar> retval = new Dictionary<DateTime, EDayCalendar>();
            ITorlafenPlugin holidayIPlugin = AGS.Plugins.GetPlugin("Torlafen.HolidaysPlugin.HolidayPlugin");
            IHolidaysPlugin holidaysPlugin = holidayIPlugin != null ? (IHolidaysPlugin)holidayIPlugin : null;
            for (DateTime day = dayFrom.Date; day <= dayTo; day = day.AddDays(1))
            {
                EDayCalendar edc = EDayCalendar.AllDays;
                if (allDays.ContainsKey(day) && !allDays[day].WorkDay)
                {
                    edc |= EDayCalendar.WorkDay;
                }
                if (day.DayOfWeek <= DayOfWeek.Sunday || day.DayOfWeek >= DayOfWeek.Saturday)
                {
                    edc |= EDayCalendar.Weekends;
                }
                if (holidaysPlugin != null && holidaysPlugin.GetHolidays(day.Year, mCultureID).ContainsKey(day))
                {
                    edc |= EDayCalendar.Holidays;
                }
                retval.Add(day, edc);
            }
            return retval;
        }

        /// <summary>
        /// Keeps each day whose flag set from GetDaysByType is fully contained in at least one of
        /// the requested types; the inner break stops a day being added twice when several types
        /// match. Null comes back for a null or empty types array or when GetDaysByType yields
        /// nothing.
        /// </summary>
        public List<DateTime> GetDays(DateTime dayFrom, DateTime dayTo, int? idMO, int? idOwner, EDayCalendar[] types)
        {
            if (types == null || types.Length == 0) { return null; }
            Dictionary<DateTime, EDayCalendar> daysDictByType = GetDaysByType(dayFrom, dayTo, idMO, idOwner);
            if (daysDictByType == null || daysDictByType.Count <= 0) { return null; }
            List<DateTime> retval = new List<DateTime>();
            foreach (KeyValuePair<DateTime, EDayCalendar> item in daysDictByType)
            {
                foreach (EDayCalendar type in types)
                {
                    // Masking with type leaves the day's flags unchanged only if every flag it
                    // carries is in type. Example: a day flagged AllDays and Weekends passes a
                    // type combining AllDays, Weekends and Holidays, but fails any type lacking
                    // Weekends.
                    if ((item.Value & type) != item.Value)
                    {
                        continue;
                    }
                    retval.Add(item.Key);
                    break;
                }
            }
            return retval;
        }
        private bool StandardTest(DateTime day)
        {
            DateTime date = day.Date;
            ITorlafenPlugin holidayIPlugin = AGS.Plugins.GetPlugin("Torlafen.PluginInterface.IHolidaysPlugin");
            if (holidayIPlugin != null && ((IHolidaysPlugin)holidayIPlugin).GetHolidays(date.Year, mCultureID).ContainsKey(date))
            {
                return false;
            }
            if (day.DayOfWeek == DayOfWeek.Saturday)
            {
                return !mFreeSaturday;
            }
            if (day.DayOfWeek == DayOfWeek.Sunday)
            {
                return !mFreeSunday;
            }
            return true;
        }

        /// <summary>
        /// Asks the holidays plugin for the holidays of now's year only, in mCultureID, and wraps
        /// each as a non-working DayCalendarItem named from the plugin's text. IdDayCalendar is -1
        /// here, whereas entries written from calendar records carry the record's Index. Without
        /// the plugin the dictionary is empty.
        /// </summary>
        public Dictionary<DateTime, DayCalendarItem> GetYearHolidays(DateTime now)
        {
            Dictionary<DateTime, DayCalendarItem> holidays = new Dictionary<DateTime, DayCalendarItem>();
            ITorlafenPlugin holidayIPlugin = AGS.Plugins.GetPlugin("Torlafen.HolidaysPlugin.HolidayPlugin");
            if (holidayIPlugin != null)
            {
                Dictionary<DateTime, string> domainkeyholidays = ((IHolidaysPlugin)holidayIPlugin).GetHolidays(now.Year, mCultureID);

                foreach (DateTime key in domainkeyholidays.Keys)
                {
                    DayCalendarItem holiday = new DayCalendarItem();
                    holiday.Day = key;
                    holiday.IdDayCalendar = -1;
                    holiday.Name = domainkeyholidays[key];
                    holiday.WorkDay = false;
                    holidays.Add(holiday.Day, holiday);
                }
            }
            return holidays;
        }
    }

    /// <summary>
    /// One day's result: its date, the source record id or -1 for a plugin holiday, a name, and
    /// whether it is worked.
    /// </summary>
    public class DayCalendarItem
    {
        public int IdDayCalendar;
        public DateTime Day;
        public string Name;
        public bool WorkDay;
    }
    /// <summary>
    /// One link in CheckDays1's owner chain: an id and the card file it belongs to, MeasureObject
    /// or OrgUnit.
    /// </summary>
    public class DCalItem
    {
        public int Id;
        public CardFiles Type;
        public DCalItem() { }
        public DCalItem(int id, CardFiles type)
        {
            Id = id;
            Type = type;
        }
    }

}
