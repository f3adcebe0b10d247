/*
 * Geographic point types used by the map control. LonLat adds to PositionPoint a cached pixel
 * position, which drawing code fills with SetPointXY after converting coordinates. It also offers
 * static helpers for great-circle distance in kilometres, pixel distance, coordinate range checks,
 * and finding a point a given distance east along a parallel. PointInfo extends it with display
 * data for a marked position.
 */
using System;
using System.Drawing;
using Torlafen.MapInterface;

namespace Torlafen.MapControl
{
    public class LonLat : PositionPoint
    {
        /// <summary>
        /// Pixel position, independent of Longitude and Latitude; only SetPointXY changes it.
        /// </summary>
        private Point mPointXY = new Point(0, 0);

        public LonLat()
            : base()
        { }

        public LonLat(double lon, double lat)
        {
            this.Longitude = lon;
            this.Latitude = lat;
        }

        public LonLat(LonLat ll)
        {
            this.Longitude = ll.Longitude;
            this.Latitude = ll.Latitude;
        }

        public override bool Equals(object obj)
        {
            // Equality compares the exact double values only; the pixel position is ignored.
            LonLat ll = obj as LonLat;
            if (ll == null)
                return false;
            if (ll.Latitude != this.Latitude)
                return false;
            if (ll.Longitude != this.Longitude)
                return false;

            return true;
        }

        /// <summary>
        /// Liczy odleglosc w km miedzy dwoma wspolrzednymi DSY6000
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double GetLen(LonLat a, LonLat b)
        {
            double deg2rad = 0.01745329251994329500;

            double FLat = a.Latitude * deg2rad;
            double FLat1 = b.Latitude * deg2rad;
            double FLon = (a.Longitude - b.Longitude) * deg2rad;

            // Spherical law of cosines: the cosine of the central angle between the two points.
            double tmpul = Math.Sin(FLat) * Math.Sin(FLat1)
                          + Math.Cos(FLat) * Math.Cos(FLat1) * Math.Cos(FLon);

            // Rounding can push the cosine slightly above 1 for equal or very close points, which
            // would make Acos return NaN.
            if (tmpul > 1.0)
                tmpul = 1.0;

            // The central angle in degrees times kilometres per degree. Example: (0°,0°) to
            // (1°,0°) gives cos 1°, so 1° × 111.196672 = 111.196672 km.
            return (Math.Acos(tmpul) * 180.0 / Math.PI) * Def.KmPerDegree;
        }


        /// <summary>
        /// Zwraca punkt na paraleli
        /// Nie z wzoru Wincentego
        /// Podana dlugosc [km] i punkt, ktory ma byc na podanej dlugosci
        /// </summary>
        /// <param name="a">Punkt</param>
        /// <param name="len"> Odleglosc jaka ma byc w km</param>
        /// <returns>Znaleziony punkt</returns>
        public static LonLat GetHorizonLongidude(LonLat a, double len)
        {
            LonLat t = new LonLat();

            // 20015.40096 is 180 × KmPerDegree, so this is the cosine of the central angle for len
            // kilometres.
            double a2 = Math.Cos((len * Math.PI) / 20015.40096);
            double deg2rad = 0.01745329251994329500;
            double Lat1 = a.Latitude * deg2rad;
            double x = Math.Cos(Lat1) * Math.Cos(Lat1);
            // At the poles cos² of the latitude is 0; a tiny value avoids division by zero.
            if (x == 0)
                x = 0.0000001;
            // Inverts the law of cosines for two points on the same latitude to get the longitude
            // difference. Example: at the equator with len 111.196672 the result is 1°, so the
            // returned point lies one degree east.
            double Lon = Math.Acos((a2 - Math.Sin(Lat1) * Math.Sin(Lat1)) / x);
            // When the distance cannot be reached along this parallel, the Acos argument leaves
            // [-1, 1] and yields NaN; the offset then falls back to 0 and the input position is
            // returned.
            if (Double.IsNaN(Lon))
                Lon = 0;
            Lon = Lon * 180.0 / Math.PI;
            t.Longitude = a.Longitude + Lon;
            t.Latitude = a.Latitude;

            return t;

        }

        /// <summary>
        /// Straight-line distance in pixels.
        /// </summary>
        public static double GetLen(Point p1, Point p2)
        {

            double x = Math.Abs((double)(p1.X - p2.X));
            double y = Math.Abs((double)(p1.Y - p2.Y));

            return (Math.Sqrt(x * x + y * y));
        }

        /// <summary>
        /// Sprawdza czy zawiera odpowiednie wspolrzedne
        /// </summary>
        /// <returns></returns>
        public static bool CorectCoordinate(double lon, double lat)
        {
            // Bounds are inclusive, so ±180 longitude and ±90 latitude pass.
            if (Math.Abs(lon) > 180)
                return false;
            if (Math.Abs(lat) > 90)
                return false;

            return true;
        }

        /// <summary>
        /// Sprawdza czy zawiera odpowiednie wspolrzedne
        /// </summary>
        /// <returns></returns>
        public static bool CorectCoordinate(PositionPoint p)
        {
            if (p == null)
                return false;
            if (Math.Abs(p.Longitude) > 180)
                return false;
            if (Math.Abs(p.Latitude) > 90)
                return false;

            return true;
        }

        public void SetLonLat(double lon, double lat)
        {
            this.Longitude = lon;
            this.Latitude = lat;
        }

        public void SetLonLat(LonLat l)
        {
            this.Longitude = l.Longitude;
            this.Latitude = l.Latitude;
        }

        public void SetPointXY(Point p)
        {
            this.mPointXY.X = p.X;
            this.mPointXY.Y = p.Y;
        }

        public Point GetPointXY()
        {
            return this.mPointXY;
        }
    }

    public class PointInfo 
        : LonLat
    {
        public string Desc;
        public Color Color;
        public Bitmap Icon;
        public DateTime? EvtTime;
        public int? Speed;
        public bool DefaultParkingIco;
        public PointDescription PointDesc;

        public PointInfo()
        { }

        /// <summary>
        /// Copies the description, colour, Icon reference, time, speed and coordinates;
        /// DefaultParkingIco, PointDesc and the pixel position keep their defaults.
        /// </summary>
        public PointInfo(PointInfo pi)
        {
            this.Desc = pi.Desc;
            this.Color = pi.Color;
            this.Icon = pi.Icon;
            this.EvtTime = pi.EvtTime;
            this.Speed = pi.Speed;
            this.Latitude = pi.Latitude;
            this.Longitude = pi.Longitude;
        }
    }
}
