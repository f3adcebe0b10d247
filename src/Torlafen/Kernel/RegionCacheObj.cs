/*
 * Holds a region's name and the id of its country, and uses the name as its text form.
 */
using System;
using System.Data.SqlClient;
using Torlafen.Utils;
using FentaTo;

namespace Torlafen.Kernel
{
    public class RegionCacheObj : BaseCacheObj
    {
        public String Name;
        public int IdCountry;

        public override string ToString()
        {
            return Name;
        }
    }
}
