// Stands in for the MapCenter map server (a map renderer and geographic service) that part 026's
// MapCenterDataSource talks to: XML queries (<QUERY> with MC_QUERY_NAME and SessionID) sent by
// HTTP POST and answered with <ANSWER> (MC_ANSWER_NAME, RESULT), read and written with part 027's
// protocol classes. It opens sessions for the licence the client sends (it has no signer's key, so
// it takes the licence as sent), pings and closes them, renders tiles as blank images, geocodes and
// degeocodes from the small address table below and calculates and optimises routes from the
// given points: straight legs, great-circle distance in metres, time at a fixed speed in days.
// Queries it does not serve are answered FunctionUnimplemented.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using Torlafen.MapCenter.Protocol;
using Torlafen.MapInterface;

namespace MapCenterStandIn
{
    public class MapCenterServer : IDisposable
    {
        public class Address
        {
            public string Country, Region, Zip, City, Street, Number;
            public double Lon, Lat;

            public Address(string country, string region, string zip, string city, string street, string number, double lon, double lat)
            {
                Country = country; Region = region; Zip = zip; City = city; Street = street; Number = number; Lon = lon; Lat = lat;
            }
        }

        /// <summary>The addresses the stand-in knows.</summary>
        public static readonly Address[] Addresses =
        {
            new Address("Polska", "mazowieckie", "00-001", "Warszawa", "Marszałkowska", "1", 21.0122, 52.2297),
            new Address("Polska", "mazowieckie", "00-002", "Warszawa", "Nowy Świat", "10", 21.0190, 52.2330),
            new Address("Polska", "łódzkie", "90-001", "Łódź", "Piotrkowska", "1", 19.4547, 51.7760),
            new Address("Polska", "małopolskie", "31-001", "Kraków", "Rynek Główny", "1", 19.9373, 50.0617),
            new Address("Polska", "wielkopolskie", "61-001", "Poznań", "Stary Rynek", "1", 16.9335, 52.4083),
            new Address("Polska", "pomorskie", "80-001", "Gdańsk", "Długa", "1", 18.6530, 54.3490),
        };

        public const double EarthRadiusM = 6371000;
        /// <summary>Speed every route is driven at, km/h.</summary>
        public const double SpeedKmh = 60;

        private readonly HttpListener Listener = new HttpListener();
        private readonly Dictionary<long, string> Sessions = new Dictionary<long, string>();
        private readonly DateTime MapVersion;
        private long LastSessionID = 1000;

        public MapCenterServer(int port) : this(port, new DateTime(2026, 1, 1)) { }

        public MapCenterServer(int port, DateTime mapVersion)
        {
            MapVersion = mapVersion;
            Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        /// <summary>Licences of the open sessions, by session id.</summary>
        public Dictionary<long, string> OpenSessions
        {
            get { lock (Sessions) return new Dictionary<long, string>(Sessions); }
        }

        public void Start()
        {
            Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            Listener.Close();
        }

        private void Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = Listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(delegate
                {
                    try
                    {
                        byte[] data = Encoding.UTF8.GetBytes(Answer(ctx.Request.InputStream));
                        ctx.Response.ContentType = "text/xml; charset=utf-8";
                        ctx.Response.ContentLength64 = data.Length;
                        ctx.Response.OutputStream.Write(data, 0, data.Length);
                    }
                    catch (Exception) { ctx.Response.StatusCode = 500; }
                    ctx.Response.Close();
                });
            }
        }

        /// <summary>One query in, its answer's XML out.</summary>
        public string Answer(Stream request)
        {
            XMLDataQuery query = XMLDataFactory.GetQuery(request);
            XMLAnswer answer = XMLDataFactory.GetAnswer(query.Type);
            answer.Result = query.Parse() ? Serve(query, answer) : ResultError.GeneralError;
            answer.Save();
            return answer.XML;
        }

