/*
 * Pairs a tag's name with its integer value.
 */
namespace Torlafen.Kernel
{
    public interface ITagListItem
    {
        string TagName { get; }
        int TagValue { get; }
    }
}
