namespace Torlafen.Plugins.Items
{
    /// <summary>
    /// Messages the device list window (server admin) sends: the low word of FormMessageArgs.GetId,
    /// the id of the form that takes it.
    /// </summary>
    public static class FrmDevicesInfo
    {
        public enum EFormMsgType : ushort
        {
            /// <summary>Show the device's frames (form DeviceFrames, 6507) for the MSG_DeviceInfo sent.</summary>
            ViewAdvance = 6507,
        }
    }
}
