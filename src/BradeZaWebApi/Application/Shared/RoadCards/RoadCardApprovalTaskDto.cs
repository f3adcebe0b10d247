namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using System;

    /// <summary>
    /// A flat row that joins one road-card task with its vehicle, card, driver and approval data,
    /// so a single object carries everything needed to show that task's approval.
    /// </summary>
    public class RoadCardApprovalTaskDto
    {
        public int TaskId { get; set; }
        /// <summary>
        /// Task bounds are nullable, unlike CardDateFrom and CardDateTo, so a task may have no
        /// start or no end.
        /// </summary>
        public DateTime? TaskDateFrom { get; set; }
        public DateTime? TaskDateTo { get; set; }
        public string TaskCostCentreNumber { get; set; }
        public double TaskDistance { get; set; }
        /// <summary>
        /// Work, ignition and machine time are durations kept apart from the TaskDistance figure.
        /// </summary>
        public TimeSpan TaskWorkTime { get; set; }
        public TimeSpan TaskIgnitionTime { get; set; }
        public TimeSpan TaskMachineTime { get; set; }
        public int IdMeasureObject { get; set; }
        public string VehicleName { get; set; }
        public string PlateNumber { get; set; }
        public string Mark { get; set; }
        public string Model { get; set; }
        public VehicleMeterUnit VehicleMeterUnit { get; set; }
        /// <summary>
        /// The card fields below describe the road card that holds this task.
        /// </summary>
        public int CardId { get; set; }
        public string CardNumber { get; set; }
        public string CardShortNumber { get; set; }
        public CardType CardType { get; set; }
        public CardStatus CardStatus { get; set; }
        public DateTime CardDateFrom { get; set; }
        public DateTime CardDateTo { get; set; }
        public string DriverFirstName { get; set; }
        public string DriverLastName { get; set; }
        public int DriverId { get; set; }
        public string DriverOrgUnit { get; set; }
        public string ApproverName { get; set; }
        /// <summary>
        /// The approver id and the approved date are nullable, so a row can carry no approval at
        /// all.
        /// </summary>
        public int? ApproverId { get; set; }
        public DateTime? ApprovedDate { get; set; }
    }
}
