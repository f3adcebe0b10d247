/*
 * Road-card auto-fill settings: an on/off switch, kilometre, machine-hour and minute limits, and a
 * flag for assigning to the last task.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    public class AutoFillConfigDto
    {
        public bool Enabled { get; set; }        
        public double MaxUnassignedKilometers { get; set; }
        public double MaxUnassignedMachineHours { get; set; }
        public int MaxUnassignedMinutes { get; set; }
        public bool AssignToLastTask { get; set; }
    }
}
