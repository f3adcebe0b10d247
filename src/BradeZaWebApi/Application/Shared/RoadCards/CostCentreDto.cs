/*
 * A CostDto whose cost type is fixed to CostType.Mpk when it is built.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    public class CostCentreDto : CostDto
    {
        public CostCentreDto() : base(CostType.Mpk)
        {
        }
    }
}
