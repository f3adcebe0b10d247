using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.Devices.DevicesForms
{
    /// <summary>
    /// Sensor types that are built from other sensors of the device (AddSensor's compound page)
    /// rather than read from a device input.
    /// </summary>
    internal static class CompoundSensors
    {
        public static readonly ICollection<SensorTypes> Items = new List<SensorTypes>
        {
            SensorTypes.Compos,
            SensorTypes.Compound_SensorsPair,
            SensorTypes.Compound_SensorsTriad,
            SensorTypes.Compound_SensorsQuad,
        };
    }
}
