/*
 * Declares a report data source with caption, symbol, title, tables and parameters. ReadData takes
 * an IReportParameters, Recalculate takes none, and both return a bool.
 */
using System;
using System.Data;
using Torlafen.Kernel;

namespace Torlafen.Reports {
	public interface IReportDataObject {
		string Caption { get; set; }
		string Symbol { get; set; }
		string Title { get; set; }
		DataTable EntryTable { get; }
		DataTable ResultTable { get; }
		DataTable ChartTable { get; }
		DataSet DataSet { get; set; }

		bool ReadData(IReportParameters param);
		bool  Recalculate();
		IReportParameters Parameters { get; set; }

		DateTime GenerationDate { get; }
		int RowsFetched { get; set; }
	}
}
