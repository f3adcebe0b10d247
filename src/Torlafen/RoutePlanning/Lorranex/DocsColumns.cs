namespace Torlafen.RoutePlanning.Lorranex
{
  /// <summary>
  /// Column indexes of the documents table of FLorranexRoutePlanning (as its AddColumns adds them).
  /// </summary>
  public enum DocsColumns
  {
    State = 3,
  }
}
