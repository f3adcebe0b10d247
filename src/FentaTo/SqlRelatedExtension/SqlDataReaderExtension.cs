/*
 * Extension helpers that turn SQL columns into nullable CLR values and turn nullable CLR values
 * into SqlTypes. Each GetNullable method checks IsDBNull before calling the typed getter, which
 * would otherwise throw on NULL. The Utc and Local variants keep the stored ticks and only stamp a
 * DateTimeKind. The To-Sql converters map null to the matching SqlType Null. A comma join and a
 * column-name map sit alongside.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;

namespace FentaTo.SqlRelatedExtension
{
	public static class SqlDataReaderExtension
	{
		public static byte? GetNullableByte(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetByte(columnNumber);
			else
				return null;
		}

		public static short? GetNullableInt16(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetInt16(columnNumber);
			else
				return null;
		}

		public static int? GetNullableInt32(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetInt32(columnNumber);
			else
				return null;
		}

		public static long? GetNullableInt64(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetInt64(columnNumber);
			else
				return null;
		}

		/// <summary>
		/// No time-zone conversion takes place: a stored 10:00 comes back as 10:00 marked Utc.
		/// Throws on NULL, which the nullable variants handle instead.
		/// </summary>
		public static DateTime GetDateTimeUtc(this SqlDataReader reader, int columnNumber)
		{
			var value = reader.GetDateTime(columnNumber);
			return new DateTime(value.Ticks, DateTimeKind.Utc);
		}

		public static DateTime GetDateTimeLocal(this SqlDataReader reader, int columnNumber)
		{
			var value = reader.GetDateTime(columnNumber);
			return new DateTime(value.Ticks, DateTimeKind.Local);
		}

		public static DateTime? GetNullableDateTime(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetDateTime(columnNumber);
			else
				return null;
		}

		/// <summary>
		/// Goes through GetDateTimeUtc, so the same tick-preserving rule applies.
		/// </summary>
		public static DateTime? GetNullableDateTimeUtc(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetDateTimeUtc(columnNumber);
			else
				return null;
		}

		public static DateTime? GetNullableDateTimeLocal(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetDateTimeLocal(columnNumber);
			else
				return null;
		}

		public static float? GetNullableSingle(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetFloat(columnNumber);
			else
				return null;
		}

		public static decimal? GetNullableDecimal(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetDecimal(columnNumber);
			else
				return null;
		}

		public static double? GetNullableDouble(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetDouble(columnNumber);
			else
				return null;
		}

		public static bool? GetNullableBoolean(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetBoolean(columnNumber);
			else
				return null;
		}
		/// <summary>
		/// Only DBNull becomes null; an empty string in the column stays empty.
		/// </summary>
		public static string GetNullableString(this SqlDataReader reader, int columnNumber)
		{
			if (!reader.IsDBNull(columnNumber))
				return reader.GetString(columnNumber);
			else
				return null;
		}

		/// <summary>
		/// Joins each item's ToString with commas and no spaces, so {1, 2, 3} gives 1,2,3 and an
		/// empty sequence gives an empty string; a null item throws.
		/// </summary>
		public static string ToCommaSeparatedString<T>(this IEnumerable<T> list)
		{
			return String.Join(",", list.Select(n => n.ToString()).ToArray());
		}

		/// <summary>
		/// Empty strings become SqlString.Null as well as null ones, so an empty value written this
		/// way reads back through GetNullableString as null.
		/// </summary>
		public static SqlString ToSqlString(this string value)
		{
			return !String.IsNullOrEmpty(value) ? value : SqlString.Null;
		}
		/// <summary>
		/// Each converter from here on maps a null input to the matching SqlType Null and otherwise
		/// converts the value implicitly.
		/// </summary>
		public static SqlDecimal ToSqlDecimal(this decimal? value)
		{
			return value != null ? value.Value : SqlDecimal.Null;
		}
		public static SqlInt64 ToSqlInt64(this long? value)
		{
			return value != null ? value.Value : SqlInt64.Null;
		}
		public static SqlInt32 ToSqlInt32(this int? value)
		{
			return value != null ? value.Value : SqlInt32.Null;
		}
		public static SqlInt16 ToSqlInt16(this short? value)
		{
			return value != null ? value.Value : SqlInt16.Null;
		}
		public static SqlDateTime ToSqlDateTime(this DateTime? value)
		{
			return value != null ? value.Value : SqlDateTime.Null;
		}
		public static SqlSingle ToSqlSingle(this float? value)
		{
			return value != null ? value.Value : SqlSingle.Null;
		}
		public static SqlByte ToSqlByte(this byte? value)
		{
			return value != null ? value.Value : SqlByte.Null;
		}
		public static SqlDouble ToSqlDouble(this double? value)
		{
			return value != null ? value.Value : SqlDouble.Null;
		}
		public static SqlBoolean ToSqlBoolean(this bool? value)
		{
			return value != null ? value.Value : SqlBoolean.Null;
		}
		/// <summary>
		/// Maps each column name to its ordinal, with keys compared case-sensitively. Two columns
		/// that GetName reports with the same name make Dictionary.Add throw.
		/// </summary>
		public static IDictionary<string,int> GetColumnsOrder(this SqlDataReader reader)
		{
			Dictionary<string, int> result = new Dictionary<string, int>();
			for (int i = 0; i < reader.FieldCount; i++)
			{
				var name = reader.GetName(i);
				result.Add(name, i);
			}
			return result;
		}
	}
}
