/*
 * Builds typed wrappers around XML request and response forms. Each public entry point either
 * parses an incoming stream or starts an empty document. It then picks a content object for the
 * form, either by its name or by a QueryType value. String names pass through one switch that maps
 * them to QueryType and a second switch that creates the concrete content class; names not listed
 * fall back to a generic XMLContent tagged QueryType.Unknown. Answers also get an error-content
 * object, but only for the four route calculation and optimization types. XMLDataQuery adds a
 * session ID, which Parse reads, Save writes, and its setter writes at once.
 */
using System;
using System.Text;
using System.IO;
using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol {
  #region XML Classes Fabric

  /// <summary>
  /// Stateless factory: every call creates a new XMLDocSupport and a new content object, so callers
  /// never share a document. The query side and the answer side are built by parallel method pairs,
  /// and each pair must stay in step when a form type is added or removed.
  /// </summary>
  public static class XMLDataFactory {

    /// <summary>Получить экземпляр класса-обертки для XML анкеты запроса</summary>
    public static XMLDataQuery GetQuery(Stream stream) {
      // Query builders always pass "QUERY" to XMLDocSupport and answer builders always pass
      // "ANSWER", so the two kinds of document are told apart from the moment they are created.
      XMLDocSupport doc = new XMLDocSupport("QUERY");

      // A load failure reported by the false return becomes a plain Exception with the text "Data
      // parse error", and no wrapper is built; callers have to catch Exception rather than a more
      // specific type.
      if (!doc.LoadFromStream(stream)) throw (new Exception("Data parse error"));

      // The form name comes from the /MC_QUERY_NAME node and only chooses the content wrapper. An
      // unrecognised name does not fail here; it yields a generic XMLContent tagged Unknown. Any
      // exception thrown by GetString is left to the caller, unlike the fallback in GetAnswer.
      string name = doc.GetString("/MC_QUERY_NAME");

      // The cast matches because Get with query set to true always constructs an XMLDataQuery,
      // both for known names and through the default branch.
      return(XMLDataQuery)Get(name, doc, true);
    }


    /// <summary>Получить экземпляр класса-обертки для XML анкеты ответа</summary>
    public static XMLAnswer GetAnswer(Stream stream) {
      XMLDocSupport doc = new XMLDocSupport("ANSWER");
      string name;

      // Same load check as GetQuery: a false result from LoadFromStream stops the call with "Data
      // parse error" before any name lookup is tried.
      if (!doc.LoadFromStream(stream)) throw (new Exception("Data parse error"));

      // An answer document may carry its name under either node. /MC_QUERY_NAME is tried first,
      // and the bare catch treats any exception from that lookup as "not present".
      try {
        name = doc.GetString("/MC_QUERY_NAME");
      }
      catch {
        // Fallback lookup outside any try block: if /MC_ANSWER_NAME also throws, that exception
        // reaches the caller. When both nodes exist, the query-name node wins because it is read
        // first.
        name = doc.GetString("/MC_ANSWER_NAME");
      }

      // The cast matches because Get with query set to false always returns an XMLAnswer, whose
      // error argument may be null.
      return(XMLAnswer)Get(name, doc, false);
    }


    /// <summary>Получить экземпляр класса-обертки для XML анкеты запроса</summary>
    public static XMLDataQuery GetQuery(string queryName) {
      // Builds an outgoing query from a name instead of from received data, so no stream is parsed
      // and no parse error can occur.
      XMLDocSupport doc = new XMLDocSupport("QUERY");
      // InitDocument starts a fresh document in place of LoadFromStream, and the content wrapper
      // then works on that empty document.
      doc.InitDocument ();

      // The name follows the same string switch as the stream path, so "Geocode" gives an
      // XMLQueryGeocode whether it was read from XML or passed in here.
      return(XMLDataQuery)Get(queryName, doc, true);
    }


    /// <summary>Получить экземпляр класса-обертки для XML анкеты ответа</summary>
    public static XMLAnswer GetAnswer(string queryName) {
      // Answer counterpart of the name-based builder, using the "ANSWER" root and a fresh
      // document.
      XMLDocSupport doc = new XMLDocSupport("ANSWER");
      doc.InitDocument ();

      return(XMLAnswer)Get(queryName, doc, false);
    }


    /// <summary>Получить экземпляр класса-обертки для XML анкеты запроса</summary>
    public static XMLDataQuery GetQuery(QueryType type) {
      // The QueryType overloads skip the string switch entirely, so a caller who already has the
      // enum value avoids the name-to-type translation.
      XMLDocSupport doc = new XMLDocSupport("QUERY");

      doc.InitDocument ();

      // Dispatches to the QueryType overload of Get, which calls the QueryType versions of the
      // content and error selectors directly.
      return(XMLDataQuery)Get(type, doc, true);
    }


    /// <summary>Получить экземпляр класса-обертки для XML анкеты ответа</summary>
    public static XMLAnswer GetAnswer(QueryType type) {
      XMLDocSupport doc = new XMLDocSupport("ANSWER");
    
      doc.InitDocument ();

      // With query false, the answer also receives GetErrorContent(type), which is null except for
      // the route types.
      return(XMLAnswer)Get(type, doc, false);
    }


    /// <summary>Получить экземпляр класса-обертки для XML анкеты</summary>
    private static XMLData Get(string queryName, XMLDocSupport doc, bool query) {
      if (query) {
        XMLContent content = GetQueryContent(queryName);
        
        return new XMLDataQuery(doc, content);
      }
      else {
        XMLContent content = GetAnswerContent(queryName);
        // For names other than the four route forms this is null, and XMLAnswer is constructed
        // with a null error part.
        IXMLContent error = GetErrorContent(queryName);
        
        return new XMLAnswer(doc, content, error);
      }
    }


    /// <summary>Получить экземпляр класса-обертки для XML анкеты</summary>
    private static XMLData Get(QueryType type, XMLDocSupport doc, bool query) {
      if (query) {
        XMLContent content = GetQueryContent(type);
        
        return new XMLDataQuery(doc, content);
      }
      else {
        XMLContent content = GetAnswerContent(type);
        IXMLContent error = GetErrorContent(type);
        
        return new XMLAnswer(doc, content, error);
      }
    }


    /// <summary>Получить экземпляр класса-обертки для содержимого XML анкеты запроса</summary>
    private static XMLContent GetQueryContent(string queryName) {
      switch (queryName) {
        case "CreateSessionID":
          // Example trace: "CreateSessionID" maps to QueryType.CreateSessionID, and
          // GetQueryContent(QueryType) then returns a new XMLQueryCreateSessionID.
          return GetQueryContent(QueryType.CreateSessionID);
        case "KeepSession":
          return GetQueryContent(QueryType.KeepSession);
        case "DropSession":
          return GetQueryContent(QueryType.DropSession);
        case "Degeocode":
          return GetQueryContent(QueryType.Degeocode);
        case "DegeocodeEx":
          return GetQueryContent(QueryType.DegeocodeEx);
        case "DegeocodeAtPoint":
          return GetQueryContent(QueryType.DegeocodeAtPoint);
        case "Geocode":
          return GetQueryContent(QueryType.Geocode);
        case "GetAvailableImageFormats":
          return GetQueryContent(QueryType.GetAvailableImageFormats);
        case "GetDegeocodeLayers":
          return GetQueryContent(QueryType.GetDegeocodeLayers);
        case "GetTiledMapLayers":
          return GetQueryContent(QueryType.GetTiledMapLayers);
        case "GetProjections":
          return GetQueryContent(QueryType.GetProjections);
        case "TorlafenCreateSessionID":
          return GetQueryContent(QueryType.TorlafenCreateSessionID);
        case "TorlafenRenderTiledMap":
          return GetQueryContent(QueryType.TorlafenRenderTiledMap);
        case "TorlafenMTStatistics":
          return GetQueryContent(QueryType.TorlafenMTStatistics);
        case "TorlafenGetConfiguration":
          return GetQueryContent(QueryType.TorlafenGetConfiguration);
        case "TorlafenSetConfiguration":
          return GetQueryContent(QueryType.TorlafenSetConfiguration);
        case "TorlafenCalculateRoute":
          return GetQueryContent(QueryType.TorlafenCalculateRoute);
        case "TorlafenOptimizeRoute":
          return GetQueryContent(QueryType.TorlafenOptimizeRoute);
        case "TorlafenEffectiveStats":
          return GetQueryContent(QueryType.TorlafenEffectiveStats);
        case "TorlafenDegeocodeDetails":
          return GetQueryContent(QueryType.TorlafenDegeocodeDetails);
        case "TorlafenForcedRenderingTiledMap":
          return GetQueryContent(QueryType.TorlafenForcedRenderingTiledMap);
        case "RenderTiledMap":
          return GetQueryContent(QueryType.RenderTiledMap);
        case "RenderMapOnHWNDByPoint":
          return GetQueryContent(QueryType.RenderMapOnHWNDByPoint);
        case "RenderMapOnHWNDByRect":
          return GetQueryContent(QueryType.RenderMapOnHWNDByRect);
        case "GetActiveSessions":
          return GetQueryContent(QueryType.GetActiveSessions);
        case "AdminDropSession":
          return GetQueryContent(QueryType.AdminDropSession);
        case "GetAvailableMapFiles":
          return GetQueryContent(QueryType.GetAvailableMapFiles);
        case "GetLoadedMapsRegion":
          return GetQueryContent(QueryType.GetLoadedMapsRegion);
        case "ReloadMapFiles":
          return GetQueryContent(QueryType.ReloadMapFiles);
        case "ActivateMapFile":
          return GetQueryContent(QueryType.ActivateMapFile);
        case "DeactivateMapFile":
          return GetQueryContent(QueryType.DeactivateMapFile);
        case "GetViewConfigList":
          return GetQueryContent(QueryType.GetViewConfigList);
        case "GetCurrentViewConfig":
          return GetQueryContent(QueryType.GetCurrentViewConfig);
        case "SetCurrentViewConfig":
          return GetQueryContent(QueryType.SetCurrentViewConfig);
        case "LoadCurrentViewConfig":
          return GetQueryContent(QueryType.LoadCurrentViewConfig);
        case "AuthCreateUser":
          return GetQueryContent(QueryType.AuthCreateUser);
        case "AuthGetUserParams":
          return GetQueryContent(QueryType.AuthGetUserParams);
        case "AuthGetUserParamEx":
          return GetQueryContent(QueryType.AuthGetUserParamEx);
        case "AuthSetUserParamEx":
          return GetQueryContent(QueryType.AuthSetUserParamEx);
        case "AuthModifyUser":
          return GetQueryContent(QueryType.AuthModifyUser);
        case "AuthModifyUserPassword":
          return GetQueryContent(QueryType.AuthModifyUserPassword);
        case "AuthDeleteUser":
          return GetQueryContent(QueryType.AuthDeleteUser);
        case "AuthGetUsersList":
          return GetQueryContent(QueryType.AuthGetUsersList);
        case "AuthCreateGroup":
          return GetQueryContent(QueryType.AuthCreateGroup);
        case "AuthGetGroup":
          return GetQueryContent(QueryType.AuthGetGroup);
        case "AuthModifyGroup":
          return GetQueryContent(QueryType.AuthModifyGroup);
        case "AuthDeleteGroup":
          return GetQueryContent(QueryType.AuthDeleteGroup);
        case "AuthGetGroupsList":
          return GetQueryContent(QueryType.AuthGetGroupsList);
        case "RoutePlannerGetAvailableRoadTypes":
          return GetQueryContent(QueryType.RoutePlannerGetAvailableRoadTypes);
        case "RoutePlannerRoadParamsGet":
          return GetQueryContent(QueryType.RoutePlannerRoadParamsGet);
        case "RoutePlannerGetParamValues":
          return GetQueryContent(QueryType.RoutePlannerGetParamValues);
        case "RoutePlannerSetParamValue":
          return GetQueryContent(QueryType.RoutePlannerSetParamValue);
        case "RoutePlannerGetParamValue":
          return GetQueryContent(QueryType.RoutePlannerGetParamValue);
        case "RoutePlannerSimpleCalculateRoute":
          return GetQueryContent(QueryType.RoutePlannerSimpleCalculateRoute);
        case "RouteOptimizerSimpleOptimizeRoute":
          return GetQueryContent(QueryType.RouteOptimizerSimpleOptimizeRoute);
        default:
          // Unlisted names keep the caller's original string as the content name but are tagged
          // QueryType.Unknown. The third argument is true on every query path and false on every
          // answer path.
          return new XMLContent(queryName, QueryType.Unknown, true);
      }
    }


    /// <summary>Получить экземпляр класса-обертки для содержимого XML анкеты ответа</summary>
    private static XMLContent GetAnswerContent(string queryName) {
      switch (queryName) {
        case "CreateSessionID":
          return GetAnswerContent(QueryType.CreateSessionID);
        case "KeepSession":
          return GetAnswerContent(QueryType.KeepSession);
        case "DropSession":
          return GetAnswerContent(QueryType.DropSession);
        case "Degeocode":
          return GetAnswerContent(QueryType.Degeocode);
        case "DegeocodeEx":
          return GetAnswerContent(QueryType.DegeocodeEx);
        case "DegeocodeAtPoint":
          return GetAnswerContent(QueryType.DegeocodeAtPoint);
        case "Geocode":
          return GetAnswerContent(QueryType.Geocode);
        case "GetAvailableImageFormats":
          return GetAnswerContent(QueryType.GetAvailableImageFormats);
        case "GetDegeocodeLayers":
          return GetAnswerContent(QueryType.GetDegeocodeLayers);
        case "GetTiledMapLayers":
          return GetAnswerContent(QueryType.GetTiledMapLayers);
        case "GetProjections":
          return GetAnswerContent(QueryType.GetProjections);
        case "TorlafenCreateSessionID":
          return GetAnswerContent(QueryType.TorlafenCreateSessionID);
        case "TorlafenRenderTiledMap":
          return GetAnswerContent(QueryType.TorlafenRenderTiledMap);
        case "TorlafenMTStatistics":
          return GetAnswerContent(QueryType.TorlafenMTStatistics);
        case "TorlafenGetConfiguration":
          return GetAnswerContent(QueryType.TorlafenGetConfiguration);
        case "TorlafenSetConfiguration":
          return GetAnswerContent(QueryType.TorlafenSetConfiguration);
        case "TorlafenCalculateRoute":
          return GetAnswerContent(QueryType.TorlafenCalculateRoute);
        case "TorlafenOptimizeRoute":
          return GetAnswerContent(QueryType.TorlafenOptimizeRoute);
        case "TorlafenEffectiveStats":
          return GetAnswerContent(QueryType.TorlafenEffectiveStats);
        case "TorlafenDegeocodeDetails":
          return GetAnswerContent(QueryType.TorlafenDegeocodeDetails);
        case "TorlafenForcedRenderingTiledMap":
          return GetAnswerContent(QueryType.TorlafenForcedRenderingTiledMap);
        case "RenderTiledMap":
          return GetAnswerContent(QueryType.RenderTiledMap);
        case "RenderMapOnHWNDByPoint":
          return GetAnswerContent(QueryType.RenderMapOnHWNDByPoint);
        case "RenderMapOnHWNDByRect":
          return GetAnswerContent(QueryType.RenderMapOnHWNDByRect);
        case "AdminDropSession":
          // Same mapping as the query side; only the position of this case differs.
          return GetAnswerContent(QueryType.AdminDropSession);
        case "GetActiveSessions":
          return GetAnswerContent(QueryType.GetActiveSessions);
        case "GetAvailableMapFiles":
          return GetAnswerContent(QueryType.GetAvailableMapFiles);
        case "GetLoadedMapsRegion":
          return GetAnswerContent(QueryType.GetLoadedMapsRegion);
        case "ReloadMapFiles":
          return GetAnswerContent(QueryType.ReloadMapFiles);
        case "ActivateMapFile":
          return GetAnswerContent(QueryType.ActivateMapFile);
        case "DeactivateMapFile":
          return GetAnswerContent(QueryType.DeactivateMapFile);
        case "GetViewConfigList":
          return GetAnswerContent(QueryType.GetViewConfigList);
        case "GetCurrentViewConfig":
          return GetAnswerContent(QueryType.GetCurrentViewConfig);
        case "SetCurrentViewConfig":
          return GetAnswerContent(QueryType.SetCurrentViewConfig);
        case "LoadCurrentViewConfig":
          return GetAnswerContent(QueryType.LoadCurrentViewConfig);
        case "AuthCreateUser":
          return GetAnswerContent(QueryType.AuthCreateUser);
        case "AuthGetUserParams":
          return GetAnswerContent(QueryType.AuthGetUserParams);
        case "AuthGetUserParamEx":
          return GetAnswerContent(QueryType.AuthGetUserParamEx);
        case "AuthSetUserParamEx":
          return GetAnswerContent(QueryType.AuthSetUserParamEx);
        case "AuthModifyUser":
          return GetAnswerContent(QueryType.AuthModifyUser);
        case "AuthModifyUserPassword":
          return GetAnswerContent(QueryType.AuthModifyUserPassword);
        case "AuthDeleteUser":
          return GetAnswerContent(QueryType.AuthDeleteUser);
        case "AuthGetUsersList":
          return GetAnswerContent(QueryType.AuthGetUsersList);
        case "AuthCreateGroup":
          return GetAnswerContent(QueryType.AuthCreateGroup);
        case "AuthGetGroup":
          return GetAnswerContent(QueryType.AuthGetGroup);
        case "AuthModifyGroup":
          return GetAnswerContent(QueryType.AuthModifyGroup);
        case "AuthDeleteGroup":
          return GetAnswerContent(QueryType.AuthDeleteGroup);
        case "AuthGetGroupsList":
          return GetAnswerContent(QueryType.AuthGetGroupsList);
        case "RoutePlannerGetAvailableRoadTypes":
          return GetAnswerContent(QueryType.RoutePlannerGetAvailableRoadTypes);
        case "RoutePlannerRoadParamsGet":
          return GetAnswerContent(QueryType.RoutePlannerRoadParamsGet);
        case "RoutePlannerGetParamValues":
          return GetAnswerContent(QueryType.RoutePlannerGetParamValues);
        case "RoutePlannerSetParamValue":
          return GetAnswerContent(QueryType.RoutePlannerSetParamValue);
        case "RoutePlannerGetParamValue":
          return GetAnswerContent(QueryType.RoutePlannerGetParamValue);
        case "RoutePlannerSimpleCalculateRoute":
          return GetAnswerContent(QueryType.RoutePlannerSimpleCalculateRoute);
        case "RouteOptimizerSimpleOptimizeRoute":
          return GetAnswerContent(QueryType.RouteOptimizerSimpleOptimizeRoute);
        default:
          // Answer-side default: the caller's name with QueryType.Unknown and the flag false,
          // matching the query default except for that flag.
          return new XMLContent(queryName, QueryType.Unknown, false);
      }
    }


    /// <summary>Получить экземпляр класса-обертки для содержимого XML анкеты ответа</summary>
    private static IXMLContent GetErrorContent(string queryName) {
      switch (queryName) {
        case "TorlafenCalculateRoute":
          return GetErrorContent(QueryType.TorlafenCalculateRoute);
        case "TorlafenOptimizeRoute":
          return GetErrorContent(QueryType.TorlafenOptimizeRoute);
        case "RoutePlannerSimpleCalculateRoute":
          return GetErrorContent(QueryType.RoutePlannerSimpleCalculateRoute);
        case "RouteOptimizerSimpleOptimizeRoute":
          return GetErrorContent(QueryType.RouteOptimizerSimpleOptimizeRoute);
        default:
          // Callers pass this null straight into the XMLAnswer constructor.
          return null;
      }
    }


    /// <summary>Получить экземпляр класса-обертки для содержимого XML анкеты запроса</summary>
    private static XMLContent GetQueryContent(QueryType type) {
      switch (type) {
        case QueryType.CreateSessionID:
          return new XMLQueryCreateSessionID();
        case QueryType.KeepSession:
          return new XMLQueryKeepSession();
        case QueryType.DropSession:
          return new XMLQueryDropSession();
        case QueryType.Degeocode:
          return new XMLQueryDegeocode();
        case QueryType.DegeocodeEx:
          return new XMLQueryDegeocodeEx();
        case QueryType.DegeocodeAtPoint:
          return new XMLQueryDegeocodeAtPoint();
        case QueryType.Geocode:
          return new XMLQueryGeocode();
        case QueryType.GetAvailableImageFormats:
          return new XMLQueryGetAvailableImageFormats();
        case QueryType.GetDegeocodeLayers:
          return new XMLQueryGetDegeocodeLayers();
        case QueryType.GetProjections:
          return new XMLQueryGetProjections();
        case QueryType.GetTiledMapLayers:
          return new XMLQueryGetTiledMapLayers();
        case QueryType.TorlafenCreateSessionID:
          return new XMLQueryTorlafenCreateSessionID();
        case QueryType.TorlafenRenderTiledMap:
          return new XMLQueryTorlafenRenderTiledMap();
        case QueryType.TorlafenMTStatistics:
          return new XMLQueryTorlafenMTStatistics();
        case QueryType.TorlafenGetConfiguration:
          return new XMLQueryTorlafenGetConfiguration();
        case QueryType.TorlafenSetConfiguration:
          return new XMLQueryTorlafenSetConfiguration();
        case QueryType.TorlafenCalculateRoute:
          return new XMLQueryTorlafenCalculateRoute();
        case QueryType.TorlafenOptimizeRoute:
          return new XMLQueryTorlafenOptimizeRoute();
        case QueryType.TorlafenEffectiveStats:
          // The class for TorlafenEffectiveStats does not carry the Torlafen prefix that the enum
          // value has, so searching for a class by the enum name will not find it.
          return new XMLQueryEffectiveStats();
        case QueryType.TorlafenDegeocodeDetails:
          return new XMLQueryTorlafenDegeocodeDetails();
        case QueryType.TorlafenForcedRenderingTiledMap:
          // This class uses "Xml" casing rather than "XMLQuery", unlike most neighbours.
          return new XmlQueryTorlafenForcedRenderingTiledMap();
        case QueryType.RenderTiledMap:
          return new XMLQueryRenderTiledMap();
        case QueryType.AdminDropSession:
          return new XMLQueryAdminDropSession();
        case QueryType.GetActiveSessions:
          return new XMLQueryGetActiveSessions();
        case QueryType.RenderMapOnHWNDByPoint:
        // These types share one branch: they get a generic XMLContent that keeps the real type and
        // takes its name from type.ToString(). For example, AuthCreateUser yields the name
        // "AuthCreateUser" with type AuthCreateUser, not Unknown.
        case QueryType.RenderMapOnHWNDByRect:
        case QueryType.GetAvailableMapFiles:
        case QueryType.GetLoadedMapsRegion:
        case QueryType.ReloadMapFiles:
        case QueryType.ActivateMapFile:
        case QueryType.DeactivateMapFile:
        case QueryType.GetViewConfigList:
        case QueryType.GetCurrentViewConfig:
        case QueryType.SetCurrentViewConfig:
        case QueryType.LoadCurrentViewConfig:
        case QueryType.AuthCreateUser:
        case QueryType.AuthGetUserParams:
        case QueryType.AuthGetUserParamEx:
        case QueryType.AuthSetUserParamEx:
        case QueryType.AuthModifyUser:
        case QueryType.AuthModifyUserPassword:
        case QueryType.AuthDeleteUser:
        case QueryType.AuthGetUsersList:
        case QueryType.AuthCreateGroup:
        case QueryType.AuthGetGroup:
        case QueryType.AuthModifyGroup:
        case QueryType.AuthDeleteGroup:
        case QueryType.AuthGetGroupsList:
          // Unlike the default branch, this passes the actual type, so consumers can still tell
          // these generic forms apart by QueryType.
          return new XMLContent(type.ToString(), type, true);
        case QueryType.RoutePlannerGetAvailableRoadTypes:
          return new XMLQueryRoutePlannerGetAvailableRoadTypes();
        case QueryType.RoutePlannerRoadParamsGet:
          return new XMLQueryRoutePlannerRoadParamsGet();
        case QueryType.RoutePlannerGetParamValues:
          return new XMLQueryRoutePlannerGetParamValues();
        case QueryType.RoutePlannerSetParamValue:
          return new XMLQueryRoutePlannerSetParamValue();
        case QueryType.RoutePlannerGetParamValue:
          return new XMLQueryRoutePlannerGetParamValue();
        case QueryType.RoutePlannerSimpleCalculateRoute:
          return new XMLQueryRoutePlannerSimpleCalculateRoute();
        case QueryType.RouteOptimizerSimpleOptimizeRoute:
          return new XMLQueryRouteOptimizerSimpleOptimizeRoute();
        default:
          // Reached by QueryType.Unknown or by any enum value with no case. The name is the enum's
          // ToString, so QueryType.Unknown gives "Unknown", and an undefined numeric value gives
          // its digits.
          return new XMLContent(type.ToString(), QueryType.Unknown, true);
      }
    }


    /// <summary>Получить экземпляр класса-обертки для содержимого XML анкеты ответа</summary>
    private static XMLContent GetAnswerContent(QueryType type) {
      switch (type) {
        case QueryType.CreateSessionID:
          return new XMLAnswerCreateSessionID();
        case QueryType.KeepSession:
          return new XMLAnswerKeepSession();
        case QueryType.DropSession:
          return new XMLAnswerDropSession();
        case QueryType.Degeocode:
          return new XMLAnswerDegeocode();
        case QueryType.DegeocodeEx:
          return new XMLAnswerDegeocodeEx();
        case QueryType.DegeocodeAtPoint:
          return new XMLAnswerDegeocodeAtPoint();
        case QueryType.Geocode:
          return new XMLAnswerGeocode();
        case QueryType.GetAvailableImageFormats:
          return new XMLAnswerGetAvailableImageFormats();
        case QueryType.GetDegeocodeLayers:
          return new XMLAnswerGetDegeocodeLayers();
        case QueryType.GetProjections:
          return new XMLAnswerGetProjections();
        case QueryType.GetTiledMapLayers:
          return new XMLAnswerGetTiledMapLayers();
        case QueryType.TorlafenCreateSessionID:
          return new XMLAnswerTorlafenCreateSessionID();
        case QueryType.TorlafenRenderTiledMap:
          return new XMLAnswerTorlafenRenderTiledMap();
        case QueryType.TorlafenMTStatistics:
          return new XMLAnswerTorlafenMTStatistics();
        case QueryType.TorlafenGetConfiguration:
          return new XMLAnswerTorlafenGetConfiguration();
        case QueryType.TorlafenSetConfiguration:
          return new XMLAnswerTorlafenSetConfiguration();
        case QueryType.TorlafenCalculateRoute:
          return new XMLAnswerTorlafenCalculateRoute();
        case QueryType.TorlafenOptimizeRoute:
          return new XMLAnswerTorlafenOptimizeRoute();
        case QueryType.TorlafenEffectiveStats:
          // As on the query side, the class for TorlafenEffectiveStats lacks the Torlafen prefix.
          return new XMLAnswerEffectiveStats();
        case QueryType.TorlafenDegeocodeDetails:
          return new XMLAnswerTorlafenDegeocodeDetails();
        case QueryType.TorlafenForcedRenderingTiledMap:
          return new XmlAnswerTorlafenForcedRenderingTiledMap();
        case QueryType.RenderTiledMap:
          return new XMLAnswerRenderTiledMap();
        case QueryType.AdminDropSession:
          return new XMLAnswerAdminDropSession();
        case QueryType.GetActiveSessions:
          return new XMLAnswerGetActiveSessions();
        case QueryType.RenderMapOnHWNDByPoint:
        case QueryType.RenderMapOnHWNDByRect:
        case QueryType.GetAvailableMapFiles:
        case QueryType.GetLoadedMapsRegion:
        case QueryType.ReloadMapFiles:
        case QueryType.ActivateMapFile:
        case QueryType.DeactivateMapFile:
        case QueryType.GetViewConfigList:
        case QueryType.GetCurrentViewConfig:
        case QueryType.SetCurrentViewConfig:
        case QueryType.LoadCurrentViewConfig:
        case QueryType.AuthCreateUser:
        case QueryType.AuthGetUserParams:
        case QueryType.AuthGetUserParamEx:
        case QueryType.AuthSetUserParamEx:
        case QueryType.AuthModifyUser:
        case QueryType.AuthModifyUserPassword:
        case QueryType.AuthDeleteUser:
        case QueryType.AuthGetUsersList:
        case QueryType.AuthCreateGroup:
        case QueryType.AuthGetGroup:
        case QueryType.AuthModifyGroup:
        case QueryType.AuthDeleteGroup:
        case QueryType.AuthGetGroupsList:
          // Generic answer content keeps the real type, the same as the matching query branch.
          return new XMLContent(type.ToString(), type, false);
        case QueryType.RoutePlannerGetAvailableRoadTypes:
          return new XMLAnswerRoutePlannerGetAvailableRoadTypes();
        case QueryType.RoutePlannerRoadParamsGet:
          return new XMLAnswerRoutePlannerRoadParamsGet();
        case QueryType.RoutePlannerGetParamValues:
          return new XMLAnswerRoutePlannerGetParamValues();
        case QueryType.RoutePlannerSetParamValue:
          return new XMLAnswerRoutePlannerSetParamValue();
        case QueryType.RoutePlannerGetParamValue:
          return new XMLAnswerRoutePlannerGetParamValue();
        case QueryType.RoutePlannerSimpleCalculateRoute:
          return new XMLAnswerRoutePlannerSimpleCalculateRoute();
        case QueryType.RouteOptimizerSimpleOptimizeRoute:
          return new XMLAnswerRouteOptimizerSimpleOptimizeRoute();
        default:
          // Answer default: the ToString name, QueryType.Unknown, and the flag false.
          return new XMLContent(type.ToString(), QueryType.Unknown, false);
      }
    }


    /// <summary>Получить экземпляр класса-обертки для содержимого XML анкеты ответа</summary>
    private static IXMLContent GetErrorContent(QueryType type) {
      switch (type) {
        case QueryType.TorlafenCalculateRoute:
        case QueryType.RoutePlannerSimpleCalculateRoute:
        case QueryType.TorlafenOptimizeRoute:
        case QueryType.RouteOptimizerSimpleOptimizeRoute:
          return new XMLErrorRouteCalculate();
        default:
          return null;
      }
    }

  }

  #endregion

  /// <summary>XML анкета запроса</summary>
  public class XMLDataQuery : XMLData {
    /// <summary>
    /// A value of 0 means "no session": Save and the setter skip writing while it is 0, so a query
    /// built without a session has no /SessionID node from this class.
    /// </summary>
    private long mSessionID;

    public XMLDataQuery(XMLDocSupport doc, XMLContent content)
      : base(doc, content) {
      // A newly built query starts with no session until Parse or the setter supplies one.
      mSessionID = 0;
    }

    /// <summary>Разбор полей анкеты</summary>
    public override bool Parse() {
      // The session ID is read before base.Parse runs, so it is set even when the base parse then
      // returns false. The 0L argument gives the long fallback used in this call.
      mSessionID = mDocument.GetValue("/SessionID", 0L);

      // The base result is returned unchanged, so the session read has no effect on the success
      // flag.
      return base.Parse();
    }

    /// <summary>Сохранение полей анкеты</summary>
    public override void Save() {
      // Written before base.Save, and only when nonzero, which keeps 0 out of the document.
      if(mSessionID != 0) mDocument.PutValue("/SessionID", mSessionID);
      base.Save();
    }


    /// <summary>Идентификатор сессии сервера в которой работает клиент</summary>
    public long SessionID {
      // Returns the cached field, not a fresh read from the document; it reflects the last Parse
      // or set.
      get {
        return mSessionID;
      }
      set {
        // The field is updated for every value, including 0, even though 0 is not written.
        mSessionID = value;

        // Writes straight into the document so it reflects the new value without waiting for Save;
        // Save then writes the same value again.
        if(mSessionID != 0) mDocument.PutValue("/SessionID", mSessionID);
      }
    }
  }
}
