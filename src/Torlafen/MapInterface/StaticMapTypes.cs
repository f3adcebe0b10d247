using System.Drawing;

namespace Torlafen.MapInterface
{
    /// <summary>
    /// Opisuje pojedynczy kafelek mapy o wielkości 256x256.
    /// </summary>
    public class MapTile
    {
        /// <summary>
        /// Pozycja.
        /// </summary>
        public Point Position;
        /// <summary>
        /// Obraz.
        /// </summary>
        public Bitmap MapImage;
        /// <summary>
        /// Konstruktor bezparametrowy.
        /// </summary>
        public MapTile() { }
        /// <summary>
        /// Konstruktor kopiujący.
        /// </summary>
        /// <param name="tile">Kopiowany kafelek.</param>
        public MapTile(MapTile tile)
        {
            // Position is copied. The bitmap is shared, not cloned, so disposing either tile
            // affects both.
            Position = new Point(tile.Position.X, tile.Position.Y);
            this.MapImage = tile.MapImage;
        }
    }

    /// <summary>
    /// Klasa opisująca rozszerzone dane na temat kafelka.
    /// Posiada informacje nt. BaseTile i BaseOffset.
    /// </summary>
    public class MapTileExt : MapTile
    {
        // Wielkość kafelka
        internal const int TileSize = 256;
        /// <summary>
        /// Punkt do oznaczania wirtualnej pozycji na mapie kafelka.
        /// </summary>
        public System.Drawing.Point BaseTile;
        /// <summary>
        /// Pozycja offsetu wzlędem punktu BaseTile.
        /// </summary>
        public System.Drawing.Size BaseOffset;
        /// <summary>
        /// Konstruktor bezparametrowy. Wszystkie składowe bezpostaci
        /// </summary>
        public MapTileExt() { }
        /// <summary>
        /// Konstruktor parametrowy kopiujący z MapTile, wszystkie składowe pozostają domyślne.
        /// </summary>
        /// <param name="tile">Kafelek do skopiowania.</param>
        public MapTileExt(MapTile tile) : base(tile) { }

        /// <summary>
        /// Oblicza pozycję wyświetlania kafelka w pikselach względem BaseTile i BaseOffset.
        /// </summary>
        public System.Drawing.Point PositionPx
        {
            get
            {
                // The tile's pixel origin is measured relative to BaseTile minus the offset. For
                // example, Position.X=5, BaseTile.X=3 and Width offset 100 give (5-3)*256-100 =
                // 412.
                int x = (Position.X - BaseTile.X) * TileSize - BaseOffset.Width;
                int y = (Position.Y - BaseTile.Y) * TileSize - BaseOffset.Height;

                // The result can be negative for tiles above or left of the visible area.
                return new System.Drawing.Point(x, y); 
            }
        }
    }
}
