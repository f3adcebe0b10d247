/*
 * A "Count" monitored value stamped with the local minute it was created in. GetKey packs
 * application, parameter and that minute into a MonitoredCountKey, whose Equals and GetHashCode
 * use exactly those three fields, so two counts for the same application and parameter made within
 * one clock minute give equal keys, while Value is ignored.
 */
using System;

namespace FentaTo.Monitoring
{
    public class MonitoredCountElement : MonitoredElement
    {
        DateTime Minute;

        public MonitoredCountElement(string application, string parameter, int value)
            : base(application, parameter, value)
        {
            Type = "Count";
            // Seconds and milliseconds are dropped: created at 10:42:37.512 gives 10:42:00.000.
            // Ticks below a millisecond are dropped too, so two elements from the same minute
            // share the same Minute.
            var now = DateTime.Now.ToLocalTime();
            Minute = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMinute));
        }

        public MonitoredCountKey GetKey()
        {
            return new MonitoredCountKey()
            {
                Application = Application,
                Parameter = Parameter,
                Minute = Minute
            };
        }
    }

    public class MonitoredCountKey
    {
        public String Application { get; set; }
        public String Parameter { get; set; }
        public DateTime Minute { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is MonitoredCountKey))
            {
                return false;
            }
            var mcObj = (MonitoredCountKey)obj;
            // The non-short-circuit & runs all three comparisons; a null Application or Parameter
            // on this key throws NullReferenceException.
            return Application.Equals(mcObj.Application) 
                & Parameter.Equals(mcObj.Parameter) 
                & Minute.Equals(mcObj.Minute);
        }

        public override int GetHashCode()
        {
            int hash = 13;
            // Same fields as Equals, so equal keys always hash alike.
            hash = (hash * 7) + Application.GetHashCode();
            hash = (hash * 7) + Parameter.GetHashCode();
            return (hash * 7) + Minute.GetHashCode();
        }
    }
}
