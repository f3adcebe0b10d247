using System.Collections.Generic;

namespace Torlafen.MapInterface
{
    /// <summary>
    /// Opisy dokladne punktu geograficznego
    /// </summary>
    public class PointDescriptionDet
    {
        /// <summary>
        /// Etykieta regionu 0
        /// </summary>
        public string AreaName0 = null;
        /// <summary>
        /// Etykieta regionu 1
        /// </summary>
        public string AreaName1 = null;
        /// <summary>
        /// Etykieta regionu 2
        /// </summary>
        public string AreaName2 = null;
        /// <summary>
        /// Etykieta regionu 3
        /// </summary>
        public string AreaName3 = null;
        /// <summary>
        /// Kod pocztowy
        /// </summary>
        public string Zip = null;
        /// <summary>
        /// Miasta
        /// </summary>
        public List<NamedPoint> Cities = new List<NamedPoint>();
        /// <summary>
        /// Drogi krajowe
        /// </summary>
        public List<RoadPoint> Roads = new List<RoadPoint>();
        /// <summary>
        /// Drogi międzynarodowe lub europejskie
        /// </summary>
        public List<RoadPoint> InternationalRoads = new List<RoadPoint>();
        /// <summary>
        /// Ulice
        /// </summary>
        public List<RoadPoint> Streets = new List<RoadPoint>();
        /// <summary>
        /// Rzeki i jeziora
        /// </summary>
        public List<NamedPoint> Naturals = new List<NamedPoint>();
        /// <summary>
        /// Inne elementy warstwy mapowej degeocodex
        /// </summary>
        public List<NamedPoint> OtherMapElements = new List<NamedPoint>();
        /// <summary>
        /// Informacja pobrana z bazy TT
        /// </summary>
        public List<NamedPoint> DatabaseElements = new List<NamedPoint>();

        /// <summary>
        /// The lists are created empty, so callers can add to them without null checks. The area
        /// strings and Zip start as null.
        /// </summary>
        public PointDescriptionDet()
        {
        }
    }
}
