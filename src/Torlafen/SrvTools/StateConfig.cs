/*
 * Holds named, numbered values that a ModuleBase reports as state or reads as configuration, each
 * kept as a boxed object in the base class. State<T> and Config<T> register themselves in their
 * owner's StateList or ConfigList when constructed. Config<T> can also replace its value from an
 * XML document.
 */
using System;
using System.Xml;

namespace Torlafen.SrvTools
{
    public class StateConfigBase
    {
        private UInt32 PID;
        private string PName;
        protected object PValue;

        public StateConfigBase(UInt32 id, string name)
        {
            PID = id;
            PName = name;
            PValue = null;
        }

        public string Name { get { return PName; } }

        public UInt32 ID { get { return PID; } }

        public object Value { get { return PValue; } }

        internal virtual void ParseValue(XmlNode moduleNode)
        {
        }
    }

    public class State<ValueType> : StateConfigBase
    {
        public State(UInt32 id, string name, ValueType initValue, ModuleBase owner)
            : base(id, name)
        {
            PValue = initValue;
            // Dictionary.Add throws on a repeated id, so each id can be registered only once per
            // owner.
            owner.StateList.Add(id, this);
        }

        /// <summary>
        /// Hides the base Value, so code holding a State&lt;T&gt; gets a typed value while code
        /// holding a StateConfigBase gets the boxed object.
        /// </summary>
        public ValueType Value
        {
            get 
            { 
                return (ValueType)PValue; 
            }
            set { PValue = value; }
        }

    }

    public class Config<ValueType> : StateConfigBase
    {
        public Config(UInt32 id, string name, ValueType defaultValue, ModuleBase owner)
            : base(id, name)
        {
            PValue = defaultValue;
            owner.ConfigList.Add(id, this);
        }

        public ValueType Value
        {
            get { return (ValueType)PValue; }
            set { PValue = value; }
        }

        internal override void ParseValue(XmlNode moduleNode)
        {
            // The XPath starts with //, so it searches the entire document rather than only below
            // the node passed in. With no match, the current value stays.
            XmlNode nd = moduleNode.SelectSingleNode("//config[@id=" + ID.ToString() + "]");
            if (nd == null)
                return;

            XmlAttribute xAt;

            xAt = nd.Attributes["value"];

            SetValue(xAt.Value);
        }

        private void SetValue(string sval)
        {
            // Only the listed types are parsed, and any other ValueType leaves the value
            // unchanged. A bool becomes false only for the text "0", so "1" or "yes" give true;
            // numbers and dates are parsed with the current culture.
            if ((typeof(ValueType) == typeof(bool)))
                PValue = sval == "0" ? false : true;
            if ((typeof(ValueType) == typeof(string)))
                PValue = sval;
            if ((typeof(ValueType) == typeof(short)))
                PValue = Int16.Parse(sval);
            if ((typeof(ValueType) == typeof(int)))
                PValue = Int32.Parse(sval);
            if ((typeof(ValueType) == typeof(long)))
                PValue = Int64.Parse(sval);
            if ((typeof(ValueType) == typeof(float)) || (typeof(ValueType) == typeof(Single)))
                PValue = Single.Parse(sval);
            if ((typeof(ValueType) == typeof(double)))
                PValue = Double.Parse(sval);
            if ((typeof(ValueType) == typeof(DateTime)))
                PValue = DateTime.Parse(sval);
        }
    }
}
