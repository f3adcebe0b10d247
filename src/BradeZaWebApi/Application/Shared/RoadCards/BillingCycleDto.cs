namespace BradeZaWebApi.Application.Shared.RoadCards
{
    /// <summary>
    /// Billing cycle of road cards: one calendar month.
    /// </summary>
    public class BillingCycleDto
    {
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
