namespace Torlafen.Utils.DeviceSharedObj.ITekV2
{
    /// <summary>
    /// Kinds of iTek V2 frames: the Sint* kinds come from the recorder (telemetry records and the
    /// answers of its transparent channel), the others go to it. The device list names the last
    /// record's kind with them.
    /// </summary>
    public enum EITekV2FrameType
    {
        Unknown = 0,
        ResetDataInDataFlash,
        SintTelemetryRecordEx,
        SintTelemetryRecordDiff,
        SintTelemetryRecordVirtual,
        SintTransparentDataAtMode0,
        SintTransparentDataAtMode0_Tracking,
        SintTransparentDataCommand,
        SintTransparentDataUpgradeStatus,
        SintTransparentDataInAckMode,
        SintTransparentDataEEPROMRead,
        SintTransparentDataDumpEEPROMStatus,
        SintTransparentCommandInAckModeList,
        SintTransparentDataDumpEEPROM,
        SintTransparentDataEEPROMWrite,
        SintTransparentCommandPowerReceived,
    }
}
