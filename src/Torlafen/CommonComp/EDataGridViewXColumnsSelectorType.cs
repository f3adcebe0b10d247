namespace Torlafen.CommonComp
{
    /// <summary>How a DataGridViewX lets the user pick its columns (EnableColumnsSelector).</summary>
    public enum EDataGridViewXColumnsSelectorType
    {
        ContextMenu,
        SearchableSortedList,
        UserSpecific = SearchableSortedList,
    }
}
