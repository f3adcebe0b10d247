namespace Torlafen.MapInterface
{
    /// <summary>
    /// Opisuje pojedynczy punkt o danym numerze Zoom oraz o danym położeniu (czyli geopolohenie)
    /// </summary>
    public abstract class MapImagePoint
    {
        // Zoom
        protected byte mZoom;
        // Geopolohenie
        protected PositionPoint mPoint;

        // Konstruktor bezpostaci
        public MapImagePoint()
        {
        }
        // Konstruktor inicjalizowany
        public MapImagePoint(byte zoom, double lon, double lat)
        {
            // The zoom and position are fixed at construction, because both properties are
            // read-only.
            mZoom = zoom;
            // The range check in PositionPoint.SetPosition runs here through its constructor.
            mPoint = new PositionPoint(lon, lat);
        }
        /// <summary>
        /// Konstruktor z pozycją, a także wartością ZOOM
        /// </summary>
        /// <param name="zoom">Wartość zoom.</param>
        /// <param name="point">Pozycja.</param>
        public MapImagePoint(byte zoom, PositionPoint point)
        {
            // The point is stored by reference, so later changes to it through the caller's
            // variable show up in this object.
            mZoom = zoom;
            mPoint = point;
        }

        /// <summary>
        /// Wartość zoom.
        /// </summary>
        public byte Zoom
        {
            // There is no setter. A different zoom needs a new MapImagePoint.
            get { return mZoom; }
        }

        /// <summary>
        /// Punkt geograficzny.
        /// </summary>
        public PositionPoint Point
        {
            get { return mPoint; }
        }

        /// <summary>
        /// Returns a new point moved by dx, dy pixels at the same zoom; the pixel grid is the map
        /// source's, so each source's point type moves itself.
        /// </summary>
        public abstract MapImagePoint Move(int dx, int dy);
    }

}
