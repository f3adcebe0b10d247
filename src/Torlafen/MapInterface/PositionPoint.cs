using System;
using System.Collections.Generic;

namespace Torlafen.MapInterface
{
    /// <summary>
    /// Opisuje punkt geograficzny wyrażony w [stopniach] w systemie WGS-84.
    /// </summary>
    public class PositionPoint
    {
        /// <summary>
        /// Długość.
        /// </summary>
        public double Longitude;
        /// <summary>
        /// Szerokość.
        /// </summary>
        public double Latitude;

        /// <summary>
        /// Konstruktor bezparametrowy, inicjuje punkt wartościami Lon=0,Lat=0.
        /// </summary>
        public PositionPoint()
        {
            // A new point defaults to Lon=0, Lat=0, without going through SetPosition.
            Longitude = 0;
            Latitude = 0;
        }

        /// <summary>
        /// Konstruktor inicjalizujący
        /// </summary>
        /// <param name="lon">Długość - od -180 do 180.</param>
        /// <param name="lat">Szerokość - od -90 do 90</param>
        public PositionPoint(double lon, double lat)
        {
            // The position is set through SetPosition, so it gets the same check as later updates.
            SetPosition(lon, lat);
        }

        /// <summary>
        /// Ustawia pozycję punktu geograficznego.
        /// </summary>
        /// <param name="lon">Długość - od -180 do 180.</param>
        /// <param name="lat">Szerokość - od -90 do 90</param>
        public void SetPosition(double lon, double lat)
        {
            if (Math.Abs(lon) > 180 || Math.Abs(lat) > 90)
                throw new Exception(string.Format("Position <Lon={0}, Lat={1}> invalid", lon, lat));

            // The values are stored as given, with no normalisation or wrapping.
            Longitude = lon;
            Latitude = lat;
        }

        /// <summary>
        /// Konwertuje na standardowy ciąg znaków.
        /// </summary>
        /// <returns>Ciąg znaków.</returns>
        public override string ToString()
        {
            // The numbers use the current culture, so the decimal separator can be a comma.
            return string.Format("Longitude: {0} Latitude: {1}", Longitude, Latitude);
        }

        /// <summary>
        /// Konwertuj do ciągu znaków z wykorzystaniem struktury formatowania.
        /// </summary>
        /// <param name="format">Format:
        /// {d} - Degree - Długość geog., stopnie.
        /// {m} - Minutes - Długość geog, minuty.
        /// {s} - Seconds - Długość geog., sekundy.
        /// {x},{y},{z} - stopnie, minuty, sekundy długości geog. z częścią dziesiętną;
        /// cyfry bezpośrednio po znaczniku określają liczbę miejsc po przecinku.
        /// {k} - Pole kierunku geograficznego na długości geog.
        ///
        /// {D} - Degree - Szerokość geogr, stopnie.
        /// {M} - Minutes - Szerokość geogr., minuty.
        /// {S} - Seconds - Szerokość geogr., sekundy.
        /// {X},{Y},{Z} - stopnie, minuty, sekundy szerokości geog. z częścią dziesiętną;
        /// cyfry bezpośrednio po znaczniku określają liczbę miejsc po przecinku.
        /// {K} - Pole kierunku geograficznego na Szerokości geog.
        ///
        /// {o} - Znak stopni: °
        /// </param>
        /// <returns>Tekst zgodny z formatem.</returns>
        public virtual string ToString(string format)
        {
            // Overriding this changes the formatted output, while FromatString stays fixed.
            return FromatString(format);
        }

        public string  FromatString(string f)
        {
 	        // The copy is edited step by step, and each token is replaced wherever it occurs.
 	        string conv = (string)f.Clone();

            // The integer parts are unsigned because the direction letter from {k} or {K} carries
            // the sign. For example, Lon=-12.5 gives {d}=12, {m}=30 and {k}=W.
            conv = conv.Replace("{d}", GetLonDeg().ToString());
            conv = conv.Replace("{m}", GetLonMin().ToString());
            conv = conv.Replace("{s}", GetLonSec().ToString());
            // Decimal tokens may carry a precision suffix, for example "{x}3", so they are handled
            // by FindDec rather than by a plain Replace.
            conv = FindDec("{x}", conv);
            conv = FindDec("{y}", conv);
            conv = FindDec("{z}", conv);
            // Exactly 0 gives "W", and for {K} it gives "S".
            conv = conv.Replace("{k}", Longitude > 0 ? "E" : "W");

            conv = conv.Replace("{D}", GetLatDeg().ToString());
            conv = conv.Replace("{M}", GetLatMin().ToString());
            conv = conv.Replace("{S}", GetLatSec().ToString());
            conv = FindDec("{X}", conv);
            conv = FindDec("{Y}", conv);
            conv = FindDec("{Z}", conv);
            conv = conv.Replace("{K}", Latitude > 0 ? "N" : "S");

            // The degree sign is substituted last, so it cannot interfere with the other tokens.
            conv = conv.Replace("{o}", "°");

            return conv;
        }

