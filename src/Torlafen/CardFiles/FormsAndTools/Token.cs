/*
 * Holds a trimmed input string and parses it into SqlTypes numbers. Null and empty input become an
 * empty string, and whitespace-only input is empty after trimming, so IsEmpty is true. Each
 * TryParse overload uses the framework's TryParse for the matching CLR type with current-culture
 * settings. It stores the value and returns true, or stores the type's Null and returns false.
 */
using System;

namespace Torlafen.CardFiles.FormsAndTools
{
    internal class Token
    {
        private string value;

        public Token(string value)
        {
            this.value = string.IsNullOrEmpty(value) ? string.Empty : value.Trim();
        }

        public bool IsEmpty { get { return string.IsNullOrEmpty(value); } }

        public string GetString()
        {
            return value;
        }

        public bool TryParse(out System.Data.SqlTypes.SqlInt32 result)
        {
            int intValue;

            if (Int32.TryParse(value, out intValue))
            {
                result = intValue;
                return true;
            }

            result = System.Data.SqlTypes.SqlInt32.Null;
            return false;
        }

        public bool TryParse(out System.Data.SqlTypes.SqlInt16 result)
        {
            short shortValue;

            // Out-of-range text fails like malformed text: "40000" does not fit a short, so the
            // result is Null and false.
            if (Int16.TryParse(value, out shortValue))
            {
                result = shortValue;
                return true;
            }

            result = System.Data.SqlTypes.SqlInt16.Null;
            return false;
        }

        public bool TryParse(out System.Data.SqlTypes.SqlDouble result)
        {
            double doubleValue;

            // Decimal and thousands separators follow the current culture, so text such as "1,5"
            // parses differently depending on it.
            if (Double.TryParse(value, out doubleValue))
            {
                result = doubleValue;
                return true;
            }

            result = System.Data.SqlTypes.SqlDouble.Null;
            return false;
        }

        public bool TryParse(out System.Data.SqlTypes.SqlByte result)
        {
            byte byteValue;

            // Only 0 to 255 parse; "-1" and "256" both give Null and false.
            if (Byte.TryParse(value, out byteValue))
            {
                result = byteValue;
                return true;
            }

            result = System.Data.SqlTypes.SqlByte.Null;
            return false;
        }
    }
}
