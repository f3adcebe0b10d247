/*
 * Numbers the area shapes. Several names share one value; Road and Route equal Polyline (4), and
 * no name has the value 6 or 7.
 */
namespace Torlafen.DataTypes
{
    /// <summary>
    /// Area (geozone) shapes.
    /// </summary>
    public enum AreaTypes
    {
        AddressArea = 0,
        Circle = 1,
        ZoneCircle = Circle,
        Client = 2,
        Error = 3,
        Polyline = 4,
        PolyLine = Polyline,
        Line = Polyline,
        ZonePolyline = Polyline,
        Polygon = 5,
        Poligon = Polygon,
        ZonePolygon = Polygon,
        /// <summary>
        /// Because they share the value 4, a stored Road can't be told apart from a Polyline or a
        /// Route.
        /// </summary>
        Road = Polyline,
        Route = Polyline,
        SALE = 8,
        TOURE = 9,
    }
}