        private ResultError Serve(XMLDataQuery query, XMLAnswer answer)
        {
            if (query.Type == QueryType.TorlafenCreateSessionID)
                return CreateSession((XMLQueryTorlafenCreateSessionID)query.Content, (XMLAnswerTorlafenCreateSessionID)answer.Content);

            lock (Sessions)
            {
                if (!Sessions.ContainsKey(query.SessionID))
                    return ResultError.SessionNotFound;
                if (query.Type == QueryType.DropSession)
                    Sessions.Remove(query.SessionID);
            }

            switch (query.Type)
            {
                case QueryType.KeepSession:
                case QueryType.DropSession:
                    return ResultError.OperationSuccessful;
                case QueryType.TorlafenRenderTiledMap:
                case QueryType.TorlafenForcedRenderingTiledMap:
                    return RenderTiles((XMLQueryTorlafenRenderTiledMap)query.Content, (XMLAnswerTorlafenRenderTiledMap)answer.Content);
                case QueryType.Degeocode:
                case QueryType.DegeocodeEx:
                    XMLQueryDegeocode dq = (XMLQueryDegeocode)query.Content;
                    foreach (PositionPoint p in dq.MapPoints.PositionList)
                        ((XMLAnswerDegeocode)answer.Content).PointsDescription.PointDescriptionList.Add(Degeocode(p, dq.QueryRadius));
                    return ResultError.OperationSuccessful;
                case QueryType.Geocode:
                    XMLQueryGeocode gq = (XMLQueryGeocode)query.Content;
                    foreach (PointToLocalize p in gq.LocalizePoints.PointDescriptionList)
                        ((XMLAnswerGeocode)answer.Content).GeocodePositions.PositionList.Add(Geocode(p, gq.ASCIISearch));
                    return ResultError.OperationSuccessful;
                case QueryType.TorlafenCalculateRoute:
                    XMLQueryTorlafenCalculateRoute cq = (XMLQueryTorlafenCalculateRoute)query.Content;
                    return Route(cq.RoutePoints.PositionList, cq.ReturnDataType, (XMLAnswerTorlafenCalculateRoute)answer.Content);
                case QueryType.TorlafenOptimizeRoute:
                    return Optimize((XMLQueryTorlafenOptimizeRoute)query.Content, (XMLAnswerTorlafenOptimizeRoute)answer.Content);
                default:
                    return ResultError.FunctionUnimplemented;
            }
        }

        /// <summary>
        /// Takes the licence the client sends: it must be a licence document (root License).
        /// </summary>
        private ResultError CreateSession(XMLQueryTorlafenCreateSessionID q, XMLAnswerTorlafenCreateSessionID a)
        {
            try
            {
                XmlDocument lic = new XmlDocument();
                lic.LoadXml(q.License);
                if (lic.DocumentElement.Name != "License")
                    return ResultError.NonauthorizedAccess;
            }
            catch (XmlException)
            {
                return ResultError.NonauthorizedAccess;
            }

            lock (Sessions)
            {
                a.SessionID = ++LastSessionID;
                Sessions[a.SessionID] = q.License;
            }
            a.MapVersion = MapVersion;
            return ResultError.OperationSuccessful;
        }

        private ResultError RenderTiles(XMLQueryTorlafenRenderTiledMap q, XMLAnswerTorlafenRenderTiledMap a)
        {
            if (q.Zoom < 0 || q.Zoom > 18)
                return ResultError.ZoomOutOffRange;
            int count = 1 << q.Zoom;
            foreach (Point tile in q.Tiles.Tiles)
            {
                if (tile.X < 0 || tile.Y < 0 || tile.X >= count || tile.Y >= count)
                    return ResultError.TilePosOutOffRange;
                Bitmap image = new Bitmap(256, 256);
                using (Graphics g = Graphics.FromImage(image))
                    g.Clear(Color.White);
                MapTile t = new MapTile();
                t.Position = tile;
                t.MapImage = image;
                a.Tiles.Add(t);
            }
            return ResultError.OperationSuccessful;
        }

        /// <summary>The nearest address within radius metres; an empty description when none is.</summary>
        private static PointDescription Degeocode(PositionPoint p, double radius)
        {
            PointDescription d = new PointDescription();
            d.AreaName0 = d.AreaName1 = d.AreaName2 = d.AreaName3 = d.Zip = "";
            Address best = null;
            double bestDist = radius;
            foreach (Address a in Addresses)
            {
                double dist = Distance(p.Longitude, p.Latitude, a.Lon, a.Lat);
                if (dist <= bestDist)
                {
                    best = a;
                    bestDist = dist;
                }
            }
            if (best == null)
                return d;

            d.AreaName0 = best.Country;
            d.AreaName1 = best.Region;
            d.Zip = best.Zip;
            d.City.Name = best.City;
            d.City.Position = new PositionPoint(best.Lon, best.Lat);
            d.Street.Name = best.Street;
            d.Street.Position = new PositionPoint(best.Lon, best.Lat);
            d.Street.Lenght = bestDist;
            d.HouseNr.Name = best.Number;
            d.HouseNr.Position = new PositionPoint(best.Lon, best.Lat);
            return d;
        }

