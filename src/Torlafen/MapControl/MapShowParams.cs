/*
 * Holds what the map view wants to show (zoom, pixel resolution, centre point and a flag) and
 * converts it into the MapImageParams request.
 */
using Torlafen.MapInterface;

namespace Torlafen.MapControl
{
    public class MapShowParams
    {
        public int Zoom;
        public Res Res;
        public LonLat MiddlePoint;
        public bool Flag = true;

        /// <summary>
        /// Konstruktor obiektu MapShowParams.
        /// </summary>
        public MapShowParams()
        {
            this.MiddlePoint = new LonLat();
            this.Res = new Res();
        }

        /// <summary>
        /// Wzięcie wszystkich danych we właściwy format.
        /// </summary>
        /// <returns>Właściwy format opisania kwadratu.</returns>
        public MapImageParams GetMapImageParams()
        {
            // Res values are cast to ushort and Zoom to byte, so values outside those ranges are
            // truncated to fit the request's field types.
            return new MapImageParams()
            {
                MiddlePoint = { Latitude = this.MiddlePoint.Latitude, Longitude = this.MiddlePoint.Longitude },
                Size = { Height = (ushort)this.Res.Y, Width = (ushort)this.Res.X },
                Zoom = (byte)this.Zoom,
                Flag = this.Flag
            };
        }
    }
}
