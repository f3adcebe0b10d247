namespace Torlafen.RoutePlanning
{
  /// <summary>
  /// Kind of control a form message targets (high word of FormMessageArgs.GetId).
  /// </summary>
  public enum ControlTypeNumbers : ushort
  {
    ctMap = 1,
  }
}
