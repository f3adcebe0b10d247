namespace Shared.Communication3
{
    /// <summary>
    /// State of the client's authorisation on the application server. Both spellings used by the
    /// client parts name the same value.
    /// </summary>
    public enum AuthorizationStatus
    {
        Pending = 1,
        NotReady = Pending,
        Authorized = 2,
        Ok = Authorized,
        MessageSendError = 3,
        AuthLicenseExpiration = 4,
        LicenseExpiration = AuthLicenseExpiration,
        AuthLicenceFail = 5,
        LicenseFail = AuthLicenceFail,
        AuthModuleAccessFail = 6,
        ModuleAccessFail = AuthModuleAccessFail,
        AuthTooManyCopies = 7,
        TooManyCopies = AuthTooManyCopies,
        AuthUnknownClientID = 8,
        UnknownClientId = AuthUnknownClientID,
        AuthUnknownUser = 9,
        UnknownUser = AuthUnknownUser,
        AuthUnknownDatabase = 10,
        AuthAppVersionFail = 11,
        NoPermissionForModule = 12,
    }

    /// <summary>Diagnostic views the client switches on and off (MSG_EnableViewReq).</summary>
    public enum ViewType
    {
        DeviceInfo = 0,
        DevInfoView = DeviceInfo,
        AggregStatus = 1,
        VIEW_AGGREG_STATUS = AggregStatus,
        EvntAggs = 2,
        DevFramesView = 3,
    }

    /// <summary>
    /// As ModUserStatus: DataBaseError, SqlError and SrvInternalError are the server's DatabaseMgr
    /// statuses (1 the procedure's return code, 2 a SqlException, 4 another exception), sent as
    /// they are; the other failures take the numbers left.
    /// </summary>
    public enum AddUserStatus
    {
        Ok = 0,
        ErrorPacket = 3,
        PacketDataFail = 5,
        DataBaseError = 1,
        SqlError = 2,
        SrvInternalError = 4,
    }

    public enum ModUserStatus
    {
        Ok = 0,
        ErrorPacket = 3,
        PacketDataFail = 5,
        DataBaseError = 1,
        SqlError = 2,
        SrvInternalError = 4,
    }

    /// <summary>Error codes of the user stored procedure (createDBUser) returned in MSG_AddUserReply.</summary>
    public enum AddUserDBErrorCodes
    {
        None = 0,
        AULoginExists = 1,
        AUUserExists = 2,
        AUWorkerNotExists = 3,
        AUCreateLoginError = 4,
        AUUserCreateError = 5,
        AUSetPermisionError = 6,
        AUUserCreateCriticalError = 7,
        AUSPermisionCriticalError = 8,
    }

    /// <summary>Error codes of the user stored procedure (modDBUser) returned in MSG_ModUserReply.</summary>
    public enum ModUserDBErrorCodes
    {
        None = 0,
        MULoginNotExists = 1,
        MUUserNotExists = 2,
        MUChangeForbidden = 3,
        MUPasswordChangeError = 4,
        MUUpdateUserError = 5,
        MUChangePermisionError = 6,
    }

    public enum InitMMCStatus
    {
        Ok = 0,
        WrongData = 1,
        WrongFileName = 2,
        UnknowDevice = 3,
        InvalidDeviceType = 4,
        FileExists = 5,
        FileWrite = 6,
        InternalError = 7,
    }

    public enum DataMMCStatus
    {
        Ok = 0,
        WrongData = 1,
        WrongWrite = 2,
        FileError = 3,
    }

    public enum EndMMCStatus
    {
        Ok = 0,
        WrongData = 1,
        WrongRename = 2,
        FinishError = 3,
    }
}
