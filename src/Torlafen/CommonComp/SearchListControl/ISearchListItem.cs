namespace Torlafen.CommonComp.SearchListControl
{
    /// <summary>An item a SearchListControl lists and filters by its name.</summary>
    public interface ISearchListItem
    {
        string ItemName { get; }
    }
}
