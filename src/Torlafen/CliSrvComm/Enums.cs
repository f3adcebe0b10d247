/*
 * Holds the numeric codes of the application server's channels: packet kinds, authorisation
 * results, diagnostic views, and the status and error codes of user changes and MMC upload steps.
 * Many members are aliases, meaning a second name bound to an existing member, so two names
 * compare equal and print as whichever name the runtime picks.
 */
namespace Torlafen.CliSrvComm
{
    /// <summary>
    /// Kind of a packet of the application server's own channels (client messages, diagnostics,
    /// MMC upload). The channels name some kinds with a "c" prefix; both names are one value.
    /// </summary>
    public enum PacketType
    {
        /// <summary>
        /// Uknow, UnknownData and cUnknown are all 0, and UnknownPacket.Type reports this value.
        /// </summary>
        Uknow = 0,
        UnknownData = Uknow,
        cUnknown = Uknow,
        /// <summary>
        /// A switch cannot list an alias and its original as separate cases, because they are the
        /// same constant and the compiler rejects the duplicate label.
        /// </summary>
        RSAPublicKey = 1,
        cRSAPublicKey = RSAPublicKey,
        SymmetricKey = 2,
        Hello = 3,
        HelloNew = 4,
        cHelloNew = HelloNew,
        HelloReply = 5,
        /// <summary>
        /// CardFile is the same value, 10, as CardFileMsg.
        /// </summary>
        CardFileMsg = 10,
        CardFile = CardFileMsg,
        CardFileMsgReply = 11,
        AddUser = 12,
        AddUserReply = 13,
        ModUser = 14,
        ModUserReply = 15,
        DelUser = 16,
        DelUserReply = 17,
        DeviceType = 18,
        DeviceChangeReply = 19,
        GetServerTime = 20,
        GetServerTimeReply = 21,
        ServerTime = 22,
        EnableParamsViewReq = 23,
        EnableParamsViewReply = 24,
        RecalcParamRequest = 25,
        RecalcParamReply = 26,
        UserSMSReq = 27,
        UserSMSReply = 28,
        UserSMSConfirm = 29,
        UserSMSReplyMsg = 30,
        NewNoticeReq = 31,
        NewNoticeReply = 32,
        DelNoticeReq = 33,
        DelNoticeReply = 34,
        MOParamsChange = 35,
        MOParamsDataChange = 36,
        MOTimeParamChangeList = 37,
        MMCMsg = 38,
        /// <summary>
        /// MMCInit, MMCData and MMCEnd each pair with a reply one higher, from 40 to 45.
        /// </summary>
        MMCInit = 40,
        MMCInitReply = 41,
        MMCData = 42,
        MMCDataReply = 43,
        MMCEnd = 44,
        MMCEndReply = 45,
        /// <summary>
        /// The c-prefixed diagnostic kinds run from 50 to 69, with each request at an even number
        /// and its reply one above it up to 63.
        /// </summary>
        cEnableView = 50,
        cEnableViewReply = 51,
        cGetAggregStatus = 52,
        cGetAggregStatusReply = 53,
        cRecalcAggreg = 54,
        cRecalcAggregReply = 55,
        cGetDevData = 56,
        cGetDevDataReply = 57,
        cSendDeviceData = 58,
        cSendDeviceDataReply = 59,
        cGetDeviceInfoLst = 60,
        cGetDeviceInfoLstReply = 61,
        cDeviceInfoDBFilter = 62,
        cDeviceInfoDBFilterReply = 63,
        cDeviceInfoLst = 64,
        cDeviceData = 65,
        cDeviceFrames = 66,
        cAggregStatusLst = 67,
        cAggregStatus = 68,
        cSendDeviceDataInfo = 69,
    }

