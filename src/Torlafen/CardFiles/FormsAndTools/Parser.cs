/*
 * Converts text from input fields into SqlTypes values. Each TryParse overload wraps the string in
 * a Token, turns empty or whitespace-only text into the type's Null and reports success. Other
 * text goes to the matching Token.TryParse overload, which leaves Null and returns false on
 * failure. GetSqlString and GetSqlDateTime build a Null or a value without parsing.
 */
using System;

namespace Torlafen.CardFiles.FormsAndTools
{
    internal class Parser
    {
        /// <summary>
        /// Lets each public overload pick Token's matching TryParse overload through a method group
        /// converted to this delegate type.
        /// </summary>
        private delegate bool TryParseMethod<T>(out T result);

        public bool TryParse(string value, ref System.Data.SqlTypes.SqlInt32 result)
        {
            return TryParse(value, token => token.TryParse, () => System.Data.SqlTypes.SqlInt32.Null, ref result);
        }

        public bool TryParse(string value, ref System.Data.SqlTypes.SqlInt16 result)
        {
            return TryParse(value, token => token.TryParse, () => System.Data.SqlTypes.SqlInt16.Null, ref result);
        }

        public bool TryParse(string value, ref System.Data.SqlTypes.SqlDouble result)
        {
            return TryParse(value, token => token.TryParse, () => System.Data.SqlTypes.SqlDouble.Null, ref result);
        }

        public bool TryParse(string value, ref System.Data.SqlTypes.SqlByte result)
        {
            return TryParse(value, token => token.TryParse, () => System.Data.SqlTypes.SqlByte.Null, ref result);
        }

        /// <summary>
        /// Example for SqlInt32: " 42 " gives 42 and true, "   " gives Null and true, and "4x"
        /// gives Null and false.
        /// </summary>
        private bool TryParse<T>(string value, Func<Token, TryParseMethod<T>> tryParseMethod, Func<T> onNull, ref T result)
        {
            var token = new Token(value);

            if (token.IsEmpty)
            {
                result = onNull.Invoke();
                return true;
            }

            return tryParseMethod.Invoke(token).Invoke(out result);
        }


        public static System.Data.SqlTypes.SqlString GetSqlString(string value)
        {
            var token = new Token(value);

            // The trimmed text is stored, so " ab " becomes "ab".
            return token.IsEmpty ? System.Data.SqlTypes.SqlString.Null : (System.Data.SqlTypes.SqlString)token.GetString();
        }

        /// <summary>
        /// Unfilled dates become Null. Filled ones are converted to UTC, and ToUniversalTime treats
        /// a value of Unspecified kind as local time.
        /// </summary>
        public static System.Data.SqlTypes.SqlDateTime GetSqlDateTime(DateTime value, bool isFilled)
        {
            return isFilled ? ((System.Data.SqlTypes.SqlDateTime)value.ToUniversalTime()) : System.Data.SqlTypes.SqlDateTime.Null;
        }
    }
}