        /// <summary>
        /// The most exact match of city, street and number; the level says which parts matched (0 when
        /// the city is unknown).
        /// </summary>
        private static GeocodePositionPoint Geocode(PointToLocalize p, bool ascii)
        {
            Address found = null;
            GeocodeLevel level = GeocodeLevel.NotFound;
            foreach (Address a in Addresses)
            {
                if (Norm(a.City, ascii) != Norm(p.City, ascii))
                    continue;
                GeocodeLevel l = GeocodeLevel.City;
                if (!string.IsNullOrEmpty(p.Street) && Norm(a.Street, ascii) == Norm(p.Street, ascii))
                {
                    l |= GeocodeLevel.Street;
                    if (!string.IsNullOrEmpty(p.StreetNumber) && Norm(a.Number, ascii) == Norm(p.StreetNumber, ascii))
                        l |= GeocodeLevel.StreetNumber;
                }
                if (found == null || l > level)
                {
                    found = a;
                    level = l;
                }
            }
            // Not found: the point's entry with no level (0), as the client's callers read it.
            if (found == null)
                return new GeocodePositionPoint(0, 0, GeocodeLevel.Undefined);
            if (Norm(found.Country, ascii) == Norm(p.Country, ascii))
                level |= GeocodeLevel.Country;
            if (Norm(found.Zip, ascii) == Norm(p.Zip, ascii))
                level |= GeocodeLevel.ZipCode;
            return new GeocodePositionPoint(found.Lon, found.Lat, level);
        }

        private static string Norm(string s, bool ascii)
        {
            s = (s ?? "").Trim().ToLowerInvariant();
            if (!ascii)
                return s;
            StringBuilder sb = new StringBuilder();
            foreach (char c in s.Replace('ł', 'l').Normalize(NormalizationForm.FormD))
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(c);
            return sb.ToString();
        }

        /// <summary>Great-circle distance in metres.</summary>
        public static double Distance(double lon1, double lat1, double lon2, double lat2)
        {
            double f1 = lat1 * Math.PI / 180, f2 = lat2 * Math.PI / 180;
            double df = f2 - f1, dl = (lon2 - lon1) * Math.PI / 180;
            double h = Math.Sin(df / 2) * Math.Sin(df / 2) + Math.Cos(f1) * Math.Cos(f2) * Math.Sin(dl / 2) * Math.Sin(dl / 2);
            return 2 * EarthRadiusM * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }

        /// <summary>Days it takes to drive metres at SpeedKmh.</summary>
        private static double Days(double metres)
        {
            return metres / (SpeedKmh * 1000) / 24;
        }

        /// <summary>
        /// Straight legs between the points in their order. Itinerary entries carry the leg's
        /// distance and the time from the start; what is returned follows the data types asked for.
        /// </summary>
        private static ResultError Route(List<PositionPoint> points, ReturnDataTypes data, XMLAnswerTorlafenCalculateRoute a)
        {
            if (points.Count < 2)
                return ResultError.NotEnoughRouteEntries;

            double total = 0;
            for (int i = 0; i < points.Count; i++)
            {
                double leg = i == 0 ? 0 : Distance(points[i - 1].Longitude, points[i - 1].Latitude, points[i].Longitude, points[i].Latitude);
                total += leg;
                PointDescription d = Degeocode(points[i], 200);
                string name = d.City.Name == "" ? "" : d.City.Name + ", " + d.Street.Name + " " + d.HouseNr.Name;
                if ((data & ReturnDataTypes.RouteItinerary) != 0)
                {
                    RouteItinerary it = new RouteItinerary();
                    it.Type = i == 0 ? ItineraryType.DepartWaypoint : ItineraryType.ArriveWaypoint;
                    it.ItineraryName0 = name;
                    it.ItineraryName1 = "";
                    it.EntryPosition = new PositionPoint(points[i].Longitude, points[i].Latitude);
                    it.EntryDistance = leg;
                    it.EntryTime = Days(total);
                    a.Itinerary.RouteItineraryList.Add(it);
                }
                if ((data & ReturnDataTypes.RoutePlanEntriesDescription) != 0)
                    a.PlanEntriesDescription.StringList.Add(name);
                if ((data & ReturnDataTypes.RouteRepresentation) != 0)
                    a.Representation.PositionList.Add(new PositionPoint(points[i].Longitude, points[i].Latitude));
            }
            if ((data & ReturnDataTypes.RoadResults) != 0)
            {
                RoadResult r = new RoadResult();
                r.RoadType = RoadType.Unknown.ToString();
                r.Length = total;
                r.Time = Days(total);
                a.RoadResults.RoadResultList.Add(r);
            }
            a.Bounds.Bounds = new PositionRegion(points);
            a.TotalLength = total;
            a.TotalTime = Days(total);
            return ResultError.OperationSuccessful;
        }

