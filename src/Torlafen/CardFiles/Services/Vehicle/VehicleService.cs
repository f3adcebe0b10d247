/*
 * Saves a new vehicle, writes an audit entry, optionally prepares and saves its device
 * configuration, then sends change notices. SaveVehicleWithDevice runs these steps in order and
 * returns null as soon as one fails. The vehicle notice goes out only after the device step
 * succeeds, and a device notice only after its configuration is saved. Both notices go through the
 * one NotificationService held in a field.
 */
using System.Collections.Generic;
using System.Data.SqlTypes;
using Torlafen.CardFiles.FormsAndTools;
using Torlafen.CardFiles.Services.BradeZaNotification;
using Torlafen.DataTypes;
using Torlafen.Devices;
using Torlafen.Kernel;
using Shared.Communication3;

namespace Torlafen.CardFiles.Services.Vehicle
{
    class VehicleService
    {
        private INotificationService notificationService = new NotificationService();

        public SavedVehicleInfo SaveVehicleWithDevice(BaseVehicleEx vehicle, DeviceConfig deviceConfig)
        {
            SavedVehicleInfo savedVehicleInfo = SaveVehicle(vehicle);
            if (savedVehicleInfo == null)
                return null;

            // If this step fails, the vehicle has already been stored and audited, yet null is
            // returned and no vehicle notice is sent.
            if (!SaveDeviceConfig(savedVehicleInfo.MeasureObjectId, deviceConfig))
                return null;

            SendVehicleChangedMessage(savedVehicleInfo.MeasureObjectId);

            return savedVehicleInfo;
        }

        private SavedVehicleInfo SaveVehicle(BaseVehicleEx vehicle)
        {
            // A null id means the card-file insert produced no record, so no audit entry is
            // written.
            var newMeasureObjectId = vehicle.AddToOldCardFile();
            if (newMeasureObjectId == null)
                return null;

            SaveAuditTrail((int)newMeasureObjectId, vehicle.UniqName);
            return new SavedVehicleInfo(newMeasureObjectId.Value, vehicle.IdOwner);
        }

        private static void SaveAuditTrail(int idMO, string uniqName)
        {
            // The entry holds a fixed label, an empty string and the vehicle's unique name.
            var auditTrailParams = new List<AuditTrailParam>
            {
                new AuditTrailParam("Nowy pojazd", "", uniqName)
            };
            var auditTrail = new AuditTrail(idMO, auditTrailParams);
            auditTrail.AddAuditTrail();
        }

        private void SendVehicleChangedMessage(int newVehicleId)
        {
            notificationService.NotifyVehicleChanged(newVehicleId);
        }

        private bool SaveDeviceConfig(int measureObjectId, DeviceConfig config)
        {
            // An unset ConfigureDevice flag counts as success, so the vehicle save goes on without
            // touching the device.
            if (!config.ConfigureDevice)
                return true;

            // A null device makes PrepareDeviceForSaving return false, which skips the save and
            // still reports success.
            if (PrepareDeviceForSaving(config.Device, config.SerialNumber, config.ActivateDevice))
            {
                if (!SaveDeviceConfigWithNotification(config.Device, measureObjectId))
                    return false;
            }

            return true;
        }

        private static bool PrepareDeviceForSaving(BaseDevices device, string deviceSerialNumber,
            bool haveToActivateDevice)
        {
            if (device == null)
                return false;

            var serialNumber = new Token(deviceSerialNumber);
            // An empty serial leaves the device's serial number and activation flag as they were,
            // so activation is set only when a serial is given.
            if (!serialNumber.IsEmpty)
            {
                device.SerialNR = deviceSerialNumber;
                if (haveToActivateDevice)
                    device.ActivateDev = SqlBoolean.True;
            }

            return true;
        }

        private bool SaveDeviceConfigWithNotification(BaseDevices device, int measureObjectId)
        {
            if (!SaveDeviceConfig(device, measureObjectId))
                return false;

            SendDeviceChangedMessage(device.IdDevice.Value, (DeviceType)device.GlobalTypeID.Value);
            return true;
        }

        private static bool SaveDeviceConfig(BaseDevices device, int measureObjectId)
        {
            // A new template object is created for each save and writes the device's configuration
            // for the given measure object.
            var configuration = new BaseCfgTemplate();
            return configuration.SaveCfgDataToDB(device, measureObjectId);
        }

        private void SendDeviceChangedMessage(int deviceId, DeviceType deviceType)
        {
            notificationService.NotifyDeviceChanged(deviceId, deviceType);
        }
    }
}
