namespace Torlafen.MapCenter.Protocol {
    /// <summary>
    /// Request kinds exchanged between the map server and its clients. The numeric value of each
    /// member is what travels on the wire, so members must never be renumbered or reordered, and
    /// new kinds belong at the end with the next free number; inserting one in the middle would
    /// shift every later code and make old clients and servers disagree on what a request means.
    /// </summary>
    public enum QueryType {
        /// <summary>
        /// Zero is kept for an unset or unrecognised request, so a default-initialised value never
        /// names a real operation.
        /// </summary>
        Unknown = 0 /* 0x00000000 */,
        /// <summary>
        /// Session requests come first; almost every later request is expected to carry the session
        /// identifier created here.
        /// </summary>
        CreateSessionID = 1,
        KeepSession = 2,
        DropSession = 3,
        /// <summary>
        /// The ByPoint and ByRect pairs describe the same rendering work, once positioned by a
        /// point and once by a rectangle.
        /// </summary>
        RenderMapOnImageByPoint = 4,
        RenderMapOnImageByRect = 5,
        RenderSplitMapOnImageByPoint = 6,
        RenderSplitMapOnImageByRect = 7,
        ClearMapSelection = 8,
        /// <summary>
        /// Tiled rendering has a second form further down, TorlafenRenderTiledMap, and a forced
        /// form after it; the three codes are distinct and must stay so.
        /// </summary>
        RenderTiledMap = 9,
        GetTiledMapLayers = 10, // 0x0000000A
        /// <summary>
        /// Map-to-screen and screen-to-map conversions are inverses of each other, as are the two
        /// length queries that follow them.
        /// </summary>
        ConvertMapToScreen = 11, // 0x0000000B
        ConvertScreenToMap = 12, // 0x0000000C
        GetMapPointLength = 13, // 0x0000000D
        GetScreenPointLength = 14, // 0x0000000E
        InverseCalc = 15, // 0x0000000F
        ForwardCalc = 16, // 0x00000010
        /// <summary>
        /// Degeocode requests map a position back to an address; Geocode, further down, goes the
        /// other way.
        /// </summary>
        GetDegeocodeLayers = 17, // 0x00000011
        Degeocode = 18, // 0x00000012
        DegeocodeEx = 19, // 0x00000013
        DegeocodeAtPoint = 20, // 0x00000014
        /// <summary>
        /// The search requests work on one search context that SearchInitialize sets up; the server
        /// answers SearchContextNotInitialized when a later search step arrives first.
        /// </summary>
        SearchInitialize = 21, // 0x00000015
        SearchGetCountryList = 22, // 0x00000016
        SearchSelectCities = 23, // 0x00000017
        SearchGetCityList = 24, // 0x00000018
        SearchGetCityListEx = 25, // 0x00000019
        SearchGetItemKindList = 26, // 0x0000001A
        SearchSetItemsFilter = 27, // 0x0000001B
        SearchSelectItems = 28, // 0x0000001C
        SearchSelectItemsEx = 29, // 0x0000001D
        SearchGetItemsList = 30, // 0x0000001E
        SearchAddCityToSelection = 31, // 0x0000001F
        SearchAddObjectToSelection = 32, // 0x00000020
        SearchAddStreetWithNumToSelection = 33, // 0x00000021
        SearchGetStreetHandle = 34, // 0x00000022
        SearchAddStreetCrossingToSelection = 35, // 0x00000023
        Geocode = 36, // 0x00000024
        /// <summary>
        /// The Torlafen-prefixed kinds sit as one block in the middle of the numbering rather than
        /// beside the plain kinds they resemble, because values are fixed once published.
        /// </summary>
        TorlafenCreateSessionID = 37, // 0x00000025
        TorlafenRenderTiledMap = 38, // 0x00000026
        TorlafenMTStatistics = 39, // 0x00000027
        TorlafenGetConfiguration = 40, // 0x00000028
        TorlafenSetConfiguration = 41, // 0x00000029
        TorlafenEffectiveStats = 42, // 0x0000002A
        TorlafenDegeocodeDetails = 43, // 0x0000002B
        TorlafenForcedRenderingTiledMap = 44, // 0x0000002C
        /// <summary>
        /// The Localize requests manage map object overlays, in groups of numeric fields, string
        /// fields, icons, object positions and objects, and each group repeats the same Get, Set,
        /// Add, Remove and Clear pattern.
        /// </summary>
        LocalizeNumFieldsGet = 45, // 0x0000002D
        LocalizeNumFieldsSet = 46, // 0x0000002E
        LocalizeNumFieldsAdd = 47, // 0x0000002F
        LocalizeNumFieldsRemove = 48, // 0x00000030
        LocalizeNumFieldsClear = 49, // 0x00000031
        LocalizeStrFieldsGet = 50, // 0x00000032
        LocalizeStrFieldsSet = 51, // 0x00000033
        LocalizeStrFieldsAdd = 52, // 0x00000034
        LocalizeStrFieldsRemove = 53, // 0x00000035
        LocalizeStrFieldsClear = 54, // 0x00000036
        /// <summary>
        /// Converts an identifier into a position in the list, for requests that address items by
        /// index.
        /// </summary>
        LocalizeStrFieldsGetCount = 55, // 0x00000037
        LocalizeIconAdd = 56, // 0x00000038
        LocalizeIconGet = 57, // 0x00000039
        LocalizeIconSet = 58, // 0x0000003A
        LocalizeIconGetCount = 59, // 0x0000003B
        LocalizeIconRemove = 60, // 0x0000003C
        LocalizeIconClear = 61, // 0x0000003D
        LocalizeIconIDToItemIndex = 62, // 0x0000003E
        LocalizeObjectPositionAdd = 63, // 0x0000003F
        LocalizeObjectPositionGet = 64, // 0x00000040
        LocalizeObjectPositionSet = 65, // 0x00000041
        LocalizeObjectPositionRemove = 66, // 0x00000042
        LocalizeObjectPositionClear = 67, // 0x00000043
        LocalizeObjectPositionGetCount = 68, // 0x00000044
        LocalizeObjectAdd = 69, // 0x00000045
        LocalizeObjectGet = 70, // 0x00000046
        LocalizeObjectSet = 71, // 0x00000047
        LocalizeObjectRemove = 72, // 0x00000048
        LocalizeObjectClear = 73, // 0x00000049
        LocalizeObjectGetCount = 74, // 0x0000004A
        LocalizeObjectEntityIDToItemIndex = 75, // 0x0000004B
        LocalizeObjectAddWithPositions = 76, // 0x0000004C
        LocalizeAddObjectPositions = 77, // 0x0000004D
        LocalizeSetObjectVisibility = 78, // 0x0000004E
        LocalizeGetObjectVisibility = 79, // 0x0000004F
        GetAvailableIconFormats = 80, // 0x00000050
        GetAvailableImageFormats = 81, // 0x00000051
        GetProjections = 82, // 0x00000052
        GetDefaultLayers = 83, // 0x00000053
        /// <summary>
        /// The route-planning block begins here and runs up to the optimiser requests; the
        /// WithDescription variants carry a description alongside each route entry.
        /// </summary>
        TorlafenCalculateRoute = 84, // 0x00000054
        RoutePlannerGetAvailableRoadTypes = 85, // 0x00000055
        RoutePlannerSimpleCalculateRoute = 86, // 0x00000056
        RoutePlannerCalculateRoute = 87, // 0x00000057
        RoutePlannerGetRouteItinerary = 88, // 0x00000058
        RoutePlannerGetRouteRepresentation = 89, // 0x00000059
        RoutePlannerGetRouteSummary = 90, // 0x0000005A
        RoutePlannerEntriesSet = 91, // 0x0000005B
        RoutePlannerEntriesSetWithDescription = 92, // 0x0000005C
        RoutePlannerEntriesGet = 93, // 0x0000005D
        RoutePlannerEntriesGetWithSnapPoints = 94, // 0x0000005E
        RoutePlannerEntryAdd = 95, // 0x0000005F
        RoutePlannerEntryAddWithDescription = 96, // 0x00000060
        RoutePlannerEntriesAdd = 97, // 0x00000061
        RoutePlannerEntriesAddWithDescription = 98, // 0x00000062
        RoutePlannerEntryInsert = 99, // 0x00000063
        RoutePlannerEntryInsertWithDescription = 100, // 0x00000064
        RoutePlannerEntrySet = 101, // 0x00000065
        RoutePlannerEntrySetWithDescription = 102, // 0x00000066
        /// <summary>
        /// The four multi-route requests differ only in whether there is one depot or several and
        /// whether a store is involved.
        /// </summary>
        RoutePlannerEntryMove = 103, // 0x00000067
        RoutePlannerEntryComplexMove = 104, // 0x00000068
        RoutePlannerEntryReverse = 105, // 0x00000069
        RoutePlannerEntryRemove = 106, // 0x0000006A
        RoutePlannerEntriesClear = 107, // 0x0000006B
        RoutePlannerEntriesGetCount = 108, // 0x0000006C
        RoutePlannerRouteClear = 109, // 0x0000006D
        RoutePlannerCalculateRoutesWithSingleDepot = 110, // 0x0000006E
        RoutePlannerCalculateRoutesWithSingleDepotAndStore = 111, // 0x0000006F
        RoutePlannerCalculateRoutesWithMultipleDepots = 112, // 0x00000070
        RoutePlannerCalculateRoutesWithMultipleDepotsAndStore = 113, // 0x00000071
        RoutePlannerCalculatePointDistanceFromRoute = 114, // 0x00000072
        RoutePlannerCalculatePointWithinRouteBuffer = 115, // 0x00000073
        RoutePlannerVehicleParamsGet = 116, // 0x00000074
        RoutePlannerVehicleParamsSet = 117, // 0x00000075
        RoutePlannerDriverParamsGet = 118, // 0x00000076
        RoutePlannerDriverParamsSet = 119, // 0x00000077
        RoutePlannerRoadParamsGet = 120, // 0x00000078
        RoutePlannerRoadParamsSet = 121, // 0x00000079
        /// <summary>
        /// Route repository requests come in pairs, one addressing a stored route by position and
        /// one by its identifier (Ident or ByIdent); the server answers RouteIdentifierNotFound
        /// when the identifier is unknown.
        /// </summary>
        RoutePlannerGetParamValue = 122, // 0x0000007A
        RoutePlannerGetParamValues = 123, // 0x0000007B
        RoutePlannerSetParamValue = 124, // 0x0000007C
        RoutePlannerRouteLoadFromBlob = 125, // 0x0000007D
        RoutePlannerRouteStoreToBlob = 126, // 0x0000007E
        RoutePlannerRouteLoadFromDatabase = 127, // 0x0000007F
        RoutePlannerRouteStoreToDatabase = 128, // 0x00000080
        RouteRepositoryClear = 129, // 0x00000081
        RouteRepositoryGetRoutesCount = 130, // 0x00000082
        RouteRepositoryGetRoutes = 131, // 0x00000083
        RouteRepositoryAddRoute = 132, // 0x00000084
        RouteRepositoryAddRouteWithIdent = 133, // 0x00000085
        RouteRepositoryReplaceRoute = 134, // 0x00000086
        RouteRepositoryReplaceRouteWithIdent = 135, // 0x00000087
        RouteRepositoryFetchRoute = 136, // 0x00000088
        RouteRepositoryFetchRouteWithIdent = 137, // 0x00000089
        RouteRepositoryRemove = 138, // 0x0000008A
        RouteRepositoryRemoveWithIdent = 139, // 0x0000008B
        RouteRepositorySetRouteColor = 140, // 0x0000008C
        RouteRepositorySetRouteColorByIdent = 141, // 0x0000008D
        RouteRepositorySetRouteVisibility = 142, // 0x0000008E
        RouteRepositorySetRouteVisibilityByIdent = 143, // 0x0000008F
        RouteRepositorySetRouteDescription = 144, // 0x00000090
        RouteRepositorySetRouteDescriptionByIdent = 145, // 0x00000091
        RouteRepositoryGetRouteItinerary = 146, // 0x00000092
        RouteRepositoryGetRouteItineraryByIdent = 147, // 0x00000093
        RouteRepositoryGetRouteRepresentation = 148, // 0x00000094
        RouteRepositoryGetRouteRepresentationByIdent = 149, // 0x00000095
        RouteRepositoryGetRouteSummary = 150, // 0x00000096
        RouteRepositoryGetRouteSummaryByIdent = 151, // 0x00000097
        RouteRepositoryLoadFromBlob = 152, // 0x00000098
        RouteRepositoryStoreToBlob = 153, // 0x00000099
        /// <summary>
        /// Route attributes can attach to a point, a line, a polygon or a stretch along the route,
        /// and each shape has its own add and modify request.
        /// </summary>
        RouteAttributesClearRouteAttribute = 154, // 0x0000009A
        RouteAttributesAddPointAttribute = 155, // 0x0000009B
        RouteAttributesAddLineAttribute = 156, // 0x0000009C
        RouteAttributesAddPolygonAttribute = 157, // 0x0000009D
        RouteAttributesAddAlongRouteAttribute = 158, // 0x0000009E
        RouteAttributesModifyPointAttribute = 159, // 0x0000009F
        RouteAttributesModifyLineAttribute = 160, // 0x000000A0
        RouteAttributesModifyPolygonAttribute = 161, // 0x000000A1
        RouteAttributesModifyAlongRouteAttribute = 162, // 0x000000A2
        RouteAttributesSetRouteAttribute = 163, // 0x000000A3
        RouteAttributesDeleteRouteAttribute = 164, // 0x000000A4
        RouteAttributesGetRouteAttribute = 165, // 0x000000A5
        RouteAttributesGetRouteAttributeWithGeometry = 166, // 0x000000A6
        RouteAttributesGetRouteAttributes = 167, // 0x000000A7
        RouteAttributesLoadFromBlob = 168, // 0x000000A8
        RouteAttributesStoreToBlob = 169, // 0x000000A9
        RouteAttributesGetAttributesProviderList = 170, // 0x000000AA
        RouteAttributesGetSubscribedProvidersList = 171, // 0x000000AB
        RouteAttributesSubscribeToDataProvider = 172, // 0x000000AC
        RouteAttributesUnsubscribeFromDataProvider = 173, // 0x000000AD
        /// <summary>
        /// Route optimisation has three separate entry points, and each needs its own code.
        /// </summary>
        TorlafenOptimizeRoute = 174, // 0x000000AE
        RouteOptimizerOptimizeRoute = 175, // 0x000000AF
        RouteOptimizerSimpleOptimizeRoute = 176, // 0x000000B0
        SetSessionComment = 177, // 0x000000B1
        GetMaxSessionsCount = 178, // 0x000000B2
        GetCurrentSessionCount = 179, // 0x000000B3
        GetSessionLifetimeSeconds = 180, // 0x000000B4
        /// <summary>
        /// Drawing onto a window handle is a different request from drawing onto an image, so the
        /// two must not be confused.
        /// </summary>
        RenderMapOnHWNDByPoint = 181, // 0x000000B5
        RenderMapOnHWNDByRect = 182, // 0x000000B6
        /// <summary>
        /// Administrative session requests act on sessions other than the caller's own.
        /// </summary>
        AdminDropSession = 183, // 0x000000B7
        GetActiveSessions = 184, // 0x000000B8
        GetAvailableMapFiles = 185, // 0x000000B9
        GetLoadedMapsRegion = 186, // 0x000000BA
        GetMapModules = 187, // 0x000000BB
        ReloadMapFiles = 188, // 0x000000BC
        ActivateMapFile = 189, // 0x000000BD
        DeactivateMapFile = 190, // 0x000000BE
        GetViewConfigList = 191, // 0x000000BF
        GetCurrentViewConfig = 192, // 0x000000C0
        SetCurrentViewConfig = 193, // 0x000000C1
        LoadCurrentViewConfig = 194, // 0x000000C2
        /// <summary>
        /// The user and group administration requests close the list; the server answers with the
        /// -5xx result codes for failures specific to them.
        /// </summary>
        AuthCreateUser = 195, // 0x000000C3
        AuthGetUserParams = 196, // 0x000000C4
        AuthGetUserParamEx = 197, // 0x000000C5
        AuthSetUserParamEx = 198, // 0x000000C6
        AuthModifyUser = 199, // 0x000000C7
        AuthModifyUserPassword = 200, // 0x000000C8
        AuthDeleteUser = 201, // 0x000000C9
        AuthGetUsersList = 202, // 0x000000CA
        AuthCreateGroup = 203, // 0x000000CB
        AuthGetGroup = 204, // 0x000000CC
        AuthModifyGroup = 205, // 0x000000CD
        AuthDeleteGroup = 206, // 0x000000CE
        AuthGetGroupsList = 207, // 0x000000CF
    }
}
