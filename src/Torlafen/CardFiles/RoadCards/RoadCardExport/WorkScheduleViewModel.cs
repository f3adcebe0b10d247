namespace Torlafen.CardFiles.RoadCards.RoadCardExport
{
    /// <summary>One task of a road card's work schedule as the costs page of its print shows it.</summary>
    internal class WorkScheduleViewModel
    {
        public string Date { get; set; }
        public string CostCentreNumber { get; set; }
        public string Purpose { get; set; }
        public string Driver { get; set; }
        public string IgnitionTime { get; set; }
        public string WorkTime { get; set; }
        public string MachineTime { get; set; }
        public string Distance { get; set; }
        public string Approver { get; set; }
    }
}
