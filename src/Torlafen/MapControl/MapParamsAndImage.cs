using Torlafen.MapInterface;

namespace Torlafen.MapControl
{
    /// <summary>
    /// Obiekt zawieracący informację do zapytania do Kernela (Query),
    /// oraz odpowiedź (Answer).
    /// </summary>
    public class MapParamsAndImage
    {
        public MapImage Answer;
        public MapImageParams Query;

        /// <summary>
        /// Inicjalizuje nowo zdefiniowany obiekt MapParamsAndImage.
        /// </summary>
        public MapParamsAndImage() { }

        /// <summary>
        /// Incjalizuje nowo zdefiniowany obiekt MapParamsAndImage.
        /// </summary>
        public MapParamsAndImage(MapShowParams p)
        {
            // Query is taken from p once, here; Answer stays null until assigned.
            this.Query = p.GetMapImageParams();
        }

        /// <summary>
        /// Metoda określa, czy żadne z wartości w strukturze nie zmieniły się.
        /// </summary>
        /// <returns>W przypadku gdy żadna wartość nie zmieniła się true, w przeciwnym razie false.</returns>
        public bool IsEqual(MapShowParams p)
        {
            // Always false when Query is null, as after the parameterless constructor. The
            // coordinates must match exactly as doubles. Flag is not compared.
            return
                (
                this.Query != null &&
                this.Query.MiddlePoint.Latitude == p.MiddlePoint.Latitude &&
                this.Query.MiddlePoint.Longitude == p.MiddlePoint.Longitude &&
                this.Query.Zoom == p.Zoom &&
                this.Query.Size.Height == p.Res.Y &&
                this.Query.Size.Width == p.Res.X
                );
        }
    }
}
