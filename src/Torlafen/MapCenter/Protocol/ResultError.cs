namespace Torlafen.MapCenter.Protocol {

    /// <summary>
    /// Result codes returned by the server. Success is 1 and not 0, so a test for zero does not
    /// mean success; every failure is negative.
    /// </summary>
    public enum ResultError {
        /// <summary>
        /// Success has the value 1, not 0, so a return value of 0 must not be read as success.
        /// </summary>
        OperationSuccessful = 1,
        /// <summary>
        /// Zero means no defined result, as happens with a default-initialised value.
        /// </summary>
        Uknown = 0,

        GeneralError = -1, // 0xFFFFFFFF
        FunctionUnimplemented = -2, // 0xFFFFFFFE
        SessionNotFound = -3, // 0xFFFFFFFD
        NonauthorizedAccess = -4, // 0xFFFFFFFC
        NotEnoughPermission = -5, // 0xFFFFFFFB
        ReferentialIntegrityError = -6,
        UniqueIndexViolation = -7, // 0xFFFFFFF9
        DataNotFound = -8, // 0xFFFFFFF8
        UpdateRequired = -9, // 0xFFFFFFF7
        SessionLimitExceeded = -10, // 0xFFFFFFF6
        UserSessionLimitExceeded = -11, // 0xFFFFFFF5
        DatabaseBlocked = -12, // 0xFFFFFFF4
        /// <summary>
        /// Failures are grouped by hundreds: -1xx search, -2xx localize, -3xx map files, -4xx
        /// rendering, -5xx authorisation, -6xx route planning. The general code of a group, such as
        /// -100, covers failures with no more specific code.
        /// </summary>
        GeneralSearchError = -100, // 0xFFFFFF9C
        InvalidCountryIndex = -101, // 0xFFFFFF9B
        InvalidCityIndex = -102, // 0xFFFFFF9A
        InvalidCityCount = -103, // 0xFFFFFF99
        InvalidItemKindIndex = -104, // 0xFFFFFF98
        InvalidItemCount = -105, // 0xFFFFFF97
        InvalidItemIndex = -106, // 0xFFFFFF96
        StreetRequired = -107, // 0xFFFFFF95
        SearchContextNotInitialized = -108, // 0xFFFFFF94
        InvalidItemHandle = -109, // 0xFFFFFF93
        NumerationNotFound = -110, // 0xFFFFFF92
        CrossingNotFound = -111, // 0xFFFFFF91
        GeneralLocalizeError = -200, // 0xFFFFFF48
        InvalidLocalizeDataIndex = -201, // 0xFFFFFF47
        InvalidIcon = -202, // 0xFFFFFF46
        InvalidLocalizeEntityID = -203, // 0xFFFFFF45
        InvalidNumericFieldsCount = -204, // 0xFFFFFF44
        InvalidStringFieldsCount = -205, // 0xFFFFFF43
        DuplicatedLocalizeEntityID = -206, // 0xFFFFFF42
        InvalidIconMIMEType = -207, // 0xFFFFFF41
        InvalidItemsCount = -208, // 0xFFFFFF40
        InvalidIconData = -209, // 0xFFFFFF3F
        GeneralMapFileError = -300, // 0xFFFFFED4
        MapFileNotFound = -301, // 0xFFFFFED3
        MapFileAlreadyOpened = -302, // 0xFFFFFED2
        MapFileAlreadyClosed = -303, // 0xFFFFFED1
        GeneralRenderingError = -400, // 0xFFFFFE70
        InvalidHDCHandle = -401, // 0xFFFFFE6F
        InvalidImageSize = -402, // 0xFFFFFE6E
        InvalidImageMIMEType = -403, // 0xFFFFFE6D
        GeneralAuthorizationError = -500, // 0xFFFFFE0C
        UserAlreadyExists = -501, // 0xFFFFFE0B
        UserDoesNotExist = -502, // 0xFFFFFE0A
        UserGroupAlreadyExists = -503, // 0xFFFFFE09
        UserGroupDoesNotExist = -504, // 0xFFFFFE08
        UserGroupReadOnly = -505, // 0xFFFFFE07
        GeneralRoutePlannerError = -600, // 0xFFFFFDA8
        WrongParamValue = -601, // 0xFFFFFDA7
        WrongParamName = -602, // 0xFFFFFDA6
        InvalidEntryIndex = -603, // 0xFFFFFDA5
        NotEnoughRouteEntries = -604, // 0xFFFFFDA4
        RouteNotFound = -605, // 0xFFFFFDA3
        DuplicatedEntryIndex = -606, // 0xFFFFFDA2
        RouteNotCalculated = -607, // 0xFFFFFDA1
        RouteIdentifierNotFound = -608, // 0xFFFFFDA0
        /// <summary>
        /// The routing-difficulty codes start at -630, leaving -609 to -629 unused.
        /// </summary>
        DuplicatedRoutingDifficultyIdentifier = -630,
        RoutingDifficultyIdentifierNotFound = -631,
        /// <summary>
        /// The codes from -10000 down follow no service grouping; they report conditions of the
        /// request itself, such as an expired session or a timeout.
        /// </summary>
        UseExtendedQuery = -10000, // 0xFFFFD8F0
        SessionExpired = -10001, // 0xFFFFD8EF
        ZoomOutOffRange = -10002, // 0xFFFFD8EE
        RequestTimeout = -10003, // 0xFFFFD8ED
        TilePosOutOffRange = -10004, // 0xFFFFD8EC
    }
}
