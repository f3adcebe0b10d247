/*
 * A monitored value tagged with Type "Add"; the base constructor stores its fields unchanged.
 */
using System;

namespace FentaTo.Monitoring
{
    public class MonitoredAddElement : MonitoredElement
    {
        public MonitoredAddElement(string application, string parameter, int value)
            : base(application, parameter, value)
        {
            Type = "Add";
        }
    }
}