        /// <summary>
        /// This reads up to two digits after the token as a rounding precision. For example,
        /// "{x}12" rounds to 12 places and removes "12" along with the token.
        /// </summary>
        private string FindDec(string c, string f)
        {
            int dig = 0;
            int dig1 = 0;
            int round = 0;
            string find = c;
            // Only the first occurrence sets the precision, but the replacement later applies to
            // every identical string.
            int arg = f.IndexOf(c);
            if (arg < 0)
                return f;
            // First round number
            if (f.Length > arg + c.Length)
            {
                char v = f[arg + c.Length];
                if (v > '0' && v <= '9')
                {
                    find += v.ToString();
                    dig = Convert.ToInt32(v.ToString());
                    round = dig;
                    if (f.Length > arg + c.Length + 1)
                    {
                        v = f[arg + c.Length + 1];
                        if (v >= '0' && v <= '9')
                        {
                            find += (v.ToString());
                            dig1 = Convert.ToInt32(v.ToString());
                            // With two digits, the first is tens and the second is units: "{y}05"
                            // is not read as 5, while "{y}15" is read as 15.
                            round = dig * 10 + dig1;
                        }
                    }
                }
            }
            // find includes the digits, so they are consumed together with the token.
            return RoundDec(c, find, f, round);
        }

        private string RoundDec(string c,string find, string big, int round)
        {
            string conv = big;

            // Maximum rounding precision
            if (round > 14)
                round = 14;
            // Zero precision means the full value is written without rounding.
            if (round <= 0)
            {
                switch (c)
                {
                    case "{x}":
                        conv = conv.Replace(find, GetLonDegDec().ToString());
                        break;
                    case "{y}":
                        conv = conv.Replace(find, GetLonMinDec().ToString());
                        break;
                    case "{z}":
                        conv = conv.Replace(find, GetLonSecDec().ToString());
                        break;
                    case "{X}":
                        conv = conv.Replace(find, GetLatDegDec().ToString());
                        break;
                    case "{Y}":
                        conv = conv.Replace(find, GetLatMinDec().ToString());
                        break;
                    case "{Z}":
                        conv = conv.Replace(find, GetLatSecDec().ToString());
                        break;
                    default:
                        // An unknown token leaves the string unchanged.
                        return big;
                }
            }
            else
            {
                switch (c)
                {
                    case "{x}":
                        conv = conv.Replace(find, Math.Round(GetLonDegDec(), round).ToString());
                        break;
                    case "{y}":
                        conv = conv.Replace(find, Math.Round(GetLonMinDec(), round).ToString());
                        break;
                    case "{z}":
                        conv = conv.Replace(find, Math.Round(GetLonSecDec(), round).ToString());
                        break;
                    case "{X}":
                        conv = conv.Replace(find, Math.Round(GetLatDegDec(), round).ToString());
                        break;
                    case "{Y}":
                        conv = conv.Replace(find, Math.Round(GetLatMinDec(), round).ToString());
                        break;
                    case "{Z}":
                        conv = conv.Replace(find, Math.Round(GetLatSecDec(), round).ToString());
                        break;
                    default:
                        return big;
                }
            }
            return conv;
        }

        // Degree
        private int GetDeg(double l)
        {
            // The cast truncates toward zero on the absolute value. For example, 52.9 gives 52.
            return (int)GetDegDec(l);
        }
        // Degree Latitude
        private int GetLatDeg()
        {
            return GetDeg(Latitude);
        }
        // Degree Longitude
        private int GetLonDeg()
        {
            return GetDeg(Longitude);
        }

        // DegreeDec
        private double GetDegDec(double l)
        {
            // The sign is dropped. The hemisphere comes from the {k} or {K} tokens.
            return Math.Abs(l);
        }
        // DegreeLongitude
        private double GetLonDegDec()
        {
            return GetDegDec(Longitude);
        }
        // DegreeLatitude
        private double GetLatDegDec()
        {
            return GetDegDec(Latitude);
        }

        // Minutes
        private int GetMin(double l)
        {
            return (int)GetMinDec(l);
        }
        // Minutes Latitude
        private int GetLatMin()
        {
            return GetMin(Latitude);
        }
        // Minutes Longitude
        private int GetLonMin()
        {
            return GetMin(Longitude);
        }

