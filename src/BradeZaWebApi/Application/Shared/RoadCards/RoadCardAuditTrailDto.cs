/*
 * One audit entry for a road card: when a named value changed, its old and new text, and the
 * machine, worker and user recorded with it.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using System;

    public class RoadCardAuditTrailDto
    {
        /// <summary>
        /// A fixed ValueName used for entries that record a change of status.
        /// </summary>
        public const string StatusChangeValueName = "Zmiana statusu";
        public DateTime ChangeDate { get; set; }
        public string ValueName { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string MachineName { get; set; }
        public string WorkerName { get; set; }
        public string UserName { get; set; }
    }
}
