using System;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
    /// <summary>
    /// Which aggregation page the parameter wizard (FWizParams) opens for a parameter type of
    /// MOParamTypes: fuel and position have their own; level-like measures are analog, on/off
    /// states binary; the rest (counters, identifiers, GPS quality...) are not aggregated.
    /// </summary>
    public static class AggregTools
    {
        private static readonly ParamTypes[] AnalogTypes = new ParamTypes[] {
            ParamTypes.Speed, ParamTypes.EngineSpeed, ParamTypes.Temperature, ParamTypes.Voltage,
            ParamTypes.Analog, ParamTypes.Pressure, ParamTypes.Humidity, ParamTypes.ElectricCurrent
        };

        private static readonly ParamTypes[] BinaryTypes = new ParamTypes[] {
            ParamTypes.Binary, ParamTypes.Digital, ParamTypes.Ignition, ParamTypes.MoveBinary
        };

        public static AggregType GetAggregType(ParamTypes type)
        {
            if (type == ParamTypes.Fuel)
                return AggregType.Fuel;
            if (type == ParamTypes.Location)
                return AggregType.Position;
            if (Array.IndexOf(AnalogTypes, type) >= 0)
                return AggregType.Analog;
            if (Array.IndexOf(BinaryTypes, type) >= 0)
                return AggregType.Binary;
            return AggregType.None;
        }
    }
}
