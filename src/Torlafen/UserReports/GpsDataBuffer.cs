/*
 * Decides whether a geographic position lies in a stored area, and defines small records used by
 * the report code. CountryArea.InArea dispatches on the area type. A circle is tested by
 * great-circle distance, an open polyline by a tolerance corridor around its points and segments,
 * and a polygon by counting edge crossings (even-odd rule). For polygons, a bounding rectangle is
 * built lazily and split into nested 4x4 grids, and each cell's inside, outside or partly result
 * is cached, so many points are decided without walking every edge. Distances are degrees of arc
 * times 111.12 km per degree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.MapInterface;

namespace Torlafen.UserReports
{
    /// <summary>
    /// A time span with an optional id; IdMO stays -1 when the two-argument constructor is used.
    /// </summary>
    class RouteTime
    {
        public DateTime Start;
        public DateTime Stop;
        public int IdMO = -1;

        public RouteTime(DateTime start, DateTime stop)
        {
            this.Start = start;
            this.Stop = stop;
        }
        public RouteTime(DateTime start, DateTime stop, int idmo)
        {
            this.Start = start;
            this.Stop = stop;
            IdMO = idmo;
        }
    }
    class DriverCard
    {
        public string CardNumber;
        public string CardNationality;
    }
    /// <summary>
    /// A position together with the time it was recorded.
    /// </summary>
    class GpsPoint : PositionPoint
    {
        public DateTime Time;
    }
    class CountryArea
    {
        /// <summary>
        /// One cell in the subdivision of the polygon's bounding box. Levels run from 0 for the
        /// whole box to MaxLevel 4, and each split creates 16 children.
        /// </summary>
        private class AreaRectangle
        {
            private double MinLatitude, MaxLatitude, MinLongitude, MaxLongitude;
            private AreaRectangle[] Inner;
            private CountryArea Area;
            private int Level;
            private const int MaxLevel = 4;

            private enum AreaRectangleContain { Fully = 0, Out = 1, Partly = 2 };
            /// <summary>
            /// Cached result of comparing this cell with the polygon, computed once by
            /// CheckContain.
            /// </summary>
            private AreaRectangleContain? _RectInArea;

            private const int SplitCount = 4;
            public AreaRectangle(CountryArea area, double minLat, double maxLat, double minLon, double maxLon)
                : this(area, minLat, maxLat, minLon, maxLon, 0)
            { }
            protected AreaRectangle(CountryArea area, double minLat, double maxLat, double minLon, double maxLon, int level)
            {
                MinLatitude = minLat;
                MaxLatitude = maxLat;
                MinLongitude = minLon;
                MaxLongitude = maxLon;
                Area = area;
                Level = level;
            }
            /// <summary>
            /// Returns true or false when the grid decides, and null when the point lies in a
            /// partly covered cell at the deepest level, which tells InPolygonArea to run the full
            /// CheckPoint test. Level 0 skips classification because the bounding box contains the
            /// polygon's vertices and so always counts as partly covered. The first child returning
            /// true or null decides; cell bounds are inclusive, so a point on a shared edge lies in
            /// two children and the earlier one wins.
            /// </summary>
            public bool? In(double latitude, double longitude)
            {
                if (!InRect(latitude, longitude))
                    return false;
                if (Level > 0)
                {
                    AreaRectangleContain contain = CheckContain();
                    if (contain != AreaRectangleContain.Partly)
                        return contain == AreaRectangleContain.Fully;
                }

                if (Level < MaxLevel)
                {
                    Split();
                    foreach (var item in Inner)
                    {
                        bool? result = item.In(latitude, longitude);
                        if (result != false)
                            return result;
                    }
                }
                return null;
            }
            private bool InRect(double latitude, double longitude)
            {
                return (latitude >= MinLatitude && latitude <= MaxLatitude && longitude >= MinLongitude && longitude <= MaxLongitude);
            }
            /// <summary>
            /// Counts the cell's four corners that lie inside the polygon; one to three corners
            /// mean the boundary crosses the cell. With zero or four corners, a polygon vertex
            /// inside the cell still makes it Partly, because the boundary can reach into a cell
            /// whose corners all agree. Otherwise zero gives Out, and four (equal to SplitCount)
            /// gives Fully.
            /// </summary>
            private AreaRectangleContain CheckContain()
            {
                if (_RectInArea.HasValue)
                    return _RectInArea.Value;
                int count = 0;
                if (Area.CheckPoint(MinLatitude, MinLongitude))
                    ++count;
                if (Area.CheckPoint(MinLatitude, MaxLongitude))
                    ++count;
                if (Area.CheckPoint(MaxLatitude, MinLongitude))
                    ++count;
                if (Area.CheckPoint(MaxLatitude, MaxLongitude))
                    ++count;
                if (count > 0 && count < 4)
                {
                    _RectInArea = AreaRectangleContain.Partly;
                    return _RectInArea.Value;
                }

                foreach (PositionPoint point in Area.Points)
                {
                    if (InRect(point.Latitude, point.Longitude))
                    {
                        _RectInArea = AreaRectangleContain.Partly;
                        return _RectInArea.Value;
                    }
                }
                if (count == 0)
                    _RectInArea = AreaRectangleContain.Out;
                else if (count == SplitCount)
                    _RectInArea = AreaRectangleContain.Fully;

                return _RectInArea.Value;
            }

            /// <summary>
            /// Builds the children once and returns early on later calls. Children are laid out row
            /// by row by latitude. For a box from 50 to 54 latitude and 14 to 22 longitude, the
            /// steps are 1 and 2, so Inner[5] (i = 1, j = 1) covers latitude 51 to 52 and longitude
            /// 16 to 18.
            /// </summary>
            private void Split()
            {
                if (Inner != null)
                    return;
                double deltaLat = (MaxLatitude - MinLatitude) / SplitCount;
                double deltaLon = (MaxLongitude - MinLongitude) / SplitCount;
                Inner = new AreaRectangle[SplitCount * SplitCount];
                double lat = MinLatitude;
                int idx = 0;
                for (int i = 0; i < SplitCount; i++)
                {
                    double lon = MinLongitude;
                    for (int j = 0; j < SplitCount; j++)
                    {
                        Inner[idx] = new AreaRectangle(Area, lat, lat + deltaLat, lon, lon + deltaLon, Level + 1);
                        lon += deltaLon;
                        ++idx;
                    }
                    lat += deltaLat;
                }
            }
        }
        public int IdArea;
        public DataTypes.AreaTypes AreaType;
        /// <summary>
        /// In meters for line areas, since InLineArea multiplies kilometer distances by 1000 before
        /// comparing.
        /// </summary>
        public double Tolerance;
        public bool Archived;

        public string Name;
        public string Info;
        public string Code;
        /// <summary>
        /// For circles, Points[0] is the center and Points[1] a point on the rim; for polygons and
        /// lines, the vertices in order. Points must not change after the first polygon test, since
        /// the rectangle grid and its cached results are built from them.
        /// </summary>
        public List<PositionPoint> Points = new List<PositionPoint>();

        public CountryArea() { }
        /// <summary>
        /// Area types other than circle, polygon and line give false.
        /// </summary>
        public bool InArea(PositionPoint pt)
        {
            switch (AreaType)
            {
                case DataTypes.AreaTypes.Circle:
                    return InCircleArea(pt.Latitude, pt.Longitude);
                case DataTypes.AreaTypes.Polygon:
                    return InPolygonArea(pt.Latitude, pt.Longitude);
                case DataTypes.AreaTypes.Line:
                    return InLineArea(pt.Latitude, pt.Longitude);
            }
            return false;
        }
        /// <summary>
        /// Fewer than three points cannot form a polygon, and the check also guarantees that
        /// AreaToRectangle has a first point.
        /// </summary>
        private bool InPolygonArea(double latitude, double longitude)
        {
            if (Points.Count < 3)
                return false;

            bool? result = AreaRect.In(latitude, longitude);
            if (result != null)
                return result.Value;
            return CheckPoint(latitude, longitude);
        }

        /// <summary>
        /// Counts the edges that cross the point's latitude at a smaller longitude, and calls the
        /// point inside when the count is odd. The half-open latitude test counts a vertex shared
        /// by two edges once and skips edges of constant latitude. Example: a square with corners
        /// (0,0), (0,10), (10,10), (10,0) and the point (5,5). Only the edges at longitude 10 and 0
        /// span latitude 5, and DetPts gives -50 and 50, so one crossing is counted and the point
        /// is inside.
        /// </summary>
        internal bool CheckPoint(double latitude, double longitude)
        {
            int iSeiz;
            int intersects = 0;
            for (int i = 0; i < Points.Count; i++)
            {
                iSeiz = i + 1;
                if (iSeiz == Points.Count)
                    iSeiz = 0;
                PositionPoint curr = Points[i];
                PositionPoint next = Points[iSeiz];
                if ((latitude >= curr.Latitude && latitude < next.Latitude) ||
                     (latitude < curr.Latitude && latitude >= next.Latitude))
                {
                    if (DetPts(curr, next, latitude, longitude) > 0)
                    {
                        intersects++;
                    }
                }
            }
            return (intersects % 2 != 0);
        }
        /// <summary>
        /// Orientation determinant of the lower-latitude endpoint, the higher-latitude endpoint and
        /// the point, with latitude as x and longitude as y. Ordering the endpoints first makes the
        /// sign independent of edge direction; a positive value means the point has the larger
        /// longitude at that latitude.
        /// </summary>
        private double DetPts(PositionPoint pt1, PositionPoint pt2, double latitude, double longitude)
        {
            if (pt1.Latitude > pt2.Latitude)
            {
                return (pt2.Latitude * pt1.Longitude +
                        pt1.Latitude * longitude +
                        latitude * pt2.Longitude -
                        latitude * pt1.Longitude -
                        pt2.Latitude * longitude -
                        pt1.Latitude * pt2.Longitude);
            }
            else
            {
                return (pt1.Latitude * pt2.Longitude +
                        pt2.Latitude * longitude +
                        latitude * pt1.Longitude -
                        latitude * pt2.Longitude -
                        pt1.Latitude * longitude -
                        pt2.Latitude * pt1.Longitude);
            }
        }

        /// <summary>
        /// The radius is the distance from the center to the rim point. The comparison is strict,
        /// so a point exactly on the rim is outside, and a negative distance means no match.
        /// </summary>
        private bool InCircleArea(double latitude, double longitude)
        {
            if (Points.Count != 2)
                return false;
            PositionPoint center = Points[0];
            PositionPoint radiusEnd = Points[1];
            double radius = PointsDistance(center, radiusEnd.Latitude, radiusEnd.Longitude);
            double dist = PointsDistance(center, latitude, longitude);
            if (radius < 0 || dist < 0)
                return false;
            return dist < radius;
        }
        private double PointsDistance(PositionPoint center, double latitude, double longitude)
        {
            return PointsDistance(center.Latitude, center.Longitude, latitude, longitude);
        }
        /// <summary>
        /// Treats Points as an open polyline, with no segment from the last point back to the
        /// first. A point matches when it is within Tolerance meters of any vertex, or inside the
        /// corridor that NearSegment checks for a segment.
        /// </summary>
        private bool InLineArea(double latitude, double longitude)
        {
            if (Points.Count < 2)
                return false;

            int iSeiz;
            for (int i = 0; i < Points.Count; i++)
            {
                iSeiz = i + 1;
                if (iSeiz == Points.Count)
                    break;
                PositionPoint curr = Points[i];
                PositionPoint next = Points[iSeiz];
                double dist = PointsDistance(curr, latitude, longitude) * 1000.0;
                if (dist >= 0 && dist <= Tolerance)
                    return true;
                dist = PointsDistance(next, latitude, longitude) * 1000.0;
                if (dist >= 0 && dist <= Tolerance)
                    return true;

                if (NearSegment(curr, next, Tolerance, latitude, longitude))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Runs two planar tests in degree space. The perpendicular distance from the segment's
        /// line, scaled to meters, must not exceed the tolerance. The distance from the
        /// perpendicular bisector through the midpoint must not exceed half the segment length,
        /// which keeps the point beside the segment rather than beyond its ends. A NaN from a
        /// zero-length segment returns false.
        /// </summary>
        private bool NearSegment(PositionPoint pt1, PositionPoint pt2, double tolerance, double latitude, double longitude)
        {
            double a = -(pt2.Longitude - pt1.Longitude);
            double b = pt2.Latitude - pt1.Latitude;
            double c = pt1.Latitude * pt2.Longitude - pt2.Latitude * pt1.Longitude;
            double dist = a * latitude + b * longitude + c;
            double nx = Math.Sqrt(a * a + b * b);
            dist = Math.Abs(dist) / nx * 111.12 * 1000.0;
            if (double.IsNaN(dist) || dist > tolerance)
                return false;

            double kdev = (pt2.Longitude - pt1.Longitude) / (pt2.Latitude - pt1.Latitude);
            double qLat = (pt1.Latitude + pt2.Latitude) / 2;
            double qLon = (pt1.Longitude + pt2.Longitude) / 2;

            // With a and b set to 1/kdev and 1, the line's normal is parallel to the segment, so
            // this line is the perpendicular bisector through (qLat, qLon). Its distance and the
            // half length below are both in kilometers.
            a = 1.0 / kdev;
            b = 1;
            c = -qLon - a * qLat;

            dist = a * latitude + b * longitude + c;
            nx = Math.Sqrt(a * a + b * b);
            dist = Math.Abs(dist) / nx * 111.12;

            nx = Math.Sqrt(Math.Pow(pt2.Latitude - pt1.Latitude, 2) + Math.Pow(pt2.Longitude - pt1.Longitude, 2));
            if (double.IsNaN(dist) || dist > (nx * 111.12) / 2)
                return false;

            return true;
        }
        /// <summary>
        /// Uses the spherical law of cosines: the central angle in radians is converted back to
        /// degrees and multiplied by 111.12 km per degree. For example, two points one degree of
        /// latitude apart on the same meridian give 111.12. Returns -1 when the cosine or the arc
        /// is NaN, and callers treat a negative value as no match.
        /// </summary>
        private double PointsDistance(double lat1, double lon1, double lat2, double lon2)
        {
            double radianFactor = Math.PI / 180.00;
            double g1 = lat1 * radianFactor;
            double g2 = lat2 * radianFactor;
            double d2 = (lon1 - lon2) * radianFactor;
            double cg = Math.Sin(g1) * Math.Sin(g2) + Math.Cos(g1) * Math.Cos(g2) * Math.Cos(d2);
            if (double.IsNaN(cg))
                return -1;
            double rez = Math.Acos(cg);
            if (double.IsNaN(rez))
                return -1;
            return rez / radianFactor * 111.12;
        }

        /// <summary>
        /// Built on the first polygon test and reused afterwards.
        /// </summary>
        private AreaRectangle _AreaRect;
        private AreaRectangle AreaRect
        {
            get
            {
                if (_AreaRect == null)
                    _AreaRect = AreaToRectangle();
                return _AreaRect;
            }
        }
        /// <summary>
        /// Bounding box of all points; else-if is enough because the first point starts as both the
        /// minimum and the maximum.
        /// </summary>
        private AreaRectangle AreaToRectangle()
        {
            double minLat = Points[0].Latitude;
            double maxLat = Points[0].Latitude;
            double minLon = Points[0].Longitude;
            double maxLon = Points[0].Longitude;
            foreach (PositionPoint point in Points)
            {
                if (point.Latitude < minLat)
                    minLat = point.Latitude;
                else if (point.Latitude > maxLat)
                    maxLat = point.Latitude;
                if (point.Longitude < minLon)
                    minLon = point.Longitude;
                else if (point.Longitude > maxLon)
                    maxLon = point.Longitude;
            }
            return new CountryArea.AreaRectangle(this, minLat, maxLat, minLon, maxLon);
        }
    }
    /// <summary>
    /// Links a pair of ids to a time span.
    /// </summary>
    class WorkerToCar
    {
        public int IdMo;
        public int IdWo;
        public DateTime Start;
        public DateTime Stop;
    }


    /// <summary>
    /// Holds the export documents that CountryForm's XML buttons save; a null field makes a button
    /// show an error box instead of a dialog.
    /// </summary>
    class ContryDataSetExtraData
    {
        /// <summary>
        /// Saved as a single file by the first XML button.
        /// </summary>
        public System.Xml.XmlDocument ExtraData4TransInelo;
        /// <summary>
        /// Key - nazwa pliku, Value - XML Document
        /// </summary>
        public Dictionary<string, System.Xml.XmlDocument> ExtraDataTachospeed;
    }
}