    /// <summary>Result of a client's authorisation (HelloReplyNew) and of the licence manager's checks.</summary>
    public enum AuthorizationStatus
    {
        /// <summary>
        /// OK, cOK and Authorized are all 0, so a test against any of them accepts the same result.
        /// </summary>
        OK = 0,
        cOK = OK,
        Authorized = OK,
        /// <summary>
        /// ErrorVersionTo, InvalidVersion and cVersionOfDLLFail are all 1.
        /// </summary>
        ErrorVersionTo = 1,
        InvalidVersion = ErrorVersionTo,
        cVersionOfDLLFail = ErrorVersionTo,
        LicenceFail = 2,
        LicenseExpiration = 3,
        UnknownClientID = 4,
        UnknownDatabase = 5,
        UnknownUser = 6,
        TooManyCopies = 7,
        ModuleAccessFail = 8,
    }

    /// <summary>Diagnostic views a diagnostic client switches on (EnableViewReq).</summary>
    public enum ViewType
    {
        /// <summary>
        /// Numbered 0 to 3 in the order listed.
        /// </summary>
        cDeviceInfo = 0,
        cAggregationStatus = 1,
        cDataViewer = 2,
        cLog = 3,
    }

    /// <summary>
    /// OK is 0 and InvalidPacket is 1.
    /// </summary>
    public enum CardFileMsgStatus { OK = 0, InvalidPacket = 1 }

    // DataBaseError, SqlError and SrvInternalError are DatabaseMgr's UserDbData.Status (1 the procedure's
    // return code, 2 a SqlException, 4 another exception), which ClientMsgSrv casts to these.
    public enum AddUserStatus { OK = 0, ErrorPacket = 3, PacketDataFail = 5, DataBaseError = 1, SqlError = 2, SrvInternalError = 4 }
    /// <summary>
    /// Uses the same numbers as AddUserStatus, so one UserDbData.Status value casts to the
    /// same-named member in all three enums.
    /// </summary>
    public enum ModUserStatus { OK = 0, ErrorPacket = 3, PacketDataFail = 5, DataBaseError = 1, SqlError = 2, SrvInternalError = 4 }
    public enum DelUserStatus { OK = 0, ErrorPacket = 3, PacketDataFail = 5, DataBaseError = 1, SqlError = 2, SrvInternalError = 4 }

    /// <summary>Error codes of createDBUser.</summary>
    public enum AddUserDBErrorCodes
    {
        /// <summary>
        /// None = 0 means no error; each later name starts with AU.
        /// </summary>
        None = 0, AULoginExists = 1, AUUserExists = 2, AUWorkerNotExists = 3, AUCreateLoginError = 4,
        AUUserCreateError = 5, AUSetPermisionError = 6, AUUserCreateCriticalError = 7, AUSPermisionCriticalError = 8,
    }

    /// <summary>Error codes of modDBUser.</summary>
    public enum ModUserDBErrorCodes
    {
        /// <summary>
        /// Each modDBUser error name starts with MU, and None = 0 means no error.
        /// </summary>
        None = 0, MULoginNotExists = 1, MUUserNotExists = 2, MUChangeForbidden = 3, MUPasswordChangeError = 4,
        MUUpdateUserError = 5, MUChangePermisionError = 6,
    }

    /// <summary>Error codes of deleteDBUser.</summary>
    public enum DelUserDBErrorCodes { None = 0, DULoginNotExists = 1, DUUserNotExists = 2, DUDeleteError = 3 }

    /// <summary>
    /// Status of the first MMC upload step; Ok is 0 in this and the two enums below.
    /// </summary>
    public enum InitMMCStatus { Ok = 0, WrongData = 1, WrongFileName = 2, UnknowDevice = 3, InvalidDeviceType = 4, FileExists = 5, FileWrite = 6, InternalError = 7 }
    /// <summary>
    /// Status of each MMC data step.
    /// </summary>
    public enum DataMMCStatus { Ok = 0, WrongData = 1, WrongWrite = 2, FileError = 3 }
    /// <summary>
    /// Status of the closing MMC step.
    /// </summary>
    public enum EndMMCStatus { Ok = 0, WrongData = 1, WrongRename = 2, FinishError = 3 }
}
