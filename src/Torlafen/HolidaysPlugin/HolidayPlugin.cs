/*
 * Answers holiday queries per culture code and year, computing each culture's and year's table
 * once and caching it in a nested dictionary. GetHolidays upper-cases the code, finds or creates
 * the culture's year map, and on a miss calls CreateHolidays. For "PL" that builds fixed-date
 * holidays and then adds the Easter-based ones. Other codes get an empty table. Initialize must
 * run before GetHolidays, because it creates the cache; Dispose drops it again.
 */
using Torlafen.PluginInterface;
using System;
using System.Collections.Generic;

namespace Torlafen.HolidaysPlugin {

    public class HolidayPlugin : ITorlafenPlugin, IHolidaysPlugin {

        /// <summary>
        /// Maps an upper-cased culture code to a year, and the year to that year's date-to-name
        /// table.
        /// </summary>
        private Dictionary<string, Dictionary<int, Dictionary<DateTime, string>>> mHolidays;
        private string mName = "HolidayPlugin";
        private string mDescription = "Plugin dostarczania informacji o świętach";
        private string mVersion = "1.0.0.0";
        
        public HolidayPlugin() {
        }

        public Dictionary<DateTime, string> GetHolidays(int year, string cultureId) {
            // Upper-casing lets "pl" and "PL" share one cache entry and match the "PL" case below;
            // a null cultureId throws here.
            string cultureId_nc = cultureId.ToUpper();
            Dictionary<int, Dictionary<DateTime, string>> yearDictionary;
            Dictionary<DateTime, string> days;
            bool cultureFound = mHolidays.TryGetValue(cultureId_nc, out yearDictionary);
            // An unsupported culture still gets its own year map, so repeated lookups for it are
            // cached too.
            if(!cultureFound) {
                yearDictionary = new Dictionary<int, Dictionary<DateTime, string>>();
                mHolidays.Add(cultureId_nc, yearDictionary);
            }
            cultureFound = yearDictionary.TryGetValue(year, out days);
            // On a hit, the same dictionary instance is returned again, so changes a caller makes
            // to it show up in later calls.
            if(!cultureFound) {
                days = CreateHolidays(cultureId_nc, year);
                yearDictionary.Add(year, days);
            }
            return days;
        }
        private Dictionary<DateTime, string> CreateHolidays(string culture, int year) {
            switch(culture) {
                case "PL":
                    return CreateHolidaysPL(year);
                // Unknown codes yield an empty table rather than an error.
                default:
                    return new Dictionary<DateTime, string>();
            }
        }
        private Dictionary<DateTime, string> CreateHolidaysPL(int year) {
            Dictionary<DateTime, string> retVal = new Dictionary<DateTime, string>();
            retVal.Add(new DateTime(year, 1, 1), "Nowy Rok");
            retVal.Add(new DateTime(year, 1, 6), "Swięto Trzech Króli");
            retVal.Add(new DateTime(year, 5, 1), "Święto Pracy");
            retVal.Add(new DateTime(year, 5, 3), "Święto Konstytucji Trzeciego Maja");
            retVal.Add(new DateTime(year, 8, 15), "Wniebowzięcie Najświętszej Maryi Panny");
            retVal.Add(new DateTime(year, 11, 1), "Wszystkich Świętych");
            retVal.Add(new DateTime(year, 11, 11), "Narodowe Święto Niepodległości");
            retVal.Add(new DateTime(year, 12, 25), "Boże Narodzenie");
            retVal.Add(new DateTime(year, 12, 26), "Boże Narodzenie");
            // This extra day is added only for 2018.
            if(year == 2018) {
                retVal.Add(new DateTime(year, 11, 12), "100-Lecie Niepodległości");
            }
            AddEasterHolidaysPL(year, ref retVal);
            return retVal;
        }
        private void AddEasterHolidaysPL(int year, ref Dictionary<DateTime, string> days) {
            DateTime easter = EasternHolidayRomanCatolic(year);
            days.Add(easter, "Wielkanoc");
            days.Add(easter.AddDays(1),"Poniedziałek Wielkanocny");
            // Day 49 after Easter Sunday is Pentecost Sunday; day 60 is the Thursday of Corpus
            // Christi.
            days.Add(easter.AddDays(49),"Zesłanie Ducha Świętego");
            days.Add(easter.AddDays(60), "Boże Ciało");
        }
        /// <summary>
        /// Gregorian Easter by integer arithmetic; for 2024: a=10, b=20, c=24, h=4, k=5, l=0, so
        /// m=123%31=30 and month=123/31=3, giving 31 March.
        /// </summary>
        private DateTime EasternHolidayRomanCatolic(int year) {
            int a = year % 19;
            int b = year / 100;
            int c = year % 100;
            int d = b / 4;
            int e = b % 4;
            int f = (b + 8) / 25;
            int g = (b - f + 1) / 3;
            int h = ((19 * a) + b - d - g + 15) % 30;
            int i = c / 4;
            int j = c % 4;
            int k = (32 + 2 * e + 2 * i - h - j) % 7;
            int l = (a + 11 * h + 22 * k) / 451;
            int m = (h + k - 7 * l + 114) % 31;
            int day = m + 1;
            // Yields 3 or 4, so Easter falls in March or April.
            int mounth = (h + k - 7 * l + 114) / 31;
            return new DateTime(year, mounth, day);
        }
        public void Initialize() {
            mHolidays = new Dictionary<string, Dictionary<int, Dictionary<DateTime, string>>>();
        }

        public void Dispose() {
            mHolidays = null;
        }

        public string Name {
            get {
                return mName;
            }
        }

        public string Description {
            get {
                return mDescription;
            }
        }

        public string Version {
            get {
                return mVersion;
            }
        }
    }
}
