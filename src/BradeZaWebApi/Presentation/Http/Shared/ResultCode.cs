/*
 * Numeric result codes counting up from Ok = 0 with one jump, followed by alias names that reuse
 * existing values.
 */
namespace BradeZaWebApi.Presentation.Http.Shared
{
    public enum ResultCode: int
    {
        Ok = 0,
        InternalError,
        NotValidCredentials,
        NoAccessToData,
        NoSessionOrExpired,
        FailToLoadProfileContactData,
        DataFail,
        ResetPasswordTokenIsExpired,
        ResetPasswordTokenNotExist,
        OldPasswordIncorrect,
        OldPasswordIsEmpty,
        ResetPasswordTokenIsEmpty,
        PersonNotFound,
        SearchEngineNotFound,
        EventNotFound,
        AreaNotFound,
        ClientNotFound,
        WorkerSessionExists,
        InvalidCode,
        PeriodOutOfRange,
        RouteNotFound,
        RouteAlreadyMarked,
        RouteNotPrivate,
        OtherWorkerRoute,
        NoPermissionToPrivRoutes,
        InvalidPhoneNumber,
        SMSNotFound,
        DriverPhoneNotFound,
        ParameterNotFound,
        ParameterNotSupported,
        ExternalClient,
        /// <summary>
        /// Pinned to 32 while ExternalClient lands on 30, so 31 is unused; adding two members above
        /// this one would make ExternalClient reach 32 and share its value.
        /// </summary>
        MultipleRoadCardsStatusesNotAllowed = 32,
        UnknownDictionary,
        MoreThanOneSessionExists,
        InsufficientPermissions,
        AdminAccessDataNotFound,
        InvalidInputData,
        AccountNotExists,
        RoadCardCostWithNumberExists,
        RoadCardNotLocked,
        RoadCardLockedByAnotherUser,
        SurveyNotFound,
        VehicleNotFound,
        SapExportCostNotFound,
        SapExportTemplateNotFound,

        /// <summary>
        /// Not a server code: WebApiLibrary's own code for a missing resource, after every server
        /// code.
        /// </summary>
        RESOURCE_NOT_FOUND,

        // The names WebApiLibrary and the client parts use for the codes above.
        OK = Ok,
        /// <summary>
        /// Each alias shares its target's value, e.g. ERROR equals InternalError at 1, so
        /// comparisons match either name but converting a value back to text may yield either one.
        /// </summary>
        ERROR = InternalError,
        AUTHENTICATION_FAILED = NotValidCredentials,
        ACCESS_DENIED = NoAccessToData,
        SESSION_DOES_NOT_EXISTS = NoSessionOrExpired,
        CLIENT_DOES_NOT_EXISTS = ClientNotFound,
        SESSION_EXISTS = WorkerSessionExists,
        INVALID_INPUT = InvalidInputData,
        /// <summary>
        /// RoadCardCostWithNumberExists counts to 39, which this alias repeats.
        /// </summary>
        RoadCardCostNumberExists = RoadCardCostWithNumberExists
    }
}
