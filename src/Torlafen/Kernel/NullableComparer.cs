/*
 * Compares nullable values by replacing null with the type's lowest value, or false for bool. So
 * null sorts first, two nulls compare equal, and a null also equals an actual MinValue.
 */
using System;

namespace Torlafen.Kernel
{
	public static class NullableComparer
	{
		public static int Compare(DateTime? dtA, DateTime? dtB)
		{
			DateTime a = dtA ?? DateTime.MinValue;
			DateTime b = dtB ?? DateTime.MinValue;

			return a.CompareTo(b);
		}

		public static int Compare(bool? valA, bool? valB)
		{
			bool a = valA ?? false;
			bool b = valB ?? false;

			return a.CompareTo(b);
		}

		public static int Compare(int? valA, int? valB)
		{
			int a = valA ?? int.MinValue;
			int b = valB ?? int.MinValue;

			return a.CompareTo(b);
		}

		public static int Compare(double? valA, double? valB)
		{
			double a = valA ?? double.MinValue;
			double b = valB ?? double.MinValue;

			return a.CompareTo(b);
		}
	}
}
