/*
 * Flags over speed thresholds: Over20kmh | Over50kmh gives 3, and Empty (0) means neither.
 */
using System;

namespace Torlafen.Reports {
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming"
	, "CA1714:FlagsEnumsShouldHavePluralNames"
	, Justification = "Not important")]
	[Flags]
	public enum RouteLimit {
		Empty = 0,
		Over20kmh = 1,
		Over50kmh = 2
	}
}
