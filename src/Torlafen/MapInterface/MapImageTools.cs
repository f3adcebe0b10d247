namespace Torlafen.MapInterface
{
    /// <summary>
    /// Parametry jakie należy przekazać aby wygenerować wycinek mapy na żądanym poziomie powiększenia
    /// </summary>
    public class MapImageParams
    {
        // Poziom powiększenia widoku
        private byte mZoom;

        // Rozmiar generowanego obrazka
        private MapImageSize mSize;

        // Punkt po którym mapa będzie wycentrowana
        private PositionPoint mMiddlePoint;

        // Znacznik, który w wyniki wywołania GetMapImage powinien wynieść do true
        private bool mFlag;

        // Funkcja wywoływana w trakcie renderu obrazu
        private PercentRenderDelegate mPercentDone;

        /// <summary>
        /// Konstruktor bezparametrowy.
        /// Ustawia domyślne wartości:
        /// Zoom=0, MiddlePoint=20,50, Flag=true, PercentDone=null, Size=256x256.
        /// </summary>
        public MapImageParams()
        {
            // The defaults give a usable request without any arguments: zoom 0, a 256x256 image,
            // and a centre at Lon=20, Lat=50.
            mZoom = 0;
            // PositionPoint takes longitude first, so this is Lon=20, Lat=50.
            mMiddlePoint = new PositionPoint(20.00, 50.00);
            // 256x256 matches the tile size used by MapTileExt.TileSize.
            mSize = new MapImageSize(256, 256);
            // Flag starts as true in every constructor.
            mFlag = true;
            mPercentDone = null;
        }

        /// <summary>
        /// Konstruktor inicjalizujący. 
        /// Flag=true, PercentDone=null.
        /// </summary>
        /// <param name="zoom">Poziom powiększenia obrazka (0 - 128)</param>
        /// <param name="size">Rozmiar generowanego obrazka</param>
        /// <param name="middlePoint">Współrzędne miejsca na mapie, które ma być 
        /// wykorzystanie, jako środek obrazka</param>
        public MapImageParams(byte zoom, MapImageSize size, PositionPoint middlePoint)
        {
            // The zoom is a byte, so values above the documented 0..128 are not rejected here.
            mZoom = zoom;
            // size and middlePoint are stored by reference, and null is not checked.
            mSize = size;
            mMiddlePoint = middlePoint;

            // Flag is forced to true even when the other values come from the caller.
            mFlag = true;
            // With no callback, no progress is reported while rendering.
            mPercentDone = null;
        }

        /// <summary>
        /// Konstruktor inicjalizujący.
        /// Flag=true, PercentDone = default.
        /// </summary>
        /// <param name="zoom">Poziom powiększenia obrazka (od 0 do 128)</param>
        /// <param name="size">Rozmiar generowanego obrazka</param>
        /// <param name="middlePoint">Współrzędne miejsca na mapie, które ma być 
        /// wykorzystanie, jako środek obrazka</param>
        public MapImageParams(byte zoom, MapImageSize size, PositionPoint middlePoint, PercentRenderDelegate percentDone)
        {
            // This is the same as the three-argument constructor, except that the progress
            // callback is kept.
            mZoom = zoom;
            mSize = size;
            mMiddlePoint = middlePoint;

            mFlag = true;
            // The callback may be null. Callers must check it before invoking.
            mPercentDone = percentDone;
        }        

        /// <summary>
        /// Poziom powiększenia obrazka (0 - 128)
        /// </summary>
        public byte Zoom
        {
            // The setter does not enforce the 0..128 range stated in the summary.
            get { return mZoom; }
            set { mZoom = value; }
        }

        /// <summary>
        /// Rozmiar (w pixelach) obrazka, który zostanie wygenerowany przez metodę GetMapImage
        /// </summary>                
        public MapImageSize Size
        {
            // Assigning null is allowed and is not checked here.
            get { return mSize; }
            set { mSize = value; }
        }

        /// <summary>
        /// Punkt wyznaczający środek generowanego obrazka
        /// </summary>
        public PositionPoint MiddlePoint
        {
            get { return mMiddlePoint; }
            set { mMiddlePoint = value; }
        }

        /// <summary>
        /// Metoda, która wykona się po wygenerowaniu i posortowaniu 
        /// wszystkich kafelków (sam render obrazka). Sama metoda jest synchroniczna
        /// i wykonuje się w tym samym wątku, co GetMapImage.
        /// </summary>
        public PercentRenderDelegate PercentDone
        {
            // The callback runs synchronously on the thread calling GetMapImage, so a slow handler
            // delays the result.
            get { return mPercentDone; }
            set { mPercentDone = value; }
        }

        /// <summary>
        /// Flaga sygnalizująca do metody GetMapImage czy można skorzystać z odpowiedzi z cache 
        /// serwera. Flag musi wynieść do true.
        /// </summary>
        public bool Flag
        {
            // This defaults to true in every constructor.
            get { return mFlag; }
            set { mFlag = value; }
        }
    }

    /// <summary>
    /// Klasa informacyjna, zwierająca ObrazMapy oraz punkt geograficzny, który mapa pokazuje.
    /// </summary>
    public class MapImage
    {
        /// <summary>
        /// Wygenerowany obrazek.
        /// </summary>
        public System.Drawing.Bitmap MapImg;

        /// <summary>
        /// Punkt geograficzny, który pokazuje środek wygenerowanego obrazka.
        /// </summary>
        public MapImagePoint MiddlePoint;
    }
}
