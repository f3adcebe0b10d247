using System;

namespace Torlafen.MapInterface
{
    /// <summary>
    /// Obsługa regionu, zamienia kropkę na odzielnik regionalny i vice versa.
    /// </summary>
    public static class UICulture
    {
        /// <summary>
        /// Zamienia separator z UTM {kropka} na odpowiednik regionalny
        /// </summary>
        /// <param name="text">Tekstowa postać ocenionego</param>
        /// <returns>Konwertuje</returns>
        public static string Sep2Local(string text)
        {
            // Zamieni znaki odpowiedzialne za przdzielanie części całkowitych i ułamkowych wartości zmniennoprzecinkowych
            // w zależności od kultury systemu Windows, w taki sposób aby nie było wynguków typu InvalidCastException
            string currSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Both "," and "." are mapped to the current separator, so a string with both
            // characters ends up with two separators.
            string ret = text;
            ret = ret.Replace(",", currSep);
            ret = ret.Replace(".", currSep);

            return ret;
        }

        /// <summary>
        /// Konwersja z formatu tekstowego z regionalnym separatorem.
        /// </summary>
        /// <param name="text">Konwertowany obiekt typu nieseparowanego.</param>
        /// <param name="val">Wynikowa odczytana wartość</param>
        /// <returns>Prawda jeżeli konwersja przebiegła porpawnie</returns>
        public static bool Sep2Local(string text, out double val)
        {
            // The attempts run from the most likely to the least: the normalised text, then the
            // raw text, then comma, then dot. The first parse that succeeds wins.
            if(double.TryParse(Sep2Local(text), out val))
                return true;
            else
                if (double.TryParse(text, out val))
                    return true;
                else if (double.TryParse(text.Replace(".", ","), out val))
                    return true;
                else if (double.TryParse(text.Replace(",", "."), out val))
                    return true;

            // On failure val is set to 0, so the false return value must be checked.
            val = 0;
            return false;
        }

        /// <summary>
        /// Zamienia postać separatora regionalnego na {kropka}, wykorzystywany 
        /// podczas wymiany informacji pomiędzy aplikacją a MapCenter.
        /// </summary>
        /// <param name="text">Dane pochodzące z regionu lokalnego</param>
        /// <returns>Utm compatybile</returns>
        public static string Sep2MapCenter(string text)
        {
            // This turns a comma decimal into a dot. Text with commas as grouping separators is
            // changed as well.
            return text.Replace(",", ".");
        }

        /// <summary>
        /// Zamienia postać separatora regionalnego na {kropka}, wykorzystywany 
        /// podczas wymiany informacji pomiędzy aplikacją a MapCenter.
        /// </summary>
        /// <param name="val">Dane pochodzące z regionu lokalnego</param>
        /// <returns>Utm compatybile</returns>
        public static string Sep2MapCenter(double val)
        {
            // The number is formatted in the current culture and then forced to use a dot.
            return val.ToString().Replace(",", ".");
        }
    }
}
