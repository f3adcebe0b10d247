using System.Collections.Generic;
using Torlafen.Reports;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Data of the ZPDUD report (fuel usage against norms, per vehicle and add-on device): the rows
    /// ZpdudTable shows. The query that fills them is not in the source; ReadData is the base one.
    /// </summary>
    public class ZpdudDataSet : ReportDataSet
    {
        private readonly List<ZpdudDataRow> mResultRows = new List<ZpdudDataRow>();

        internal List<ZpdudDataRow> ResultRows
        {
            get { return mResultRows; }
        }
    }
}
