namespace Torlafen.Reports
{
    public delegate void ColBetweenTanksDelegate(bool calcBTCols);

    /// <summary>
    /// Values start at 1, so 0 is not a named member.
    /// </summary>
    public enum ContentType : int
    {
        Chart = 1,
        Table = 2,
        Map = 3,
        TableMap = 4,
        // The names 040's table views use.
        TableContent = Table,
        TABLE = Table,
        Report = Table,
        ReportTab = Table,
        ReportContentView = Table,
        BrowseTable = Table,
        BrwsTableDs = Table,
        History = Table,
        RDTP_PO = Table,
        Layout = Table,
        MapTable = TableMap,
        // 040's chart views (a chart, a chart with its table, a chart trimmed at both ends).
        Standard = Chart,
        ChartAndTable = Chart,
        TrimBoth = Chart,
    }

    public enum EOrgUnitCalculationType : int
    {
        Separate = 1,
        Summary = 2,
    }
}
