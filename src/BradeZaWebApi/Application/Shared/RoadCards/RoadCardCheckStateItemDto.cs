/*
 * Pairs a road card id with its check state; the constructor sets both, and either can be changed
 * afterwards.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    public class RoadCardCheckStateItemDto
    {
        public RoadCardCheckStateItemDto(int id, RoadCardCheckState state)
        {
            this.RoadCardId = id;
            this.State = state;
        }

        public RoadCardCheckState State { get; set; }

        public int RoadCardId { get; set; }
    }
}
