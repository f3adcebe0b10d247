using System.Drawing;

namespace Torlafen.Maps.Resilience
{
    /// <summary>
    /// Provides access to cached map tiles.
    /// </summary>
    public interface IMapTileCache
    {
        /// <summary>
        /// Attempts to read the cached tile for the provided point and zoom.
        /// </summary>
        bool TryGetTile(Point point, byte zoom, out Bitmap tile);
    }
}
