/*
 * Formats nullable doubles as text, giving an empty string for null and otherwise applying a
 * composite format, such as one decimal place.
 */
namespace Torlafen.CardFiles.RoadCards
{
    public static class LanguageExtensions
    {
        public static string FormatIfNotNull(this double? value, string format)
        {
            if (!value.HasValue)
            {
                return "";
            }

            return string.Format(format, value.Value);
        }

        public static string ToStringWithOneDecimalPlace(this double? value)
        {
            return FormatIfNotNull(value, "{0:F1}");
        }
    }
}