        // MinutesDec
        private double GetMinDec(double l)
        {
            // The cast truncates toward zero, so the fraction keeps its sign. For example, -12.5
            // gives v1=-12 and d1=-0.5, so the result is |−30| = 30 minutes.
            int v1 = (int)l;
            double d1 = l - v1;
            d1 *= 60;
            return Math.Abs(d1);
        }
        // MinutesDec Longitude
        private double GetLonMinDec()
        {
            return GetMinDec(Longitude);
        }
        // MinutesDec Latitude
        private double GetLatMinDec()
        {
            return GetMinDec(Latitude);
        }

        // Seconds
        private int GetSec(double l)
        {
            return (int)GetSecDec(l);
        }
        // Seconds Latitude
        private int GetLatSec()
        {
            return GetSec(Latitude);
        }
        // Seconds Longitude
        private int GetLonSec()
        {
            return GetSec(Longitude);
        }

        // SecondsDec
        private double GetSecDec(double l)
        {
            // Seconds come from the fractional minutes. For example, 52.2575° gives 15.45 minutes,
            // which gives 0.45*60 = 27 seconds.
            double d1 = GetMinDec(l);
            int v1 = (int)d1;
            double d2 = d1 - v1;
            d2 *= 60;
            return Math.Abs(d2);
        }
        // SecondsDec Longitude
        private double GetLonSecDec()
        {
            return GetSecDec(Longitude);
        }
        // SecondsDec Latitude
        private double GetLatSecDec()
        {
            return GetSecDec(Latitude);
        }
    }

    /// <summary>
    /// Opisuje pozycję punktu geograficznego i perspektywę.
    /// </summary>
    public class GeocodePositionPoint : PositionPoint
    {
        /// <summary>
        /// Perspektywa pozycji geograficznej, czyli jej dokładność.
        /// </summary>
        public GeocodeLevel Information;

        /// <summary>
        /// Konstruktor pusty, inicjuje punkt wszystkimi wartościami puste/zero.
        /// </summary>
        public GeocodePositionPoint()
            : base()
        {
            // The precision level starts as Undefined until a caller assigns it.
            Information = GeocodeLevel.Undefined;
        }

        /// <summary>
        /// Konstruktor inicjalizowany.
        /// </summary>
        /// <param name="lon">Długość w postaci [stopni].</param>
        /// <param name="lat">Szerokość w postaci [stopni].</param>
        /// <param name="info">Informacja na temat poziomu objętości dookoła punktu geograficznego.</param>
        public GeocodePositionPoint(double lon, double lat, GeocodeLevel info)
            : base(lon, lat)
        {
            // The coordinates go through the base SetPosition check.
            this.Information = info;
        }
    }

    /// <summary>
    /// Opisuje położenie regionu jako punkt lewy-górny i prawy-dolny.
    /// </summary>
    public class PositionRegion
    {
        // Punkt lewy górny
        private PositionPoint mLeftTopCorner = new PositionPoint(0.00, 0.00);
        // Punkt prawy dolny
        private PositionPoint mRightBottomCorner = new PositionPoint(0.00, 0.00);

        /// <summary>
        /// Konstruktor bezparametrowy
        /// </summary>
        public PositionRegion() { }
        /// <summary>
        /// Konstruktor inicjalizujący
        /// </summary>
        /// <param name="leftTop">Punkt lewy górny</param>
        /// <param name="rigthBottom">Punkt prawy dolny</param>
        public PositionRegion(PositionPoint leftTop, PositionPoint rigthBottom)
        {
            // The corners are reordered if needed, so any two opposite corners are accepted.
            Set(leftTop, rigthBottom);
        }

        /// <summary>
        /// Konstruktor inicjalizujący
        /// </summary>
        /// <param name="lonLeftTop">Długosć punktu lewy górny</param>
        /// <param name="latLeftTop">Szerokość punktu lewy górny</param>
        /// <param name="lonRightBottom">Długość punktu prawy dolny</param>
        /// <param name="latRightBottom">Szerokość punktu prawy dolny</param>
        public PositionRegion(double lonLeftTop, double latLeftTop, double lonRightBottom, double latRightBottom)
        {
            Set(lonLeftTop, latLeftTop, lonRightBottom, latRightBottom);
        }

        /// <summary>
        /// Konstruktor inicjalizujący z parametrów
        /// </summary>
        /// <param name="points">Lista punktów stanowiących podstawę obliczeń prostokąta zawierającego wszystkie 
        /// punkty</param>
        public PositionRegion(System.Collections.Generic.List<PositionPoint> points)
        {
            FromPoints(points);
        }

