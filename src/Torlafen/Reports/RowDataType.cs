/*
 * Internal tag separating LPG, PB and Route rows, visible only inside this assembly.
 */
namespace Torlafen.Reports {
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming"
	, "CA1709:IdentifiersShouldBeCasedCorrectly"
	, MessageId = "LPG"
	, Justification = "It is fuel type name")]
	internal enum RowDataType {
		LPG,
		PB,
		Route
	}
}
