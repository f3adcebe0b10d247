/*
 * Shared enums and delegates for route planning: which source supplies areas for display, how a
 * route plan frame is labelled, numeric form identifiers grouped by planner variant, and whether a
 * map operation adds or deletes. Both delegates take one untyped data argument.
 */
namespace Torlafen.RoutePlanning
{
  #region ENUMS
  public enum AreasShowTypes
  {
    AreasFromDoc = 0,
    AreasFromTree = 1,
    CalculateRoute = 2,
    OptimizeRoute = 3
  }

  public enum EFrameTypeRoutePlan
  {
    None = 0,
    Number = 1,
    Name = 2,
    NameDesc = 3,
    Details = 4
  }

  public enum ESollelioForms : ushort
  {
    FQuariraRoutePlanning = 8701
  }

  public enum ELorranexForms : ushort
  {
    FLorranexRoutePlanning = 8801
  }

  public enum ERegisteredForms : ushort
  {
    FMarsRoutePlanning = 8501,
    FormRoutePlannerMap = 8502,
    RRT_TR = 8503,
    RRT_PO = 8504,
    ROPT_PO = 8505,
    RSRP_PO = 8506,
    FSolleniaRoutePlanning = 8507,
    RPT_POL = 8508,
    FPrivibexRoutePlanning = 8509
  }

  public enum MapOperationType
  {
    Del = 0,
    Add = 1
  }
  #endregion

  public delegate void UnVisibleAreaDelegate(object data);

  public delegate void VisibleAreaDelegate(object data);
}
