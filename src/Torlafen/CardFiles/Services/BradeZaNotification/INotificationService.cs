/*
 * Declares change notices for a vehicle, by id, and for a device, by id and DeviceType.
 */
using Torlafen.DataTypes;

namespace Torlafen.CardFiles.Services.BradeZaNotification
{
    interface INotificationService
    {
        void NotifyVehicleChanged(int vehicleId);

        void NotifyDeviceChanged(int deviceId, DeviceType deviceType);
    }
}
