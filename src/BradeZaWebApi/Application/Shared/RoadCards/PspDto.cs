/*
 * A CostDto whose cost type is fixed to CostType.Psp when it is built.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    public class PspDto : CostDto
    {
        public PspDto() : base(CostType.Psp)
        {
        }
    }
}
