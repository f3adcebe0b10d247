namespace Torlafen.RoutePlanning
{
  /// <summary>
  /// Index of a form message sent from the route planning windows (FormMessageArgs index).
  /// </summary>
  public enum EMessages
  {
    ShowControl = 1,
  }
}
