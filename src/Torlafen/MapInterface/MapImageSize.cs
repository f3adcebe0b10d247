namespace Torlafen.MapInterface
{
    /// <summary>
    /// Wielkość wyswietlania obrazka mapy
    /// </summary>
    public class MapImageSize
    {
        // Szerokość
        private ushort mWidth;
        // Wysokość
        private ushort mHeight;

        /// <summary>
        /// Konstruktor bezparametrowy
        /// </summary>
        public MapImageSize()
        {
        }
        /// <summary>
        /// Konstruktor inicjalizujący
        /// </summary>
        /// <param name="width">Szerokość nowego MapImageSize</param>
        /// <param name="height">Wysokość nowego MapImageSize</param>
        public MapImageSize(ushort width, ushort height)
        {
            // ushort limits each dimension to 0..65535. Zero is accepted without a check.
            mWidth = width;
            mHeight = height;
        }

        /// <summary>
        /// Ustawia wielkość obrazka
        /// </summary>
        /// <param name="width">Szerokość</param>
        /// <param name="height">Wysokość</param>
        public void SetSize(ushort width, ushort height)
        {
            // This does the same as the constructor, so an existing instance can be resized in
            // place.
            mWidth = width;
            mHeight = height;
        }

        /// <summary>
        /// Szerokość
        /// </summary>
        public ushort Width
        {
            // The default constructor leaves both dimensions at 0.
            get { return mWidth; }
            set { mWidth = value; }
        }

        /// <summary>
        /// Wysokość
        /// </summary>
        public ushort Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }
    }
}
