namespace Torlafen.MapControl
{
    /// <summary>
    /// ZoomMax is a static field, not a const, so it can change at run time, unlike ZoomMin.
    /// KmPerDegree times 180 gives 20015.40096, the half-circumference used by GetLonDiff and
    /// GetHorizonLongidude. For example, 111.196672 km corresponds to exactly 1 degree.
    /// </summary>
    public static class Def
    {
        /// <summary>
        /// Wielkość boku kwadratu (w pixelach) mapy globalnej.
        /// </summary>
        public const int TileSize = 256;
        /// <summary>
        /// Separator używany w plikach cache'owania.
        /// </summary>
        public const string Sep = "x";
        /// <summary>
        /// Rodzaj kodowania używany podczas pobierania obrazu mapy
        /// </summary>
        public const string MimeType = "image/gif";
        /// <summary>
        /// Rozszerzenie może być używany podczas wyznaczania
        /// lokalizacji tile'a w przypadku utarty informacji
        /// wewnętrznej.
        /// </summary>
        public const string Extension = ".gif";
        /// <summary>
        /// Minimalny zoom posiadanej mapy.
        /// </summary>
        public const int ZoomMin = 3;
        /// <summary>
        /// Maksymalny zoom posiadanej mapy.
        /// </summary>
        public static int ZoomMax = 18;
        /// <summary>
        /// Nazwa katalogu cache'a.
        /// </summary>
        public const string CacheDir = "\\Cache";
        /// <summary>
        /// Nazwa pliku informacji cache'a.
        /// </summary>
        public const string CacheFile = "\\cache.dat";
        /// <summary>
        /// Ilość pixeli, przy wyświetlaniu trackingu/trailingu.
        /// Jeżeli pokrywają się punkty wyświertlane w tracking/trailing
        /// o mniej niż przyjęta wartość pixeli to żaden nie jest wyświetlany.
        /// </summary>
        public const int PointDist = 4;
        /// <summary>
        /// Ilość pixeli, przy wyświetlaniu trackingu/trailingu.
        /// Określa odległość w pixelach pomiędzy punktami pozycji.
        /// </summary>
        public const int CenterDist = 12;
        /// <summary>
        /// Domyślny rozmiar cache'a = 1024 MB.
        /// </summary>
        public const long DefaultCacheSize = 1024;
        /// <summary>
        /// Minuty dla jakiego okresu brane są punkty do wyliczenia routingu
        /// </summary>
        public const int RouteTime = 15;
        /// <summary>
        /// Minuty
        /// </summary>
        public const int BreakTime = 15;
        public const int ShowDays = 2;
        /// <summary>
        /// Dlugosc z deltaT
        /// </summary>
        public const double KmPerDegree = 111.196672; // 1° - 111.196672 km
    }
}
