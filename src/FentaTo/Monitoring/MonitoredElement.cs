/*
 * Base for monitored values: holds an application name, a parameter name, an integer value and a
 * Type string that only subclasses set, such as "Add", "Set" or "Count". ToString prints all four.
 */
using System;

namespace FentaTo.Monitoring
{
    public abstract class MonitoredElement
    {
        public string Application { get; set; }
        public string Parameter { get; set; }
        public int Value { get; set; }
        protected string Type { get; set; }

        /// <summary>
        /// Being private, this constructor forces every subclass through the three-argument one.
        /// </summary>
        private MonitoredElement()
        {

        }

        public MonitoredElement(string application, string parameter, int value)
        {
            this.Application = application;
            this.Parameter = parameter;
            this.Value = value;
        }

        public string Serialize()
        {
            return "";
        }

        public void Deserialize() { }

        public override string ToString()
        {
            return string.Format("MonitoredElement[ Application={0}, Parameter={1}, Value={2}, Type={3}]", Application, Parameter, Value, Type);
        }


    }
}
