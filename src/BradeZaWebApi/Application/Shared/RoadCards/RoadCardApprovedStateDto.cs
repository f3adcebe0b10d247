namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using System;

    /// <summary>
    /// The approval state of one task, with the approver's name, an optional approver id and an
    /// optional approval date.
    /// </summary>
    public class RoadCardApprovedStateDto
    {
        public int TaskId { get; set; }
        public ApprovedState State { get; set; }
        public string ApproverName { get; set; }
        public int? ApproverId { get; set; }
        public DateTime? ApprovedDate { get; set; }
    }
}
