using System.Collections.Generic;

namespace Torlafen.MapInterface
{
    /// <summary>
    /// Opisuje rozszerzenie informacji o TeleAtlas Degeocode, czyli informację o dodatkach typu POI
    /// Połączenie obiektów jest po indeksie w liście Points
    /// </summary>
    public class DegeocodeExPoints
    {
        /// <summary>
        /// W przypadku kiedy deGeococeEx zwróci POI to umieszczamy je wewnątrz tej listy
        /// </summary>
        public List<OtherElement> OtherLements = null;
        /// <summary>
        /// Ta lista powstała w celu wewnętrznego wykorzystania i modyfikacji oraz znalezienia najbliższego punktu. Zawiera opisy interpretowane.
        /// Połączenie obiektów jest po indeksie w liście Points
        /// </summary>
        public List<PointDescription> PointsDesc = null;

        /// <summary>
        /// The lists start as null, not empty, so callers must check for null before adding or
        /// iterating.
        /// </summary>
        public DegeocodeExPoints()
        {
        }

        /// <summary>
        /// Szczególna metoda. Należy podać indeks oraz identyfikator warstwy (weryfikuje layerName)
        /// </summary>
        /// <param name="ndx">Indeks w tabelach PointsDesc oraz Points, czyli punkt do którego przynależą znalezione informacje.</param>
        /// <param name="layerName">Nazwa warstwy jako weryfikacja, w przypadku startu mapy "TA_POI_Routes"</param>
        /// <returns>Zależy od warstwy, nazwa i opis, a także odległość w stosunku do punktu Points[ndx].</returns>
        public OtherElement GetOther(int ndx, string layerName)
        {
            // No POI data was attached, so there is nothing to match.
            if (OtherLements == null)
                return null;

            // This is a linear scan, and the first element matching both keys wins. If the same
            // PointIndex and LayerName occur twice, the later entries are never returned.
            foreach (OtherElement e in OtherLements)
            {
                // The element is linked to its point only by the shared index, so the layer name
                // keeps POIs from other layers at the same index from matching.
                if (e.PointIndex == ndx && e.LayerName == layerName)
                    return e;
            }

            // Null means no element for that point on that layer. It is not an error.
            return null;
        }

    }
}
