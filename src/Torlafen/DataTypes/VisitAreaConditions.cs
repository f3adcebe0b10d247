namespace Torlafen.DataTypes
{
    /// <summary>
    /// When a planned route point counts as visited (RoutePoints, read as INT): vfsAll at any entry
    /// into its area, vfsMove only once the vehicle has stopped in it.
    /// </summary>
    public enum VisitAreaConditions
    {
        vfsAll = 0,
        vfsMove = 1,
    }
}
