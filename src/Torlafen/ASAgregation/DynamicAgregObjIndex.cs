/*
 * Adds an integer Index to the base name of an aggregation-object index. Equals treats two
 * instances as equal only when both are this type and share the same base name and the same Index.
 */
namespace Torlafen.ASAgregation
{
    class DynamicAgregObjIndex : AgregObjIndex
    {
        public int Index;

        public DynamicAgregObjIndex(string baseName) : base(baseName) {
            Index = 0;
        }

        public override bool Equals(object obj)
        {
            // Objects of another type, or null, compare unequal.
            DynamicAgregObjIndex x = obj as DynamicAgregObjIndex;
            if (x == null)
                return false;
            return (this.BaseName == x.BaseName && this.Index == x.Index);
        }
        public override int  GetHashCode()
        {
 	         return base.GetHashCode();
        }
    }
}
