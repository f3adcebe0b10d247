namespace Torlafen.Utils.DeviceSharedObj.Teltonika2021
{
    /// <summary>
    /// A frame of the Teltonika 2021 trackers (FMB003, FMC650, FMM130): the kinds of frames and of
    /// messages in them, as the device list names the last record's kind. The frame itself is in
    /// TeltonikaFrame.Frame.cs.
    /// </summary>
    public partial class TeltonikaFrame
    {
        public enum EFrameType : byte
        {
            UNUSED_PRIHIBITED = 0,
            IMEI = 1,
            FRAMEDATA = 2,
            FRAMEDATA_PDP = 3,
            FRAMEDATAWITHENCODED = 4,
            FRAMEACK = 5,
            FRAMECOMMAND = 6,
        }

        public enum EMessageType : byte
        {
            UNKNOWN = 0,
            GPRSCOMMAND = 1,
            GPRSCOMMANDANSWER = 2,
            UDPCOMMAND = 3,
            UDPCOMMANDANSWER = 4,
        }
    }
}
