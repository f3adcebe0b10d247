/*
 * Report parameters: a settable DateStart–DateStop range, a Serialize/Deserialize string round
 * trip and a main-parameter getter.
 */
using System;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Interface for report parameters
    /// </summary>
    public interface IReportParameters
    {
        DateTime DateStart { get; set; }
        DateTime DateStop { get; set; }
        string Serialize();
        void Deserialize(string xml);
        ReportMainParameter GetMainParameter();
    }
}
