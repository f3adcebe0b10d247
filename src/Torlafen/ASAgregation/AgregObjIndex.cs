namespace Torlafen.ASAgregation
{
    /// <summary>
    /// Key that compares aggregation objects by database name.
    /// </summary>
    internal class AgregObjIndex
    {
        private string mBaseName;

        public AgregObjIndex(string baseName)
        {
            mBaseName = baseName;
        }

        public override bool Equals(object obj)
        {
            // Objects of another type, or null, compare unequal.
            AgregObjIndex x = obj as AgregObjIndex;
            return x != null && mBaseName == x.BaseName;
        }

        public override int GetHashCode()
        {
            // Hashes by database name, so equal keys get equal hash codes.
            return mBaseName == null ? 0 : mBaseName.GetHashCode();
        }

        public string BaseName
        {
            get { return mBaseName; }
        }
    }
}
