using System.Collections.Generic;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Kind of the objects a report is run for.
    /// </summary>
    public enum ERepMainParamType
    {
        Car = 0,
        MeasObjs = Car,
        Worker = 1,
        Workers = Worker,
        OrgUnits = 2,
    }

    /// <summary>
    /// The objects a report is run for (IReportParameters.GetMainParameter): their kind and ids.
    /// </summary>
    public class ReportMainParameter
    {
        public ERepMainParamType Type;

        public List<int> ParamsList = new List<int>();

        /// <summary>Kind and number of the objects, as the list of automatic reports shows it.</summary>
        public string CountName
        {
            get { return string.Format("{0} ({1})", Type, ParamsList == null ? 0 : ParamsList.Count); }
        }
    }
}
