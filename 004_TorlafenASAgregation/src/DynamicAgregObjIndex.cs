namespace Torlafen.ASAgregation
{
    /// <summary>
    /// Key of a dynamic aggregation object: database name plus measure object id.
    /// </summary>
    class DynamicAgregObjIndex : AgregObjIndex
    {
        public int Index;

        public DynamicAgregObjIndex(string baseName) : base(baseName) {
            Index = 0;
        }

        public override bool Equals(object obj)
        {
            // Casts directly, so comparing with another type throws instead of returning false.
            DynamicAgregObjIndex x = (DynamicAgregObjIndex)obj;
            return (this.BaseName == x.BaseName && this.Index == x.Index);
        }
        public override int  GetHashCode()
        {
 	         return base.GetHashCode();
        }
    }
}
