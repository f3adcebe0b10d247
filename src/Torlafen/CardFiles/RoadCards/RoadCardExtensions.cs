/*
 * Text helpers for road cards that format elapsed time as total hours and minutes, and volumes in
 * localized liters.
 */
using System;
using Torlafen.LangTools;

namespace Torlafen.CardFiles.RoadCards
{
    internal static class RoadCardExtensions
    {
        public static string FormatTimeSpan(this TimeSpan t)
        {
            var totalHours = (int)t.TotalHours;
            // Days fold into hours, which use two digits or three past 99, so 100 hours 5 minutes
            // gives 100:05.
            var hoursFormat = totalHours > 99 ? "D3" : "D2";
            var text = string.Format("{0}:{1}", totalHours.ToString(hoursFormat), t.Minutes.ToString("D2"));
            return text;
        }

        public static string ToLitersString(this double value)
        {
            return string.Format("{0:N2} {1}", value, LC.Localizer["Common.Unit_l"]);
        }

        public static string ToLitersString(this double? value)
        {
            return !value.HasValue ? "" : ToLitersString(value.Value);
        }
    }
}
