/*
 * Groups the road cards of one billing cycle for one organizational unit, with a nullable close
 * date and the closing user.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using System;
    using System.Collections.Generic;

    public class RoadCardBillingCycleDto
    {
        public int Id { get; set; }
        public BillingCycleDto Cycle { get; set; }
        public DateTime? CloseDate { get; set; }
        public string ClosingUser { get; set; }
        public List<RoadCardDto> RoadCards { get; set; }
        public OrganizationalUnitDto OrganizationalUnit { get; set; }

        public void Close()
        {
        }
    }
}
