/*
 * Declares a report parameter panel that holds IReportParameters and sets default dates for a
 * report symbol. It shows itself in a DockPanel and raises GenerateReportRequestEvent to ask for
 * the report.
 */
using Torlafen.Kernel;
using WeifenLuo.WinFormsUI.Docking;

namespace Torlafen.Reports {
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming"
	, "CA1717:OnlyFlagsEnumsShouldHavePluralNames"
	, Justification = "Report parameters will not be treated as flags")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design"
	, "CA1009:DeclareEventHandlersCorrectly"
	, Justification = "Using delegate type is more readable")]
	public interface IReportParams {
		event GenerateReportRequestDelegate GenerateReportRequestEvent;

		IReportParameters Parameters { get; set; }
		string Text { get; set; }

		bool InitContent();
		void SetDefaultDates(string symb);
		/// <summary>
		/// Overload taking an explicit default-date mode and EPeriods value; aliases such as Day or
		/// pYesterday equal FullDay.
		/// </summary>
		void SetDefaultDates(string symb
							, EReportDefDates defDates
							, EPeriods period);
		void Show(DockPanel panel);
	}
}
