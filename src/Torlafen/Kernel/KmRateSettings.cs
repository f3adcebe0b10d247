using System.Linq;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Constants for km rate settings.
    /// </summary>
    public static class KmRateSettings
    {
        /// <summary>
        /// Format for valid from date constant
        /// </summary>
        public const string FormatDate = "dd-MM-yyyy";

        /// <summary>
        /// Format for km rate constant
        /// </summary>
        public const string FormatRate = "F4";
    }
}
