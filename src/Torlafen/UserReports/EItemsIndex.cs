namespace Torlafen.UserReports
{
    /// <summary>
    /// Positions of FBaseDockReport's toolbar buttons, in the order its constructor adds them, for
    /// the report windows that insert their own buttons beside them (InsertToolBarBtn). Save is the
    /// XML save button (BItemXML1).
    /// </summary>
    public enum EItemsIndex
    {
        Save = 8
    }
}
