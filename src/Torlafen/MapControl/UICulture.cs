/*
 * Rewrites decimal separators in number text: to the current UI culture's separator for display,
 * or to a dot for map-centre doubles.
 */
using System;
using System.Globalization;

namespace Torlafen.MapControl
{
    public static class UICulture
    {
        public static string Sep2Local(string text)
        {
            string desiredSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
            // Both ',' and '.' become the culture's separator; e.g. "12.5" becomes "12,5" under a
            // comma culture.
            return text.Replace(",", desiredSeparator).Replace(".", desiredSeparator);
        }

        public static string Sep2MapCenter(object val)
        {
            // Only doubles are changed, with commas in their culture-formatted text replaced by
            // dots; other values use ToString unchanged.
            if (val.GetType().Name.ToLower() == "double")
            {
                return val.ToString().Replace(",", ".");
            }
            return val.ToString();
        }
    }
}
