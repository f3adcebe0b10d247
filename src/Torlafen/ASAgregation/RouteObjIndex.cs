namespace Torlafen.ASAgregation
{
    /// <summary>
    /// Key that also holds the measure object and parameter ids; both start at 0 and are set by the
    /// caller.
    /// </summary>
    internal class RouteObjIndex : AgregObjIndex
    {
        public int IdMO;
        public int IdParameter;

        public RouteObjIndex(string baseName)
            : base(baseName)
        {
            IdMO = 0;
            IdParameter = 0;
        }

        public override bool Equals(object obj)
        {
            RouteObjIndex other = obj as RouteObjIndex;
            // Equal only when the database name and both ids match; objects of another type, or
            // null, compare unequal.
            return other != null && BaseName == other.BaseName && IdMO == other.IdMO && IdParameter == other.IdParameter;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
