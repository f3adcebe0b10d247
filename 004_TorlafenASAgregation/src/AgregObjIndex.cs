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
            // Casts without a check, so comparing with another type throws InvalidCastException.
            return mBaseName == ((AgregObjIndex)obj).BaseName;
        }

        public override int GetHashCode()
        {
            // Hashes by object reference, so equal keys can get different hash codes.
            return base.GetHashCode();
        }

        public string BaseName
        {
            get { return mBaseName; }
        }
    }
}
