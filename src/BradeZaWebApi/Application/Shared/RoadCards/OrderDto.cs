/*
 * A CostDto whose cost type is fixed to CostType.Order when it is built.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    public class OrderDto : CostDto
    {
        public OrderDto() : base(CostType.Order)
        {
        }
    }
}
