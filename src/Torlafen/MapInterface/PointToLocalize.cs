namespace Torlafen.MapInterface
{
    /// <summary>
    /// Zlokalizowany punkt typu jednoparametrowego.
    /// </summary>
    public class PointToLocalize
    {
        /// <summary>
        /// Nazwa kraju.
        /// </summary>
        public string Country;
        /// <summary>
        /// Powiat.
        /// </summary>
        public string County;
        /// <summary>
        /// Nazwa dzielnicy.
        /// </summary>
        public string District;
        /// <summary>
        /// Nazwa miasta.
        /// </summary>
        public string City;
        /// <summary>
        /// Nazwa kodu pocztowego.
        /// </summary>
        public string Zip;
        /// <summary>
        /// Nazwa ulicy.
        /// </summary>
        public string Street;
        /// <summary>
        /// Zakres numerower domu.
        /// </summary>
        public string StreetNumber;
    }
}
