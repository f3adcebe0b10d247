/*
 * Converts strings to and from Base64 text. In the default form each character is stored as one
 * byte; with unicode true the string goes through UTF-16 bytes. Decrypt undoes the matching
 * Encrypt overload. Both return an empty string for empty input, and Decrypt also returns an empty
 * string when the input is not valid Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace FentaTo
{
    public static class PsswdSupport
    {
        /// <summary>
        /// Maps each decoded byte straight to the character with that code, so "QUI=" (bytes 65,
        /// 66) gives "AB".
        /// </summary>
        public static string Decrypt(string encrypted)
        {
            if (encrypted.Length == 0)
            {
                return "";
            }

            string result = "";
            try
            {
                byte[] bytes = Convert.FromBase64String(encrypted);

                for (int i = 0; i < bytes.Length; i++)
                {
                    result += ((char)bytes[i]).ToString();
                }
            }
            catch
            {
                result = "";
            }

            return result;
        }
        public static string Decrypt(string encrypted, bool unicode)
        {
            if (encrypted.Length == 0)
            {
                return "";
            }

            if (!unicode)
            {
                return Decrypt(encrypted);
            }
            
            string result = "";
            try
            {
                byte[] bytes = Convert.FromBase64String(encrypted);
                result = Encoding.Unicode.GetString(bytes);
            }
            catch
            {
                result = "";
            }

            return result;
        }
        public static string Encrypt(string decrypted)
        {
            if (decrypted.Length == 0)
            {
                return "";
            }

            // One byte per character keeps only the low 8 bits, so only characters below code 256
            // survive a round trip through Decrypt.
            byte[] bytes = new byte[decrypted.Length];

            for (int i = 0; i < decrypted.Length; i++)
            {
                bytes[i] = (byte)decrypted[i];
            }

            return Convert.ToBase64String(bytes, Base64FormattingOptions.None);
        }
        public static string Encrypt(string decrypted, bool unicode)
        {
            if (decrypted.Length == 0)
            {
                return "";
            }

            if (!unicode)
            {
                return Encrypt(decrypted);
            }

            // UTF-16 little-endian uses two bytes per character, so "A" becomes bytes 65, 0 and
            // then "QQA=".
            return Convert.ToBase64String(Encoding.Unicode.GetBytes(decrypted), Base64FormattingOptions.None);
        }
    }
}
