/*
 * Holds fixed sensor data for this device type. PredefinedSensors maps sensor types to ready-made
 * connection addresses. Three of its entries read different bit ranges of input 192: bits 0–63,
 * 64–79 and 80–95. ExcludedSensorsFromCalibration lists the sensor types kept out of calibration.
 */
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.Devices.DevicesForms
{
    public class ITekV20
    {
        /// <summary>
        /// Entries that set only DeviceInIndex leave StartPos and Length unassigned in the
        /// initializer.
        /// </summary>
        public static readonly Dictionary<SensorTypes, SensorConnectionInfo> PredefinedSensors =
            new Dictionary<SensorTypes, SensorConnectionInfo>
            {
                { SensorTypes.teltonikaInternalPwr, new SensorConnectionInfo { DeviceInIndex = 192, StartPos = 0, Length = 64 } },
                { SensorTypes.teltonikaInternalTemperature, new SensorConnectionInfo { DeviceInIndex = -1 } },
                { SensorTypes.teltonikaInternalExtPwr, new SensorConnectionInfo { DeviceInIndex = 2 } },
                { SensorTypes.teltonikaInternalFrequency, new SensorConnectionInfo { DeviceInIndex = 192, StartPos = 80, Length = 16 } },
                { SensorTypes.teltonikaInternalCellId, new SensorConnectionInfo { DeviceInIndex = 192, StartPos = 64, Length = 16 } },
            };

        /// <summary>
        /// teltonikaInternalPwr also appears in PredefinedSensors.
        /// </summary>
        public static readonly ICollection<SensorTypes> ExcludedSensorsFromCalibration = new List<SensorTypes>
            {
                SensorTypes.teltonikaInternalMileage,
                SensorTypes.teltonikaInternalPwr,
            };
    }
}
