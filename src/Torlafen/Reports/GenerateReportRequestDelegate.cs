/*
 * Signature of IReportParams.GenerateReportRequestEvent; it carries no sender or arguments.
 */
namespace Torlafen.Reports {
	public delegate void GenerateReportRequestDelegate();
}
