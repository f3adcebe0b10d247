namespace Torlafen.DataTypes
{
    /// <summary>
    /// Why a device connection last failed (DevInfo.SetError; sent to clients in DeviceInfo).
    /// None (Unknown) means no error.
    /// </summary>
    public enum DevErrorCause
    {
        None = 0,
        Unknown = None,
        Init,
        NoCfg,
        NoConfiguration,
        NoData,
        NoDevice,
        NotProvisioned,
        GetCfgData,
        DatabaseId_NoGSMID,
        DatabaseId_TCPRequestError,
        BadData,
        BadPacket,
        BadPacketDBSave,
        BadPacketSend,
        GPSProblem,
        ReceivingError,
        SendToServer,
        StoreData
    }

    /// <summary>
    /// Result of sending data to a connected device (Msg.SendDataToDeviceResult).
    /// </summary>
    public enum DeviceSendingError
    {
        OK = 0,
        DeviceNotFount
    }
}
