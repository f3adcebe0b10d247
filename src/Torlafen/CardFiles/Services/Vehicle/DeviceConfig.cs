/*
 * Holds the device choices VehicleService reads when saving a vehicle: the device, its serial
 * number and two flags.
 */
using Torlafen.Devices;

namespace Torlafen.CardFiles.Services.Vehicle
{
    class DeviceConfig
    {
        public BaseDevices Device { get; set; }
        public string SerialNumber { get; set; }

        public bool ConfigureDevice { get; set; }
        public bool ActivateDevice { get; set; }
    }
}
