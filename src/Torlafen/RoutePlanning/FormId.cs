namespace Torlafen.RoutePlanning
{
  /// <summary>
  /// Ids of form-message targets used by FMarsRoutePlanning (see FormMessageArgs.GetId).
  /// </summary>
  public enum FormId : ushort
  {
    /// <summary>The route planning module (ERegisteredModules.modRoutePlanning).</summary>
    ReportRoutePlanner = 8500,
    FormRoutePlannerMap = (ushort)ERegisteredForms.FormRoutePlannerMap,
    /// <summary>Module of FormClientAreasMap, the form this id is sent to (as Ids.ClientAreasMap).</summary>
    RoutePlanner = (ushort)Ids.ClientAreasMap,
  }
}
