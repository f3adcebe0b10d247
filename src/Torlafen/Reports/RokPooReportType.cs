/*
 * Plain two-value choice: Vehicles is 0 and Workers is 1.
 */
namespace Torlafen.Reports {
	public enum RokPooReportType {
		Vehicles,
		Workers
	}
}
