/*
 * Gives the program map services from a remote map server over HTTP: reverse and forward
 * geocoding, route calculation and optimisation, rendered map tiles and a few administrative
 * queries, plus tiles from configurable alternative tile servers. Every call to the map server
 * builds a query from XMLDataFactory and goes through SendQueryIntermediate, SendQuery and
 * SendHttpRequest, which stamp the session ID, retry once and copy the reply into memory. Each
 * answer's type and result are checked before its content is cast. A Connect overload first
 * verifies a licence and creates the session; most public calls then recreate a lost session on
 * demand through ReConnect, and the background loop pings the server after ten idle minutes. Tiles
 * pass through one of two caches, main or alternative, guarded by the shared Locker object. Large
 * geocoding requests are split into chunks that must each come back complete, so results stay
 * aligned with the input.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Net;
using System.IO;
using System.Drawing;

using Torlafen.MapInterface;
using Torlafen.MapCenter.Protocol;

using FentaTo.Log;
using Torlafen.PublicKey;
using Torlafen.Utils;

using FentaTo.Threads;

using FentaTo;

namespace Torlafen.MapCenter
{
    /// <summary>
    /// Implements IMapDataSource on top of ThreadBase, whose loop calls LoopOperations. Most state
    /// lives in the fields declared at the end of the class: the session ID, the cache objects, the
    /// proxy settings and the list of alternative tile servers.
    /// </summary>
    public class MapCenterDataSource : ThreadBase, IMapDataSource
    {
        /// <summary>
        /// Shared instance for GetInstance. FreeInstance disposes it and sets it back to null, so a
        /// later GetInstance builds and initialises a new one.
        /// </summary>
        private static MapCenterDataSource mInstance;

        /// <summary>
        /// Filled by Init with seven degeocode layer names. DefaultDegeocodeLayers returns this
        /// list object itself, so a caller that changes the returned list changes the default seen
        /// by every other caller.
        /// </summary>
        List<string> mDefLayers;
        /// <summary>
        /// Filled by Init with a single render layer name and returned by reference from
        /// DefaultRenderLayers, the same way as the degeocode list.
        /// </summary>
        List<string> mDefRenderLayers;

        /// <summary>
        /// Init is not called here, only from GetInstance. An instance created directly has null
        /// default layer lists until its Init runs.
        /// </summary>
        public MapCenterDataSource()
        {
            // Default chunk size for Degeocode. Callers can change it through the property before
            // a call; Geocode ignores it and uses a fixed 500.
            DegeocodePartSize = 250;
            // Runs in the constructor, so creating any instance resets the process-wide connection
            // limit to 10 and overrides a value set earlier elsewhere in the process.
            SetRemoteHostConnectionLimit(10);
        }

        /// <summary>
        /// Lazy singleton without locking; concurrent first calls may create two instances.
        /// </summary>
        public static MapCenterDataSource GetInstance()
        {
            // After FreeInstance has cleared the field, the next call creates and initialises a
            // fresh instance.
            if (mInstance == null)
            {
                // The constructor only sets the chunk size and the connection limit; the layer
                // lists come from the Init call that follows.
                mInstance = new MapCenterDataSource();
                // Init runs before the instance is stored for other callers, so the default layer
                // lists are in place by the time they see it.
                mInstance.Init();
            }

            return mInstance;
        }

        public static void FreeInstance()
        {
            if (mInstance != null)
            {
                // Dispose drops the session and saves the main cache before the static reference
                // is cleared.
                mInstance.Dispose();
                mInstance = null;
            }
        }

        /// <summary>
        /// Callers get a compiler warning that steers them to the five-argument overload, which
        /// takes the alternative map version explicitly.
        /// </summary>
        [Obsolete]
        public void UseCache(bool use, string cacheDir, long dataSize, bool withEncoding)
        {
            // Without an explicit version the alternative cache is stamped as 30 days old.
            UseCache(use, cacheDir, dataSize, withEncoding, DateTime.Now.AddDays(-30));
        }

        /// <summary>
        /// Both caches share the same zoom range and size limit. The alternative cache gets its
        /// version from the caller, while the main cache's version comes from the server at session
        /// creation. Disabling saves pending changes before dropping the caches.
        /// </summary>
        public void UseCache(bool use, string cacheDir, long dataSize, bool withEncoding, DateTime alternativeMapVersion)
        {
            // The flag is stored first and decides the branch below. Calling again with use true
            // replaces both cache objects with new ones, and pending changes in the old ones are
            // not saved on this path.
            this.mUseCache = use;
            if (mUseCache)
            {
                // CreateDirectory also creates any missing parent folders of cacheDir.
                if(!System.IO.Directory.Exists(cacheDir))                    
                    System.IO.Directory.CreateDirectory(cacheDir);

                // withEncoding is passed unchanged to the constructors of both caches.
                mCache = new TileCache(withEncoding);
                // The zoom range reaches the cache as the bytes 0 and 18, taken from MinZoomLevel
                // and MaxZoomLevel; dataSize is the size limit handed over unchanged.
                mCache.InitCache(cacheDir, (byte)MinZoomLevel, (byte)MaxZoomLevel, dataSize);

                // The alternative cache lives in an Alternative subfolder of cacheDir, joined with
                // a backslash separator.
                string alternativeMapCachePath=cacheDir+@"\"+"Alternative";
                if(!System.IO.Directory.Exists(alternativeMapCachePath))
                    System.IO.Directory.CreateDirectory(alternativeMapCachePath);
                
                // Kept apart from mCache, so tiles from alternative servers never mix with
                // main-server tiles stored at the same zoom and coordinates.
                mAlternativeCache = new TileCache(withEncoding);
                // te same zoomy co dla mapy proxy
                mAlternativeCache.InitCache(alternativeMapCachePath, (byte)MinZoomLevel, (byte)MaxZoomLevel, dataSize);
                mAlternativeCache.SetMapVersion(alternativeMapVersion);
            }
            else if (mCache != null)
            {
                // When use is false and mCache is already null, the whole branch is skipped, so
                // repeated disable calls do nothing. The alternative cache is only saved and
                // released inside this branch.
                if (mCache.WasChange)
                    mCache.SaveCache();
                // mUseCache is already false at this point, so the tile paths that check the flag
                // no longer reach the cleared reference.
                mCache = null;

                if (mAlternativeCache != null)
                {
                    if (mAlternativeCache.WasChange)
                        mAlternativeCache.SaveCache();
                    mAlternativeCache = null;
                }
            }
        }

        /// <summary>
        /// The layer lists are built before base.Init is called.
        /// </summary>
        public override void Init()
        {
            // Seven default degeocode layer names, returned by DefaultDegeocodeLayers.
            string[] arr = { "Area0", "Area1", "Area2", "Area3", "Cities", "Roads", "ZIPAreas" };
            mDefLayers = new List<string>();
            mDefLayers.AddRange(arr);

            // A single default render layer name, returned by DefaultRenderLayers.
            string[] arr1 = { "MapContentLayer" };
            mDefRenderLayers = new List<string>();
            mDefRenderLayers.AddRange(arr1);

            SetSleepTimeMS(50);
            // base.Init is called last, after the layer lists exist and after 50 has been passed
            // to SetSleepTimeMS.
            base.Init();
        }

        /// <summary>
        /// The application server hands over its log object (LogBridge); this data source writes
        /// to the common log (Logs) only, so the object is not kept.
        /// </summary>
        public void SetLogingObject(object log)
        {
        }

        /// <summary>
        /// This overload leaves mUseProxy and mProxy untouched, so proxy settings from an earlier
        /// Connect call on the same instance stay in effect.
        /// </summary>
        public virtual bool Connect(string adress, short port, string license)
        {
            // An existing session makes any Connect call a no-op, so new address, proxy or licence
            // settings are ignored until Disconnect.
            if (mSessionID != 0)
                return true;

            // The boolean result of SetMapCenterAdress is not checked. With an empty address the
            // earlier value of mMapCenterAddr stays in place, and the session request goes there.
            SetMapCenterAdress(adress, port);

            LicenseKey key = new LicenseKey();
            // The licence must verify against the public key before any network call; on failure
            // the address is already set but no session is made.
            if (!key.LoadXMLAndVeryfi(license, PublicKey.PublicKey.PubKey)) //PUBLIC KEY
                return false;

            // The verified licence XML is kept in mLicence, so ReConnect can create a new session
            // later without the caller passing the licence again.
            mLicence = key.DocumentRootXML;
            // Returns true once the server has handed out a session ID. A failed or unparsable
            // answer gives false. A transport failure surfaces as MapCommunicationException from
            // SendQuery.
            return CreateSession(mLicence);
        }

        /// <summary>
        /// Same flow as the three-argument overload, but it also sets the proxy flag. When that
        /// flag is true and mProxy is still null, requests use the system default proxy.
        /// </summary>
        public virtual bool Connect(string adress, short port, string license, bool useProxy)
        {
            if (mSessionID != 0)
                return true;
            
            SetMapCenterAdress(adress, port);
            // The flag is set before the licence check, so it stays changed even when this call
            // returns false.
            mUseProxy = useProxy;

            LicenseKey key = new LicenseKey();
            if (!key.LoadXMLAndVeryfi(license, PublicKey.PublicKey.PubKey)) //PUBLIC KEY
                return false;

            mLicence = key.DocumentRootXML;
            return CreateSession(mLicence);
        }

        /// <summary>
        /// Builds a WebProxy from the given address and bypassLocal flag, and this overload always
        /// turns proxy use on.
        /// </summary>
        public virtual bool Connect(string adress, short port, string license, string proxy, bool bypassLocal)
        {
            if (mSessionID != 0)
                return true;
                        
            SetMapCenterAdress(adress, port);

            mUseProxy = true;
            // The new WebProxy replaces any earlier one and stays set even when the licence check
            // below fails.
            mProxy = new WebProxy(proxy, bypassLocal);
            
            LicenseKey key = new LicenseKey();
            if (!key.LoadXMLAndVeryfi(license, PublicKey.PublicKey.PubKey)) //PUBLIC KEY
                return false;            

            mLicence = key.DocumentRootXML;
            return CreateSession(mLicence);
        }

        /// <summary>
        /// Like the previous overload, with a choice of credentials for the proxy.
        /// </summary>
        public virtual bool Connect(string adress, short port, string license, string proxy, bool bypassLocal, bool useDefCred)
        {
            if (mSessionID != 0)
                return true;

            SetMapCenterAdress(adress, port);

            mUseProxy = true;
            mProxy = new WebProxy(proxy, bypassLocal);
            // With useDefCred true the proxy authenticates with the default credentials of the
            // current Windows user.
            mProxy.UseDefaultCredentials = useDefCred;

            LicenseKey key = new LicenseKey();
            if (!key.LoadXMLAndVeryfi(license, PublicKey.PublicKey.PubKey)) //PUBLIC KEY
                return false;

            mLicence = key.DocumentRootXML;
            return CreateSession(mLicence);
        }

        /// <summary>
        /// Called by most public methods when mSessionID is 0. It reuses the licence text kept by
        /// the last Connect instead of verifying one again.
        /// </summary>
        public virtual bool ReConnect()
        {
            if (mSessionID != 0)
                return true;

            return CreateSession(mLicence);
        }

        /// <summary>
        /// Only a positive ID is dropped. That includes the fake ID 1 of offline mode, for which
        /// DropSession sends nothing.
        /// </summary>
        public virtual void Disconnect()
        {
            if (mSessionID > 0)
            {
                DropSession();
                mSessionID = 0;
            }
        }

        /// <summary>
        /// The session is dropped before the cache is saved and the base class disposed.
        /// </summary>
        public override void Dispose()
        {
            // DropSession swallows transport errors, so Dispose goes on to save the cache even
            // when the server cannot be reached.
            DropSession();
            mSessionID = 0;

            // Only the main cache is saved and released here; the alternative cache reference is
            // left as it is.
            if (mUseCache)
                lock (Locker)
                {
                    if (mCache.WasChange)
                        mCache.SaveCache();
                    mCache = null;
                }

            // base.Dispose runs last, after the session and the cache have been handled.
            base.Dispose();
        }

        /// <summary>
        /// Adds a server to the round-robin list read by GetOSMServer. Duplicates are kept, so a
        /// server added twice gets twice as many requests.
        /// </summary>
        public void AddAlternativeMapServer(string serverAddress)
        {
            AlternativeMapServers.Add(serverAddress);
        }

        public void ClearAlternativeMapServer()
        {
            // Nothing stops clearing the list while UseAlternativeMap is true, because the
            // setter's check only runs when the flag is set.
            AlternativeMapServers.Clear();
        }
        
        /// <summary>
        /// The .NET limit applies per remote host across the process, not per instance.
        /// </summary>
        public void SetRemoteHostConnectionLimit(int newLimit)
        {
            // That limitation is not per server instance but rather per remote host name
            System.Net.ServicePointManager.DefaultConnectionLimit = newLimit;
        }

        /// <summary>
        /// Runs on the ThreadBase loop, pinging only after 10 minutes without any query.
        /// </summary>
        protected override void LoopOperations()
        {
            // KeepSession goes through SendQueryIntermediate, which stamps mLastQuery before
            // sending. The next ping therefore waits another ten minutes, whether or not this one
            // succeeded.
            if (mSessionID != 0 && DateTime.Now - mLastQuery > mSessionTimeout)
                KeepSession();
            else if (mSessionID == 0 && mLicence != "")
            {
            }
        }

        #region IMapDataSource Members

        /// <summary>
        /// The two-argument form asks only for named entries (onlyNamed true).
        /// </summary>
        public List<PointDescription> Degeocode(List<PositionPoint> points,
                                                List<string> layers)
        {
            return Degeocode(points, layers, true);
        }

        /// <summary>
        /// Requests larger than DegeocodePartSize are split into chunks. A chunk that returns null,
        /// or whose count differs from the points sent, fails the whole call, so results stay
        /// index-aligned with the input.
        /// </summary>
        public List<PointDescription> Degeocode(List<PositionPoint> points,
                                                List<string> layers, bool onlyNamed)
        {
            // A dropped session is re-created on demand; if that fails the caller gets an
            // exception rather than null.
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            // Offline mode returns an empty list after the session check has passed, so in that
            // mode the result is not index-aligned with the input.
            if (mOffLineMode)
                return new List<PointDescription>();

            // An empty input returns at once, which also keeps DegeocodePart from reading
            // points[0] of an empty list.
            if (points.Count == 0)
                return new List<PointDescription>();

            // A list no longer than DegeocodePartSize goes out as a single request with no count
            // check, so its result is whatever the server returned.
            if (points.Count <= DegeocodePartSize)
                return DegeocodePart(points, layers, onlyNamed);

            // Example with the default 250: 600 points are sent as two full chunks of 250 inside
            // the loop and a tail of 100 after it, giving 600 results in input order.
            List<PointDescription> retList = new List<PointDescription>();
            List<PositionPoint> points2 = new List<PositionPoint>();
            foreach (PositionPoint p in points)
            {
                points2.Add(p);
                if (points2.Count == DegeocodePartSize)
                {
                    List<PointDescription> listPart = DegeocodePart(points2, layers, onlyNamed);
                    // A null chunk comes from an unparsable or unsuccessful answer. The results of
                    // earlier chunks are discarded with it.
                    if (listPart == null)
                        return null;
                    if (listPart.Count != points2.Count)
                        return null;
                    retList.AddRange(listPart);
                    // AddRange in DegeocodePart has already copied the point references into the
                    // query, so clearing points2 here does not alter the chunk that was sent.
                    points2.Clear();
                }
            }

            // The tail holds fewer than DegeocodePartSize points. It is sent only when the count
            // is not an exact multiple of the chunk size.
            if (points2.Count > 0)
            {
                List<PointDescription> listPart = DegeocodePart(points2, layers, onlyNamed);
                if (listPart == null)
                    return null;
                if (listPart.Count != points2.Count)
                    return null;
                retList.AddRange(listPart);
            }

            return retList;
        }

        /// <summary>
        /// The first point serves as the query's middle point; the caller guarantees the list is
        /// not empty.
        /// </summary>
        private List<PointDescription> DegeocodePart(List<PositionPoint> points,
                                                List<string> layers, bool onlyNamed)
        {
            // Each chunk gets a fresh query, whose Content is cast to the degeocode document type
            // the factory creates for this QueryType.
            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.Degeocode);
            XMLQueryDegeocode doc = (XMLQueryDegeocode)query.Content;
            doc.DegeocodeLayers.StringList.AddRange(layers);
            doc.MapPoints.PositionList.AddRange(points);
            doc.MiddlePoint.Position.Latitude = points[0].Latitude;
            doc.MiddlePoint.Position.Longitude = points[0].Longitude;
            doc.OnlyNamedEntries = onlyNamed;

            // Null here means offline mode or an answer that could not be parsed. A transport
            // failure throws instead of returning.
            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            // The answer type and the result must both match before Content is cast below, so an
            // answer of another kind is logged and never cast.
            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return null;
            }

            XMLAnswerDegeocode content = (XMLAnswerDegeocode)answer.Content;
            // Returns the server's list object itself; Degeocode compares its length with the
            // number of points sent in the chunk.
            return content.PointsDescription.PointDescriptionList;
        }

        /// <summary>
        /// Only an empty list is guarded here. This overload has no session or offline checks, so
        /// offline it gets null from SendQueryIntermediate.
        /// </summary>
        public DegeocodeExPoints DegeocodeEx(List<PositionPoint> points,
                                                List<string> layers, bool onlyNamed)
        {
            if (points.Count == 0)
                return new DegeocodeExPoints();

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.DegeocodeEx);
            XMLQueryDegeocodeEx doc = (XMLQueryDegeocodeEx)query.Content;
            doc.DegeocodeLayers.StringList.AddRange(layers);
            doc.MapPoints.PositionList.AddRange(points);
            doc.MiddlePoint.Position.Latitude = points[0].Latitude;
            doc.MiddlePoint.Position.Longitude = points[0].Longitude;
            doc.OnlyNamedEntries = onlyNamed;

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                // Builds a short description of the request for the log: the point count and, when
                // there are points, the first point's coordinates.
                string pInfo = " points = null ";
                if (points!= null)
                {
                    pInfo = string.Format("points.count={0} ", points.Count);
                    if (points.Count>0)
                        pInfo+= string.Format("Point[0]: Lon:{0}  Lat{1}", points[0].Longitude, points[0].Latitude);
                }
                   
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}. {3}",
                    answer.QueryName, query.QueryName, answer.Result, pInfo);
                return null;
            }

            XMLAnswerDegeocodeEx content = (XMLAnswerDegeocodeEx)answer.Content;
            // Both parts of the answer go into one result: the per-point descriptions and the
            // server's list of other elements.
            DegeocodeExPoints retPoints = new DegeocodeExPoints();
            retPoints.PointsDesc = content.PointsDescription.PointDescriptionList;
            retPoints.OtherLements = content.OtherElements.OtherElementList;
            return retPoints;
        }

        /// <summary>
        /// Only a voivodeship-prefixed state is kept; any other state is blanked. The county value
        /// feeds both AreaName2 and AreaName3, so at most one of them is filled.
        /// </summary>
        PointDescription GetPointDescription(string info)
        {
            // Parses a reverse-geocode XML text into a PointDescription. Missing elements become
            // empty strings through the default value passed to GetValue.
            PointDescription pDesc = new PointDescription();


            XMLDocSupport a = new XMLDocSupport("reversegeocode");
            a.LoadXML(info);
            pDesc.AreaName0 = a.GetValue("/addressparts/country", "");

            pDesc.AreaName1 = a.GetValue("/addressparts/state", "");
            // The prefix must stand at the very start of the value. Unlike the county cases below,
            // no extra character is cut, so a space after the prefix stays at the start of
            // AreaName1.
            if (pDesc.AreaName1.IndexOf("województwo") == 0)
                pDesc.AreaName1 = pDesc.AreaName1.Substring("województwo".Length);
            else
                pDesc.AreaName1 = "";

            string county = a.GetValue("/addressparts/county", "");
            // Skips the prefix plus one following separator character, so "powiat Abc" gives
            // "Abc".
            if (county.IndexOf("powiat") == 0)
                pDesc.AreaName2 = county.Substring("powiat".Length + 1);
            else
                pDesc.AreaName2 = "";

            // Same rule with the other prefix: "gmina Abc" gives "Abc" in AreaName3 while
            // AreaName2 stays empty.
            if (county.IndexOf("gmina") == 0)
                pDesc.AreaName3 = county.Substring("gmina".Length + 1);
            else
                pDesc.AreaName3 = "";

            // Takes the first non-empty value among city, town and village, in that order.
            pDesc.City.Name = a.GetValue("/addressparts/city", "");
            if (pDesc.City.Name == "")
                pDesc.City.Name = a.GetValue("/addressparts/town", "");
            if (pDesc.City.Name == "")
                pDesc.City.Name = a.GetValue("/addressparts/village", "");

            // The street name comes from the road element; the house number is appended after it
            // below.
            pDesc.Street.Name = a.GetValue("/addressparts/road", "");

            // These two paths have no leading slash, unlike the other lookups.
            string house = a.GetValue("addressparts/house", "");
            if (house == "")
                house = a.GetValue("addressparts/house_number", "");
            // The space is added only when a house value exists. A street with no house number
            // gets no trailing space, and with no road the name starts with the space.
            if (house != "")
                pDesc.Street.Name += string.Format(" {0}", house);

            pDesc.Zip = a.GetValue("/addressparts/postcode", "");

            return pDesc;
        }

        /// <summary>
        /// Unlike Degeocode, this asks about one point and returns the detailed description built
        /// by the answer's GetPointDesc.
        /// </summary>
        public PointDescriptionDet DegeocodeAtPoint(PositionPoint point, List<string> layers)
        {
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            // Offline mode returns an empty PointDescriptionDet rather than null, so callers can
            // tell offline mode apart from a failed query.
            if (mOffLineMode)
                return new PointDescriptionDet();

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.DegeocodeAtPoint);
            
                XMLQueryDegeocodeAtPoint doc = (XMLQueryDegeocodeAtPoint)query.Content;
                doc.DegeocodeLayers.StringList.AddRange(layers);
                // The queried point also serves as the query's middle point, set just below.
                doc.DegeocodePoint.Position.Latitude = point.Latitude;
                doc.DegeocodePoint.Position.Longitude= point.Longitude;
                doc.MiddlePoint.Position.Latitude = point.Latitude;
                doc.MiddlePoint.Position.Longitude = point.Longitude;

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return null;
            }

            XMLAnswerDegeocodeAtPoint content = (XMLAnswerDegeocodeAtPoint)answer.Content;
            return content.GetPointDesc();
        }

        /// <summary>
        /// All points go out in a single request, with no chunking and no guard for an empty list,
        /// so even an empty list is sent to the server.
        /// </summary>
        public List<PointDescriptionDet> DegeocodeDetails(List<PositionPoint> points, List<string> layers)
        {
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            if (mOffLineMode)
                return new List<PointDescriptionDet>();
            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.TorlafenDegeocodeDetails);
            XMLQueryTorlafenDegeocodeDetails doc = (XMLQueryTorlafenDegeocodeDetails)query.Content;
            doc.DegeocodeLayers.StringList.AddRange(layers);
            doc.MapPoints.PositionList.AddRange(points);

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                   answer.QueryName, query.QueryName, answer.Result);
                return null;
            }

            XMLAnswerTorlafenDegeocodeDetails content = (XMLAnswerTorlafenDegeocodeDetails)answer.Content;
            return content.PointsDescription.PointDescriptionList;
        }

        #region Map and geometry
        public Bitmap GetMapTile(int xPos, int yPos, byte zoom)
        {
            // Alternative tile servers need no session, so reconnecting is skipped when they are
            // in use.
            if (mSessionID == 0 && !mAlternativeMap)
                if (!ReConnect())
                    throw new MapNotConnectedException();

            // Zoom outside MinZoomLevel..MaxZoomLevel yields null here, while GetMapImage throws
            // for the same input.
            if (zoom > MaxZoomLevel)
                return null;
            if (zoom < MinZoomLevel)
                return null;

            // A one-tile window at the requested position goes through the same GetBitmaps path as
            // full images, so the cache and the alternative servers apply. param is null, so no
            // cancel flag is checked.
            TiledRequest req = new TiledRequest();
            req.Tile = new Point(xPos, yPos);
            req.TileCnt = new Size(1, 1);
            List<MapTile> tile = GetBitmaps(zoom, req, null);
            // An empty result comes from a cache miss in offline mode, or from an alternative
            // server that failed for this tile, since GetOSMTiles skips failed tiles.
            if (tile == null)
                return null;
            if (tile.Count == 0)
                return null;
            return tile[0].MapImage;
        }
        
        public MapImage GetMapImage(MapImageParams param)
        {
            if (mSessionID == 0 && !mAlternativeMap)
                if (!ReConnect())
                    throw new MapNotConnectedException();

            if(param.Zoom > MaxZoomLevel) throw new Exception("Zoom is too hight");
            if(param.Zoom < MinZoomLevel) throw new Exception("Zoom is too low");
            
            // The output bitmap has the full requested size before any tile is fetched. Tile parts
            // that fall outside it are clipped when drawn.
            MapImage ret = new MapImage();
            // MapCenterImagePoint supplies the Tile and PosInTile values that CountTiles reads to
            // lay out the window.
            ret.MiddlePoint = new MapCenterImagePoint(param.Zoom, param.MiddlePoint);
            ret.MapImg = new Bitmap(param.Size.Width, param.Size.Height);
            TiledRequest req = CountTiles(param.Size, (MapCenterImagePoint)ret.MiddlePoint);
            // The caller's progress callback travels to GetBitmaps inside the request.
            req.PercentDone = param.PercentDone;
            List<MapTile> tilesTable = GetBitmaps(param.Zoom, req, param);
            if (tilesTable == null)
                return null;
            // The Flag is checked after fetching, so a request cancelled late still gets null
            // rather than a partly drawn image.
            if (!param.Flag)
                return null;

            // Tiles arrive in the order GetBitmaps collected them. Each one is placed by its own
            // Position, so that order does not matter for the picture.
            Graphics gfx = Graphics.FromImage(ret.MapImg);
            foreach (MapTile tile in tilesTable)
            {
                // The tile's grid distance from the window's first tile, in 256-pixel steps, minus
                // the window offset, gives its pixel position in the output bitmap.
                int x = (tile.Position.X - req.Tile.X) * 256 - req.Offset.Width;
                // Example: a tile at column 5 in a window that starts at 4, with Offset.Width 56,
                // lands at x = 256 - 56 = 200.
                int y = (tile.Position.Y - req.Tile.Y) * 256 - req.Offset.Height;
                gfx.DrawImageUnscaled(tile.MapImage, x, y);
            }

            return ret;
        }

        /// <summary>
        /// Fetches one tile of a list built by GetTilesList, so a caller can draw tiles one at a
        /// time as they arrive.
        /// </summary>
        public MapTileExt GetMapOneTileImage(OneTileRequest req)
        {
            if (mSessionID == 0 && !mAlternativeMap)
                if (!ReConnect())
                    throw new MapNotConnectedException();

            return GetOneBitmap(req);
        }

        /// <summary>
        /// Builds one request per tile of the window, each carrying the window's base tile, last
        /// tile and offset, so every tile can be placed on its own.
        /// </summary>
        public List<OneTileRequest> GetTilesList(MapImageParams param)
        {
            List<OneTileRequest> list = new List<OneTileRequest>();
            // Uses the same window computation as GetMapImage, so the listed tiles match the ones
            // GetMapImage would draw for the same parameters.
            TiledRequest treq = CountTiles(param.Size, new MapCenterImagePoint(param.Zoom, param.MiddlePoint));

            for (int j = 0; j < treq.TileCnt.Height; j++)
            {
                int y = treq.Tile.Y + j;
                for (int i = 0; i < treq.TileCnt.Width; i++)
                {
                    int x = treq.Tile.X + i;                    
                    OneTileRequest req = new OneTileRequest();

                    req.Zoom = param.Zoom;

                    req.Offset.Height = treq.Offset.Height;
                    req.Offset.Width = treq.Offset.Width;

                    req.Tile.X = x;
                    req.Tile.Y = y;

                    req.BaseTile.X = treq.Tile.X;
                    req.BaseTile.Y = treq.Tile.Y;

                    // LastTile is the window's bottom-right tile: first tile plus tile count minus
                    // one on each axis.
                    req.LastTile.X = treq.Tile.X + treq.TileCnt.Width - 1;
                    req.LastTile.Y = treq.Tile.Y + treq.TileCnt.Height - 1;

                    list.Add(req);

                }
            }
            SetCenterPoints(list);
            // The sort runs after CenterPts is set, because the comparison reads that value.
            list.Sort(delegate(OneTileRequest ob1, OneTileRequest ob2) { return ob1.CenterPts.CompareTo(ob2.CenterPts); });

            return list;
        }

        /// <summary>
        /// CenterPts is the imbalance between a tile's distances to the first and last tile, summed
        /// over both axes. It is 0 for the middle tile and grows toward the edges, so sorting by it
        /// orders tiles from the centre outward.
        /// </summary>
        private void SetCenterPoints(List<OneTileRequest> lst)
        {
            foreach (OneTileRequest li in lst)
            {
                // Example: a window with X tiles 4 to 8 and Y tiles 2 to 4. Tile (6,3) scores
                // |2-2| + |1-1| = 0, while corner tile (4,2) scores |4-0| + |2-0| = 6.
                li.CenterPts = (Math.Abs(Math.Abs(li.Tile.X - li.LastTile.X) - Math.Abs(li.Tile.X - li.BaseTile.X)) +
                    Math.Abs(Math.Abs(li.Tile.Y - li.LastTile.Y) - Math.Abs(li.Tile.Y - li.BaseTile.Y)));
            }
        }

        /// <summary>
        /// Same chunking as Degeocode, with a fixed batch of 500 points.
        /// </summary>
        public List<GeocodePositionPoint> Geocode(List<PointToLocalize> points, bool ASCIISearch)
        {
            // Same session and offline handling as Degeocode.
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();

            if (mOffLineMode)
                return new List<GeocodePositionPoint>();

            if (points.Count == 0)
                return new List<GeocodePositionPoint>();
            // Batches are fixed at 500 points here, and DegeocodePartSize does not apply. 1200
            // points go out as 500, 500 and 200.
            if (points.Count <= 500)
                return GeocodePart(points, ASCIISearch);
            
            List<GeocodePositionPoint> retList = new List<GeocodePositionPoint>();
            List<PointToLocalize> points2 = new List<PointToLocalize>();
            foreach (PointToLocalize p in points)
            {
                points2.Add(p);
                if (points2.Count == 500)
                {
                    List<GeocodePositionPoint> listPart = GeocodePart(points2, ASCIISearch);
                    // A failed or short batch discards everything gathered so far, so the caller
                    // never gets results shifted against its input.
                    if (listPart == null)
                        return null;
                    if (listPart.Count != points2.Count)
                        return null;
                    retList.AddRange(listPart);
                    points2.Clear();
                }
            }

            if (points2.Count > 0)
            {
                List<GeocodePositionPoint> listPart = GeocodePart(points2, ASCIISearch);
                if (listPart == null)
                    return null;
                if (listPart.Count != points2.Count)
                    return null;
                retList.AddRange(listPart);
            }

            return retList;
        }

        private List<GeocodePositionPoint> GeocodePart(List<PointToLocalize> points, bool ASCIISearch)
        {
            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.Geocode);
            XMLQueryGeocode doc = (XMLQueryGeocode)query.Content;
            // ASCIISearch is passed to the server unchanged.
            doc.ASCIISearch = ASCIISearch;
            doc.LocalizePoints.PointDescriptionList.AddRange(points);

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return null;
            }

            XMLAnswerGeocode content = (XMLAnswerGeocode)answer.Content;
            // Returns the answer's list itself; Geocode checks its length against the batch size.
            return content.GeocodePositions.PositionList;
        }

        #endregion

        #region Route methods

        /// <summary>
        /// A non-OK answer of the right type is still turned into a result object with an error
        /// code, so routing failures can be told apart from communication failures (null).
        /// </summary>
        public RouteOptimized OptimizeRoute(List<PositionPoint> points,
                                            OptimizeOptions opt,
                                            RouteCalculateTypes type,
                                            ReturnDataTypes data,
                                            VehicleTypes vehType)
        {
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            if (mOffLineMode)
                return new RouteOptimized();
            // Fewer than two points cannot form a route, so an empty result is returned without a
            // query.
            if (points.Count < 2)
                return new RouteOptimized();

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.TorlafenOptimizeRoute);
            XMLQueryTorlafenOptimizeRoute doc = (XMLQueryTorlafenOptimizeRoute)query.Content;
            doc.CalculateType = type;
            doc.ReturnDataType = data;
            doc.RouteOptimizeType = opt;
            doc.RoutePoints.PositionList.AddRange(points);
            doc.VehicleType = vehType;

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            // Only the answer type is checked here. The result is examined after the content cast,
            // so route errors can be reported to the caller.
            if (answer.Type != query.Type)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return null;
            }

            RouteOptimized ret = new RouteOptimized();
            // Content is cast before the result is known; on an error result only ErrorContent is
            // read.
            XMLAnswerTorlafenOptimizeRoute content = (XMLAnswerTorlafenOptimizeRoute)answer.Content;
            if (answer.Result != ResultError.OperationSuccessful)
            {
                switch (answer.Result)
                {
                    case ResultError.RouteNotFound:
                        {
                            ret.Result = OptimizeResult.RouteNotFound;
                            // An unreachable-route answer carries its detail in ErrorContent, not
                            // Content.
                            XMLErrorRouteCalculate errorInfo = (XMLErrorRouteCalculate)answer.ErrorContent;
                            ret.UnreachableEntry = errorInfo.UnreachableEntry;
                        } break;
                    case ResultError.RouteNotCalculated:
                        ret.Result = OptimizeResult.RouteNotCalculated;
                        break;
                    case ResultError.OperationSuccessful:
                        ret.Result = OptimizeResult.OptimizeOk;
                        break;
                    // Any other server error becomes Error, and no further detail is kept.
                    default:
                        ret.Result = OptimizeResult.Error;
                        break;
                }

                return ret;
            }

            // On success each list in the answer is appended to the result's route lists, and then
            // the bounds and totals are copied.
            ret.RouteInfo.Itinerary.AddRange(content.Itinerary.RouteItineraryList);
            ret.RouteInfo.PlanEntriesDescription.AddRange(content.PlanEntriesDescription.StringList);
            ret.RouteInfo.Representation.AddRange(content.Representation.PositionList);
            ret.RouteInfo.RouteResults.AddRange(content.RoadResults.RoadResultList);
            ret.RouteInfo.Bounds = content.Bounds.Bounds;
            ret.RouteInfo.TotalRouteLength = content.TotalLength;
            ret.RouteInfo.TotalRouteTime = content.TotalTime;
            // The answer's Sequence list fills OptimiezedPoints, the one part CalculateRoute does
            // not have.
            ret.OptimiezedPoints.AddRange(content.Sequence.Sequence);

            return ret;
        }

        /// <summary>
        /// Same flow and error mapping as OptimizeRoute, without an optimisation option and without
        /// a sequence in the answer.
        /// </summary>
        public RouteInformation CalculateRoute(List<PositionPoint> points,
                                                RouteCalculateTypes type,
                                                ReturnDataTypes data,
                                                VehicleTypes vehType)
        {
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            if (mOffLineMode)
                return new RouteInformation();
            if (points.Count < 2)
                return new RouteInformation();

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.TorlafenCalculateRoute);
            XMLQueryTorlafenCalculateRoute doc = (XMLQueryTorlafenCalculateRoute)query.Content;
            doc.CalculateType = type;
            doc.ReturnDataType = data;
            doc.VehicleType = vehType;
            doc.RoutePoints.PositionList.AddRange(points);

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            if (answer.Type != query.Type)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return null;
            }

            RouteInformation ret = new RouteInformation();
            XMLAnswerTorlafenCalculateRoute content = (XMLAnswerTorlafenCalculateRoute)answer.Content; ;
            if (answer.Result != ResultError.OperationSuccessful)
            {
                switch (answer.Result)
                {
                    case ResultError.RouteNotFound:
                        {
                            ret.Result = CalculateRoadResult.RouteNotFound;
                            XMLErrorRouteCalculate errorInfo = (XMLErrorRouteCalculate)answer.ErrorContent;
                            ret.UnreachableEntry = errorInfo.UnreachableEntry;
                        } break;
                    case ResultError.RouteNotCalculated:
                        ret.Result = CalculateRoadResult.RouteNotCalculated;
                        break;
                    case ResultError.OperationSuccessful:
                        ret.Result = CalculateRoadResult.CalculateOk;
                        break;
                    default:
                        ret.Result = CalculateRoadResult.Error;
                        break;
                }

                return ret;
            }

            ret.Itinerary.AddRange(content.Itinerary.RouteItineraryList);
            ret.PlanEntriesDescription.AddRange(content.PlanEntriesDescription.StringList);
            ret.Representation.AddRange(content.Representation.PositionList);
            ret.RouteResults.AddRange(content.RoadResults.RoadResultList);
            ret.Bounds = content.Bounds.Bounds;
            ret.TotalRouteLength = content.TotalLength;
            ret.TotalRouteTime = content.TotalTime;

            return ret;
        }

        #endregion

        #region Administration

        public List<MapSession> GetActiveSessions()
        {
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            if (mOffLineMode)
                return new List<MapSession>();

            // This query has no content of its own; it carries only the session ID that
            // SendQueryIntermediate adds.
            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.GetActiveSessions);
            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return null;
            }

            XMLAnswerGetActiveSessions content = (XMLAnswerGetActiveSessions)answer.Content;
            return content.Sessions.SessionList;
        }

        public bool AdminDropSession(MapSession session)
        {
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            // Offline mode gives false, the same value a failed drop gives.
            if (mOffLineMode)
                return false;

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.AdminDropSession);
            XMLQueryAdminDropSession doc = (XMLQueryAdminDropSession)query.Content;
            // The target session is named by ID, IP address and user name, as they come in a
            // MapSession from GetActiveSessions.
            doc.UserSessionID = session.SessionID;
            doc.UserSessionIP = session.SessionIP;
            doc.UserSessionName = session.SessionUserName;

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return false;

            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return false;
            }

            return true;
        }

        public string GetStatistics()
        {
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            // Offline mode returns an empty string, while a failed query returns null, so callers
            // can tell the two apart.
            if (mOffLineMode)
                return "";

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.TorlafenMTStatistics);
            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return null;
            }
            else
            {
                XMLAnswerTorlafenMTStatistics content = (XMLAnswerTorlafenMTStatistics)answer.Content;
                return content.Statistics;
            }
        }

        public string GetEffectiveStatistics(List<string> names, DateTime from)
        {
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            if (mOffLineMode)
                return "";

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.TorlafenEffectiveStats);
            XMLQueryEffectiveStats doc = (XMLQueryEffectiveStats)query.Content;
            // from is the start time for the statistics named in names.
            doc.From = from;
            doc.NameOfStats.StringList.AddRange(names);

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return null;
            }
            else
            {
                XMLAnswerEffectiveStats content = (XMLAnswerEffectiveStats)answer.Content;
                return content.Statistics;
            }
        }

        public string GetConfiguration()
        {
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            // As with the statistics calls, offline gives an empty string and a failed query gives
            // null.
            if (mOffLineMode)
                return "";

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.TorlafenGetConfiguration);
            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return null;
            }
            else
            {
                XMLAnswerTorlafenGetConfiguration content = (XMLAnswerTorlafenGetConfiguration)answer.Content;
                return content.Configuration;
            }
        }

        public bool SetConfiguration(string config)
        {
            if (mSessionID == 0)
                if (!ReConnect())
                    throw new MapNotConnectedException();
            if (mOffLineMode)
                return false;

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.TorlafenSetConfiguration);
            XMLQueryTorlafenSetConfiguration content = (XMLQueryTorlafenSetConfiguration)query.Content;
            // The configuration text is sent unchanged, and true means the server reported
            // success.
            content.Configuration = config;

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return false;

            if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return false;
            }

            return true;
        }


        #endregion

        #region Additional methods

        public int GetZoom(List<PositionPoint> points, MapImageSize size)
        {
            // The points are wrapped in a PositionRegion, and the region overload does the search.
            PositionRegion region = new PositionRegion(points);
            return GetZoom(region, size);
        }

        /// <summary>
        /// Walks down from the highest zoom and stops at the first level where the region fits
        /// strictly inside the requested size. If no level fits, the loop ends at MinZoomLevel
        /// without testing it, so that level is returned anyway.
        /// </summary>
        public int GetZoom(PositionRegion region, MapImageSize size)
        {
            Point ul = new Point();
            Point lr = new Point();
            Point ulTilePos = new Point();
            Point lrTilePos = new Point();
            int i;
            for (i = MaxZoomLevel; i > MinZoomLevel; i--)
            {
                // LL2XY writes each corner's tile number and position inside the tile for zoom i
                // through the ref arguments, and CalcSize turns those into a pixel size.
                MapTransform.LL2XY(region.LeftTopCorner, (byte)i, ref ul, ref ulTilePos);
                MapTransform.LL2XY(region.RightBottomCorner, (byte)i, ref lr, ref lrTilePos);

                MapImageSize sizeI = CalcSize(ul, ulTilePos, lr, lrTilePos);
                // The comparison is strict, so a region exactly as wide as the image does not fit
                // at that zoom. Example: a region measuring 700x500 pixels at some zoom fits an
                // 800x600 image, and that zoom is returned.
                if (sizeI.Height < size.Height && sizeI.Width < size.Width)
                {
                    break;
                }
            }
            // i holds the zoom at which the loop broke, or MinZoomLevel when no higher level
            // fitted.
            return i;
        }
                
        #endregion

        #endregion

        #region Additional methods

        /// <summary>
        /// The alternative cache may be null when caching was enabled without it.
        /// </summary>
        public void ClearCache()
        {
            if (!mUseCache)
                return;

            lock (Locker)
            {
                // mCache is used without a null check; with mUseCache true, UseCache has created
                // it.
                mCache.Clear();

                if (mAlternativeCache != null)
                    mAlternativeCache.Clear();
            }
        }

        #region Metody zastwne

        /// <summary>
        /// Offline mode fakes session 1 so Connected reports true without a server. The map version
        /// from the server is passed to the cache.
        /// </summary>
        private bool CreateSession(string license)
        {
            if (mOffLineMode)
            {
                mSessionID = 1;
                return true;
            }
            
            // The session ID is still 0 when this runs, because Connect and ReConnect only call it
            // without a session, so the query carries the licence but no session.
            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.TorlafenCreateSessionID);
            ((XMLQueryTorlafenCreateSessionID)query.Content).License = license;

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return false;

            if (answer.Type == query.Type && answer.Result == ResultError.OperationSuccessful)
            {
                XMLAnswerTorlafenCreateSessionID ans = ((XMLAnswerTorlafenCreateSessionID)answer.Content);
                // The server's ID replaces 0. That makes Connected true and lets the public
                // methods skip their reconnect step.
                mSessionID = ans.SessionID;

                // The version is only set when caching was enabled before the session was created.
                // A cache enabled later does not get a version from this path.
                if (mUseCache)
                    mCache.SetMapVersion(ans.MapVersion);
                return true;
            }
            Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                answer.QueryName, query.QueryName, answer.Result);
            return false;
        }

        /// <summary>
        /// Metoda odświeża sesję
        /// </summary>
        private void KeepSession()
        {
            if (mOffLineMode)
                return;

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.KeepSession);

            // All exceptions are swallowed, so a failed ping does not propagate out of
            // LoopOperations. SendQueryIntermediate has already counted the failure and raised
            // ConnectionErrorEvent.
            try
            {
                XMLAnswer answer = SendQueryIntermediate(query);
                if (answer == null)
                    return;
                if (!answer.Parse())
                {
                    Logs.Log(Logs.LogLevel.Error, "Can't parse answer {0}",
                        answer.QueryName);
                    // Listeners learn of a bad ping answer. The session ID is cleared only by
                    // SendQueryIntermediate's own rules, not here.
                    if (ConnectionErrorEvent!=null)
                        ConnectionErrorEvent();                    
                    return;
                }

                if (answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
                {
                    Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                        answer.QueryName, query.QueryName, answer.Result);
                    if (ConnectionErrorEvent!=null)
                        ConnectionErrorEvent();
                    return;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Metoda zwalnia sesję
        /// </summary>
        private void DropSession()
        {
            if (mOffLineMode)
            {
                mSessionID = 0;
                return;
            }

            XMLDataQuery query = XMLDataFactory.GetQuery(QueryType.DropSession);

            try
            {
                // The answer is ignored; whatever the server replies, the local session ID is
                // cleared below.
                SendQueryIntermediate(query);
            }
            catch { }

            mSessionID = 0;
        }

        /// <summary>
        /// The request is retried once after 500 ms. A second failure is logged and surfaces as
        /// MapCommunicationException.
        /// </summary>
        protected XMLAnswer SendQuery(XMLDataQuery query)
        {
            try
            {
                // The XML text is encoded once as UTF-8, and the same bytes are posted on both
                // attempts.
                string queryXml = query.XML;
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                byte[] buffer = encoding.GetBytes(queryXml);

                try
                {
                    using (Stream answerStream = SendHttpRequest(buffer))
                    {
                        return XMLDataFactory.GetAnswer(answerStream);
                    }
                }
                catch
                {
                    // Any failure of the first attempt, including an answer stream the factory
                    // cannot read, triggers the retry. An exception from the second attempt goes
                    // to the outer catch.
                    System.Threading.Thread.Sleep(500);
                    using (Stream answerStream = SendHttpRequest(buffer))
                    {
                        return XMLDataFactory.GetAnswer(answerStream);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the final failure is logged, together with the server URL. The new
                // exception does not carry the original one as its inner exception.
                Logs.Log(Logs.LogLevel.Error, ex, "RequestUrl=" + mMapCenterAddr);
                throw new MapCommunicationException();
            }
        }

        /// <summary>
        /// Every query stamps mLastQuery, which postpones the keep-alive ping. An invalid-session
        /// or invalid-query answer clears the session so the next call reconnects. A transport
        /// failure rethrows, and after more than three in a row the session is dropped too. Returns
        /// null when offline or when the answer cannot be parsed.
        /// </summary>
        protected virtual XMLAnswer SendQueryIntermediate(XMLDataQuery query)
        {
            if (mOffLineMode)
                return null;

            mLastQuery = DateTime.Now;
            // The current ID is written into every query, so a query sent while disconnected
            // carries 0.
            query.SessionID = mSessionID;
            query.Save();

            XMLAnswer answer;
            try
            {
                answer = SendQuery(query);
                if (answer.Result == ResultError.SessionNotFound || answer.Result == ResultError.SessionExpired)
                {
                    mSessionID = 0;
                }
                // Any completed round trip resets the failure count, even one that carries an
                // error result.
                ErrorCount = 0;

            }
            catch (Exception)
            {
                // Example: four transport failures in a row raise ErrorCount to 4 and clear the
                // session, while a single success in between resets the count to 0.
                ErrorCount++;
                if (ErrorCount > 3)
                    mSessionID = 0;

                if (ConnectionErrorEvent != null)
                    ConnectionErrorEvent();
                // The bare throw passes the MapCommunicationException from SendQuery on to the
                // caller unchanged.
                throw;
            }

            // Parse runs after the session and error bookkeeping, so an unparsable answer still
            // resets ErrorCount.
            if (!answer.Parse())
            {
                Logs.Log(Logs.LogLevel.Error, "Can't parse answer {0}",
                    answer.QueryName);
                return null;
            }

            return answer;
        }

        /// <summary>
        /// The response is copied into memory so the connection can be closed before parsing; the
        /// position is reset to 0 after the optional logging read it.
        /// </summary>
        private Stream SendHttpRequest(byte[] postData)
        {

            // Posts to the address built by SetMapCenterAdress, with a new request object for each
            // call.
            HttpWebRequest httpQuery = (HttpWebRequest)WebRequest.Create(mMapCenterAddr);
            httpQuery.Method = "POST";
            httpQuery.ContentType = "application/x-www-form-urlencoded";
            // ContentLength must match the number of bytes written to the request stream below, or
            // the request fails.
            httpQuery.ContentLength = postData.Length;

            if (mUseProxy)
            {
                // A proxy set by Connect takes precedence; otherwise the system default proxy is
                // used.
                if (mProxy == null)
                    httpQuery.Proxy = WebProxy.GetDefaultProxy();
                else
                    httpQuery.Proxy = mProxy;
            }
            
            using (Stream stream = httpQuery.GetRequestStream())
            {
                stream.Write(postData, 0, postData.Length);
                stream.Close();
            }

            using (WebResponse response = httpQuery.GetResponse())
            {
                using (Stream data = response.GetResponseStream())
                {
                    // The MemoryStream is not disposed by these using blocks. It is handed to the
                    // caller, and the using in SendQuery disposes it.
                    MemoryStream memData = new MemoryStream();
                    const int dataSize = 4096;
                    byte[] datatab = new byte[dataSize];
                    int count;
                    while ((count = data.Read(datatab, 0, datatab.Length)) > 0)
                    {
                        memData.Write(datatab, 0, count);
                    }

                    if (mLogTrans)
                        LogTransmition(postData, memData);

                    memData.Position = 0;
                    return memData;
                }
            }
        }

        /// <summary>
        /// Writes the request, a blank line (CRLF CRLF), then the response, to one file per
        /// transmission named by tick count.
        /// </summary>
        private void LogTransmition(byte[] postData, Stream repStream)
        {
            lock (Locker)
            {
                // Rewinds the response copy, which SendHttpRequest left at its end after writing
                // into it.
                repStream.Position = 0;
                // mLogDir defaults to Log, relative to the current directory, and is not created
                // here. If the folder is missing, FileStream throws, and that exception fails the
                // current request attempt.
                FileStream fs = new FileStream(string.Format("{0}\\Log_{1}.txt", mLogDir, DateTime.Now.Ticks), FileMode.Create);
                fs.Write(postData, 0, postData.Length);
                fs.WriteByte(13);
                fs.WriteByte(10);
                fs.WriteByte(13);
                fs.WriteByte(10);

                const int dataSize = 4096;
                byte[] datatab = new byte[dataSize];
                int count;
                while ((count = repStream.Read(datatab, 0, datatab.Length)) > 0)
                {
                    fs.Write(datatab, 0, count);
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Computes the tile window covering an image of the given size centred on pt: first tile,
        /// pixel offset of the image inside that window, and tile count. Example: width 600 with
        /// PosInTile.X 100 gives p = 200, so one extra tile to the left (200/256 = 0, remainder
        /// &gt; 0), and Offset.Width = 256 + 100 - 300 = 56.
        /// </summary>
        private TiledRequest CountTiles(MapImageSize size, MapCenterImagePoint pt)
        {
            TiledRequest ret = new TiledRequest();
            // p and o are how far the image's half-width and half-height reach past the centre
            // point's position inside its own tile.
            int p = size.Width / 2 - pt.PosInTile.X;
            int o = size.Height / 2 - pt.PosInTile.Y;

            // A positive p means the left half of the image reaches past the centre tile's left
            // edge, so whole tiles plus one for any remainder are added on that side.
            if (p > 0)
            {	//dodatkowe kafle w lewo			
                ret.Tile.X = pt.Tile.X - p / 256;
                if (p % 256 > 0)
                    ret.Tile.X--;
                // Clamping at tile 0 keeps the window on the map; the offset is then recomputed
                // from the clamped tile, so it can come out negative near the edge.
                if (ret.Tile.X < 0)
                    ret.Tile.X = 0;
            }
            else
            {
                // When p is zero or less, the centre tile alone covers the left half of the image,
                // so the window starts at the centre tile.
                ret.Tile.X = pt.Tile.X;
            }

            if (o > 0)
            {	//dodatkowe kafle w gore
                ret.Tile.Y = pt.Tile.Y - o / 256;
                if (o % 256 > 0)
                    ret.Tile.Y--;
                if (ret.Tile.Y < 0)
                    ret.Tile.Y = 0;
            }
            else
            {
                // Example: height 400 with PosInTile.Y 250 gives o = -50. The window starts at the
                // centre row, Offset.Height becomes 50, and the 450 pixels of extent need 2 rows.
                ret.Tile.Y = pt.Tile.Y;
            }

            //poprawka offsetu
            ret.Offset.Width = (pt.Tile.X - ret.Tile.X) * 256 + pt.PosInTile.X - size.Width / 2;
            // The offset is recomputed from the possibly clamped first tile, so it stays
            // consistent with the tile the window actually starts at.
            ret.Offset.Height = (pt.Tile.Y - ret.Tile.Y) * 256 + pt.PosInTile.Y - size.Height / 2;

            //ile kafelkow po przekatnej potrzebnych ?
            p = size.Width + ret.Offset.Width;
            o = size.Height + ret.Offset.Height;

            // Tile counts are rounded up from the offset-adjusted extent. Example: width 600 with
            // offset 56 gives 656 pixels, which is 2 full tiles plus a remainder, so 3 tiles.
            ret.TileCnt.Width = p / 256;
            ret.TileCnt.Height = o / 256;

            //pelne podzielilo sie, ale jest jeszcze reszta
            if (p % 256 > 0)
                ret.TileCnt.Width++;
            if (o % 256 > 0)
                ret.TileCnt.Height++;

            //jestesmy za blisko brzegu mapy.
            int maxTile = (int)Math.Pow(2, pt.Zoom) - 1;
            // Example at zoom 3: a window that starts at 6 with 3 tiles gives 9 > 7, so the count
            // becomes 7 - 6 + 1 = 2.
            if (ret.Tile.X + ret.TileCnt.Width > maxTile)
                ret.TileCnt.Width = maxTile - ret.Tile.X + 1;
            if (ret.Tile.Y + ret.TileCnt.Height > maxTile)
                ret.TileCnt.Height = maxTile - ret.Tile.Y + 1;

            return ret;
        }

        /// <summary>
        /// Pixel distance between two positions given as tile number plus position inside the tile,
        /// with 256-pixel tiles. Example: tiles 3 and 5 with positions 200 and 40 give (5-3-1)*256
        /// + 40 + 256 - 200 = 352. Spans over 65535 pixels are capped at 65535 before the ushort cast.
        /// </summary>
        private MapImageSize CalcSize(Point leftTileNr, Point leftTilePos, Point rightTileNr, Point rightTilePos)
        {
            MapImageSize size = new MapImageSize();
            // The -1 and +256 terms count the right part of the left tile and the left part of the
            // right tile. For two positions in the same tile the result reduces to rightPos -
            // leftPos.
            size.Width = (ushort)Math.Min((rightTileNr.X - leftTileNr.X - 1) * 256 +
                                    rightTilePos.X + 256 - leftTilePos.X, ushort.MaxValue);
            size.Height = (ushort)Math.Min((rightTileNr.Y - leftTileNr.Y - 1) * 256 +
                                    rightTilePos.Y + 256 - leftTilePos.Y, ushort.MaxValue);

            return size;
        }

        /// <summary>
        /// Collects tiles row by row. Cache hits are added directly, and misses are fetched in
        /// batches once four are pending. Any failed batch, or a cleared param.Flag, returns null
        /// for the whole set. Tiles come back in cache-hit and batch order, not grid order, so
        /// callers place them by Position.
        /// </summary>
        private List<MapTile> GetBitmaps(byte zoom, TiledRequest req, MapImageParams param)
        {
            List<MapTile> list = new List<MapTile>();
            List<Point> tiles = new List<Point>();
            // all is never 0 when the window has tiles; a zero TileCnt would make the progress
            // divisions throw.
            int all = req.TileCnt.Height * req.TileCnt.Width;

            for (int j = 0; j < req.TileCnt.Height; j++)
            {
                int y = req.Tile.Y + j;
                for (int i = 0; i < req.TileCnt.Width; i++)
                {
                    int x = req.Tile.X + i;
                    // Cancellation is checked before every tile, so clearing param.Flag stops the
                    // work at the next tile, and tiles already fetched are dropped.
                    if (param != null && !param.Flag)
                        return null;
                    // With caching off every tile counts as a miss and is fetched from the server.
                    MapTile bt = mUseCache ? TryGetFromCache(zoom, x, y) : null;
                    if (bt == null)
                    {
                        tiles.Add(new Point(x, y));
                    }
                    else
                    {
                        list.Add(bt);
                    }

                    // Example: a 3x3 window with no cache hits sends batches of 4, 4 and a final 1
                    // after the loop.
                    if (tiles.Count >= 4)
                    {
                        // Progress is the share of tiles already in hand, reported before and
                        // after each batch; with 9 tiles and 4 in hand it is 400 / 9 = 44.
                        if (req.PercentDone != null)
                            req.PercentDone(list.Count * 100 / all);

                        // In offline mode pending misses are dropped, so the result may hold fewer
                        // tiles than the window.
                        if (!mOffLineMode)
                        {
                            List<MapTile> lst = GetTilesAndSaveToCache(tiles, zoom);
                            if (lst != null)
                                list.AddRange(lst);
                            else
                                return null;
                        }
                        tiles.Clear();

                        if (req.PercentDone != null)
                            req.PercentDone(list.Count * 100 / all);
                    }
                }
            }

            // The last partial batch is skipped in offline mode too, so missing tiles are simply
            // absent from the result.
            if (tiles.Count > 0 && !mOffLineMode)
            {
                if (req.PercentDone != null)
                    req.PercentDone(list.Count * 100 / all);

                List<MapTile> lst = GetTilesAndSaveToCache(tiles, zoom);
                if (lst != null)
                    list.AddRange(lst);
                else
                    return null;
            }
            // The cache index is saved once per image rather than once per tile.
            SaveCache();
            // Once every tile is in hand, the last report is 100.
            if (req.PercentDone != null)
                req.PercentDone(list.Count * 100 / all);

            return list;
        }

        /// <summary>
        /// Fetched tiles go into the cache that matches the current source, keeping alternative
        /// tiles apart from main-server tiles.
        /// </summary>
        private List<MapTile> GetTilesAndSaveToCache(List<Point> tiles, byte zoom)
        {
            List<MapTile> toRet = mAlternativeMap ? GetOSMTiles(tiles, zoom) : GetTiles(tiles, zoom);
            // Tiles are added to the cache under the lock one at a time, so readers on other
            // threads can interleave between additions.
            if (toRet != null && mUseCache)
            {
                foreach (MapTile bt in toRet)
                    lock (Locker)
                    {
                        if (mAlternativeMap)
                            mAlternativeCache.AddToCache(bt.MapImage, zoom, new CacheTile(bt.Position.X, bt.Position.Y));
                        else
                            mCache.AddToCache(bt.MapImage, zoom, new CacheTile(bt.Position.X, bt.Position.Y));

                    }
            }

            return toRet;
        }

        /// <summary>
        /// Existence check and read take the lock separately, so another thread may change the
        /// cache between them.
        /// </summary>
        private MapTile TryGetFromCache(byte zoom, int x, int y)
        {
            bool exist;
            CacheTile ct = new CacheTile(x, y);
            lock (Locker)
            {
                exist = mAlternativeMap ? mAlternativeCache.ExistInCache(zoom, ct) : mCache.ExistInCache(zoom, ct);
            }
            if (exist)
            {
                MapTile toRet = new MapTile();
                toRet.Position = new Point(x, y);
                lock (Locker)
                {
                    toRet.MapImage = mAlternativeMap ? mAlternativeCache.GetFromCache(zoom, ct) : mCache.GetFromCache(zoom, ct);
                }
                return toRet;
            }

            return null;
        }

        /// <summary>
        /// Public variant that checks and reads under a single lock. A miss is reported as false
        /// with tile null, and with caching off every call misses.
        /// </summary>
        public bool TryGetFromCache(Point point, byte zoom, out Bitmap tile)
        {
            if (mUseCache)
            {
                TileCache cacheToUse = mAlternativeMap ? mAlternativeCache : mCache;
                CacheTile ct = new CacheTile(point.X, point.Y);

                lock (Locker)
                {
                    if (cacheToUse.ExistInCache(zoom, ct))
                    {
                        tile = cacheToUse.GetFromCache(zoom, ct);
                        return true;
                    }
                }
            }
            tile = null;
            return false;
        }

        /// <summary>
        /// Returns the cached tile if present. Otherwise it fetches the tile once, or returns null
        /// when offline or on failure.
        /// </summary>
        private MapTileExt GetOneBitmap(OneTileRequest req)
        {
            // Single-tile version of the GetBitmaps flow, with no progress callback and no cancel
            // flag.
            List<Point> tiles = new List<Point>();

            MapTile bt = mUseCache ? TryGetFromCache(req.Zoom, req.Tile.X, req.Tile.Y) : null;

            if (bt == null)
            {
                tiles.Add(new Point(req.Tile.X, req.Tile.Y));
            }
            else
            {
                // A cache hit is wrapped and returned without contacting any server or saving the
                // cache.
                return ToMapTileExt(bt, req);
            }
            
            if (!mOffLineMode)
            {

                List<MapTile> lst = GetTilesAndSaveToCache(tiles, req.Zoom);
                if (lst == null || lst.Count == 0)                
                    return null;                

                // The cache is saved after each single-tile fetch, because there is no surrounding
                // image at which to save once.
                SaveCache();
                // The request held one point, so the first fetched tile is the one asked for.
                return ToMapTileExt(lst[0], req);
            }
            else
                return null;
        }

        /// <summary>
        /// Both caches are saved under the shared lock so saves do not overlap with cache reads and
        /// writes.
        /// </summary>
        private void SaveCache()
        {
            if (mUseCache)
                lock (Locker)
                {
                    if (mCache.WasChange)
                        mCache.SaveCache();

                    if (mAlternativeCache != null && mAlternativeCache.WasChange)
                        mAlternativeCache.SaveCache();
                }
        }

        /// <summary>
        /// Copies the window's base tile and offset onto the tile, so the caller can place it
        /// without keeping the original request.
        /// </summary>
        private MapTileExt ToMapTileExt(MapTile tile, OneTileRequest req)
        {
            MapTileExt ext = new MapTileExt(tile);
            ext.BaseOffset = new Size(req.Offset.Width, req.Offset.Height);
            ext.BaseTile = new Point(req.BaseTile.X, req.BaseTile.Y);
            return ext;
        }
        
        /// <summary>
        /// Public and without session or offline checks. forceRendering selects the
        /// forced-rendering query type; the content type stays the same for both.
        /// </summary>
        public List<MapTile> GetTiles(List<Point> tiles, byte zoom, bool forceRendering)
        {
            XMLDataQuery query = forceRendering ? XMLDataFactory.GetQuery(QueryType.TorlafenForcedRenderingTiledMap) :
                    XMLDataFactory.GetQuery(QueryType.TorlafenRenderTiledMap);

            // Both query types use the same content class, and this cast depends on that.
            XMLQueryTorlafenRenderTiledMap doc = (XMLQueryTorlafenRenderTiledMap)query.Content;
            doc.Zoom = zoom;
            doc.Tiles.Tiles.AddRange(tiles);

            XMLAnswer answer = SendQueryIntermediate(query);
            if (answer == null)
                return null;

            if(answer.Type != query.Type || answer.Result != ResultError.OperationSuccessful)
            {
                Logs.Log(Logs.LogLevel.Error, "Answer name {0} for guery {1} with result {2}",
                    answer.QueryName, query.QueryName, answer.Result);
                return null;
            }

            XMLAnswerTorlafenRenderTiledMap content = (XMLAnswerTorlafenRenderTiledMap)answer.Content;
            return content.Tiles;
        }

        public List<MapTile> GetTiles(List<Point> tiles, byte zoom)
        {
            // The default path asks for normal rendering (forceRendering false).
            return GetTiles(tiles, zoom, false);
        }

        /// <summary>
        /// A failing tile is logged and skipped rather than failing the batch, so the result can be
        /// shorter than the request.
        /// </summary>
        private List<MapTile> GetOSMTiles(List<Point> tiles, byte zoom)
        {
            // Sets the process-wide TLS choice before each batch, which also applies to later
            // HTTPS calls in the process, including those to the map server.
            SetTLSProtocol();

            List<MapTile> toRet = new List<MapTile>();
            for (int i = 0; i < tiles.Count; i++)
            {
                Point pl = tiles[i];
                try
                {
                    // Each tile request moves to the next configured server in turn;
                    // AlternativeMapQueryFormat receives zoom, x and y as arguments 0, 1 and 2.
                    string url = GetOSMServer() + "/" + string.Format(AlternativeMapQueryFormat, zoom, pl.X, pl.Y);
                    Logs.Log(Logs.LogLevel.Debug, "OSM: {0}", url);
                    HttpWebRequest httpQuery = (HttpWebRequest)WebRequest.Create(url);
                    httpQuery.Method = "GET";
                    httpQuery.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3";
                    httpQuery.Headers.Add("accept-encoding", "gzip, deflate, br");
                    httpQuery.UserAgent = "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/78.0.3904.108 Safari/537.36";

                    // Alternative servers use the same proxy settings as the map server.
                    if (mUseProxy)
                    {
                        if (mProxy == null)
                            httpQuery.Proxy = WebProxy.GetDefaultProxy();
                        else
                            httpQuery.Proxy = mProxy;
                    }

                    using (WebResponse response = httpQuery.GetResponse())
                    {
                        using (Stream data = response.GetResponseStream())
                        {
                            Bitmap bmp;
                            // The tile is copied into a new Bitmap before the response stream
                            // closes, because a Bitmap created from a stream needs that stream for
                            // its whole lifetime.
                            using (Bitmap src = new Bitmap(data))
                                bmp = new Bitmap(src);
                            MapTile tile = new MapTile();
                            tile.Position = pl;
                            tile.MapImage = bmp;
                            toRet.Add(tile);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logs.Log(Logs.LogLevel.Error, e);
                }
            }

            return toRet;
        }

        // You need to enable TLS 1.2 security protocol - before making the request.
        private void SetTLSProtocol()
        {
            // If the platform rejects Tls12, the setter throws and the catch falls back to plain
            // Tls.
            try
            {
                // force TLS 1.2 
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }
            catch
            {
                // enable previous TLS protocol version
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
            }
        }

        /// <summary>
        /// Round-robin over the configured servers. The index is advanced before it is read, so the
        /// first call uses the second server (index 1) when there are several. The shared index is
        /// guarded by a lock.
        /// </summary>
        private string GetOSMServer()
        {
            lock (OSMHostIdxLocker)
            {
                if (AlternativeMapServers.Count == 0)
                    return "https://google.com";
                    
                // Example with three servers: the index goes 1, 2, 0, 1 and so on. If the list has
                // shrunk, the >= check sends an index past the end back to 0.
                LastOSMHostIdx++;
                if (LastOSMHostIdx >= AlternativeMapServers.Count)
                {
                    LastOSMHostIdx = 0;
                }
                return AlternativeMapServers[LastOSMHostIdx];
            }
        }

        protected bool SetMapCenterAdress(string adress, short port)
        {
            if (string.IsNullOrEmpty(adress))
            {
                // An empty address is logged with the current stack frame and the next four caller
                // frames, to show where it came from. Nothing is stored and false is returned.
                var sb = new StringBuilder("\n==Pusty adres serwera==\n");

                StackFrame oSF1 = new StackFrame(0, true);
                sb.AppendFormat("sf1:  P:{0}->F:{1}->  L:{2}\n", oSF1.GetFileName(), oSF1.GetMethod().Name, oSF1.GetFileLineNumber());
                StackFrame oSF2 = new StackFrame(1, true);
                sb.AppendFormat("sf2:  P:{0}->F:{1}->  L:{2}\n", oSF2.GetFileName(), oSF2.GetMethod().Name, oSF2.GetFileLineNumber());
                StackFrame oSF3 = new StackFrame(2, true);
                sb.AppendFormat("sf3:  P:{0}->F:{1}->  L:{2}\n", oSF3.GetFileName(), oSF3.GetMethod().Name, oSF3.GetFileLineNumber());
                StackFrame oSF4 = new StackFrame(3, true);
                sb.AppendFormat("sf4:  P:{0}->F:{1}->  L:{2}\n", oSF4.GetFileName(), oSF4.GetMethod().Name, oSF4.GetFileLineNumber());
                StackFrame oSF5 = new StackFrame(4, true);
                sb.AppendFormat("sf5:  P:{0}->F:{1}->  L:{2}\n", oSF5.GetFileName(), oSF5.GetMethod().Name, oSF5.GetFileLineNumber());

                Logs.Log(Logs.LogLevel.Error, sb.ToString());
                
                return false;
            }

            if (adress.IndexOf(@"http://") != 0 && adress.IndexOf(@"https://") != 0)
                adress = @"http://" + adress;

            if (adress.LastIndexOf('/') == adress.Length - 1)
                adress = adress.Remove(adress.Length - 1);

            mMapCenterAddr = string.Format(@"{0}:{1}/", adress, port);

            return true;
        }

        #endregion

        #region Atrybuty

        public List<string> DefaultDegeocodeLayers
        {
            get { return mDefLayers; }
        }

        public List<string> DefaultRenderLayers
        {
            get { return mDefRenderLayers; }
        }

        /// <summary>
        /// The zoom range 0 to 18 bounds cache initialisation, the tile and image zoom checks, and
        /// the search in GetZoom.
        /// </summary>
        public int MaxZoomLevel
        {
            get { return 18; }
        }

        public int MinZoomLevel
        {
            get { return 0; }
        }

        /// <summary>
        /// Also true in offline mode once CreateSession has set the fake ID 1.
        /// </summary>
        public bool Connected
        {
            get { return mSessionID != 0; }
        }

        /// <summary>
        /// Switching modes does not touch the session, so an ID obtained online stays set after
        /// switching to offline.
        /// </summary>
        public bool OffLineMode
        {
            get { return mOffLineMode; }
            set { mOffLineMode = value; }
        }

        public bool UseAlternativeMap
        {
            get { return mAlternativeMap; }
            // Turning the alternative map on requires servers and a query format, so
            // GetOSMServer's empty-list fallback is not reached through this setter.
            set
            {
                if (value && (AlternativeMapServers.Count == 0 || string.IsNullOrEmpty(AlternativeMapQueryFormat)))
                {
                    throw new Exception("Alternative map configuration fail. Set servers and query format first.");
                }
                mAlternativeMap = value;
            }
        }

        /// <summary>
        /// When true, every map-server request and its response are written to a file in LogDir.
        /// </summary>
        public bool LogTrans
        {
            get { return mLogTrans; }
            set { mLogTrans = value; }
        }

        public string LogDir
        {
            get { return mLogDir; }
            set { mLogDir = value; }
        }

        public string ServerAddress
        {
            get { return mMapCenterAddr; }
        }

        /// <summary>
        /// Chunk size used by Degeocode, 250 unless changed after construction.
        /// </summary>
        public int DegeocodePartSize { get; set; }

        /// <summary>
        /// Must be set, together with at least one server, before UseAlternativeMap can be turned
        /// on.
        /// </summary>
        public string AlternativeMapQueryFormat { get; set; }
        #endregion

        /// <summary>
        /// 0 means no session; otherwise it is the server's ID, or 1 in offline mode. Disconnect,
        /// DropSession, expired-session answers and repeated transport failures set it back to 0.
        /// </summary>
        protected long mSessionID = 0;
        /// <summary>
        /// Stamped by every SendQueryIntermediate call and compared with mSessionTimeout in
        /// LoopOperations.
        /// </summary>
        protected DateTime mLastQuery = DateTime.Now;

        TimeSpan mSessionTimeout = TimeSpan.FromMinutes(10);
        string mMapCenterAddr = "";
        protected string mLicence = "";

        /// <summary>
        /// Set by UseCache; callers check it before they touch mCache.
        /// </summary>
        bool mUseCache = false;
        TileCache mCache = null;
        TileCache mAlternativeCache = null;

        protected bool mUseProxy = false;

        private bool mLogTrans = false;
        protected WebProxy mProxy = null;
        private string mLogDir = "Log";

        protected bool mOffLineMode = false;
        private bool mAlternativeMap = false;
        
        private int LastOSMHostIdx = 0;
        private object OSMHostIdxLocker = new object();
        private List<string> AlternativeMapServers = new List<string>();
        /// <summary>
        /// Consecutive transport failures, counted by SendQueryIntermediate and reset by any
        /// completed round trip.
        /// </summary>
        private int ErrorCount = 0;

        public delegate void OnConnectionErrorDelegate();
        /// <summary>
        /// Raised by SendQueryIntermediate on transport failures and by KeepSession on bad ping
        /// answers. Handlers run on the calling thread, which for pings is the ThreadBase loop.
        /// </summary>
        public event OnConnectionErrorDelegate ConnectionErrorEvent;
        #endregion

    }
}
