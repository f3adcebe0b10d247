namespace Torlafen.RoutePlanning
{
  /// <summary>
  /// What a map control is asked to do (low word of FormMessageArgs.GetId).
  /// </summary>
  public enum EMapMsgNr : ushort
  {
    ShowPositions = 1,
  }
}
