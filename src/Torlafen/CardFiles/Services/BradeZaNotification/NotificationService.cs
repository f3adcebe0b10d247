/*
 * Posts change notices over the client connection: an edit notice for the device-details card file
 * of a given vehicle, and a device change notice. Each call sends a packet and names the reply
 * type it expects.
 */
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Shared.Communication3;

namespace Torlafen.CardFiles.Services.BradeZaNotification
{
    class NotificationService : INotificationService
    {
        public void NotifyVehicleChanged(int vehicleId)
        {
            AGS.CliConn.PostMsg(
                new MSG_CardFileMsgPacket(Torlafen.DataTypes.CardFiles.DeviceDetails, ModTypes.modEdit, vehicleId, AGS.ApplicationToken),
                typeof(MSG_CardFileMsgReply));
        }

        public void NotifyDeviceChanged(int deviceId, DeviceType deviceType)
        {
            AGS.CliConn.PostMsg(new MSG_DeviceChangePacket(deviceId, deviceType), typeof(MSG_DeviceChangeReply));
        }
    }
}
