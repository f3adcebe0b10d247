/*
 * Flags over report subjects: Vehicles | Workers gives 3 for both, and Empty (0) means neither.
 */
using System;

namespace Torlafen.Reports {
	[Flags]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming"
	, "CA1714:FlagsEnumsShouldHavePluralNames"
	, Justification = "Not important")]
	public enum SpeedPPRepType {
		Empty = 0,
		Vehicles = 1,
		Workers = 2
	}
}
