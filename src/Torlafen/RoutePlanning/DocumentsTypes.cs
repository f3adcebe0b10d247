namespace Torlafen.RoutePlanning
{
  /// <summary>
  /// Global type of a delivery document (DeliveryDocuments.idGlobalType) where the planner's
  /// printout tells documents apart: invoices are printed with their value, warehouse transfers
  /// (numbers holding "WM") are grouped together. The numbers are not given anywhere in the
  /// checkout; 1 is what the Privibex import saves for its orders.
  /// </summary>
  public enum DocumentsTypes
  {
    Order = 1,
    Invoice = 2,
    DevTransfer = 3,
  }
}
