using System;
using System.Collections.Generic;

namespace Torlafen.PluginInterface
{
    /// <summary>
    /// A plugin that knows the public holidays of a country (DayCalendar asks it for free days).
    /// </summary>
    public interface IHolidaysPlugin
    {
        /// <summary>Holidays of the year in the country given by cultureId, with their names.</summary>
        Dictionary<DateTime, string> GetHolidays(int year, string cultureId);
    }
}
