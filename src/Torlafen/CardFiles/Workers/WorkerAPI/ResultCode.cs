namespace Torlafen.CardFiles.Workers.WorkerAPI
{
    /// <summary>
    /// The web API's result codes for the worker-session calls; the numbers are those the web API
    /// sends (BradeZaWebApi.Presentation.Http.Shared.ResultCode).
    /// </summary>
    public enum ResultCode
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
        InvalidPhoneNumber
    }
}