        /// <summary>
        /// Ustawia pozycję punktu.
        /// </summary>
        /// <param name="leftTop">Punkt lewy górny</param>
        /// <param name="rigthBottom">Punkt prawy dolny</param>
        public void Set(PositionPoint leftTop, PositionPoint rigthBottom)
        {
            // New corner objects are created, so the caller's points are never aliased or
            // modified.
            mLeftTopCorner = new PositionPoint();
            mRightBottomCorner = new PositionPoint();
            // Rozdziel odwrócone współrzędne
            // Szerokość
            if (leftTop.Latitude < rigthBottom.Latitude)
            {
                mLeftTopCorner.Latitude = rigthBottom.Latitude;
                mRightBottomCorner.Latitude = leftTop.Latitude;
            }
            else
            {
                mLeftTopCorner.Latitude = leftTop.Latitude;
                mRightBottomCorner.Latitude = rigthBottom.Latitude;
            }
            // Długość
            if (leftTop.Longitude > rigthBottom.Longitude)
            {
                mLeftTopCorner.Longitude = rigthBottom.Longitude;
                mRightBottomCorner.Longitude = leftTop.Longitude;
            }
            else
            {
                mLeftTopCorner.Longitude = leftTop.Longitude;
                mRightBottomCorner.Longitude = rigthBottom.Longitude;
            }
        }

        /// <summary>
        /// Ustawia pozycję punktu.
        /// </summary>
        /// <param name="lonLeftTop">Długosć punktu lewy górny</param>
        /// <param name="latLeftTop">Szerokość punktu lewy górny</param>
        /// <param name="lonRightBottom">Długość punktu prawy dolny</param>
        /// <param name="latRightBottom">Szerokość punktu prawy dolny</param>
        public void Set(double lonLeftTop, double latLeftTop, double lonRightBottom, double latRightBottom)
        {
            Set(new PositionPoint(lonLeftTop, latLeftTop), new PositionPoint(lonRightBottom, latRightBottom));
        }

        /// <summary>
        /// Obliczanie prostokąta tak aby mieściły się w nim wszystkie punkty.
        /// </summary>
        /// <param name="points">Lista punktów</param>
        public void FromPoints(System.Collections.Generic.List<PositionPoint> points)
        {
            // An empty list throws. A null list throws NullReferenceException on Count.
            if (points.Count == 0)
                throw new Exception("Point list is empty");

            // Both corners start at the first point, so a single point gives a region of zero
            // size.
            this.mLeftTopCorner = new PositionPoint(points[0].Longitude, points[0].Latitude);
            this.mRightBottomCorner = new PositionPoint(points[0].Longitude, points[0].Latitude);

            foreach (PositionPoint p in points)
            {
                // Each check widens the box: the maximum latitude goes to the top, the minimum
                // longitude to the left, and so on.
                if (this.mLeftTopCorner.Latitude < p.Latitude)
                    this.mLeftTopCorner.Latitude = p.Latitude;
                if (this.mLeftTopCorner.Longitude > p.Longitude)
                    this.mLeftTopCorner.Longitude = p.Longitude;
                if (this.mRightBottomCorner.Latitude > p.Latitude)
                    this.mRightBottomCorner.Latitude = p.Latitude;
                if (this.mRightBottomCorner.Longitude < p.Longitude)
                    this.mRightBottomCorner.Longitude = p.Longitude;
            }
        }

        #region properties

        /// <summary>
        /// Punkt lewy-górny
        /// </summary>
        public PositionPoint LeftTopCorner
        {
            // This returns the internal instance, so changing it changes the region directly.
            get { return mLeftTopCorner; }
        }

        /// <summary>
        /// Punkt prawy-dolny
        /// </summary>
        public PositionPoint RightBottomCorner
        {
            get { return mRightBottomCorner; }
        }

        /// <summary>
        /// Szerokość regionu w "stopniach".
        /// </summary>
        public double DegreeWidth
        {
            // This is never negative once Set or FromPoints has ordered the corners.
            get { return mRightBottomCorner.Longitude - mLeftTopCorner.Longitude; }
        }

        /// <summary>
        /// Wysokość regionu w "stopniach".
        /// </summary>
        public double DegreeHeight
        {
            get { return mLeftTopCorner.Latitude - mRightBottomCorner.Latitude; }
        }

        /// <summary>
        /// Zwraca punkt wyznaczający środek regionu.
        /// </summary>      
        public PositionPoint MiddlePoint
        {
            get
            {
                PositionPoint np = new PositionPoint();
                // The midpoint is a plain arithmetic mean. For example, Lat 54 and 49 give 51.5.
                np.Latitude = (this.mLeftTopCorner.Latitude + this.mRightBottomCorner.Latitude) / 2;
                np.Longitude = (this.mLeftTopCorner.Longitude + this.mRightBottomCorner.Longitude) / 2;
                return np;
            }
        }
        #endregion properties
    }
}
