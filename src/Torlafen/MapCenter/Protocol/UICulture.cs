using System;
using System.Globalization;


namespace Torlafen.MapCenter.Protocol
{
    internal static class UICulture
    {
        /// <summary>
        /// Заменяем все разделители дробной части на местный разделитель.
        /// </summary>
        public static string Sep2Local(string text)
        {
            // The separator comes from CurrentCulture's number format, which double.TryParse and
            // ToString also use.
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string res = text;
            res = res.Replace(",", sep);
            res = res.Replace(".", sep);
            return res;
        }/// <summary>
        /// Разбираем число, пробуя разные разделители дробной части.
        /// </summary>
        public static bool Sep2Local(string text, out double val)
        {
            // Tries the text with both separators mapped to the local one, then the raw text, then
            // dot-to-comma, then comma-to-dot, so input typed with either separator still parses.
            // Every attempt uses the current culture, which the first call also reads the
            // separator from.
            if (double.TryParse(Sep2Local(text), out val))
                return true;
            else if (double.TryParse(text, out val))
                return true;
            else if (double.TryParse(text.Replace(".", ","), out val))
                return true;
            else if (double.TryParse(text.Replace(",", "."), out val))
                return true;
            else
            {
                // On failure val is reset to zero.
                val = 0;
                return false;
            }
        }
        /// <summary>
        /// Заменяем все разделители дробной части на разделитель для элементов карты
        /// </summary>
        public static string Sep2MapCenter(string text)
        {
            // Only commas are replaced, so text that is already dotted passes through unchanged.
            return text.Replace(",", ".");
        }
        /// <summary>
        /// Заменяем все разделители дробной части на разделитель для элементов карты
        /// </summary>
        public static string Sep2MapCenter(double val)
        {
            return val.ToString().Replace(",", ".");
        }
    }
}
