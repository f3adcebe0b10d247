/*
 * Formats location data as display text: an area's name and info looked up by id in the area
 * cache, and a comma-separated place description built from a PointDescription. The two shorter
 * PlaceDesc overloads pass false for the parts they leave out to the four-flag one. That overload
 * appends each part only when it is asked for or non-empty.
 */
using System;
using System.Text;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.MapInterface;
using System.Data.SqlTypes;
using FentaTo.Log;
using static FentaTo.Log.Logs;

namespace Torlafen.Kernel
{
    /// <summary>
    /// udostepnia metody i statyczne operatory na punktach i standardowych lokalizacjach
    /// </summary>
    public class MapTools
    {
        /// <summary>
        /// zwraca string z nazwa strefy i opisem
        /// </summary>
        /// <param name="idArea"></param>
        /// <returns></returns>
        public static string GetArea(SqlInt32 idArea)
        {
            string area = "";

            // A null id and any failed lookup return the empty string.
            if (idArea.IsNull)
                return area;

            try
            {
                // Anything that is not an AreaCache yields null from the cast and so an empty
                // result.
                AreaCache areaCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Areas, CacheRefreshType.Constant) as AreaCache;

                if (areaCache == null)
                    return area;

                AreaObj areaObj = areaCache.TryGetItem(idArea.Value);

                if (areaObj == null)
                    return area;

                area = String.Format("{0}; {1}; ID:{2}", areaObj.Name, areaObj.Info, idArea.Value);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed; since area is only assigned at the end, the
                // result is then empty.
                Logs.Log(LogLevel.Error, ex);
            }

            return area;
        }

        /// <summary>
        /// Place description without country, county and zip.
        /// </summary>
        public static string PlaceDesc(PointDescription pd)
        {
            return PlaceDesc(pd, false, false, false);
        }

        /// <summary>
        /// Place description with or without the country, without county and zip.
        /// </summary>
        public static string PlaceDesc(PointDescription pd, bool country)
        {
            return PlaceDesc(pd, country, false, false);
        }

        /// <summary>
        /// Creates Place Description from PD object
        /// </summary>
        /// <param name="pd"></param>
        /// <param name="country"> include/exclude country</param>
        /// <param name="county"> include/exclude county</param>
        /// <param name="zip"> include/exclude zip</param>
        /// <returns></returns>
        public static string PlaceDesc(PointDescription pd, bool country, bool county, bool zip)
        {
            StringBuilder strb = new StringBuilder(100);
            string comma = ", ";

            if (country)
            {
                strb.Append(pd.AreaName0);
                strb.Append(comma);
            }

            if (county)
            {
                strb.Append(pd.AreaName1);
                strb.Append(comma);
            }

            // Example with country on: AreaName0 A, AreaName2 B, AreaName3 C, city C, street S and
            // house 5 give "A, B, g.C, ul.S 5"; the city is dropped because it equals AreaName3.
            strb.Append(pd.AreaName2);

            // AreaName3 is left out when it repeats AreaName2.
            if (!pd.AreaName2.Equals(pd.AreaName3))
            {
                strb.Append(comma);
                strb.Append("g.");
                strb.Append(pd.AreaName3);
            }

            // The zip is added only when requested and non-empty.
            if (zip && pd.Zip.Length > 0)
            {
                strb.Append(comma);
                strb.Append(pd.Zip);
            }

            if (pd.City.Name != null && pd.City.Name.Length > 0 && !pd.City.Name.Equals(pd.AreaName3))
            {
                strb.Append(comma);
                strb.Append("m.");
                strb.Append(pd.City.Name);
            }

            if (pd.Street.Name != null && pd.Street.Name.Length > 0)
            {
                strb.Append(comma);
                strb.Append("ul.");
                strb.Append(pd.Street.Name);
            }

            // The house number follows with a space, not a comma, and is added even when no street
            // name was.
            if (pd.HouseNr.Name != null && pd.HouseNr.Name.Length > 0)
            {
                strb.Append(" ");
                strb.Append(pd.HouseNr.Name);
            }

            // The road name is added last, with its own comma.
            if (pd.Road.Name != null && pd.Road.Name.Length > 0)
            {
                strb.Append(comma);
                strb.Append("dr.");
                strb.Append(pd.Road.Name);
            }

            return strb.ToString();

        }
    }
}
