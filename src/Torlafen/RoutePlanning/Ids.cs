namespace Torlafen.RoutePlanning
{
  /// <summary>
  /// Module ids the route planner addresses its form messages to (high word of FormMessageArgs.GetId).
  /// </summary>
  public enum Ids : ushort
  {
    /// <summary>Module of FCardCars (the card files send the vehicle edit there with 1500 too).</summary>
    FPlanerGroup = 1500,
    /// <summary>Module of FormClientAreasMap (FLorranexRoutePlanning sends there with 7000 too).</summary>
    ClientAreasMap = 7000,
  }
}
