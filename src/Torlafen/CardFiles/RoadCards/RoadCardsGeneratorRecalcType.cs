namespace Torlafen.CardFiles.RoadCards
{
    // Types of road cards generator recalculation for card, late refueling, RoadCards and 
    // details  for RoadCard -> recalculation types
    public enum RoadCardsGeneratorRecalcType
    {
        /// <summary>
        /// Chooses which part of the road-card generator is rerun.
        /// </summary>
        RecalcDetails,
        RefuelingsLate,
        GenerateCards,
        GenerateCardsForselectedVehicle
    }
}
