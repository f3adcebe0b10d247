/*
 * Holds a map view's pixel resolution and its upper-left and lower-right corners, each created
 * empty by the constructor.
 */
namespace Torlafen.MapControl
{
    public class MapCtrlParams
    {
        public Res Res;
        public LonLat LeftUpCorner;
        public LonLat RightDownCorner;

        /// <summary>
        /// Konstruktor obiektu MapCtrlParams.
        /// </summary>
        public MapCtrlParams()
        {
            this.LeftUpCorner = new LonLat();
            this.RightDownCorner = new LonLat();
            this.Res = new Res();
        }

    }
}
