namespace Torlafen.CommonComp
{
    /// <summary>What a report preview shows: the table, the chart, the map or the table with a map.</summary>
    public enum RVViewType
    {
        TableView,
        ChartView,
        MapView,
        TabMapView,
    }
}
