/*
 * Cached item that holds a name and a parent sub-type id; ToString returns the name.
 */
using System.Data.SqlClient;
using FentaTo.Log;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictVehicleSubSubTypeObj : BaseCacheObj
    {
        public string Name;
        public int IdVehicleSubType;

        public override string ToString()
        {
            return Name;
        }
    }
}
