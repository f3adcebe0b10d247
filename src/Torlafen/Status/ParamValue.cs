using System;

namespace Torlafen.Status
{
    /// <summary>
    /// A parameter's last stored value as StatusValues reads it from the LValues* tables; each
    /// Parameter kind translates the subclass it expects (Parameter.Translate).
    /// </summary>
    public class ParamValue
    {
        public int IdParameter;
        public DateTime Time;
    }

    public class BooleanValue : ParamValue
    {
        public bool Value;
    }

    public class FloatValue : ParamValue
    {
        public double Value;
    }

    /// <summary>
    /// A fuel level; Main tells the main tank from an additional one.
    /// </summary>
    public class FuelValue : FloatValue
    {
        public bool Main;
    }

    public class LongValue : ParamValue
    {
        public long Value;
    }

    public class LocationValue : ParamValue
    {
        public double Latitude;
        public double Longitude;
    }
}
