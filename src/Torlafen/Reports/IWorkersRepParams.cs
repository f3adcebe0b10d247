using System.Collections.Generic;

namespace Torlafen.Reports
{
    /// <summary>
    /// What the workers' driving reports' panel (WorkersRepParams) sets beside the period and the professions.
    /// </summary>
    public interface IWorkersRepParams
    {
        List<int> WorkersList { get; set; }
        bool SummaryRep { get; set; }
        bool DailyRep { get; set; }
    }
}
