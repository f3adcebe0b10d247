/*
 * Formats a collection as one log line: its type name, its element count and each element's
 * ToString, each followed by ", ". A null or empty collection gets a fixed message after its type
 * name, or after "null".
 */
using System.Collections.Generic;
using System.Text;

namespace WebApiLibrary.Common
{
    public static class CollectionExtensions
    {
        public static string ToStringLog<T>(this ICollection<T> collection)
        {
            StringBuilder strResult = new StringBuilder();
            if (collection == null || collection.Count == 0)
            {
                strResult.AppendFormat("{0}: Pusta kolekcja", collection == null ? "null" : collection.ToString());
                return strResult.ToString();
            }

            // The separator follows every element, so the text always ends with ", ".
            strResult.AppendFormat("{0}, Ilość elementów: [{1}], ", collection.ToString(), collection.Count);
            foreach (var elem in collection)
            {
                strResult.AppendFormat("{0}, ", elem.ToString());
            }

            return strResult.ToString();
        }
    }
}
