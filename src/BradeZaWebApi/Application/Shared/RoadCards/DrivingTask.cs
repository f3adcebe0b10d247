/*
 * An internal subtype of ScheduleTaskDto that adds no members of its own.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    internal class DrivingTask : ScheduleTaskDto
    {
    }
}
