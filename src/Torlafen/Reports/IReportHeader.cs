/*
 * Exposes one settable title for report header implementations.
 */
namespace Torlafen.Reports {
	public interface IReportHeader {
		string ReportTitle { get; set; }
	}
}