        /// <summary>
        /// The shortest order of the points the option leaves free (start, end, or a round trip back
        /// to the start), then the route in that order. Up to 10 points are searched; more keep
        /// their order.
        /// </summary>
        private static ResultError Optimize(XMLQueryTorlafenOptimizeRoute q, XMLAnswerTorlafenOptimizeRoute a)
        {
            List<PositionPoint> points = q.RoutePoints.PositionList;
            if (points.Count < 2)
                return ResultError.NotEnoughRouteEntries;

            OptimizeOptions opt = q.RouteOptimizeType;
            bool fixedStart = opt == OptimizeOptions.FromStartToEnd || opt == OptimizeOptions.FromStartToBestEnd || opt == OptimizeOptions.CycleAllPoints;
            bool fixedEnd = opt == OptimizeOptions.FromStartToEnd || opt == OptimizeOptions.FromBestStartToEnd;
            bool cycle = opt == OptimizeOptions.CycleAllPoints;

            int n = points.Count;
            int[] order = new int[n];
            for (int i = 0; i < n; i++)
                order[i] = i;
            if (n <= 10)
            {
                int[] best = (int[])order.Clone();
                double bestLen = double.MaxValue;
                Permute(points, order, fixedStart ? 1 : 0, fixedEnd ? n - 1 : n, cycle, best, ref bestLen);
                order = best;
            }

            List<PositionPoint> ordered = new List<PositionPoint>();
            for (int k = 0; k < n; k++)
            {
                ordered.Add(points[order[k]]);
                OptimizedPoint op = new OptimizedPoint();
                op.SourceEntryIndex = order[k];
                op.DestinationEntryIndex = k;
                a.Sequence.Sequence.Add(op);
            }
            if (cycle)
                ordered.Add(points[order[0]]);

            XMLAnswerTorlafenCalculateRoute route = new XMLAnswerTorlafenCalculateRoute();
            ResultError res = Route(ordered, q.ReturnDataType, route);
            a.Itinerary = route.Itinerary;
            a.PlanEntriesDescription = route.PlanEntriesDescription;
            a.Representation = route.Representation;
            a.RoadResults = route.RoadResults;
            a.Bounds = route.Bounds;
            a.TotalLength = route.TotalLength;
            a.TotalTime = route.TotalTime;
            return res;
        }

        /// <summary>Tries every order of order[from..to-1], keeping the shortest in best.</summary>
        private static void Permute(List<PositionPoint> p, int[] order, int from, int to, bool cycle, int[] best, ref double bestLen)
        {
            if (from >= to - 1)
            {
                double len = 0;
                for (int i = 1; i < order.Length; i++)
                    len += Distance(p[order[i - 1]].Longitude, p[order[i - 1]].Latitude, p[order[i]].Longitude, p[order[i]].Latitude);
                if (cycle)
                    len += Distance(p[order[order.Length - 1]].Longitude, p[order[order.Length - 1]].Latitude, p[order[0]].Longitude, p[order[0]].Latitude);
                if (len < bestLen)
                {
                    bestLen = len;
                    Array.Copy(order, best, order.Length);
                }
                return;
            }
            for (int i = from; i < to; i++)
            {
                int t = order[from]; order[from] = order[i]; order[i] = t;
                Permute(p, order, from + 1, to, cycle, best, ref bestLen);
                t = order[from]; order[from] = order[i]; order[i] = t;
            }
        }

        /// <summary>MapCenter.exe port</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 3082;
            using (MapCenterServer server = new MapCenterServer(port))
            {
                server.Start();
                Console.WriteLine("MapCenter stand-in on http://127.0.0.1:{0}/ (Enter stops it)", port);
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
