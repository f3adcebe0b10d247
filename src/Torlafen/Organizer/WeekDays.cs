/*
 * Lazily builds one shared map from weekday number (0 for Sunday through 6 for Saturday) to a
 * localized day name, which FormNewShift uses for its row labels.
 */
using Torlafen.LangTools;
using System;
using System.Collections.Generic;

namespace Torlafen.Organizer
{
    public static class WeekDays
    {
        static Dictionary<Int16, string> mDictDayOfWeek;

		public static Dictionary<Int16, string> Dict
        {
            get
            {
                // The map is built once, so the names come from the localizer at first access and
                // do not change afterwards.
                if (mDictDayOfWeek != null) return mDictDayOfWeek;
                mDictDayOfWeek = new Dictionary<short, string>
                {
                    { 1, LC.Localizer["Common.Monday"] },
                    { 2, LC.Localizer["Common.Tuesday"] },
                    { 3, LC.Localizer["Common.Wednesday"] },
                    { 4, LC.Localizer["Common.Thursday"] },
                    { 5, LC.Localizer["Common.Friday"] },
                    { 6, LC.Localizer["Common.Saturday"] },
                    { 0, LC.Localizer["Common.Sunday"] }
                };
                return mDictDayOfWeek;
            }
        }
    }
}
