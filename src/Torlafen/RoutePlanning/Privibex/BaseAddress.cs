/*
 * Holds one address as separate text parts and turns it into two derived forms: a PointToLocalize
 * for geocoding through the Point property, and an AreaObj that CreateAreaObj builds from a
 * geocoded position. Each CreateAreaObj call replaces Area, so Area reflects only the latest call.
 * Equals compares two addresses part by part.
 */
namespace Torlafen.RoutePlanning.Privibex
{
    using System;
    using Torlafen.Kernel;
    using Torlafen.MapInterface;

    public class BaseAddress
    {
        public bool               Chenged = false;
        public string             PostCode;
        public string             City;
        public string             District;
        public string             Street;
        public string             StreetNumber;
        public string             FlatNumber;

        public AreaObj            Area;

        /// <summary>
        /// Builds a new object on every read. Null parts become empty strings, District and
        /// FlatNumber are not passed on, and Country is always the same fixed string.
        /// </summary>
        public PointToLocalize Point
        {
            get {
                PointToLocalize pt = new PointToLocalize();
                pt.Country = "Polska";
                pt.Zip = PostCode ?? "";
                pt.City = City ?? "";
                pt.Street = Street ?? "";
                pt.StreetNumber = StreetNumber ?? "";
                return pt;
            }
        }

        private static readonly double r            = 0.0014;
        private static readonly int    areaTolerance = 10;

        /// <summary>
        /// Succeeds only for a non-null point whose Information is above zero; otherwise it clears
        /// Area and returns false. The area gets two points: the position itself, and a second one
        /// whose latitude is lower by r. For example, latitude 52.0 gives 51.9986.
        /// </summary>
        public bool CreateAreaObj( GeocodePositionPoint pt )
        {
            if( pt != null && pt.Information > 0)
            {
                AreaObj aobj       = new AreaObj();
                aobj.IdAreaType = 3;
                // Null parts format as empty text; the result is then trimmed and cut to at most
                // 256 characters.
                aobj.Info = Trim(string.Format("{0} {1}, {2} {3}", PostCode, City, Street, StreetNumber), 256);
                aobj.Tolerance     = areaTolerance;
                aobj.Points.Add(new AreaObj.AreaPointObj(1, pt.Longitude, pt.Latitude));
                aobj.Points.Add(new AreaObj.AreaPointObj(2, pt.Longitude, pt.Latitude - r));
                Area = aobj;
                return true;
            }
            Area = null;
            return false;
        }

        /// <summary>
        /// Compares case-insensitively and treats a null part as equal to an empty one. It returns
        /// false at the first part that differs.
        /// </summary>
        public static bool Equals( BaseAddress a, BaseAddress b )
        {
            if (!string.Equals( a.FlatNumber     ?? "", b.FlatNumber     ?? "", StringComparison.OrdinalIgnoreCase ) ) return false;
            if (!string.Equals( a.StreetNumber   ?? "", b.StreetNumber   ?? "", StringComparison.OrdinalIgnoreCase ) ) return false;
            if (!string.Equals( a.Street         ?? "", b.Street         ?? "", StringComparison.OrdinalIgnoreCase ) ) return false;
            if (!string.Equals( a.District       ?? "", b.District       ?? "", StringComparison.OrdinalIgnoreCase ) ) return false;
            if (!string.Equals( a.City           ?? "", b.City           ?? "", StringComparison.OrdinalIgnoreCase ) ) return false;
            if (!string.Equals( a.PostCode       ?? "", b.PostCode       ?? "", StringComparison.OrdinalIgnoreCase ) ) return false;
            return true;
        }

        private string Trim( string val, int maxCnt )
        {
            val = val.Trim();
            if (val.Length > maxCnt)
                val = val.Substring(0, maxCnt);
            return val;
        }
    }
}
