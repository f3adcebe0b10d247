/*
 * A monitored value tagged with Type "Set"; the base constructor stores its fields unchanged.
 */
using System;

namespace FentaTo.Monitoring
{
    public class MonitoredSetElement : MonitoredElement
    {
        public MonitoredSetElement(string application, string parameter, int value)
            : base(application, parameter, value)
        {
            Type = "Set";
        }
    }
}
