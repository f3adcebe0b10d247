namespace Torlafen.MapInterface
{
    /// <summary>
    /// Klasa zapewniająca dostęp do podstawowych parametrów które opisują żądany zoom oraz żądany
    /// fragment obrazu, którego nie ma w kafelkach. Mapa np. w postaci 511x511 pikseli.
    /// </summary>
    public class OneTileRequest
    {
        /// <summary>
        /// Kafelek do zażądania.
        /// </summary>
        public System.Drawing.Point Tile = new System.Drawing.Point();
        /// <summary>
        /// Po co tu ten punkt bazowy BaseTile - bo obrazek mapy 511x511 
        /// nie musi zawsze mieścić się w jednym kafelku, czyli liczby musza być do przyjęcia.
        /// </summary>
        public System.Drawing.Point BaseTile = new System.Drawing.Point();
        /// <summary>
        /// Offset w pikselach - ile przesunięcia wzlędem BaseTile o wymiarach 256x256. 
        /// </summary>
        public System.Drawing.Size Offset = new System.Drawing.Size();
        /// <summary>
        /// Poziom powiększenia.
        /// </summary>
        public byte Zoom = 0;
        /// <summary>
        /// LastTile has no documentation here. Its meaning comes only from the code that fills it.
        /// </summary>
        public System.Drawing.Point LastTile = new System.Drawing.Point();
        /// <summary>
        /// CenterPts defaults to 0. Its meaning is set by whoever fills the request.
        /// </summary>
        public int CenterPts = 0;

        /// <summary>
        /// All fields start at their inline defaults: empty points and size, and zoom 0.
        /// </summary>
        public OneTileRequest()
        {
        }

    }
}
