/*
 * Keeps fixed display text for four AlarmFinderKeyType values, built on first read and then served
 * from one shared static dictionary.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Alarms
{
    public class AlarmFinderKeyTypesDict
    {

        private static Dictionary<AlarmFinderKeyType, String> dict;
        public static Dictionary<AlarmFinderKeyType, String> Dict {
            get
            {
                // Every read after the first returns the same dictionary instance, so any change
                // made through it is seen by all later callers.
                if (dict != null)
                    return dict;

                dict = new Dictionary<AlarmFinderKeyType,string>();
                dict.Add(AlarmFinderKeyType.All, "wszędzie");
                dict.Add(AlarmFinderKeyType.Alarm, "w nazwach alarmów");
                dict.Add(AlarmFinderKeyType.Vehicle, "w pojazdach");
                dict.Add(AlarmFinderKeyType.Person, "w odbiorcach");
                return dict;
            }
        }

    }
}
