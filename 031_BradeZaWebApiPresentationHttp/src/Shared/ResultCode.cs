namespace BradeZaWebApi.Presentation.Http.Shared
{
    public enum ResultCode: int
    {
        /// <summary>
        /// Values are implicit and run on from Ok = 0, so inserting or reordering a member shifts
        /// every later code that clients already rely on.
        /// </summary>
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
        /// Pinned to 32, which leaves 31 unused after ExternalClient = 30; every later member
        /// counts up from here.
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
        SapExportTemplateNotFound
    }
}
